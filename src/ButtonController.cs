/*
 * Makes Escape close the newest open ad, or raise BackButtonPressed when no ad is open. Ads found
 * at Awake, inactive ones included, push themselves onto a stack when they appear and are taken
 * off it when closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ButtonController : MonoBehaviour {

    private Stack<IAdvertisment> activeAds;

    public event Action BackButtonPressed;

    private void Awake()
    {
        activeAds = new Stack<IAdvertisment>();
        SubscribeAds();
    }

    private void Update()
    {
        if(ButtonPressed())
        {
            if (NoActiveAds())
                OnBackButtonPressed();
            else
                CloseTopmostAd();
        }
    }

    private bool NoActiveAds()
    {
        return activeAds.Count == 0;
    }

    private void SubscribeAds()
    {
        IEnumerable<IAdvertisment> ads = FindObjectsOfType<MonoBehaviour>(true).OfType<IAdvertisment>();
        foreach(var ad in ads)
        {
            ad.Appeared += sender => activeAds.Push(sender);
            // A Stack enumerates from the top, so Reverse restores push order and the newest
            // remaining ad stays on top.
            ad.Closed += sender => activeAds = new Stack<IAdvertisment>(activeAds.Where(a => a != sender).Reverse());
        }
    }

    private bool ButtonPressed()
    {
        return Input.GetKeyDown(KeyCode.Escape);
    }

    private void CloseTopmostAd()
    {
        activeAds.Pop().Close();
    }

    private void OnBackButtonPressed()
    {
        if (BackButtonPressed != null)
            BackButtonPressed();
    }
}
