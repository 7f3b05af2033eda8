/*
 * Loads one row of the buff table into a record. The row key becomes the id, and the sfx, act,
 * moveAble and attackAble columns are each parsed as integers when present.
 */
using System.Collections.Generic;

namespace Mango.GameData
{
    /// <summary>
    /// buff详情表
    /// </summary>
    public class BuffData : GameData<BuffData>
    {
        static public readonly string fileName = "buff";
        public int sfx
        {
            get;
            protected set;
        }

        public int act
        {
            get;
            protected set;
        }

        public int moveAble
        {
            get;
            protected set;
        }

        public int attackAble
        {
            get;
            protected set;
        }


        /// <summary>
        /// Each column is read independently, so a missing one leaves its property at 0.
        /// Non-numeric text makes Convert.ToInt32 throw, which stops the remaining columns of that
        /// row from being read.
        /// </summary>
        public override void SetData(KeyValuePair<int, Dictionary<string, string>> _item)
        {
            id = _item.Key;
            var m_dataDic = _item.Value;
            if (m_dataDic.ContainsKey("sfx"))
            {
                string v = m_dataDic["sfx"];
                sfx = System.Convert.ToInt32(v);
            }
            if (m_dataDic.ContainsKey("act"))
            {
                string v = m_dataDic["act"];
                act = System.Convert.ToInt32(v);
            }
            if (m_dataDic.ContainsKey("moveAble"))
            {
                string v = m_dataDic["moveAble"];
                moveAble = System.Convert.ToInt32(v);
            }
            if (m_dataDic.ContainsKey("attackAble"))
            {
                string v = m_dataDic["attackAble"];
                attackAble = System.Convert.ToInt32(v);
            }
        }
    }
}
