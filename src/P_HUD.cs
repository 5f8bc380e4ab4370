/*
 * Awake stores the HUD's PanelTween in static PT, which LoadSelectedLevel fades in.
 */
using UnityEngine;

public class P_HUD : ALRORIOSingleton<P_HUD>
{
    public static PanelTween PT;

    public Behaviour steeringWheel;

    protected override void Awake()
    {
        base.Awake();
        PT = GetComponent<PanelTween>();
    }
}
