/*
 * Callbacks for SDK finish, finished execution, error and resume events.
 */
namespace SDK.Common
{
    interface ISDKListener
    {
        void OnFinishedListener();
        void OnFinishedExcuteListener();
        void OnErrorListener();
        void OnResume();
       
    }
}
