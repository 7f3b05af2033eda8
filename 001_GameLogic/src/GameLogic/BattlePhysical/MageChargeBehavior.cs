/*
 * Places and moves the mage's charged-shot target marker and highlights entities inside the blast
 * radius. Init reads the blast radius and maximum reach from data and loads two pooled effects: a
 * drop marker and a range indicator scaled to the reach. StartCharge detaches the marker and sets
 * its first position, Charging moves it each frame from the joystick, and every move re-runs the
 * highlight check. EndCharge clears all highlights and hides the effects. GetDropPosition hands
 * the marker's world position to the caster.
 */
using UnityEngine;
using Mango.GameData;
using Mango;

namespace GameLogic.BattlePhysical {
    public class MageChargeBehavior : ChargeBehaviorBase {
        // 掉落点落点特效
        public const string DROP_POINT_FX = "fx_102_skill_paowudan_fanwei.prefab";
        // 伤害范围指示器
        public const string RANGE_FX = "fx_zhanshi_fanwei_01.prefab";

        // 掉落点落点特效
        private GameObject chargeDropPointGo = null;
        // 伤害范围指示器
        private GameObject chargeRangeFxGo = null;

        // 子弹半径(计算爆炸范围)
        private float bulletRadius;
        // 最大蓄力半径(限制子弹落点)
        private float maxRange;

        // 摇杆方向的旋转角度(弧度)
        private const float rotateAngle = 2.5307276f;
        // 拖动速度
        private const float dSpeed = 0.1f;

        public MageChargeBehavior() {
        }

        public override void Init(EntityPlayer entity) {
            base.Init(entity);

            int cid = GameData<SkillData>.GetData(MageBUI.SKILLID_RELEASE_SUCC).chargeID;
            chargeData = GameData<SkillChargeData>.GetData(cid);

            // Data values are divided by 100, so rangeMin 150 gives a radius of 1.5.
            bulletRadius = chargeData.rangeMin/100f;
            maxRange = chargeData.rangeMax/100f;

            PoolBase<SfxPool>.Instance.GetFx(DROP_POINT_FX, (go) => {
                if (go) {
                    go.transform.SetParent(owner.Transform);
                    go.transform.localPosition = Vector3.zero;

                    chargeDropPointGo = go;
                    chargeDropPointGo.SetActive(false);
                }
            });

            PoolBase<SfxPool>.Instance.GetFx(RANGE_FX, (go) => {
                if (go) {
                    go.transform.SetParent(owner.Transform);
                    go.transform.forward = owner.Transform.forward;
                    go.transform.localPosition = Vector3.zero;

                    chargeRangeFxGo = go;
                    chargeRangeFxGo.SetActive(false);
                    // 长度0.5 * 半径 = 缩放尺度

                    var scaleSize = maxRange / 2;
                    // The scale is half the reach, so a reach of 6 gives a scale of 3 on every
                    // axis.
                    chargeRangeFxGo.transform.localScale = new Vector3(scaleSize, scaleSize, scaleSize);
                }
            });
        }
		
        public override void StartCharge(Mango.DataStructure.float3 initDropPos) {
            if (!chargeDropPointGo) {
                return;
            }

            // The marker is detached so it stays where it is placed in the world instead of
            // following the owner; nothing here re-parents it.
            if (chargeDropPointGo.transform.parent) {
                chargeDropPointGo.transform.parent = null;
            }

            // A null start position places the marker on the owner.
            if (initDropPos == null) {
                setDropPosition(owner.Transform.position);
            }
            else {
                setDropPosition(initDropPos.GetVec3());
            }

            DoShowChargeFx(true);
		}

        public override void Charging() {
            bool isPressed = false;
            Vector2 unitPos = Vector2.zero;

            // 获取当前是否有UI发送了一个方向摇杆命令
            bool hit = Singleton<LuaSystem>.Instance.GetJoystickUnitPos(out isPressed, out unitPos);
            
            
            // The joystick is queried before the effect check, and nothing moves unless the marker
            // exists and the joystick reported a press.
            if (!chargeDropPointGo) {
                return;
            }

            if (!hit || !isPressed) {
                return;
            }
            
            // Rotates the joystick vector about the vertical axis by rotateAngle, using the
            // quaternion form (0, sin(a/2), 0, cos(a/2)), after mapping stick x and y onto world x
            // and z.
            Vector3 npos = (new Quaternion(0, Mathf.Sin(rotateAngle / 2), 0, Mathf.Cos(rotateAngle / 2))) * new Vector3(unitPos.x, 0, unitPos.y);

            // The rotated vector is scaled by maxRange and offset from the owner at the owner's
            // height. A unit-length stick vector with a reach of 6 therefore puts the marker 6
            // units away.
            npos = owner.Transform.position + new Vector3(npos.x * maxRange, 0, npos.z * maxRange);

            setDropPosition(npos);
        }

        public override void EndCharge() {

            // Highlights are cleared before hiding, so no entity stays highlighted after the
            // charge.
            resetDoCheckAffectEnemy();
            DoShowChargeFx(false);
		}

        /// <summary>
        /// Returns the zero vector when the marker was never loaded.
        /// </summary>
        public override Vector3 GetDropPosition() {
            if (chargeDropPointGo) {
                return chargeDropPointGo.transform.position;
            }

            return Vector3.zero;
        }

        /// <summary>
        /// Both effects go back to the pool under the same names they were loaded with.
        /// </summary>
        protected override void Release() {
            base.Release();

            if (chargeDropPointGo) {
                PoolBase<SfxPool>.Instance.RecycleFx(DROP_POINT_FX, chargeDropPointGo);
            }
            if (chargeRangeFxGo) {
                PoolBase<SfxPool>.Instance.RecycleFx(RANGE_FX, chargeRangeFxGo);
            }

            chargeDropPointGo = null;
            chargeRangeFxGo = null;
        }

        private void DoShowChargeFx(bool isShow) {
            if (!chargeDropPointGo) {
                return;
            }

            chargeDropPointGo.SetActive(isShow);
            // The range effect may load later than the drop marker, so it is toggled only once
            // loaded.
            if (chargeRangeFxGo) {
                chargeRangeFxGo.SetActive(isShow);
            }

            if (owner is EntityAvatar) {
                (owner as EntityAvatar).ShowShadow(!isShow);
            }

        }

        private void setDropPosition(Vector3 pos) {
            if (chargeDropPointGo) {                
                chargeDropPointGo.transform.position = pos;

                // Each move re-evaluates the highlights, so they track the marker as it moves.
                doCheckAffectEnemy();
            }
        }

        private void doCheckAffectEnemy() {
            foreach (var enmey in GameWorld.Entities) {
                // The distance check compares squared distances, including height, to avoid a
                // square root. With radius 1.5, an entity 1.2 away gives 1.44 ≤ 2.25 and is
                // highlighted, while one 2 away gives 4 and is unhighlighted.
                if (enmey.Value is EntityMonster || enmey.Value is EntityPlayer) {
                    // 判定距离
                    if ((enmey.Value.Transform.position - chargeDropPointGo.transform.position).sqrMagnitude <= bulletRadius * bulletRadius) {
                        enmey.Value.battleManager.ShowModelHighlight(true);
                    }
                    else {
                        enmey.Value.battleManager.ShowModelHighlight(false);
                    }
                }
            }
        }

        /// <summary>
        /// Turns the highlight off for every monster and player, regardless of distance.
        /// </summary>
        private void resetDoCheckAffectEnemy() {
            foreach (var enmey in GameWorld.Entities) {
                if (enmey.Value is EntityMonster || enmey.Value is EntityPlayer) {
                    enmey.Value.battleManager.ShowModelHighlight(false);
                }
            }
        }

        private void moveDropPosition(Vector3 deltaPos) {
            if (chargeDropPointGo) {
                Vector3 pos = chargeDropPointGo.transform.position + deltaPos * dSpeed;

                Vector3 offset = pos - owner.Transform.position;

                // 拖动的最终方向不能超过最大攻击范围
                if (offset.magnitude > maxRange) {
                    float angle = Mathf.Atan(offset.z / offset.x); // [-90, 90]
                    
                    if (offset.x >= 0) {
                        offset = new Vector3(maxRange * Mathf.Cos(angle), offset.y, maxRange * Mathf.Sin(angle));
                    }
                    else {
                        offset = new Vector3(-maxRange * Mathf.Cos(angle), offset.y, -maxRange * Mathf.Sin(angle));
                    }
                    chargeDropPointGo.transform.position = offset + owner.Transform.position;
                }
                else {
                    chargeDropPointGo.transform.position = pos;
                    
                }
                
            }
        }
    }
}
