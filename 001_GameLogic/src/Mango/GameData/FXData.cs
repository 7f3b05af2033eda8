using System.Collections.Generic;
using UnityEngine;

namespace Mango.GameData
{
    /// <summary>
    /// One row of the "fx" table: an effect and where it plays.
    /// </summary>
    public class FXData : GameData<FXData>
    {
        public static readonly string fileName = "fx";
        public override void SetData(KeyValuePair<int, Dictionary<string, string>> _item)
        {
            this.id = _item.Key;

            Dictionary<string, string> _data = _item.Value;
            if (_data.ContainsKey("resourcePath"))
            {
                string data = _data["resourcePath"];
                resourcePath = data;
            }
            if (_data.ContainsKey("resourcePath_L"))
            {
                string data = _data["resourcePath_L"];
                resourcePath_L = data;
            }
            if (_data.ContainsKey("duration"))
            {
                string data = _data["duration"];
                duration = System.Convert.ToSingle(data, System.Globalization.CultureInfo.InvariantCulture);
            }
            if (_data.ContainsKey("group"))
            {
                string data = _data["group"];
                group = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("isConflict"))
            {
                string data = _data["isConflict"];
                isConflict = (FXConflict)System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("replaceType"))
            {
                string data = _data["replaceType"];
                replaceType = (FxReplaceType)System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("isStatic"))
            {
                string data = _data["isStatic"];
                isStatic = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("location"))
            {
                string data = _data["location"];
                location = (Vector3)Utils.ConvertValue(data, typeof(Vector3));
            }
            if (_data.ContainsKey("locationType"))
            {
                string data = _data["locationType"];
                locationType = (FXLocationType)System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("scaleType"))
            {
                string data = _data["scaleType"];
                scaleType = (FxScaleType)System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("slot"))
            {
                string data = _data["slot"];
                slot = data;
            }
        }

        #region 属性
        /// <summary>
        /// Prefab of the effect.
        /// </summary>
        public string resourcePath { get; protected set; }
        /// <summary>
        /// Prefab of the low quality effect.
        /// </summary>
        public string resourcePath_L { get; protected set; }
        /// <summary>
        /// Seconds; 0 means 3 s, -1 forever.
        /// </summary>
        public float duration { get; protected set; }
        /// <summary>
        /// Effects of one group replace each other; 0 for none.
        /// </summary>
        public int group { get; protected set; }
        public FXConflict isConflict { get; protected set; }
        public FxReplaceType replaceType { get; protected set; }
        /// <summary>
        /// Not 0: the effect is kept in its group list.
        /// </summary>
        public int isStatic { get; protected set; }
        /// <summary>
        /// Position used by FXLocationType.World.
        /// </summary>
        public Vector3 location { get; protected set; }
        public FXLocationType locationType { get; protected set; }
        public FxScaleType scaleType { get; protected set; }
        /// <summary>
        /// Bone path the effect is attached to.
        /// </summary>
        public string slot { get; protected set; }
        #endregion
    }
}
