// Stand-in for the NGUI user-interface package, which is not rebuilt here: only the members that
// the game's scripts call. Nothing is drawn; the host delivers NGUI's OnClick and OnDoubleClick
// with GameObject.SendMessage.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
}

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UISprite : MonoBehaviour
{
}

public class UIImageButton : MonoBehaviour
{
    public bool isEnabled = true;
}

public class TweenScale : MonoBehaviour
{
}
