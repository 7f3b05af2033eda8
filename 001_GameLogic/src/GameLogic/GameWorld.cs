/*
 * Keeps the client's view of the game world: the local avatar, a table of the other entities keyed
 * by eid, per-type model counters, the current scene and the sync state with the server. Init
 * subscribes to network events. Each AOI frame is split into add, update, delete and avatar events
 * that come back to this class's handlers. Adds are held in two pending caches and turned into
 * entities by Update, which creates every pending bullet or bomb but only one other entity per
 * call. While isLoadingScene is set, adds, updates, cache draining and hit processing are all
 * skipped.
 */
using Mango;
using Mango.Net;
using Mango.Net.RPC;
using System;
using System.Collections.Generic;
using GameLogic.SceneManagement;
using GameLogic.BattleManagement;
using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// Shared through the static Instance, but Entities, Bullets, the hit queue and the loading and
    /// frame flags are static too, so every instance sees the same values.
    /// </summary>
    public class GameWorld
    {
        public const float AOI_FRAME_INTERVAL = 0.1f;

        public float GamePlayRate = 1.0f;
        public static GameWorld Instance = new GameWorld();

        public int MonsterCount { get; set; }           //存储场景怪物数量
        public int OtherPlayerCount { get; set; }       //存储场景玩家数量
        public int BulletCount { get; set; }            //存储场景子弹数量
        /// <summary>
        /// The +1 is the local avatar, which none of the three counters track. For example, 3
        /// monsters, 2 other players and 10 bullets give 16.
        /// </summary>
        public int TotalModelCountInScene
        {
            get { return MonsterCount + OtherPlayerCount + BulletCount + 1; }
        }

        /// <summary>
        /// Called by ClearGameWorldCache and ClearBeforeReconnect. The counters only return to zero
        /// here, so they stay accurate only while every entity's enter and leave goes through
        /// OnEntityEnterWorld and OnEntityLeaveWorld.
        /// </summary>
        private void ClearModelCount()  //清理场景中模型数量，场景离开的时候需要处理
        {
            MonsterCount = 0;
            OtherPlayerCount = 0;
            BulletCount = 0;
        }

        public static float StartTime = 0f;
        /// <summary>
        /// Entities holds every world entity except thePlayer. Bullets is the subset whose
        /// entityType is NormalBullet. OnEntityEnterWorld and OnEntityLeaveWorld keep both tables
        /// in step.
        /// </summary>
        public static Dictionary<uint, EntityBase> Entities = new Dictionary<uint, EntityBase>();
        public static Dictionary<uint, EntityBullet> Bullets = new Dictionary<uint, EntityBullet>();

        /// <summary>
        /// Pending AOI adds, keyed by eid, for entities that do not exist yet. Bullets and bombs go
        /// into the second cache, which is emptied in a single Update; everything else waits here
        /// and is created one entry per Update.
        /// </summary>
        private readonly Dictionary<uint, AOIUpdateInfo> cachedAOINonBulletUpdateInfos = new Dictionary<uint, AOIUpdateInfo>();
        private readonly Dictionary<uint, AOIUpdateInfo> cachedAOIBulletUpdateInfos = new Dictionary<uint, AOIUpdateInfo>();
        public EntityAvatar thePlayer;

        /// <summary>
        /// Set by BeginReconnect and cleared at the end of AttachPlayer. While it is set,
        /// AttachPlayer reuses the existing avatar instead of creating a new one.
        /// </summary>
        public bool isReconneting;  //waiting for reconnect okay, or something wrong directly
        /// <summary>
        /// A value of 0 means no scene has been entered yet. SwitchScene uses this to skip the
        /// loading view for the first scene.
        /// </summary>
        public uint curMapId = 0;
        public uint lastSceneId = 0;

        /// <summary>
        /// Set at the start of SwitchScene. While it is true, AOI adds and updates are discarded
        /// and the pending caches and hit queue are not drained.
        /// </summary>
        public static bool isLoadingScene = false;

        /// <summary>
        /// Drained by UpdateProcessHitList, which handles at most five hits per Update and discards
        /// backlog beyond 20 entries.
        /// </summary>
        public static Queue<HitArg> cachedHitQueue = new Queue<HitArg>();

        /// <summary>
        /// Guards StartFrame so the start request reaches the server once per scene. SwitchScene
        /// resets it.
        /// </summary>
        public static bool aoiFrameStart = false;
        public SceneBase curScene;

        /// <summary>
        /// Both hold Time.time values in seconds: the last timestamp reply and the last timestamp
        /// request.
        /// </summary>
        private float lastSyncTimeTick = 0f;
        private float lastReqTimeSyncTick = 0f;

         

        /// <summary>
        /// Drops pending AOI adds and queued hits and zeroes the counters. It leaves Entities,
        /// Bullets and thePlayer untouched.
        /// </summary>
        public void ClearGameWorldCache()
        {
            cachedAOINonBulletUpdateInfos.Clear();
            cachedAOIBulletUpdateInfos.Clear();
            cachedHitQueue.Clear();
            
            ClearModelCount();
        }

    /* ****************************** aoi frame Handler Section Begin ****************************** */

        private void HandleAOIFrame(AOIFrame frameInfo)
        {
            // A null frame is ignored.
            if (frameInfo == null)
            {
                return;
            }

            AOIUpdateInfo avatarInfo = frameInfo.myselfUpdateInfo;
            Dictionary<uint, AOIUpdateInfo> addDic = frameInfo.newEntityDic;
            Dictionary<uint, AOIUpdateInfo> updateDic = frameInfo.updateEntityDic;
            List<uint> removeList = frameInfo.removeEidList;

            // The frame's parts are raised as separate events in this order: add, update, delete,
            // then the local avatar. Init registers this class's own handlers for each of them.
            EventDispatcher.TriggerEvent("PlutoEvents.AOIAdd", addDic);
            EventDispatcher.TriggerEvent("PlutoEvents.AOIUpdate", updateDic);
            EventDispatcher.TriggerEvent("PlutoEvents.AOIDelete", removeList);
            EventDispatcher.TriggerEvent("PlutoEvents.AOIAvatarUpdate", avatarInfo);
        }

        private void HandleAOIDelete(List<uint> removeList)
        {
            if (removeList.IsNullOrEmpty())
            {
                return;
            }

            for (var i = 0; i < removeList.Count; i++)
            {
                uint eid = removeList[i];

                // Removing the eid from both caches first cancels an entity that was added and
                // then removed before Update created it. In that case GetEntity finds nothing and
                // the loop moves on.
                if (cachedAOIBulletUpdateInfos.ContainsKey(eid))
                {
                    cachedAOIBulletUpdateInfos.Remove(eid);
                }

                if (cachedAOINonBulletUpdateInfos.ContainsKey(eid))
                {
                    cachedAOINonBulletUpdateInfos.Remove(eid);
                }

                EntityBase entity = GetEntity(eid);
                if (!entity) 
                {
                    continue;
                }
                // The flag is set before the entity's OnLeaveWorld runs. OnEntityLeaveWorld then
                // updates the counters and removes the eid from Entities and Bullets.
                entity.isLeavingWorld = true;
                entity.OnLeaveWorld();
                OnEntityLeaveWorld(eid);
                
                // Raised after removal, so a listener that looks up this eid gets null.
                EventDispatcher.TriggerEvent("LogicEvent.SceneEvent.EntityLeaveWorld", eid);
            }
        }

        private void HandleAOIAdd(Dictionary<uint, AOIUpdateInfo> toUpdateList)
        {
            if (toUpdateList.IsNullOrEmpty())
            {
                return;
            }
            // Adds that arrive during a scene load are dropped, not cached. Entities created later
            // must come from a later add.
            if (isLoadingScene)
            {
                return;
            }

            foreach (KeyValuePair<uint, AOIUpdateInfo> kv in toUpdateList)
            {
                uint eid = kv.Key;
                AOIUpdateInfo type = kv.Value;

                // The local avatar is updated only through the avatar event, so its eid is
                // skipped. thePlayer must be non-null here.
                if (eid == thePlayer.eid)
                {
                    continue;
                }
                // Duplicate adds are only logged. The first check catches eids that already exist;
                // the second also catches eids still waiting in either pending cache, so Add below
                // never meets an existing key.
                EntityBase hasEnt = GetEntity(eid);
                if (hasEnt != null)
                {
                    LoggerHelper.Debug("已经创建了Entity，后端再次发来Add信息， eid：  " + eid, true);   //这种情况相当于后端自己保违背了aoi的基本性质，即一个实体不会重复出现在超过1个的AOI广播中
                }
                else if (Entities.ContainsKey(eid) || cachedAOINonBulletUpdateInfos.ContainsKey(eid) || cachedAOIBulletUpdateInfos.ContainsKey(eid))
                {
                    LoggerHelper.Debug("场景中已有Entity，后端再次发来Add信息， eid：  " + eid, true);
                }
                else if (type.etype != (ushort)CLIENT_AOI_ETYPE.ENTITY_TYPE_BULLET && type.etype != (ushort)CLIENT_AOI_ETYPE.ENTITY_TYPE_BOMB)   //不是子弹，不是炸弹
                {
                    cachedAOINonBulletUpdateInfos.Add(eid, type);
                }
                else
                {
                    cachedAOIBulletUpdateInfos.Add(eid, type);
                }
            }
        }

        private void HandleAOIUpdate(Dictionary<uint, AOIUpdateInfo> toUpdateList)
        {
            if (toUpdateList.IsNullOrEmpty())
            {
                return;
            }

            // Updates during a load are dropped. Updates for eids still waiting in a pending cache
            // are dropped as well, because GetEntity finds no entity for them yet.
            if (isLoadingScene)
                return;

            foreach (KeyValuePair<uint, AOIUpdateInfo> kv in toUpdateList)
            {
                uint eid = kv.Key;
                AOIUpdateInfo type = kv.Value;

                if (eid == thePlayer.eid)
                {
                    continue;
                }

                EntityBase entity = GetEntity(eid);
                if (entity != null)
                {
                    entity.SynEntityAttrs(type);
                }
            }
        }

        /// <summary>
        /// Reads the avatar through Instance rather than this. With no avatar it only logs, and the
        /// log reads avatarInfo.eid.
        /// </summary>
        private void HandleAvatarAOIUpdate(AOIUpdateInfo avatarInfo)
        {
            EntityAvatar entity = Instance.thePlayer;
            if (entity)
            {
                entity.SynEntityAttrs(avatarInfo);
            }
            else
            {
                LoggerHelper.Error("avatar not exist, eid=" + avatarInfo.eid, true);
            }
        }

    /* ******************************* aoi frame Handler Section End ******************************* */

        public void Update()
        {
            // Every pending bullet is created first, then at most one other entity, then up to
            // five queued hits.
            UpdateAoiNewBullet();
            UpdateAoiNewEntity();
            UpdateProcessHitList();
        }



        private void UpdateProcessHitList()
        {
            if (isLoadingScene)
                return;

            // At most five hits are handled per call. Hits dequeued while more than 20 remain are
            // discarded unhandled. For example, with 30 queued, the first 9 are dropped (29 down
            // to 21 left), the next 5 are handled (20 down to 16 left), and 16 stay for the next
            // call.
            int successCount = 0;
            while (cachedHitQueue.Count > 0)
            {
                HitArg ha = cachedHitQueue.Dequeue();
                if (cachedHitQueue.Count > 20)
                {
                    continue;
                }
                BattleManagerBase.OnEntityHit(ha);
                successCount++;
                if (successCount >= 5)
                {
                    break;
                }
            }
        }

        private void UpdateAoiNewEntity()
        {
            if (cachedAOINonBulletUpdateInfos.IsNullOrEmpty())
            {
                return;
            }

            if (isLoadingScene)
            {
                return;
            }

            uint eid = 0;
            AOIUpdateInfo info = null;
            // Takes the first entry in the dictionary's enumeration order and leaves the loop. The
            // removal happens afterwards because changing a Dictionary during foreach throws. With
            // N entries pending, creating them all takes N Update calls.
            foreach (KeyValuePair<uint, AOIUpdateInfo> kv in cachedAOINonBulletUpdateInfos)
            {
                eid = kv.Key;
                info = kv.Value;
                break;
            }

            // Removed before creation, so a failed or rejected creation is not retried.
            cachedAOINonBulletUpdateInfos.Remove(eid);
            DoAoiNewEntity(info);
        }

        private void UpdateAoiNewBullet()
        {
            if (cachedAOIBulletUpdateInfos.IsNullOrEmpty())
            {
                return;
            }

            if (isLoadingScene)
            {
                return;
            }

            // Every pending bullet and bomb is created in this one call. The cache is cleared only
            // after the loop, since changing it during foreach would throw.
            foreach (KeyValuePair<uint, AOIUpdateInfo> kv in cachedAOIBulletUpdateInfos)
            {
                AOIUpdateInfo info = kv.Value;
                DoAoiNewEntity(info);
            }

            cachedAOIBulletUpdateInfos.Clear();
        }

        /// <summary>
        /// The server's AOI entity type (Mango.Net.RPC.CLIENT_AOI_ETYPE, numbered apart from EntityType) as the
        /// client's EntityType; Unknown for any other value.
        /// </summary>
        private static EntityType ToEntityType(ushort aoiType)
        {
            switch ((CLIENT_AOI_ETYPE)aoiType)
            {
                case CLIENT_AOI_ETYPE.ENTITY_TYPE_PLAYER: return EntityType.OtherPlayer;
                case CLIENT_AOI_ETYPE.ENTITY_TYPE_MONSTER: return EntityType.Monster;
                case CLIENT_AOI_ETYPE.ENTITY_TYPE_BULLET: return EntityType.NormalBullet;
                case CLIENT_AOI_ETYPE.ENTITY_TYPE_TRAP: return EntityType.Trap;
                case CLIENT_AOI_ETYPE.ENTITY_TYPE_BEAST: return EntityType.Beast;
                case CLIENT_AOI_ETYPE.ENTITY_TYPE_DROP: return EntityType.Drop;
                case CLIENT_AOI_ETYPE.ENTITY_TYPE_BOMB: return EntityType.Bomb;
                default: return EntityType.Unknown;
            }
        }

        private void DoAoiNewEntity(AOIUpdateInfo info)
        {
            EntityBase entity = GetEntity(info.eid);
            if (entity)
            {
                LoggerHelper.Error("entity already exists, eid=" + info.eid, false);
                return;
            }

            // etype is the server's AOI type, mapped to EntityType; any value not listed below is
            // logged and ignored.
            EntityType type = ToEntityType(info.etype);

            switch (type)
            {
                case EntityType.NormalBullet:
                    entity = new EntityBullet();
                    break;
                case EntityType.Monster:
                    entity = new EntityMonster();
                    break;
                case EntityType.OtherPlayer:
                    entity = new EntityPlayer();
                    break;
                case EntityType.Trap:
                    entity = new EntityTrap();
                    break;
                case EntityType.Drop:
                    entity = new EntityDrop();
                    break;
                case EntityType.Beast:
                    entity = new EntityBeast();
                    break;
                case EntityType.Bomb:
                    entity = new EntityBomb();
                    break;
                default:
                    entity = null;
                    LoggerHelper.Error("etype非法:" + info.etype + ", eid=" + info.eid, false);
                    return;
            }
            // face and configID are read from the info by key and fall back to their defaults when
            // absent.
            entity.eid = info.eid;
            entity.etype = info.etype;
            entity.entity = info.entity;
            entity.face = info.GetValueOrDefault<ushort>("face");
            entity.configId = info.GetValueOrDefault<uint>("configID");
            entity.position = info.firstPosition;
            entity.AOIFrameId = info.aoiFrameId;
            // createdFrame is the Unity frame of creation, and receivedFrame is the frame in which
            // the AOI data arrived. For example, received at 100 and created at 103 means the add
            // waited 3 frames in the cache.
            entity.createdFrame = Time.frameCount;
            entity.receivedFrame = info.aoiReceivedFrame;

            // Registering first means GetEntity already returns this entity while SynEntityAttrs
            // and OnEnterWorld run.
            OnEntityEnterWorld(entity);

            entity.SynEntityAttrs(info);

            entity.OnEnterWorld();

            EventDispatcher.TriggerEvent<EntityBase>("LogicEvent.SceneEvent.NewEntityEnteredWorld", entity);
        }

        /// <summary>
        /// Public entry used by DoAoiNewEntity. The eid is rejected with a log if GetEntity already
        /// returns something for it, which includes the local avatar's eid. Only OtherPlayer,
        /// Monster and NormalBullet are counted; other types are only stored in Entities.
        /// </summary>
        public void OnEntityEnterWorld(EntityBase entity)
        {
            EntityBase origin = GetEntity(entity.eid);
            if (origin != null)
            {
                LoggerHelper.Error("on enter world, entity with same id exists:" + entity.eid, true);
                return;
            }

            if (entity.entityType == EntityType.OtherPlayer)
            {
                OtherPlayerCount++;
            }
            else if (entity.entityType == EntityType.Monster)
            {
                MonsterCount++;
            }
            else if (entity.entityType == EntityType.NormalBullet)
            {
                BulletCount++;
                // The as cast yields null if a NormalBullet entity is not an EntityBullet; that
                // null is still stored under the eid.
                Bullets.Add(entity.eid, entity as EntityBullet);
            }

            Entities.Add(entity.eid, entity);
        }

        /// <summary>
        /// Mirrors OnEntityEnterWorld's counters and tables. An eid with no entity does nothing.
        /// </summary>
        private void OnEntityLeaveWorld(uint eid)
        {
            EntityBase entity = GetEntity(eid);

            if (entity == null)
            {
                return;
            }

            if (entity.entityType == EntityType.OtherPlayer)
            {
                OtherPlayerCount--;
            }
            else if (entity.entityType == EntityType.Monster)
            {
                MonsterCount--;
            }
            else if (entity.entityType == EntityType.NormalBullet)
            {
                BulletCount--;
                Bullets.Remove(eid);
            }
            
            Entities.Remove(eid);
        }

        /// <summary>
        /// Ignores null info and eids with no entity.
        /// </summary>
        public void OnOtherEntityAttriSync(AttachedInfo info)
        {
            if (info == null) return;

            EntityBase entity = GetEntity(info.eid);

            if (entity)
            {
                entity.SynEntityAttrs(info);
            }
        }


        public Transform theTransform
        {
            get
            {
                if (thePlayer)
                {
                    return thePlayer.Transform;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// On a normal attach, any old avatar is detached and a fresh EntityAvatar is created. On
        /// reconnect, the avatar kept by ClearBeforeReconnect is refreshed, AOI sync is restarted
        /// at once and a notice is shown. Only a normal attach sends the device report. Either way,
        /// isReconneting ends up false.
        /// </summary>
        public void AttachPlayer(BaseAttachedInfo baseInfo)
        {
            if (!isReconneting)  //重连时不用detach
            {
                DetachPlayer();
                thePlayer = new EntityAvatar();
            }
            thePlayer.SetEntityInfo(baseInfo);
            thePlayer.entity = baseInfo.entity;
            EventDispatcher.TriggerEvent("LogicEvent.LoginEvent.EntityAttachOK");
            
            if (isReconneting)
            {
                ServerProxy.Instance.StartFrame(thePlayer.eid);
                
                LuaSystem.Instance.ShowStaticText("重连成功");
            }
            else
            {
                DeviceSendReq();
            }

            isReconneting = false;
        }

        /// <summary>
        /// Collects device details as strings, packs them into a Lua table and sends them through
        /// the avatar's RPC, so thePlayer must already exist.
        /// </summary>
        void DeviceSendReq()
        {
            Dictionary<string, string> dicDevice = new Dictionary<string, string>();
            dicDevice.Add("did", SystemInfo.deviceUniqueIdentifier);
            dicDevice.Add("game_version", "0.0.1");
            dicDevice.Add("os", SystemInfo.operatingSystem);
            dicDevice.Add("device_name", SystemInfo.deviceName);
            dicDevice.Add("mno", SystemInfo.deviceType.ToString());
            // Width and height joined by an asterisk, for example 1920*1080.
            dicDevice.Add("screen", Screen.width + "*" + Screen.height);

            string network_name = string.Empty;

            // LAN reachability is reported as WIFI and carrier data as 4G. With no reachability,
            // the value stays an empty string.
            if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
            {
                network_name = "WIFI";
            }

            if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                network_name = "4G";
            }

            string networkOperator = string.Empty;
            networkOperator = "android";
            dicDevice.Add("device", networkOperator);
            dicDevice.Add("nm", network_name);

            dicDevice.Add("rawfnpid", SdkSystem.Instance.GetRawFnPid());

            LuaTable table;
            Utils.PackLuaTable(dicDevice, out table);
            thePlayer.RpcCall("DeviceSendReq", table);
        }

        /// <summary>
        /// Only gameType is passed to the StartFight RPC.
        /// </summary>
        public void ChooseWeaponAndStartGame(byte weapon, uint gameType)
        {
            thePlayer.RpcCall("StartFight", gameType);
        }

        /// <summary>
        /// DO NOT use for DESTORY! Use OnLeaveWorld instead.
        /// </summary>
        public void DetachPlayer()
        {
            // Does nothing when there is no avatar. Otherwise the avatar's OnLeaveWorld runs
            // before the reference is dropped.
            if (thePlayer != null)
            {
                thePlayer.OnLeaveWorld();
                thePlayer = null;
            }
        }

        /// <summary>
        /// Must run before AOI or timestamp events arrive, or they reach no handler here. Release
        /// removes the same listeners.
        /// </summary>
        public void Init()
        {
            EventDispatcher.AddEventListener<AOIFrame>("PlutoEvents.AOI", HandleAOIFrame);
            EventDispatcher.AddEventListener<List<uint>>("PlutoEvents.AOIDelete", HandleAOIDelete);
            EventDispatcher.AddEventListener<Dictionary<uint, AOIUpdateInfo>>("PlutoEvents.AOIAdd", HandleAOIAdd);
            EventDispatcher.AddEventListener<Dictionary<uint, AOIUpdateInfo>>("PlutoEvents.AOIUpdate", HandleAOIUpdate);
            EventDispatcher.AddEventListener<AOIUpdateInfo>("PlutoEvents.AOIAvatarUpdate", HandleAvatarAOIUpdate);
            EventDispatcher.AddEventListener<uint>("LogicEvent.SceneEvent.SceneIdChanged", SwitchScene);
            EventDispatcher.AddEventListener("PlutoEvents.Timestamp.Req", RequestServerTimestamp);
            EventDispatcher.AddEventListener<byte, uint>("PlutoEvents.Timestamp.Resp", OnGetServerTimestamp);
            EventDispatcher.AddEventListener<AttachedInfo>("PlutoEvents.OtherEntityAttriSync", OnOtherEntityAttriSync);
            EventDispatcher.AddEventListener<string>("PlutoEvents.ReconnectKey", ServerProxy.Instance.ReConnectKeyHandler);
            EventDispatcher.AddEventListener("FrameworkEvent.NetworkEvent.ReconnectKeyNotExist", OnReconnectKeyNotExist);

            MangoTime.Instance.InitTimeFromServer();
        }

        public void Release()
        {
            EventDispatcher.RemoveEventListener<AttachedInfo>("PlutoEvents.OtherEntityAttriSync", OnOtherEntityAttriSync);
            EventDispatcher.RemoveEventListener<byte, uint>("PlutoEvents.Timestamp.Resp", OnGetServerTimestamp);
            EventDispatcher.RemoveEventListener("PlutoEvents.Timestamp.Req", RequestServerTimestamp);
            EventDispatcher.RemoveEventListener<uint>("LogicEvent.SceneEvent.SceneIdChanged", SwitchScene);
            EventDispatcher.RemoveEventListener<AOIFrame>("PlutoEvents.AOI", HandleAOIFrame);
            EventDispatcher.RemoveEventListener<List<uint>>("PlutoEvents.AOIDelete", HandleAOIDelete);
            EventDispatcher.RemoveEventListener<Dictionary<uint, AOIUpdateInfo>>("PlutoEvents.AOIAdd", HandleAOIAdd);
            EventDispatcher.RemoveEventListener<Dictionary<uint, AOIUpdateInfo>>("PlutoEvents.AOIUpdate", HandleAOIUpdate);
            EventDispatcher.RemoveEventListener<AOIUpdateInfo>("PlutoEvents.AOIAvatarUpdate", HandleAvatarAOIUpdate);
            EventDispatcher.RemoveEventListener<string>("PlutoEvents.ReconnectKey", ServerProxy.Instance.ReConnectKeyHandler);
            EventDispatcher.RemoveEventListener("FrameworkEvent.NetworkEvent.ReconnectKeyNotExist", OnReconnectKeyNotExist);

            // Release also drops the avatar after unsubscribing.
            DetachPlayer();
        }


        /// <summary>
        /// The avatar is checked first because it is never stored in Entities. thePlayer.eid is
        /// read unconditionally, so thePlayer must be non-null.
        /// </summary>
        public EntityBase GetEntity(uint id)
        {
            if (id == thePlayer.eid)
            {
                return thePlayer;
            }
            if (Entities.ContainsKey(id))
            {
                return Entities[id];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// If the id is the avatar's but the avatar is not a T, the lookup falls through to
        /// Entities. Any result that is not a T is returned as null.
        /// </summary>
        public T GetEntity<T>(uint id) where T : EntityBase
        {
            EntityBase entity = null;
            if (id == thePlayer.eid && thePlayer is T)
            {
                entity = thePlayer;
            }
            else if (Entities.ContainsKey(id))
            {
                entity = Entities[id];
            }

            if (entity is T)
            {
                return entity as T;
            }
            else
            {
                return null;
            }
        }

        public List<EntityBase> GetEntitiesButSelf()
        {
            return GetEntitiesButSelf<EntityBase>();
        }

        /// <summary>
        /// Entities never holds thePlayer, so the avatar is excluded by construction. Entries must
        /// be a T and pass the entity's truth test.
        /// </summary>
        public List<T> GetEntitiesButSelf<T>() where T : EntityBase
        {
            List<T> result = new List<T>();
            foreach (KeyValuePair<uint, EntityBase> kvp in Entities)
            {
                if ((kvp.Value is T) && kvp.Value)
                {
                    result.Add(kvp.Value as T);
                }
            }
            return result;
        }

        public LuaGameDataItem curMapData
        {
            get
            {
                if (curScene != null && curScene.mapData != null)
                {
                    return curScene.mapData;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// The map config's int "type" is cast to MapType. Unknown is returned when there is no
        /// scene or map data.
        /// </summary>
        public MapType curMapType
        {
            get
            {
                if (curMapData != null)
                {
                    return (MapType)curMapData.GetValue<int>("type");
                }
                else
                {
                    return MapType.Unknown;
                }
            }
        }

        public TimerManager GetTimerManager()
        {
            return curScene != null ? curScene.mapTimer : null;
        }

        /// <summary>
        /// Ids of 0 and the current id are ignored, though the log and the warning above still
        /// fire. For example, switching from 1001 to 1002 sets lastSceneId to 1001 and curMapId to
        /// 1002, then unloads before loading 1002.
        /// </summary>
        public void SwitchScene(uint newSceneId)
        {
            LoggerHelper.Info("[设置场景] cur=" + curMapId + ", new=" + newSceneId, false);

            if (isLoadingScene)
                LoggerHelper.Warning("切景过程中, 后端要求再次切景", false);

            if (newSceneId == 0 || newSceneId == curMapId)
            {
                return;
            }

            LuaGameDataItem mapData = LuaGameDataControler.Instance.GetDataItem("MapData", (int)newSceneId);
            // The loading view appears only when the map config has showLoading equal to 1 and a
            // scene was already loaded.
            if (mapData != null && mapData.GetValue<int>("showLoading") == 1 && curMapId != 0)
            {
                LuaSystem.Instance.ShowLoadingView();
            }
            // Set before unloading, so AOI adds arriving during the switch are dropped instead of
            // cached for the old scene.
            isLoadingScene = true;
            // Lets StartFrame send its start request again once the new scene is ready.
            aoiFrameStart = false;

            lastSceneId = curMapId;
            curMapId = newSceneId;

            EventDispatcher.TriggerEvent("LogicEvent.SceneEvent.OldSceneUnloded", lastSceneId, newSceneId);

            UnloadCurrentScene(() => 
            {
                AssetLoader.LoadScene(newSceneId);
            });
        }

        private void UnloadCurrentScene(Action action)
        {
            // Caches, billboards and entity teardown are handled only when a scene is loaded.
            // Entities are told to leave directly, without OnEntityLeaveWorld, and both tables are
            // then cleared as a whole.
            if (curScene != null)
            {
                ClearGameWorldCache();

                BillBoardSystem.Instance.ReleaseAllBillboard();

                foreach (KeyValuePair<uint, EntityBase> kv in Entities)
                {
                    EntityBase entity = kv.Value;
                    if (entity)
                    {
                        entity.isLeavingWorld = true;
                        entity.OnLeaveWorld();
                    }
                }
            }

            // Clearing happens whether or not a scene was loaded, and only then does the load
            // action run.
            Bullets.Clear();
            Entities.Clear();

            curScene = null;

            action.SafeInvoke();
        }

        public void StartFrame()  //进入场景后，确认entity可用才会发送
        {
            if (aoiFrameStart) //防止被外界重复调用后重复发给后端
                return;
            
            // With no avatar nothing is sent and aoiFrameStart stays false, so a later call can
            // try again. The avatar's position is updated before sync is requested.
            if (thePlayer != null)
            {
                thePlayer.UpdatePosition();

                ServerProxy.Instance.StartFrame(thePlayer.eid);
                aoiFrameStart = true;

                LoggerHelper.Debug("[Login-Step 7/7, FINISHED] C->S 场景加载完毕, 客户端请求开始同步(38), 完成进入游戏 [Client End]", false);
            }
        }

        /// <summary>
        /// Sends the request and records when it went out.
        /// </summary>
        public void RequestServerTimestamp()
        {
            ServerProxy.Instance.GetTimestamp();
            lastReqTimeSyncTick = Time.time;
        }

        /// <summary>
        /// The server value is passed on as an int; the type byte is not used.
        /// </summary>
        public void OnGetServerTimestamp(byte type, uint value){
            MangoTime.Instance.SetTimeFromServer((int)value);

            lastSyncTimeTick = Time.time;
        }

        /// <summary>
        /// Queues the action on the current scene's mapTimer via AddTimer with a first argument of
        /// 0. It does nothing when the action, scene or timer is missing.
        /// </summary>
        public void Invoke(Action action)
        {
            if (action == null || curScene == null || curScene.mapTimer == null)
            {
                return;
            }

            curScene.mapTimer.AddTimer(0, action);
        }


        /// <summary>
        /// Entities are cleared before the key is sent, and isReconneting then makes the next
        /// AttachPlayer reuse the avatar. Returns whether ServerProxy reports the key as sent.
        /// </summary>
        public bool BeginReconnect()
        {
            LoggerHelper.Info("断线重连", false);

            ClearBeforeReconnect();
            isReconneting = true;
            bool isSentSucc = ServerProxy.Instance.SendReConnectKey();
            return isSentSucc;
        }

        private void ClearBeforeReconnect()
        {
            // Unlike unloading a scene, this leaves the AOI caches untouched.
            foreach (EntityBase e in Entities.Values)
            {
                e.isLeavingWorld = true;
                e.OnLeaveWorld();
            }
            Entities.Clear();
            Bullets.Clear();
            ClearModelCount();

            // Touches the kept avatar, so thePlayer must be non-null here.
            thePlayer.propHasInitSet.Clear();
        }

        private void OnReconnectKeyNotExist()
        {
            // Confirming restarts the game through the SDK; cancelling quits the application.
            LuaSystem.Instance.ShowConfirmBox("重连失败，是否重启游戏？", "系统提示", "确定", "取消", (bool res) =>
            {
                if (res)
                {
                    SdkSystem.Instance.RestartGame();
                }
                else
                {
                    Application.Quit();
                }
            });
        }
    }
}
