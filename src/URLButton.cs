/*
 * Opens store pages. RateUs opens the game's own listing by application identifier. FreeGamesBtn
 * opens a publisher search, whose term SetCompanyName picks from the identifier's leading
 * characters.
 */
using UnityEngine;

public class URLButton : Singleton<URLButton>
{
    private string bundle;
    private string companyName;

    void Awake()
    {
        bundle = Application.identifier;
        SetCompanyName();
    }

    private void SetCompanyName()
    {
        switch (bundle.Substring(0, 15))
        {
            case "com.evrotro":
                companyName = "Publisher+One"; break;
            case "com.sellatia":
                companyName = "Publisher+Two"; break;
            case "com.zalteza":
                companyName = "Publisher+Three"; break;
            case "com.renvezo":
                companyName = "Publisher+Four"; break;
            case "com.bridavan":
                companyName = "Publisher+Five"; break;
        }
    }

    public void FreeGamesBtn()
    {
        SetCompanyName();
        if (PlayerData.IsNeedDebugFunsctions) 
            Debug.Log(companyName);
        // The market scheme is handled by the store app on Android, with companyName appended as
        // the publisher search term.
        Application.OpenURL("market://search?q=pub:" + companyName);
    }

    public void RateUs()
    {
        if (PlayerData.IsNeedDebugFunsctions) 
            Debug.Log(bundle);
        // The identifier is appended unchanged, so the listing opened is the installed app's own
        // package.
        Application.OpenURL("market://details?id=" + bundle);
    }
}
