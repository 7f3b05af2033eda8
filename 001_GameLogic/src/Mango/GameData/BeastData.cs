/*
 * Loads one row of the beast table: the row key becomes the id and the optional model column is
 * parsed as an integer.
 */
using System.Collections.Generic;

namespace Mango.GameData
{
    /// <summary>
    /// 怪物表
    /// </summary>
    public class BeastData : GameData<BeastData>
    {
        static public readonly string fileName = "beast";
        public int model
        {
            get;
            protected set;
        }

        public override void SetData(KeyValuePair<int, Dictionary<string, string>> _item)
        {
            id = _item.Key;
            var m_dataDic = _item.Value;
            if (m_dataDic.ContainsKey("model"))
            {
                string v = m_dataDic["model"];
                // A missing column leaves model at 0, and non-numeric text makes Convert.ToInt32
                // throw.
                model = System.Convert.ToInt32(v);
            }
        }
    }
}
