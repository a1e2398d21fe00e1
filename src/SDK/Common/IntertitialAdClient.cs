/*
 * Interstitial ad operations; the two loadAndShow variants return a bool, while the separate load
 * and show calls return nothing.
 */
using System;

namespace SDK.Common
{
    interface IntertitialAdClient
    {

        void setAdListener();
        bool loadAndShow(string param);
        bool loadAndShowWithoutActivity(String param);
        void loadAd(string param);
        void loadAdWithoutActivity(string param);
        void showAd(string param);
        void showTest(String str);
    }
}
