using Mango;
using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// Stand-in for the publisher's SDK (sign-in, billing, role logs): there is no SDK in this build. Every payment
    /// answers unpaid, SDK functions are refused, and the logs go to the game's log only.
    /// </summary>
    public class SdkSystem : Singleton<SdkSystem>
    {
        /// <summary>
        /// The SDK's raw channel id; "0" without an SDK.
        /// </summary>
        public string GetRawFnPid()
        {
            return "0";
        }

        /// <summary>
        /// The SDK restarts the game; without one the player quits and is started again by hand.
        /// </summary>
        public void RestartGame()
        {
            LoggerHelper.Warning("SdkSystem: no SDK to restart the game; quitting", true);
            Application.Quit();
        }

        /// <summary>
        /// Logs a new role.
        /// </summary>
        public void LogCreateRole(string roleId, string roleName)
        {
            LoggerHelper.Info("SdkSystem: role created " + roleId + " " + roleName, true);
        }

        /// <summary>
        /// Logs a role's level.
        /// </summary>
        public void LogRoleLevel(byte level)
        {
            LoggerHelper.Info("SdkSystem: role level " + level, true);
        }

        /// <summary>
        /// A payment the server confirmed.
        /// </summary>
        public void OnFnSdkPaySuccess(string msg)
        {
            LoggerHelper.Info("SdkSystem: pay success, " + msg, true);
        }

        /// <summary>
        /// A payment that did not go through.
        /// </summary>
        public void OnFnSdkPayFailed(string msg)
        {
            LoggerHelper.Warning("SdkSystem: pay failed, " + msg, true);
        }

        /// <summary>
        /// Refused: there is no SDK.
        /// </summary>
        public void CallSDKFunc(string funcName)
        {
            LoggerHelper.Warning("SdkSystem: no SDK, refused " + funcName, true);
        }

        /// <summary>
        /// Answers unpaid at once: there is no billing.
        /// </summary>
        public void Pay(string goodsID, string goodsName, float charge, int goodsNum, int rate, string iconURL,
            string iconKeyWords, string roleID, string serverZid, int level, string gameUserName)
        {
            OnFnSdkPayFailed("unpaid: no billing in this build, goods=" + goodsID + ", charge=" + charge);
        }
    }
}
