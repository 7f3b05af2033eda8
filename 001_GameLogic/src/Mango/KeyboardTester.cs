/*
 * A test hook that changes Time.timeScale from the keyboard. It also has a helper that sends a GM
 * request for attack speed.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic;
using Mango;

namespace Mango
{
    public class KeyboardTester : MonoBehaviour
    {
        /// <summary>
        /// Static, so these values are shared by every instance and by any code that reads
        /// KeyboardTester directly.
        /// </summary>
        public static int skillId = -1;
        public static int atkSpeed = 1000;

        public const string FUCKSTRING = "fakeskill";
        public const string SPEEDSTRING = "fakeSpeed";

        /// <summary>
        /// Puts num into a one-element list, packs it into a Lua table and sends the player's
        /// "GMReq" RPC with the command name "attackSpeed" and that table.
        /// </summary>
        private void Rpc(int num)
        {
            LuaTable tab;
            List<int> array = new List<int> { num };
            Utils.PackLuaTable(array, out tab);

            GameWorld.Instance.thePlayer.RpcCall("GMReq", new object[] {
                        "attackSpeed", tab});
        }

        private GameObject fromPosGo;

        int counter = 0;

        private void Update()
        {
            // GetKeyDown fires once per press. Z is checked first, so pressing Z and X in the same
            // frame gives slow motion at 0.1.
            if (Input.GetKeyDown(KeyCode.Z))
            {
                Time.timeScale = 0.1f;
            }
            else if (Input.GetKeyDown(KeyCode.X))
            {
                Time.timeScale = 1;  
            }
        }
    }
}
