/*
 * Awake stores the score screen's PanelTween in static PT for other scripts to fade.
 */
using UnityEngine;

public class P_ScoreScreen : MonoBehaviour
{
    public static PanelTween PT;

    void Awake()
    {
        PT = GetComponent<PanelTween>();
    }
}
