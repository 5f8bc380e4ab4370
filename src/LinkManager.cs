/*
 * Holds the outbound URLs set in the inspector and opens them from click handlers. Start looks for
 * substrings in the page URL the build runs on, hides the logo objects on one host and shows or
 * hides the y8 object. Logo, preloader, Facebook and Twitter clicks do nothing when the page URL
 * contains bratalin.com or the flashgamelicense host. ClickedLoadingScreen checks only
 * bratalin.com, and MoreGames and Y8 open their links on any host. Every check reads
 * Application.absoluteURL again rather than using currentURL.
 */
using UnityEngine;

public class LinkManager : ALRORIOSingleton<LinkManager>
{
    public string MoreGamesURL;
    public string MoreGamesURLios;
    public string MoreGamesURLandroid;
    public string PreloaderURL;
    public string LogoURL;
    public string LoadingScreenURL;
    public string FaceBookURL;
    public string TwitterURL;
    public string Y8URL;
    public string BallerArcadeURL;
    public string currentURL;

    [Tooltip("This is the link that the player will be re-directed too IF the press yes, check code for an example")]
    public string RateURLandroid;

    [Tooltip("This is the link that the player will be re-directed too IF the press yes")]
    public string RateURLios;

    public GameObject y8;
    public GameObject[] BratalinLogos;

    void Start()
    {
        currentURL = Application.absoluteURL;

        // Both schemes are listed because the match includes the scheme prefix. On this host every
        // object in BratalinLogos is hidden.
        if (Application.absoluteURL.Contains("http://www.flashgamelicense.com") ||
            Application.absoluteURL.Contains("https://www.flashgamelicense.com"))
        {

            foreach (GameObject g in BratalinLogos)
            {
                g.SetActive(false);
            }
        }

        // The object is set inactive on every other host, so its state in the scene has no effect.
        if (Application.absoluteURL.Contains("y8.com"))
        {
            y8.SetActive(true);
        }
        else
        {
            y8.SetActive(false);
        }
    }

    public void ClickedLoadingScreen()
    {
        // Only bratalin.com is blocked here, so the loading screen link still opens on the
        // flashgamelicense host.
        if (Application.absoluteURL.Contains("bratalin.com"))
            return;

        Application.OpenURL(LoadingScreenURL);
    }

    /// <summary>
    /// Opens MoreGamesURLios on every platform. Any exception is logged and not rethrown.
    /// </summary>
    public void MoreGames()
    {


        try
        {
            Debug.Log("MoreGames url: '" + MoreGamesURLios + "'");

            Application.OpenURL(MoreGamesURLios);
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }

    }

    public void Preloader()
    {
        if (Application.absoluteURL.Contains("bratalin.com") ||
            Application.absoluteURL.Contains("https://www.flashgamelicense.com") ||
            Application.absoluteURL.Contains("http://www.flashgamelicense.com"))
        {
            return;
        }

        Application.OpenURL(PreloaderURL);
    }

    public void ClickedLogo()
    {
        if (Application.absoluteURL.Contains("bratalin.com") ||
          Application.absoluteURL.Contains("https://www.flashgamelicense.com") ||
          Application.absoluteURL.Contains("http://www.flashgamelicense.com"))
        {
            return;
        }

        Application.OpenURL(LogoURL);
    }

    public void ClickedFaceBook()
    {
        if (Application.absoluteURL.Contains("bratalin.com") ||
          Application.absoluteURL.Contains("https://www.flashgamelicense.com") ||
          Application.absoluteURL.Contains("http://www.flashgamelicense.com"))
        {
            return;
        }

        Application.OpenURL(FaceBookURL);
    }

    public void ClickedTwitter()
    {
        if (Application.absoluteURL.Contains("bratalin.com") ||
          Application.absoluteURL.Contains("https://www.flashgamelicense.com") ||
          Application.absoluteURL.Contains("http://www.flashgamelicense.com"))
        {
            return;
        }

        Application.OpenURL(TwitterURL);
    }

    /// <summary>
    /// Opens without any host check.
    /// </summary>
    public void Y8()
    {
        Application.OpenURL(Y8URL);
    }
}
