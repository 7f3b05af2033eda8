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
            if (_data.ContainsKey("prefabName"))
            {
                string data = _data["prefabName"];
                prefabName = data;
            }
            if (_data.ContainsKey("scale"))
            {
                string data = _data["scale"];
                scale = System.Convert.ToSingle(data, System.Globalization.CultureInfo.InvariantCulture);
            }
            if (_data.ContainsKey("wide"))
            {
                string data = _data["wide"];
                wide = System.Convert.ToSingle(data, System.Globalization.CultureInfo.InvariantCulture);
            }
            if (_data.ContainsKey("floatTextAreaSize"))
            {
                string data = _data["floatTextAreaSize"];
                floatTextAreaSize = Utils.ConvertValueList<int>(Utils.ParseList(data, ','));
            }
            if (_data.ContainsKey("bornFx"))
            {
                string data = _data["bornFx"];
                bornFx = Utils.ConvertValueDictionary<int, int>(Utils.ParseMap(data, ':', ','));
            }
            if (_data.ContainsKey("bornFxMode"))
            {
                string data = _data["bornFxMode"];
                bornFxMode = (BornFxMode)System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("dieFx"))
            {
                string data = _data["dieFx"];
                dieFx = Utils.ConvertValueDictionary<int, int>(Utils.ParseMap(data, ':', ','));
            }
            if (_data.ContainsKey("dieFxMode"))
            {
                string data = _data["dieFxMode"];
                dieFxMode = (DieFxMode)System.Convert.ToInt32(data);
            }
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
