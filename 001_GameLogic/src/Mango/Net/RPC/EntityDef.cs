using System.Collections.Generic;

namespace Mango.Net.RPC
{
    /// <summary>
    /// One entity type of the definition files: its id (position in the entities list), properties by index and
    /// client, base and cell methods by name and id. Parent is the entity its file includes.
    /// </summary>
    public class EntityDef
    {
        public ushort ID;
        public string Name;
        public string ParentName;
        public EntityDef Parent;
        public Dictionary<ushort, EntityDefProperty> Properties;
        public Dictionary<ushort, EntityDefProperty> AOIProperties;
        public Dictionary<string, EntityDefMethod> ClientMethodsByName;
        public Dictionary<string, EntityDefMethod> BaseMethodsByName;
        public Dictionary<string, EntityDefMethod> CellMethodsByName;
        public Dictionary<ushort, EntityDefMethod> ClientMethodsByID;
        public Dictionary<ushort, EntityDefMethod> BaseMethodsByID;
        public Dictionary<ushort, EntityDefMethod> CellMethodsByID;

        /// <summary>
        /// The base method of the id, looked up here and then up the Parent chain; null when none has it.
        /// </summary>
        public EntityDefMethod TryGetBaseMethod(ushort id)
        {
            return TryGetBaseMethod(id, this);
        }

        public EntityDefMethod TryGetBaseMethod(string name)
        {
            return TryGetBaseMethod(name, this);
        }

        /// <summary>
        /// The base method of the id in where, or else in its parents.
        /// </summary>
        public EntityDefMethod TryGetBaseMethod(ushort id, EntityDef where)
        {
            return Find(where, id, d => d.BaseMethodsByID);
        }

        public EntityDefMethod TryGetBaseMethod(string name, EntityDef where)
        {
            return Find(where, name, d => d.BaseMethodsByName);
        }

        /// <summary>
        /// The client method of the id, looked up here and then up the Parent chain.
        /// </summary>
        public EntityDefMethod TryGetClientMethod(ushort id)
        {
            return TryGetClientMethod(id, this);
        }

        public EntityDefMethod TryGetClientMethod(string name)
        {
            return TryGetClientMethod(name, this);
        }

        public EntityDefMethod TryGetClientMethod(ushort id, EntityDef where)
        {
            return Find(where, id, d => d.ClientMethodsByID);
        }

        public EntityDefMethod TryGetClientMethod(string name, EntityDef where)
        {
            return Find(where, name, d => d.ClientMethodsByName);
        }

        /// <summary>
        /// The cell method of the id, looked up here and then up the Parent chain.
        /// </summary>
        public EntityDefMethod TryGetCellMethod(ushort id)
        {
            return TryGetCellMethod(id, this);
        }

        public EntityDefMethod TryGetCellMethod(string name)
        {
            return TryGetCellMethod(name, this);
        }

        public EntityDefMethod TryGetCellMethod(ushort id, EntityDef where)
        {
            return Find(where, id, d => d.CellMethodsByID);
        }

        public EntityDefMethod TryGetCellMethod(string name, EntityDef where)
        {
            return Find(where, name, d => d.CellMethodsByName);
        }

        private static EntityDefMethod Find<K>(EntityDef where, K key, System.Func<EntityDef, Dictionary<K, EntityDefMethod>> table)
        {
            for (EntityDef def = where; def != null; def = def.Parent)
            {
                EntityDefMethod method;
                var methods = table(def);
                if (key != null && methods != null && methods.TryGetValue(key, out method))
                {
                    return method;
                }
            }
            return null;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
