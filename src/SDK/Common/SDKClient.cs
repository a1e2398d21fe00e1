/*
 * SDK start, app exit, a string test call and a resume hook.
 */
using System;

namespace SDK.Common
{
    interface SDKClient
    {
       
        void startSDK();
        void exitApp();
        void showTest(String str);
        void onResumeDA();
    }
}
