/*
 * Fills one monster row from a parsed table entry. The entry's key becomes the row id, and the
 * "model" column, when present, is converted to an int; when the column is missing, model keeps
 * its default of 0.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Mango.GameData
{
    /// <summary>
    /// One row of the "monster" table.
    /// </summary>
    public class MonsterData : GameData<MonsterData>
    {
        public static readonly string fileName = "monster";
        public override void SetData(KeyValuePair<int, Dictionary<string, string>> _item)
        {
            this.id = _item.Key;

            Dictionary<string, string> _data = _item.Value;
            if (_data.ContainsKey("model"))
            {
                string data = _data["model"];
                // Convert.ToInt32 throws FormatException on non-numeric text such as "12a".
                model = System.Convert.ToInt32(data);
            }
        }

        #region 属性
        /// <summary>
        /// The model row.
        /// </summary>
        public int model { get; protected set; }
        #endregion
    }
}
