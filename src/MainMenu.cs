/*
 * Runs the main menu scene. Start resets timeScale to 1 and uses counters in Preferences to decide
 * whether the rate-us panel shows. It shows the banner and an ad only while RemoveAds is 0, and
 * then counts the visit. Button handlers load scene 1, quit, open rating, feedback and more-games
 * links, and start or restore the remove-ads purchase through Soomla.
 */
using Soomla;
using Soomla.Store;
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    [Header("UI Panels")]
    public GameObject RateUs;
	public GameObject ExitDialog;

void Start()
{
	Time.timeScale = 1;
	Application.targetFrameRate = 60;

    // RateUs counts menu visits and is raised at the end of Start, so a count of 0 keeps the panel
    // hidden.
    if (Preferences.Instance.RateUs == 0)
        RateUs.SetActive(false);

    else if (Preferences.Instance.isRate == 1) //----  Show Every 7th Time  ----//
    {
            // Once the player has rated or sent feedback (isRate 1), the panel appears only on
            // counts divisible by 7, such as 7 or 14; after RateLater sets isRate to 0, it shows
            // on every visit.
            if (Preferences.Instance.RateUs % 7 == 0)
                RateUs.SetActive(true);

            else
                RateUs.SetActive(false);
    }

    else
        RateUs.SetActive(true);

        //----------  Display Banner Ads  --------//
        ConsoliAds.Instance.HideBanner();
        // hideAds is set first and cleared only for players who haven't bought ad removal.
        ConsoliAds.Instance.hideAds = true;

        if(Preferences.Instance.RemoveAds==0)
        {
            ConsoliAds.Instance.hideAds=false;
            ConsoliAds.Instance.ShowBanner();
            ConsoliAds.Instance.ShowAd(0);
            ConsoliAds.Instance.LogScreen("MainMenu");
        }

        Preferences.Instance.RateUs++;
}

void Update()
{
	if(Application.platform == RuntimePlatform.Android)
	{
		if(Input.GetKey(KeyCode.Escape))
			ExitDialog.SetActive(true);
		
	}

}

public void PlayBtn()
{
	Application.LoadLevel(1);
}

public void Exit()
{
	Application.Quit ();
}

//-----------------  Show More Games  ------------------//
public void MoreFunBtn()
{
		Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
}

//----------------  Send Feedback Mail  ---------------//
public void SendMail()
{
    // Sending feedback counts as having rated, the same as RateUsBtn.
    Preferences.Instance.isRate= 1;

    string email    = ConsoliAds.Instance.supportEmail;
    string subject  = MyEscapeURL("Feeback");
    string body     = MyEscapeURL("");

    Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
}


string MyEscapeURL (string url)
{
    // EscapeURL turns spaces into "+", and replacing them with "%20" keeps spaces intact in the
    // mailto subject and body.
    return WWW.EscapeURL(url).Replace("+","%20");
}

//--------------  Rate us Dialogue  -------------//
public void RateUsBtn()
{
    Preferences.Instance.isRate = 1;
    Application.OpenURL(ConsoliAds.Instance.RateUsURL());
}

public void RateLater()
{
    Preferences.Instance.isRate = 0;
}

//-------------  Game Purchase System  -----------------//
public void RemoveAdsUp()
{
	// The remove-ads flag is set later in SoomlaFoo.OnMarketPurchase, when the bought id matches
	// its first purchaseIDs entry.
	StoreInventory.BuyItem(SoomlaTest.goods[0].ItemId);

    ConsoliAds.Instance.LogEvent("ButtonClick", "MainMenu", "RemoveAdsBtn", 0);
}

    public void RestorePurchases()
    {
        SoomlaStore.RestoreTransactions();
    }
}
