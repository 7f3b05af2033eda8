using System.Collections.Generic;
using UnityEngine;

namespace Mango.GameData
{
    /// <summary>
    /// One row of the "model" table.
    /// </summary>
    public class ModelData : GameData<ModelData>
    {
        public static readonly string fileName = "model";
        public override void SetData(KeyValuePair<int, Dictionary<string, string>> _item)
        {
            this.id = _item.Key;

            Dictionary<string, string> _data = _item.Value;
            string data;
            if (_data.TryGetValue("prefabName", out data)) prefabName = data;
            if (_data.TryGetValue("scale", out data)) scale = System.Convert.ToSingle(data, System.Globalization.CultureInfo.InvariantCulture);
            if (_data.TryGetValue("wide", out data)) wide = System.Convert.ToSingle(data, System.Globalization.CultureInfo.InvariantCulture);
            if (_data.TryGetValue("floatTextAreaSize", out data)) floatTextAreaSize = Utils.ConvertValueList<int>(Utils.ParseList(data, ','));
            if (_data.TryGetValue("bornFx", out data)) bornFx = Utils.ConvertValueDictionary<int, int>(Utils.ParseMap(data, ':', ','));
            if (_data.TryGetValue("bornFxMode", out data)) bornFxMode = (BornFxMode)System.Convert.ToInt32(data);
            if (_data.TryGetValue("dieFx", out data)) dieFx = Utils.ConvertValueDictionary<int, int>(Utils.ParseMap(data, ':', ','));
            if (_data.TryGetValue("dieFxMode", out data)) dieFxMode = (DieFxMode)System.Convert.ToInt32(data);
        }

        #region 属性
        /// <summary>
        /// Prefab file name.
        /// </summary>
        public string prefabName { get; protected set; }
        /// <summary>
        /// 0 or less keeps the prefab's scale.
        /// </summary>
        public float scale { get; protected set; }
        /// <summary>
        /// Width of the model.
        /// </summary>
        public float wide { get; protected set; }
        /// <summary>
        /// [width, height] of the floating text area.
        /// </summary>
        public List<int> floatTextAreaSize { get; protected set; }
        /// <summary>
        /// fx id → delay in ms, played when the model is made.
        /// </summary>
        public Dictionary<int, int> bornFx { get; protected set; }
        public BornFxMode bornFxMode { get; protected set; }
        /// <summary>
        /// fx id → delay in ms, played at death.
        /// </summary>
        public Dictionary<int, int> dieFx { get; protected set; }
        public DieFxMode dieFxMode { get; protected set; }
        #endregion
    }
}
