/*
 * Banner ad callbacks for open, failure with error text, dismissal and load.
 */
using System;

namespace SDK.Common
{
    interface IBannerAdListener
    {
        void OnOpendListener();
        void OnFailedListener(String error);
        void OnDismissListener();
        void OnLoadedListener();
    }
}
