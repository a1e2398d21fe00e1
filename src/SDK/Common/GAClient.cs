/*
 * Declares analytics tracking for app views, screen views and events, plus package name lookup.
 */
using System;

namespace SDK.Common
{
    internal interface GAClient
    {
        void trackAppView();
        void trackScreenView(String screenName);
        void trackEvent(String screenName, String category, String action, String label);

        String getPackageName();
    }
}
