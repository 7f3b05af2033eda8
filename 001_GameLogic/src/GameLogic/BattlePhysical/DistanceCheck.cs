/*
 * Watches the area around an entity every frame and fires exactly one callback when something is
 * there. Init must run first: it stores the entity, the rectangle size and two callbacks, and
 * marks the component ready. Update then asks RectangleCheck for enemies inside the rectangle each
 * frame. If enemies are found, the enemy callback gets the list; otherwise, if the motor reports a
 * side crash, the side-crash callback runs. Either outcome disables the component. OnDisable
 * clears the ready flag, so re-enabling it does nothing until Init is called again.
 */
using UnityEngine;
using System;
using Mango;
using System.Collections.Generic;
using GameLogic.BattlePhysical.DamageCheck;

namespace GameLogic.BattlePhysical
{
    public class DistanceCheck : MonoBehaviour
    {
        const float FIX_FACTOR = 1f;

        InitFlag initFlag;
        EntityBase baseEnt;

        Transform curTransform;

        Action<List<EntityBase>> callback;
        Action sideCrashCallback;

        float rectLength;
        float rectWidth;

        void Awake()
        {
            // The scene-unload event disables the check, so a watcher left over from the old scene
            // stops polling.
            EventDispatcher.AddEventListener<uint,uint>("LogicEvent.SceneEvent.OldSceneUnloded", DisableSelf);
        }

        void OnDestroy()
        {
            EventDispatcher.RemoveEventListener<uint, uint>("LogicEvent.SceneEvent.OldSceneUnloded", DisableSelf);
        }

        void DisableSelf(uint useless1, uint useless2)
        {
            // Unity's boolean test on this is false once the object is destroyed, which covers a
            // listener still firing after destruction.
            if (this)
            {
                this.enabled = false;
            }
        }
        
        public void Init(EntityBase baseEntity, float rectLength, float rectWidth, Action<List<EntityBase>> callback,Action sideCrashCallback)
        {
            baseEnt = baseEntity;
            this.rectLength = rectLength;
            this.rectWidth = rectWidth;
            this.callback = callback;
            this.sideCrashCallback = sideCrashCallback;

            curTransform = baseEntity.Transform;
            initFlag = InitFlag.finished;
        }

        void Update()
        {
            // Before Init, or after the entity or its transform is destroyed, the frame is
            // skipped.
            if (initFlag != InitFlag.finished || !curTransform || !baseEnt)
            {
                return;
            }

            var enemy = RectangleCheck.GetLegitEnemyList(rectWidth, rectLength, baseEnt);

            if (!enemy.IsNullOrEmpty())
            {
                // Enemies win over a side crash in the same frame, and the component turns itself
                // off so the callback fires only once.
                callback.SafeInvoke(enemy);
                enabled = false;
            } 
            else
            {
                if (baseEnt.motor.IsSideCrash())
                {
                    sideCrashCallback.SafeInvoke();
                    enabled = false;
                }
            }
        }

        void OnDisable()
        {
            // Re-enabling without a fresh Init leaves Update returning early.
            initFlag = InitFlag.uninitalized;
        }
    }
}
