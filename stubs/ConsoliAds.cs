// Stand-in for the ConsoliAds ad network: each ad call prints a line where the ad would appear; the
// support email and the two links are plain settings.
using System;
using UnityEngine;

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();
    public bool hideAds;
    public string supportEmail, moreFunURL, rateUsURL;

    public string MoreFunURL() => moreFunURL;

    public string RateUsURL() => rateUsURL;

    public void ShowBanner() => Console.WriteLine("banner shown");

    public void HideBanner() => Console.WriteLine("banner hidden");

    public void ShowAd(int sceneIndex) => Console.WriteLine("ad " + sceneIndex + " shown");

    public void LogScreen(string screenName) => Debug.Log("screen " + screenName);

    public void LogEvent(string category, string screen, string name, int value) =>
        Debug.Log("event " + category + " " + screen + " " + name + " " + value);
}
