/*
 * Keeps a stack of panel groups for backward navigation and fades panels in or out over 0.3
 * seconds. Before leaving a screen, callers push the panels to return to with
 * PanelsToGoBackToLater. GoBack fades out every PanelTween in the scene, fades in the last pushed
 * group and pops it. A separate pair of methods saves and restores which UIPanels under
 * CameraContainer are fully visible.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

public class GuiManager : ALRORIOSingleton<GuiManager>
{

    public GameObject CameraContainer;

    /// <summary>
    /// Works as a stack: the last entry is the group GoBack restores next.
    /// </summary>
    public List<List<PanelTween>> LastWindows = new List<List<PanelTween>>();

    public void GoBack()
    {
        if (LastWindows.Count <= 0)
            return;
        // Clears the whole screen first, so the restored group does not overlap whatever is
        // showing now.
        foreach (PanelTween panelTween in FindObjectsOfType(typeof (PanelTween)))
        {
            panelTween.FadePanelOut(.3f);
        }
        foreach (PanelTween panelTween in LastWindows[LastWindows.Count-1])
        {
            panelTween.FadePanelIn(.3f);
        }
        LastWindows.RemoveAt(LastWindows.Count-1);
    }

    public void PanelsToGoBackToLater(params PanelTween[] panelTween)
    {
        LastWindows.Add(panelTween.ToList());
    }

    public void FadeInAShitTone(params PanelTween[] panels)
    {
        foreach (PanelTween panel in panels)
            panel.FadePanelIn(0.3f);
    }
    public void FadeOutAShitTone(params PanelTween[] panels)
    {
        foreach (PanelTween panel in panels)
            panel.FadePanelOut(0.3f);
    }
    public void FadeOutAll()
    {
        foreach (PanelTween panelTween in FindObjectsOfType(typeof(PanelTween)))
        {
            panelTween.FadePanelOut(.3f);
        }
    }

    public UIPanel[] GetActiveUIPanels()
    {
        List<UIPanel> activeUIPanels = new List<UIPanel>();
        foreach (UIPanel panel in CameraContainer.GetComponentsInChildren<UIPanel>())
        {
            // Only panels at full opacity count, so a panel mid-fade at alpha 0.5 is left out.
            if (panel.enabled && panel.alpha == 1)
            {
                activeUIPanels.Add(panel);
            }
        }
        return activeUIPanels.ToArray();
    }

    public void SetActiveUIPanels(UIPanel[] activeUIPanels)
    {
        foreach (UIPanel panel in CameraContainer.GetComponentsInChildren<UIPanel>())
        {
            // Panels not in the array are disabled and made transparent, so passing an empty array
            // hides every panel.
            if (activeUIPanels.Contains(panel))
            {
                panel.enabled = true;
                panel.alpha = 1;
            }
            else
            {
                panel.enabled = false;
                panel.alpha = 0;
            }
        }
    }
}
