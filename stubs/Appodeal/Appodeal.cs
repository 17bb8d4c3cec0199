/*
 * Stand-in for the ad SDK's Appodeal API: no ad network is reached. Show and hide are logged,
 * one line each, and no ad is ever loaded.
 */
using UnityEngine;

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public static void show(int adTypes)
        {
            Debug.Log("Ad show " + adTypes);
        }

        public static void hide(int adTypes)
        {
            Debug.Log("Ad hide " + adTypes);
        }

        public static bool isLoaded(int adTypes)
        {
            return false;
        }
    }
}
