/*
 * Parses one row of the box table: the row key becomes the id, and the "model" and "hp" columns
 * become integers. A missing column leaves its property at 0, and a non-numeric cell makes
 * Convert.ToInt32 throw. EntityBox reads model to find the ModelData row.
 */
using System;
using System.Collections.Generic;
using Mango.GameData;
using UnityEngine;


namespace Mango.GameData
{
    public class BoxData : GameData<BoxData>
    {
        public static readonly string fileName = "box";
        public override void SetData(KeyValuePair<int, Dictionary<string, string>> _item)
        {
            this.id = _item.Key;

            Dictionary<string,string> _data = _item.Value;
            if (_data.ContainsKey("model"))
            {
                string data = _data["model"];
                model = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("hp"))
            {
                string data = _data["hp"];
                hp = System.Convert.ToInt32(data);
            }
        }
        #region 属性
        public int model { get; protected set; }
        public int hp { get; protected set; }
        #endregion
    }
}
