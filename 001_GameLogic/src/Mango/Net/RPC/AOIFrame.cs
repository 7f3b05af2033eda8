/*
 * Collects one decoded area-of-interest frame. The AOI decoder files each entity record, keyed by
 * entity id, into one of four places: the removal list, the update dictionary, the new-entity
 * dictionary, or the single self slot. A repeated id in either dictionary logs an error and the
 * later entry replaces the earlier one.
 */
using System;
using System.Collections.Generic;

namespace Mango.Net.RPC
{
    public class AOIFrame
    {
        public UInt64 frameID;
        public AOIUpdateInfo myselfUpdateInfo;
        /// <summary>
        /// Removal ids are kept in the order received, and duplicates are not filtered out.
        /// </summary>
        public List<UInt32> removeEidList = new List<UInt32>();
        public Dictionary<UInt32, AOIUpdateInfo> updateEntityDic = new Dictionary<UInt32, AOIUpdateInfo>();
        public Dictionary<UInt32, AOIUpdateInfo> newEntityDic = new Dictionary<UInt32, AOIUpdateInfo>();

        public AOIFrame()
        {

        }

        public void AddRemoveEntity(UInt32 eid)
        {
            removeEidList.Add(eid);
        }

        /// <summary>
        /// Only the last self update of a frame survives, and earlier ones are replaced without a
        /// log.
        /// </summary>
        public void AddMyselfUpdate(AOIUpdateInfo prop)
        {
            myselfUpdateInfo = prop;
        }

        public void AddUpdateEntity(AOIUpdateInfo prop)
        {
            if (updateEntityDic.ContainsKey(prop.eid))
            {
                LoggerHelper.Error("AddUpdateEntity, eid = " + prop.eid + " already exists");
            }
            updateEntityDic[prop.eid] = prop;
        }

        public void AddNewEntity(AOIUpdateInfo prop)
        {
            if (newEntityDic.ContainsKey(prop.eid))
            {
                LoggerHelper.Error("AddNewEntity, eid = " + prop.eid + " already exists");
            }
            newEntityDic[prop.eid] = prop;
        }
    }
}
