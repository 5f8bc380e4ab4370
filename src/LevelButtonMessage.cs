using UnityEngine;

public class LevelButtonMessage : MonoBehaviour
{
    // Fields rather than events, since LevelGui reads one into the other.
    public System.Action OnLevelSingleClick;
    public System.Action OnLevelDoubleClick;

    // NGUI sends these messages to the button that was clicked.
    void OnClick()
    {
        if (OnLevelSingleClick != null)
            OnLevelSingleClick();
    }

    void OnDoubleClick()
    {
        if (OnLevelDoubleClick != null)
            OnLevelDoubleClick();
    }
}
