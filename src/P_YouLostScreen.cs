/*
 * Awake stores the lost screen's PanelTween in static PT for other scripts to fade.
 */
using UnityEngine;

public class P_YouLostScreen : MonoBehaviour
{
    public static PanelTween PT;

    void Awake()
    {
        PT = GetComponent<PanelTween>();
    }
}
