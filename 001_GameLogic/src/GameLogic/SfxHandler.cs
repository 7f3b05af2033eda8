/*
 * Plays and removes table-defined visual effects for one actor. A play request looks up FXData,
 * applies conflict and group rules, and then loads the prefab asynchronously. During loading, the
 * request is kept in m_loadingFxQueue under a sequence id. When the load callback succeeds, the
 * request moves into m_curFxObjDic under fx id and instance id, and into m_loadedFxQueue ordered
 * by end time. Update destroys effects once their end time passes and runs delayed play and remove
 * requests queued by time. A removal that arrives while an effect is still loading only flags it,
 * and the load callback then destroys the object.
 */
using System;
using System.Collections.Generic;
using MS;
using UnityEngine;
using Mango.GameData;
using Mango;
using System.Linq;

namespace GameLogic
{
	public sealed class SfxHandler : MonoBehaviour
	{
		/// <summary>
		/// Bone lookups by name, with failed lookups stored as null; it is cleared by
		/// RefreshTransformNodes.
		/// </summary>
		private readonly Dictionary<string, Transform> m_locationDic = new Dictionary<string, Transform> ();
		/// <summary>
		/// Group id to loaded effects. It is filled only for effects with a nonzero isStatic and a
		/// nonzero group, and is read by RemoveFXByGroup.
		/// </summary>
		private readonly Dictionary<int, List<FxObject>> m_groupFXList = new Dictionary<int, List<FxObject>> ();
		//记录到当前播放了多少个粒子
		private readonly Dictionary<int, Dictionary<int, FxObject>> m_curFxObjDic = new Dictionary<int, Dictionary<int, FxObject>> ();
		//记录已经载入了的fx, 保存的是instance id
		private readonly KeyedPriorityQueue<int, FxObject, float> m_loadedFxQueue = new KeyedPriorityQueue<int, FxObject, float> ();
		/// <summary>
		/// Taken around changes to the loaded queue in Update and ExtendLoadedFxDuration, and
		/// around the loading-queue swap in ExtendLodingFxDuration.
		/// </summary>
		readonly object m_FxQueueLock = new object ();
		//记录所有正在载入的fx, 保存的是seq id
		private readonly Dictionary<int, FxObject> m_loadingFxQueue = new Dictionary<int, FxObject> ();
		/// <summary>
		/// Absolute due time (Time.time seconds) to fx ids. Requests made at exactly the same due
		/// time share one list.
		/// </summary>
		private readonly Dictionary<float, List<int>> delayToRemoveCahce = new Dictionary<float, List<int>> ();
		//fxId --> delayInfo
		private readonly Dictionary<int, float> delayToPlayCache = new Dictionary<int, float> ();
		/// <summary>
		/// Play argument stored for each pending delayed play. It is removed when that play fires
		/// or is cancelled.
		/// </summary>
		private readonly Dictionary<int, FxPlayArg> delayToPlayArgCahce = new Dictionary<int, FxPlayArg> ();
		public EntityBase theOwner;
		Transform cachedTransform;
		Transform fxRootTransform;

		/// <summary>
		/// When true, the low-quality resource path is preferred; otherwise it is only a fallback.
		/// </summary>
		static readonly bool UseLowFx = false;

		/// <summary>
		/// Pre-incremented, so the first loading request gets id 1.
		/// </summary>
		int seqCounter = 0;
		float sfxScaleRatio = 1f;

		void Start ()
		{
			RefreshTransformNodes ();
		}

		public void RefreshTransformNodes ()
		{
			// Assumes an ActorBase on the same GameObject. Without an entity, effects attach to
			// the actor's own transform and fxRootTransform keeps whatever value it had.
			var actor = this.GetComponent<ActorBase> ();
			theOwner = actor.GetEntity ();
			if (theOwner) {
				cachedTransform = theOwner.Transform;
				fxRootTransform = theOwner.FxRoot;
			} else {
				cachedTransform = actor.transform;
			}
			UpdateSfxScale ();
			// Cached bones belong to the previous transform, so they are dropped.
			m_locationDic.Clear ();
		}

		public void UpdateSfxScale ()
		{
			sfxScaleRatio = 1f;
			if (theOwner) {
				var upgradeData = theOwner.GetPlayerUpgradeData ();
				if (upgradeData == null)
					return;
				// The upgrade data holds the ratio in thousandths, so 1500 becomes a scale of 1.5.
				// If there is no upgrade data, the ratio stays 1.
				sfxScaleRatio = upgradeData.sfxScaleRatio * 0.001f;
			}
		}

		void Update ()
		{
			// The loop stops at the first peeked effect that has not yet expired, and handles as
			// many expired effects as it reaches in one frame.
			while (m_loadedFxQueue.Count > 0) {
				FxObject fxObj;
				float curTime = Time.time;

				lock (m_FxQueueLock)
					fxObj = m_loadedFxQueue.Peek ();

				if (curTime < fxObj.endTime)
					break;

				lock (m_FxQueueLock)
					m_loadedFxQueue.Dequeue ();

				// The removal callback gets the object and its instance id before the object is
				// destroyed.
				fxObj.actWhenRemove.SafeInvoke (fxObj.go, fxObj.guid);
				RemoveFX (fxObj);
			}

			UpdateCachedSfx ();
		}

		void UpdateCachedSfx ()
		{
			if (delayToPlayCache.Count == 0 && delayToRemoveCahce.Count == 0)
				return;

			List<int> toPlayList = new List<int> ();
			List<float> toRemove = new List<float> ();

			float curTime = Time.time;
			// Due ids are collected first and removed from the cache afterwards, because a
			// dictionary cannot be changed while it is being enumerated.
			foreach (var pair in delayToPlayCache) {
				var fxId = pair.Key;
				var delay = pair.Value;
				if (delay <= curTime) {
					toPlayList.Add (fxId);
				}
			}

			foreach (var fxId in toPlayList) {
				if (delayToPlayCache.ContainsKey (fxId))
					delayToPlayCache.Remove (fxId);
			}

			// A due removal also cancels pending plays of the same ids, including plays that
			// became due this frame. For example, if a play is due at 2.0, a removal is due at 1.9
			// and the frame runs at 2.1, the effect is never played.
			foreach (var pair in delayToRemoveCahce) {
				if (pair.Key <= curTime) {
					toRemove.Add (pair.Key);

					var fxIds = delayToRemoveCahce [pair.Key];
					foreach (var fxId in fxIds) {
						if (toPlayList.Contains (fxId)) {
							toPlayList.Remove (fxId);
						}
						if (delayToPlayCache.ContainsKey (fxId)) {
							delayToPlayCache.Remove (fxId);
							delayToPlayArgCahce.Remove (fxId);
						}
					}
				}
			}
			if (!toPlayList.IsNullOrEmpty () || !toRemove.IsNullOrEmpty ()) {
				var debugInfo = new Dictionary<float, List<int>> ();
				foreach (var next in toRemove) {
					debugInfo [next] = delayToRemoveCahce [next];
				}
			}
			if (!toPlayList.IsNullOrEmpty ()) {
				// Plays run before removals, but ids that a due removal cancelled have already
				// been taken out of toPlayList.
				DoDelayPlaySfx (toPlayList);
			}
			if (!toRemove.IsNullOrEmpty ()) {
				DoDelayRemoveSfxs (toRemove);
			}
		}

		void DoDelayPlaySfx (List<int> fxIdList)
		{
			// Each id goes through the owner entity's PlayFx when there is one, otherwise through
			// this component if it still exists. Its stored argument is consumed either way.
			foreach (var fx in fxIdList) {
				FxPlayArg arg = null;
				if (delayToPlayArgCahce.ContainsKey (fx)) {
					arg = delayToPlayArgCahce [fx];
					delayToPlayArgCahce.Remove (fx);
				}
				if (theOwner) {
					theOwner.PlayFx (fx, arg);
				} else if (this) {
					PlayFx (fx, arg);
				}
			}
		}

		/// <summary>
		/// Every id in each due bucket is fully removed, including instances already playing, and
		/// then the bucket is deleted.
		/// </summary>
		void DoDelayRemoveSfxs (List<float> toRemove)
		{
			foreach (var next in toRemove) {
				var fxIds = delayToRemoveCahce [next];
				foreach (var fxId in fxIds) {
					RemoveFXs (fxId);
				}
				delayToRemoveCahce.Remove (next);
			}
			toRemove.Clear ();
		}

		/// <summary>
		/// Conflict effects allow a single live id. If an instance is loaded, EXTEND pushes back
		/// the end time of the first one and returns, while any other replace type removes all
		/// instances and plays anew. If the id is only loading, no new request is made, and EXTEND
		/// pushes back that request's end time. Any nonzero group first clears the tracked effects
		/// of that group.
		/// </summary>
		void PlayFX (FXData fx, FxPlayArg arg = null)
		{
			string fxResPath = GetFxResPath (fx);
			if (string.IsNullOrEmpty (fxResPath))
				return;
			if (fx.isConflict == FXConflict.Conflict) {
				// 如果中招成功则 新粒子特效只有替换
				if (m_curFxObjDic.ContainsKey (fx.id) && m_curFxObjDic [fx.id] != null && m_curFxObjDic [fx.id].Count > 0) {
					if (fx.replaceType == FxReplaceType.EXTEND) {
						ExtendLoadedFxDuration (fx);
						return;
					} else {
						RemoveFXs (fx.id);
					}
				} else {
					foreach (var pair in m_loadingFxQueue) {
						FxObject fxObj = pair.Value;
						if (fxObj.fxData.id == fx.id) {
							if (fx.replaceType == FxReplaceType.EXTEND) {
								ExtendLodingFxDuration (pair.Key);
							}
							return;
						}
					}
				}
			}

			if (fx.group != 0) {
				RemoveFXByGroup (fx.group);
			}
			DoPlayFx (fx, arg, fxResPath);
		}

		void DoPlayFx (FXData fx, FxPlayArg toPlay, string fxResPath)
		{
			float curTime = Time.time;
			int curSeqId = ++seqCounter;
			float duration;
			// A duration of -1 in the argument means the table duration is used.
			if (toPlay != null && toPlay.durationInSec != -1) {
				duration = toPlay.durationInSec;
			} else {
				duration = GetDurationInSec (fx);
			}
			// endTime is fixed here, so loading time counts against the effect's lifetime.
			var fxObj = new FxObject {
				fxResPath = fxResPath,
				startTime = curTime,
				endTime = curTime + duration,
				fxData = fx,
				loadingStatus = InitFlag.initalizing,
				scale = sfxScaleRatio
			};

			if (toPlay != null) {
				fxObj.scale *= toPlay.scaleRatio;
				fxObj.actWhenRemove = toPlay.actWhenRemove;
				fxObj.propDic = toPlay.propDic;
			}

			m_loadingFxQueue.Add (curSeqId, fxObj);
			// The sequence id is captured so the callback can find or drop the matching request.
			SubAssetLoader.GetFx (fxResPath, obj => {
				LoadFxCallback (fx, toPlay, fxResPath, curSeqId, obj);
			});
		}

		void LoadFxCallback (FXData fx, FxPlayArg toPlay, string fxResPath, int curSeqId, GameObject go)
		{
			if (!go)
				return;

			go.SetActive (false);
			go.layer = 13;

			// Requests are removed from the loading queue before any other check, so each sequence
			// id is handled only once.
			if (!m_loadingFxQueue.ContainsKey (curSeqId)) { // 请求已经被取消
				UnityEngine.Object.Destroy (go);
				return;
			}

			var loadedFx = m_loadingFxQueue [curSeqId];
			m_loadingFxQueue.Remove (curSeqId);
			// uninitalized is set by RemoveFXs while a load is pending; the owner transform can
			// also be gone by now.
			if (!go || !cachedTransform || loadedFx.loadingStatus == InitFlag.uninitalized) {
				UnityEngine.Object.Destroy (go);
				return;
			}

			var fxLifeEndTime = loadedFx.endTime;
			var curTime = Time.time;
			// An effect that loaded after its lifetime ended is thrown away. For example, with a 3
			// s duration started at 10.0 and loaded at 13.2, it is destroyed.
			if (curTime > fxLifeEndTime) {
				UnityEngine.Object.Destroy (go);
				return;
			}
			// The instance id becomes the effect's guid: its key in m_curFxObjDic, in
			// m_loadedFxQueue and in the callbacks.
			var curInstanceId = go.GetInstanceID ();

			// When placement fails, the object is destroyed before it is registered anywhere.
			if (!FxToSlot (toPlay, fx, go, curInstanceId)) {
				UnityEngine.Object.Destroy (go);
				return;
			}

			if (!m_curFxObjDic.ContainsKey (fx.id)) {
				m_curFxObjDic [fx.id] = new Dictionary<int, FxObject> ();
			}
			loadedFx.go = go;
			loadedFx.guid = curInstanceId;
			loadedFx.loadingStatus = InitFlag.finished;
			m_curFxObjDic [fx.id].Add (curInstanceId, loadedFx);
			m_loadedFxQueue.Enqueue (curInstanceId, loadedFx, loadedFx.endTime);
			SetupRemoveFxWhenExceedsDuration (loadedFx);

			if (toPlay != null) {
				toPlay.actWhenLoad.SafeInvoke (go, curInstanceId);
			}
			switch (fx.scaleType) {
			case FxScaleType.NOMAL_SFX:
				HandleNormalSfxScale (go, loadedFx);
				break;
			case FxScaleType.FLAME_GUN:
				// On failure, the method returns before activation, so the object stays registered
				// but inactive until it expires or is removed.
				if (!HandleFlameGunScale (fx, toPlay, go))
					return;
				break;
			}

			go.SetActive (true);
			SettingSystem.Instance.SetGameObjectQuality (go, true);
		}

		bool HandleFlameGunScale (FXData fx, FxPlayArg toPlay, GameObject go)
		{
			// Both size properties must be present in the play argument, and neither may be zero.
			if (toPlay == null || toPlay.propDic == null || !toPlay.propDic.ContainsKey ("skillRangeWidth") || !toPlay.propDic.ContainsKey ("skillRangeLength")) {
				LoggerHelper.Error ("[特效错误] 喷火枪特效, 取不到播放需要的属性, eid=" + theOwner + ", fxId=" + fx.id, false);
				return false;
			}
			float w = toPlay.propDic.Get ("skillRangeWidth"), l = toPlay.propDic.Get ("skillRangeLength");
			if (l == 0 || w == 0) {
				LoggerHelper.Error ("数据有误, Length=" + l + ", Width=" + w, false);
				return false;
			}
			var flameBulletScale = go.AddMissingComponent<FlameBulletScale> ();
			flameBulletScale.SetLengthInCM (l);
			flameBulletScale.SetWidthInCM (w);
			return true;
		}

		static void HandleNormalSfxScale (GameObject go, FxObject loadedFx)
		{
			FxScale fxScale = go.AddMissingComponent<FxScale> ();
			fxScale.scaleSize = loadedFx.scale;
		}

		/// <summary>
		/// Returns an empty path only if both paths are empty, and PlayFX then ignores the request.
		/// </summary>
		static string GetFxResPath (FXData fx)
		{
			string fxResPath;
			if (UseLowFx) {
				fxResPath = fx.resourcePath_L;
				if (string.IsNullOrEmpty (fxResPath))
					fxResPath = fx.resourcePath;
			} else {
				fxResPath = fx.resourcePath;
				if (string.IsNullOrEmpty (fxResPath))
					fxResPath = fx.resourcePath_L;
			}
			return fxResPath;
		}

		/// <summary>
		/// Places the new object according to fx.locationType. It returns false when the placement
		/// cannot be done, and the caller then destroys the object. A bone path in the argument
		/// overrides fx.slot only for SelfSlot.
		/// </summary>
		bool FxToSlot (FxPlayArg arg, FXData fx, GameObject go, int guid)
		{
			string boneName;
			if (arg != null)
				boneName = arg.bone_path;
			else
				boneName = string.Empty;
			switch (fx.locationType) {
			case FXLocationType.World:
				go.transform.position = fx.location;
				break;

			case FXLocationType.SelfLocal:
				if (!cachedTransform)
					return false;
				if (fxRootTransform)
					go.transform.SetParent (fxRootTransform, false);
				else
					go.transform.SetParent (cachedTransform, false);
				go.transform.localPosition = Vector3.zero;
				// The rotation is then overridden by aligning forward with the owner's facing.
				go.transform.localRotation = go.transform.rotation;
				go.transform.forward = cachedTransform.forward;
				break;

			case FXLocationType.SelfWorld:
				if (!cachedTransform)
					return false;
				go.transform.position = cachedTransform.position;
				go.transform.localRotation = go.transform.rotation;
				go.transform.forward = cachedTransform.forward;
				break;

			case FXLocationType.SelfSlot:
				if (!cachedTransform)
					return false;
				if (string.IsNullOrEmpty (boneName)) {
					// A failed lookup is cached as null, so a missing bone is searched once and
					// then fails at once until the cache is cleared.
					if (!m_locationDic.ContainsKey (fx.slot))
						m_locationDic.Add (fx.slot, GetBone (cachedTransform, fx.slot));
					if (m_locationDic [fx.slot] != null)
						go.transform.parent = m_locationDic [fx.slot];
					else {
						LoggerHelper.Error ("fx.slot=" + fx.slot + " is null, entity=" + theOwner, false);
						return false;
					}
				} else {
					if (!m_locationDic.ContainsKey (boneName))
						m_locationDic.Add (boneName, GetBone (cachedTransform, boneName));
					if (m_locationDic [boneName] != null)
						go.transform.parent = m_locationDic [boneName];
					else {
						LoggerHelper.Error ("fx.slot=" + fx.slot + " is null, entity=" + theOwner, false);
						return false;
					}
				}
				go.transform.localPosition = Vector3.zero;
				go.transform.localEulerAngles = Vector3.zero;
				break;

			case FXLocationType.SlotWorld:
				if (!cachedTransform)
					return false;
				// The first miss caches null and fails here; later misses reach the else branch
				// below, which also fails.
				if (!m_locationDic.ContainsKey (fx.slot)) {
					var bone = GetBone (cachedTransform, fx.slot);
					m_locationDic.Add (fx.slot, bone);
					if (bone == null) {
						LoggerHelper.Debug ("SfxHandler get bone error, gameObject.name=" + this.gameObject.name + ",fx.slot=" + fx.slot, true);
						return false;
					}
				}
				var boneTrans = m_locationDic [fx.slot];
				if (boneTrans) {
					go.transform.position = boneTrans.position;
					go.transform.localEulerAngles = Vector3.zero;
				} else {
					go.transform.position = cachedTransform.position;
					go.transform.localEulerAngles = Vector3.zero;
					return false;
				}
				break;

			case FXLocationType.BillboardLocal:
			case FXLocationType.BillboardWorld:
				if (!cachedTransform)
					return false;
				// Billboard effects live under the UI root. The owner or slot position is
				// projected to screen space and scaled by the ratio returned for the UI root's
				// rect size. If either camera is missing, only the layer changes and the method
				// still returns true.
				Mango.Utils.SetObjectLayer (5, go); //5 UI layer
				var cam = GetUICamera ();
				var mainCam = SceneManagement.SceneBase.GetMainCamera ();
				if (cam && mainCam) {
					var rt = GetUIFxRootTransform () as RectTransform;
					go.transform.SetParent (GetUIFxRootTransform (), false);
					var screenSize = CSharpBridge.Screen_GetRatio (rt.rect.width, rt.rect.height);

					var pos = cachedTransform.position;
					if (!string.IsNullOrEmpty (fx.slot)) {
						if (!m_locationDic.ContainsKey (fx.slot)) {
							m_locationDic.Add (fx.slot, GetBone (cachedTransform, fx.slot));
						}
						var tempTrans = m_locationDic [fx.slot];
						if (tempTrans)
							pos = tempTrans.position;
					}

					var screenPos = mainCam.WorldToScreenPoint (pos);
					screenPos.x *= screenSize.x;
					screenPos.y *= screenSize.y;
					screenPos.z = 0;
					go.transform.localPosition = screenPos;
					go.transform.localScale = Vector3.one;

					// Only the local variant keeps tracking the owner each frame, and it follows
					// the owner transform rather than the slot. BillboardWorld stays where it
					// spawned.
					if (fx.locationType == FXLocationType.BillboardLocal) {
						var uiFxFollower = go.AddMissingComponent<UIFxFollower> ();
						uiFxFollower.Setup (cachedTransform, rt, mainCam);
					}
				}
				break;
			default:
				break;
			}
			return true;
		}

		/// <summary>
		/// Only registers static, grouped effects into m_groupFXList; expiry itself is handled by
		/// the loaded queue.
		/// </summary>
		void SetupRemoveFxWhenExceedsDuration (FxObject fxObj)
		{
			if (fxObj == null)
				return;

			var fxdata = fxObj.fxData;
			if (fxdata.isStatic != 0 && fxdata.group != 0) {
				if (!m_groupFXList.ContainsKey (fxdata.group))
					m_groupFXList.Add (fxdata.group, new List<FxObject> ());
				m_groupFXList [fxdata.group].Add (fxObj);
			}
		}

		/// <summary>
		/// A table duration of 0 means 3 s, and -1 means 1e8 s, which lasts until the effect is
		/// removed. Any other value is used as seconds.
		/// </summary>
		float GetDurationInSec (FXData fxdata)
		{
			if (fxdata.duration == 0)
				return 3;
			else if (fxdata.duration == -1)
				return (float)1e8;
			return fxdata.duration;

		}

		/// <summary>
		/// Only the first instance found for the id gets the extension. It is dequeued and enqueued
		/// again so the queue reflects the new end time.
		/// </summary>
		bool ExtendLoadedFxDuration (FXData fxData)
		{
			int fxId = fxData.id;
			FxObject fxObj = null;
			if (m_curFxObjDic.ContainsKey (fxId)) {
				var dic = m_curFxObjDic [fxId];
				if (!dic.IsNullOrEmpty ())
					fxObj = dic.Values.FirstOrDefault ();
			}

			if (fxObj == null)
				return false;

			lock (m_FxQueueLock) {
				// 调整特效的播放时间线
				m_loadedFxQueue.Remove (fxObj.guid);
				fxObj.endTime = Time.time + GetDurationInSec (fxData);
				fxObj.extendedCount++;
				m_loadedFxQueue.Enqueue (fxObj.guid, fxObj, fxObj.endTime);
			}

			return true;
		}

		/// <summary>
		/// The request keeps its sequence id, so the pending load callback still finds it and sees
		/// the new end time.
		/// </summary>
		bool ExtendLodingFxDuration (int seqId)
		{
			FxObject fxObj = null;
			if (m_loadingFxQueue.ContainsKey (seqId)) {
				fxObj = m_loadingFxQueue [seqId];
			}

			if (fxObj == null)
				return false;

			lock (m_FxQueueLock) {
				// 调整特效的播放时间线
				m_loadingFxQueue.Remove (seqId);
				fxObj.endTime = Time.time + GetDurationInSec (fxObj.fxData);
				fxObj.extendedCount++;
				m_loadingFxQueue.Add (seqId, fxObj);
			}

			return true;
		}

		void RemoveFXByGroup (int group)
		{
			if (m_groupFXList.ContainsKey (group)) {
				var fxObjList = m_groupFXList [group];
				// The list is copied because RemoveFX removes entries from this same group list.
				foreach (var fxObj in fxObjList.ToList ()) {
					RemoveFXs (fxObj.fxData.id, group);
				}
			}
		}

		/// <summary>
		/// Depth-first search: each level checks its direct children by name before recursing into
		/// them. It returns null if nothing matches.
		/// </summary>
		Transform GetBone (Transform transform, string boneName)
		{
			if (!transform)
				return null;
			Transform tempTransform = transform.FindChild (boneName);
			if (tempTransform == null) {
				foreach (Transform curTrans in transform) {
					tempTransform = GetBone (curTrans, boneName);
					if (tempTransform != null)
						return tempTransform;
				}
			}
			return tempTransform;
		}

		/// <summary>
		/// Ids missing from the table are ignored.
		/// </summary>
		public void PlayFx (int fxId, FxPlayArg arg)
		{
			FXData data = GameData<FXData>.GetData (fxId);
			if (data == null) {
				return;
			}

			PlayFX (data, arg);
		}

		public void DelayRemoveSfxs (int id, uint delay)
		{
			float curTime = Time.time;
			// delay is in milliseconds, so 1500 means 1.5 s from now.
			float toRemoveTime = curTime + (float)delay * 0.001f;
			if (!delayToRemoveCahce.ContainsKey (toRemoveTime)) {
				delayToRemoveCahce.Add (toRemoveTime, new List<int> ());
			}
			delayToRemoveCahce [toRemoveTime].Add (id);
		}

		public void DelayPlaySfx (uint delay, int id, FxPlayArg arg = null)
		{
			float curTime = Time.time;
			float toPlayTime = curTime + (float)delay * 0.001f;
			// Only the earliest due time per id is kept, together with that call's argument. For
			// example, a call for 500 ms followed by one for 200 ms in the same frame leaves the
			// 200 ms time and the second argument.
			if (!delayToPlayCache.ContainsKey (id) || toPlayTime < delayToPlayCache [id]) {
				delayToPlayCache [id] = toPlayTime;
				delayToPlayArgCahce [id] = arg;
			}
		}

		public void RemoveFXs (int id)
		{
			// Id 0 is treated as no effect.
			if (id == 0)
				return;
			FXData data = GameData<FXData>.GetData (id);
			RemoveFXs (id, data.group);
		}

		public void RemoveFXs (int id, int group)
		{
			// Loading requests are only flagged, and their load callback destroys the object.
			// Requests stay in the queue, and pending delayed removals are left untouched.
			foreach (var pair in m_loadingFxQueue) {
				var fx = pair.Value;
				if (fx != null && fx.fxData != null && fx.fxData.id == id)
					fx.loadingStatus = InitFlag.uninitalized;
			}

			if (m_curFxObjDic.ContainsKey (id)) {
				// The values are copied because RemoveFX deletes from this inner dictionary.
				var copiedFxMap = m_curFxObjDic [id].Values.ToList ();
				foreach (var fxObj in copiedFxMap) {
					RemoveFX (fxObj);
				}
				m_curFxObjDic.Remove (id);
			}

			if (delayToPlayCache.ContainsKey (id)) {
				delayToPlayCache.Remove (id);
			}

			if (delayToPlayArgCahce.ContainsKey (id)) {
				delayToPlayArgCahce.Remove (id);
			}
		}

		public void RemoveFX (FxObject fxObj)
		{
			// Destroys the object and drops it from the loaded maps first, then from its group
			// list.
			RemoveFX (fxObj.fxData.id, fxObj.guid, fxObj.fxResPath);

			int group = fxObj.fxData.group;
			if (m_groupFXList.ContainsKey (group)) {
				m_groupFXList [group].Remove (fxObj);
			}
		}

		public void RemoveFX (int id, int guid, string fxPrefabName)
		{
			// Does nothing for an instance that is not tracked.
			if (!m_curFxObjDic.ContainsKey (id) || !m_curFxObjDic [id].ContainsKey (guid))
				return;
			UnityEngine.Object.Destroy (m_curFxObjDic [id] [guid].go);
			m_curFxObjDic [id].Remove (guid);
			m_loadedFxQueue.Remove (guid);
		}

		public void RemoveAllFX ()
		{
			// Only ids with a loaded instance are visited, and the keys are copied because
			// RemoveFXs removes them.
			var keyList = m_curFxObjDic.Keys.ToList ();
			foreach (var key in keyList) {
				RemoveFXs (key);
			}
		}

		#region 屏幕效果
		/// <summary>
		/// These are static, so they are shared by all handlers; they are found once by name and
		/// reused until destroyed.
		/// </summary>
		static GameObject uiFrame;
		static Transform uiButtomMostStage;
		static Camera uiCamera;

		Camera GetUICamera ()
		{
			if (uiCamera)
				return uiCamera;
			if (!uiFrame) {
				uiFrame = GameObject.Find ("UIFrame");
			}
			if (uiFrame) {
				uiCamera = uiFrame.transform.FindChild ("UICamera").GetComponent<Camera> ();
			}
			return uiCamera;
		}

		Transform GetUIFxRootTransform ()
		{
			if (uiButtomMostStage)
				return uiButtomMostStage;
			if (!uiFrame) {
				uiFrame = GameObject.Find ("UIFrame");
			}
			if (uiFrame) {
				uiButtomMostStage = uiFrame.transform.FindChild ("BottommostStage");
			}
			return uiButtomMostStage;
		}
		#endregion
	}

	/// <summary>
	/// Keeps a UI-space effect over its owner's world position. Setup must be called first, and
	/// until then LateUpdate does nothing.
	/// </summary>
	public class UIFxFollower : MonoBehaviour
	{
		private Transform trans;
		private RectTransform uiRoot;
		private Camera mainCamera;
		private GameObject go;
		private bool isDataSetup = false;

		public void Setup (Transform cachedTransform, RectTransform rt, Camera cam)
		{
			mainCamera = cam;
			uiRoot = rt;
			trans = cachedTransform;
			go = this.gameObject;
			isDataSetup = true;
		}

		void LateUpdate ()
		{
			if (!isDataSetup)
				return;
			if (!trans)
				return;
			if (!mainCamera)
				return;

			// Uses the same projection and scaling as the billboard placement in FxToSlot,
			// recomputed every frame after movement.
			var screenSize = CSharpBridge.Screen_GetRatio (uiRoot.rect.width, uiRoot.rect.height);
			var screenPos = mainCamera.WorldToScreenPoint (trans.position);
			screenPos.x *= screenSize.x;
			screenPos.y *= screenSize.y;
			screenPos.z = 0;
			go.transform.localPosition = screenPos;
			go.transform.localScale = Vector3.one;
		}
	}
}
