/*
 * Leaderboard and achievement client: connect, sign in, show boards or achievements, unlock or
 * increment achievements, submit scores.
 */
using System;

namespace SDK.Common
{
    interface LBClient
    {
        void init();
        void connect();
        void disConnect();
        void signin();
        void signout();
        bool isSignedIn();
        void showAllLeaderboards();
        void showLeaderboard(String leaderboardID);    
        void showAchievements();
        void unlockAchievement(String achievementID);
        void incrementAchievement(String achievementID, int score);
        void submitScore(String leaderboardID, int score);
        /// <summary>
        /// Same request and result code parameters as ILBListener.OnActivityResult.
        /// </summary>
        void onActivityResult(int requestCode, int resultCode);

        void showTest(String str);

       
    }
}
