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
            string data;
            if (_data.TryGetValue("resourcePath", out data)) resourcePath = data;
            if (_data.TryGetValue("resourcePath_L", out data)) resourcePath_L = data;
            if (_data.TryGetValue("duration", out data)) duration = System.Convert.ToSingle(data, System.Globalization.CultureInfo.InvariantCulture);
            if (_data.TryGetValue("group", out data)) group = System.Convert.ToInt32(data);
            if (_data.TryGetValue("isConflict", out data)) isConflict = (FXConflict)System.Convert.ToInt32(data);
            if (_data.TryGetValue("replaceType", out data)) replaceType = (FxReplaceType)System.Convert.ToInt32(data);
            if (_data.TryGetValue("isStatic", out data)) isStatic = System.Convert.ToInt32(data);
            if (_data.TryGetValue("location", out data)) location = (Vector3)Utils.ConvertValue(data, typeof(Vector3));
            if (_data.TryGetValue("locationType", out data)) locationType = (FXLocationType)System.Convert.ToInt32(data);
            if (_data.TryGetValue("scaleType", out data)) scaleType = (FxScaleType)System.Convert.ToInt32(data);
            if (_data.TryGetValue("slot", out data)) slot = data;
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
