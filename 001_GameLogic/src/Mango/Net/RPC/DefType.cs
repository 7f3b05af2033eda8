/*
 * Holds the records that DefParser fills and that decoded server data uses. EntityDefMethod and
 * EntityDefProperty describe one method or property by ID, name and VObject types.
 * EntityPropertyValue pairs a property with a value, and the ServerAttri subclasses carry an
 * entity's id, type, definition and list of such values, looked up by property name. Server
 * positions are integers scaled by 0.01 into world units, with the server's y placed on the world
 * z axis.
 */
namespace Mango.Net.RPC
{
    using System.Collections.Generic;
    using UnityEngine;

    public class EntityDefMethod
    {
        private List<VObject> m_argsType;
        private ushort m_funcID;
        private string m_funcName;

        public ushort FuncID
        {
            get { return m_funcID; }
            set { m_funcID = value; }
        }

        public string FuncName
        {
            get { return m_funcName; }
            set { m_funcName = value; }
        }

        public List<VObject> ArgsType
        {
            get { return m_argsType; }
            set { m_argsType = value; }
        }

        public override string ToString()
        {
            return FuncName;
        }

    }

    public class EntityDefProperty
    {
        private bool m_isAOI;
        private string m_name;
        private VObject m_vType;

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public VObject VType
        {
            get { return m_vType; }
            set { m_vType = value; }
        }

        public bool AOI
        {
            get { return m_isAOI; }
            set { m_isAOI = value; }
        }

        public override string ToString()
        {
            return Name;
        }
    }
    
    public class EntityPropertyValue
    {
        public EntityPropertyValue(EntityDefProperty property, object value)
        {
            Property = property;
            Value = value;
        }

        public EntityDefProperty Property { get; set; }
        public object Value { get; set; }

        public override string ToString()
        {
            // A reference comparison with the shared VBLOB instance: only then is the value
            // printed as comma-joined bytes through Utils.PackArray, and any other VType uses
            // default formatting.
            if (Property.VType == VBLOB.Instance)
            {
                return string.Format("{0}:{1}",Property,Utils.PackArray(Value as byte[], ','));
            }
            return string.Format("{0}:{1}", Property, Value);
        }
    }

    public abstract class ServerAttri
    {
        public uint eid { get; set; }
        public ushort etype { get; set; }
        public EntityDef entity { get; set; }
        public List<EntityPropertyValue> props { get; set; }

        /// <summary>
        /// Linear scan that returns the first property of that name. The cast unboxes, so T must be
        /// the stored value's exact type; a boxed int read as long throws InvalidCastException.
        /// props must be set before calling.
        /// </summary>
        public T GetValueOrDefault<T>(string propName)
        {
            foreach (var entityProp in props)
            {
                if (entityProp.Property.Name == propName)
                {
                    return (T)entityProp.Value;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Same lookup as GetValueOrDefault but also reports whether the name was found; val stays
        /// default when it was not.
        /// </summary>
        public bool TryGetValue<T>(string propName, out T val)
        {
            val = default(T);
            bool isContain = false;
            foreach (var entityProp in props)
            {
                if (entityProp.Property.Name == propName)
                {
                    isContain = true;
                    val = (T)entityProp.Value;
                    break;
                }
            }
            return isContain;
        }

        /// <summary>
        /// Updates only the components that were found and keeps the rest of tarPos: x 1250 gives
        /// 12.5 on x, y -300 gives -3 on z. Both values must be stored as int, and the result is
        /// true when either was present.
        /// </summary>
        public bool TryGetPosition(ref Vector3 tarPos)
        {
            bool isContain = false;
            int vX;
            if (TryGetValue("x", out vX))
            {
                isContain = true;
                tarPos.x = vX * 0.01f;
            }
            int vZ;
            if (TryGetValue("y", out vZ))
            {
                isContain = true;
                tarPos.z = vZ * 0.01f;
            }

            return isContain;
        }
        
    }

    public class AttachedInfo : ServerAttri
    {
        public override string ToString()
        {
            return string.Format("ai-id:{0},type:{1},ety:{2},props:{3}",
                eid, etype,entity, props == null ? null : Utils.PackList(props, ','));
        }
    }

    public class CellAttachedInfo : AttachedInfo
    {
        /// <summary>
        /// 朝向
        /// </summary>
        public ushort face { get; set; }

        /// <summary>
        /// 逻辑位置X
        /// </summary>
        public int x { get; set; }

        /// <summary>
        /// 逻辑位置Y
        /// </summary>
        public int y { get; set; }
        /// <summary>
        /// HitHash
        /// 不等于0表示静止，相等的范围重叠透明度组合
        /// </summary>
        public uint checkFlag { get; set; }

        public Vector3 position
        {
            // Built on each read from the integer fields: x 1250 and y 400 give (12.5, 0, 4).
            get { return new Vector3(x * 0.01f, 0, y * 0.01f); }
        }

        public override string ToString()
        {
            return string.Format("cai-id:{0},type:{1},ety:{2},x:{3},y:{4},cf:{5},pos:{6},props:{7}",
                eid, etype, entity, x, y, checkFlag, position, props == null ? null : Utils.PackList(props, ','));
        }
    }

    public class BaseAttachedInfo : AttachedInfo
    {
        /// <summary>
        /// 角色唯一标识
        /// </summary>
        public ulong dbid { get; set; }
        public override string ToString()
        {
            return string.Format("bai-id:{0},type:{1},ety:{2},dbid:{3},props:{4}",
                eid, etype, entity, dbid, props == null?null:Utils.PackList(props, ','));
        }
    }

    public class AOIUpdateInfo : ServerAttri
    {
        private bool _vecInitialized = false;
        private Vector3 _vecPosition = new Vector3(0,0,0);
        public ulong aoiFrameId;
        public int aoiReceivedFrame;

        /// <summary>
        /// Computed on first read and cached, so later changes to props do not move it; a missing x
        /// or y reads as 0.
        /// </summary>
        public Vector3 firstPosition
        {
            get
            {
                if (!_vecInitialized)
                {
                    int vX;
                    TryGetValue("x", out vX);
                    int vZ;
                    TryGetValue("y", out vZ);
                    _vecPosition.Set(vX * 0.01f, 0, vZ * 0.01f);
                    _vecInitialized = true;
                }
                return _vecPosition;
            }
        }
    }
    
}
