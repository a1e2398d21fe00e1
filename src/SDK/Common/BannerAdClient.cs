/*
 * Declares banner ad operations: listener setup, load, show, hide, destroy, plus a string test
 * call.
 */
using System;

namespace SDK.Common
{
    interface BannerAdClient
    {
    
            void setBannerAdListener();
            void loadBannerAd();
            void showBannerAd();
            void destroyBannerAd();
            void hideBannerAd();

            void showTest(String str);
    }
}
