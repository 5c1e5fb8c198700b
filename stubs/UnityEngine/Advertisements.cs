// Stand-in for the Unity Ads service: it shows no advert, says that one was shown and counts it.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static int Shown { get; private set; }

        public static void Show()
        {
            Shown++;
            Console.WriteLine("(an advert is shown)");
        }
    }
}
