/*
 * Forwards Unity UI pointer and drag events for one GameObject to Lua-assigned delegates, passing
 * the GameObject, the Lua table bound by Bind and the event data. Bind attaches the component and
 * decides whether presses get a scale tween. Down and up then tween the object's scale up and
 * back.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using LuaInterface;
using UnityEngine.UI;
using DG.Tweening;
using Mango;

namespace GameLogic
{
    public class LuaUIEventListener : EventTrigger
    {
        public LuaInterface.LuaTable bindLuaObj;
       
        public Action<UnityEngine.GameObject, object, PointerEventData> onClick;
        public Action<UnityEngine.GameObject, object, PointerEventData> onDown;
        public Action<UnityEngine.GameObject, object, PointerEventData> onUp;
        public Action<UnityEngine.GameObject, object, PointerEventData> onEnter;
        public Action<UnityEngine.GameObject, object, PointerEventData> onExit;
        public Action<UnityEngine.GameObject, object, PointerEventData> onBeginDrag;
        public Action<UnityEngine.GameObject, object, PointerEventData> onDrag;
        public Action<UnityEngine.GameObject, object, PointerEventData> onEndDrag;

        //是否有按钮预点击效果
        private bool hasBtnPressEffect = false;

        public static LuaUIEventListener Bind(UnityEngine.GameObject go, LuaInterface.LuaTable luaObj)
        {
            // Each Bind call assigns bindLuaObj and re-evaluates the press effect for this object.
            LuaUIEventListener ret = go.AddMissingComponent<LuaUIEventListener>();
            ret.bindLuaObj = luaObj;
            Button btn = go.GetComponent<Button>();
            // The tween stands in for a Button transition only when that transition is None;
            // objects without a Button, or with any other transition, get no scale effect.
            ret.hasBtnPressEffect = (btn != null && btn.transition == Selectable.Transition.None);
            return ret;
        }

        public override void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
        {
            // Unassigned delegates are skipped, so Lua sets only the events it needs.
            if (onClick != null) onClick(gameObject, bindLuaObj, eventData);
        }

        public override void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (onDown != null) onDown(gameObject, bindLuaObj, eventData);
            if (hasBtnPressEffect) OnButtonDownEffect(gameObject);
        }

        public override void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (onUp != null) onUp(gameObject, bindLuaObj, eventData);
            if (hasBtnPressEffect) OnButtonUpEffect(gameObject);
        }

        public override void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (onEnter != null) onEnter(gameObject, bindLuaObj, eventData);
        }

        public override void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (onExit != null) onExit(gameObject, bindLuaObj, eventData);
        }

        public override void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (onBeginDrag != null) onBeginDrag(gameObject, bindLuaObj, eventData);
        }

        public override void OnDrag(UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (onDrag != null) onDrag(gameObject, bindLuaObj, eventData);
        }

        public override void OnEndDrag(UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (onEndDrag != null) onEndDrag(gameObject, bindLuaObj, eventData);
        }

        void OnButtonDownEffect(GameObject go)
        {
            // Always starts from unit scale regardless of the current scale, growing from (1,1,1)
            // to (1.05,1.05,1) over 0.1 seconds with z unchanged.
            Vector3 srcScale = Vector3.one;
            Vector3 tarScale = srcScale + new Vector3(0.05f, 0.05f, 0);

            var tw = TweenUtils.DOScale(go.transform, srcScale, tarScale, 0.1f);
            tw.SetEase(Ease.Linear);
            // Auto-kill lets DOTween dispose each tween when it completes, since a new one is made
            // on every press.
            tw.SetAutoKill(true);
            tw.PlayForward();
        }

        void OnButtonUpEffect(GameObject go)
        {
            // Starts from the current scale, so a release before the 0.1 s press tween ends
            // shrinks from the partial size, e.g. 1.02, back to 1 with an OutBack overshoot.
            Vector3 srcScale = go.transform.localScale;
            Vector3 tarScale = Vector3.one;

            var tw = TweenUtils.DOScale(go.transform, srcScale, tarScale, 0.1f);
            tw.SetEase(Ease.OutBack);
            tw.SetAutoKill(true);
            tw.PlayForward();
        }
    }
}
