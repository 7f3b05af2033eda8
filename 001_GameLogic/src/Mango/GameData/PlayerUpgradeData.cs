using System.Collections.Generic;
using UnityEngine;

namespace Mango.GameData
{
    /// <summary>
    /// One row of the "player_upgrade" table, keyed by the player's level.
    /// </summary>
    public class PlayerUpgradeData : GameData<PlayerUpgradeData>
    {
        public static readonly string fileName = "player_upgrade";
        public override void SetData(KeyValuePair<int, Dictionary<string, string>> _item)
        {
            this.id = _item.Key;

            Dictionary<string, string> _data = _item.Value;
            if (_data.ContainsKey("modelScaleRatio"))
            {
                string data = _data["modelScaleRatio"];
                modelScaleRatio = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("sfxScaleRatio"))
            {
                string data = _data["sfxScaleRatio"];
                sfxScaleRatio = System.Convert.ToInt32(data);
            }
        }

        #region 属性
        /// <summary>
        /// Model scale in thousandths.
        /// </summary>
        public int modelScaleRatio { get; protected set; }
        /// <summary>
        /// Effect scale in thousandths.
        /// </summary>
        public int sfxScaleRatio { get; protected set; }
        #endregion

        /// <summary>
        /// The row of a level (rows are keyed by level); null when the level has none.
        /// </summary>
        public static PlayerUpgradeData GetPlayerUpgradeData(byte level)
        {
            return GetData((int)level);
        }
    }
}
