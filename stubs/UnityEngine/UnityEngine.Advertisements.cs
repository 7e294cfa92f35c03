// Stand-in for Unity Ads (UnityEngine.Advertisements), which can't be had here: every placement is
// ready, and the ad it would show is printed.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(string placementId)
        {
            Console.WriteLine("Showing ad: " + placementId);
        }
    }
}
