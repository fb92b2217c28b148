// Stand-in for the StartApp ad SDK's Unity wrapper: no ad network is reached here. It prints what
// it would do, and takes no back key (there is no exit ad), so the caller handles the key.
using System;

namespace StartApp
{
    public static class StartAppWrapper
    {
        public static void loadAd() { Console.WriteLine("StartApp: ad loaded"); }

        public static bool onBackPressed(string gameObjectName)
        {
            Console.WriteLine("StartApp: back pressed on " + gameObjectName + ", no exit ad");
            return false;
        }
    }
}
