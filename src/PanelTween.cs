/*
 * Fades the UIPanel on its object toward alpha 1 or 0 at a steady rate, taking one MoveTowards
 * step per Update while a fade runs. The panel is enabled before a fade in and disabled once a
 * fade out lands on 0.
 */
using UnityEngine;

public class PanelTween : MonoBehaviour
{
    private float _targetAlpha;
    private float _speed;
    private bool _fading;

    public void FadePanelIn(float seconds)
    {
        GetComponent<UIPanel>().enabled = true;
        Fade(1f, seconds);
    }

    /// <summary>
    /// The panel is disabled once its alpha reaches 0.
    /// </summary>
    public void FadePanelOut(float seconds)
    {
        Fade(0f, seconds);
    }

    // A newer fade replaces a running one.
    private void Fade(float targetAlpha, float seconds)
    {
        _targetAlpha = targetAlpha;
        // Half a second gives speed 2, so 0.1-second frames move alpha by 0.2 and the fade ends
        // after five. Zero seconds gives infinity, which reaches the target in one step.
        _speed = 1f / seconds;
        _fading = true;
    }

    void Update()
    {
        if (!_fading)
            return;
        UIPanel panel = GetComponent<UIPanel>();
        panel.alpha = Mathf.MoveTowards(panel.alpha, _targetAlpha, _speed * Time.deltaTime);
        if (panel.alpha == _targetAlpha)
        {
            _fading = false;
            if (_targetAlpha == 0f)
                panel.enabled = false;
        }
    }
}
