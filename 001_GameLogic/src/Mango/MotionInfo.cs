/*
 * An editor-only debug component that tracks an entity's current and previous animation clip and
 * its motion state as strings shown in the Inspector. Start removes it outside the editor and
 * otherwise runs Init. Init builds the shared GUI style and the action-name table, each once per
 * process through static state, then starts a coroutine. The coroutine waits for the ActorBase to
 * return an entity, adds other debug components based on the entity's kind and records its frame
 * ids. LateUpdate refreshes the clip and state only after _initFlag reaches finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using GameLogic;

namespace Mango
{
    public class MotionInfo : MonoBehaviour
    {
        private const string emptyString = "null or uninitalized";

        private static Texture2D DEFAULT_TEXTURE;
        private static Color DEFAULT_TEXT_COLOR;
        private static Color DEFAULT_TEXTURE_COLOR;
        private static GUIStyle DEFAULT_STYLE;
        /// <summary>
        /// Static, so the texture and style are created once and shared by every MotionInfo.
        /// </summary>
        private static InitFlag isGUIInit;
        private static IDictionary<int, string> _nameDic = null;

        public const bool ShowGUILabel = false;
        public EntityBase Owner;

        public string ActorActName = emptyString;
        public string LastActorActName = emptyString;
        public string FSMState = emptyString;
        public string CurAIEvent = emptyString;
        public string CurAIState = emptyString;
        public string BT = emptyString;
        public string CreatedFrame = emptyString;
        public string ReceivedFrame = emptyString;
        public string AOIFrameId = emptyString;

        private InitFlag _initFlag;
        private Animator _animator;
        private MotorBase _motor;

        private string onGUIString = string.Empty;

        void Start()
        {
            if (Application.platform != RuntimePlatform.WindowsEditor 
                && Application.platform != RuntimePlatform.OSXEditor)
            {
                LoggerHelper.Error("shouldnt run DevelopDebugger script in release mode!", true);
                UnityEngine.Object.Destroy(this);
                return;
            }

            // Any value other than uninitalized means Init has already started, so a second start
            // is ignored.
            if (_initFlag != InitFlag.uninitalized)
            {
                return;
            }

            Init();
        }

        void Init()
        {
            InitGUI();
            InitNameDic();
            StartCoroutine(InitInstance());
        }

        IEnumerator InitInstance()
        {
            _initFlag = InitFlag.initalizing;
            // Checks for the component every frame and keeps waiting until an entity comes back,
            // with no time limit.
            while(Owner == null)
            {
                ActorBase actor = GetComponent<ActorBase>();
                if (actor)
                {
                    Owner = actor.GetEntity();
                }

                yield return null;
            }

            // Adds extra debug components by entity kind: EntityInfo for fightable entities,
            // KeyboardTester for the player's avatar, and NavInfo for other players and monsters.
            if (Owner is EntityFightable)
            {
                Mango.Utils.AddMissingComponent<EntityInfo>(gameObject);
            }

            if (Owner.entityType == EntityType.Avatar)
            {
                Mango.Utils.AddMissingComponent<KeyboardTester>(gameObject);
            }

            if (Owner.entityType == EntityType.OtherPlayer || Owner.entityType == EntityType.Monster)
            {
                Mango.Utils.AddMissingComponent<NavInfo>(gameObject);
            }

            _animator = Owner.animator;
            _motor = Owner.motor;

            // These frame ids are read only once here and are not updated after that.
            AOIFrameId = Owner.AOIFrameId.ToString();
            ReceivedFrame = Owner.receivedFrame.ToString();
            CreatedFrame = Owner.createdFrame.ToString();

            _initFlag = InitFlag.finished;

            yield return null;
        }

        static void InitNameDic()
        {
            if (_nameDic == null)
            {
                _nameDic = new Dictionary<int, string>();
                FieldInfo[] fields = typeof(GameData.ActionConstants).GetFields(BindingFlags.Public);
                foreach (var field in fields)
                {
                    // If two constants have the same value, only the first field name read is kept
                    // for it.
                    int val = (int)field.GetValue(null);
                    if (!_nameDic.ContainsKey(val))
                    {
                        _nameDic.Add(val, field.Name);
                    }
                }
            }
        }

        public void UpdateAct()
        {
            // Only layer 0 and the first clip listed are read. If there is no clip, the name stays
            // as it was.
            if (_animator && _animator.runtimeAnimatorController)
			{
				string tmpAct = ActorActName;
                AnimatorClipInfo[] animatorInfo = _animator.GetCurrentAnimatorClipInfo(0);
                if (animatorInfo.Length != 0 && animatorInfo[0].clip)
				{
					tmpAct = animatorInfo[0].clip.name;
				}

                // LastActorActName changes only when the clip changes. For example, going from
                // Idle to Run gives Last = Idle and Act = Run.
                if (ActorActName != tmpAct)
                {
					LastActorActName = ActorActName;
					ActorActName = tmpAct;
                }
            }
        }

        void LateUpdate()
        {
            // Before init finishes, _animator and _motor are still unset, so no update is done.
            if (_initFlag != InitFlag.finished)
            {
                return;
            }

            DoUpdate();
        }

        private void DoUpdate()
        {
            UpdateAct();
            UpdateFSM();
        }

        private void UpdateFSM()
        {
            // Uses the entity's bool test, so FSMState shows a marker when Owner is missing or
            // destroyed.
            if (Owner)
            {
                FSMState = Owner.CurrentMotionState;
            }
            else
            {
                FSMState = "Owner is NULL";
            }
        }

        static void InitGUI()
        {
            if (isGUIInit != InitFlag.uninitalized)
            {
                return;
            }
            isGUIInit = InitFlag.initalizing;
            // A 1 by 1 texture holding a half-transparent black pixel is used as the label
            // background. Apply sends the changed pixels to the GPU.
            DEFAULT_TEXTURE = new Texture2D(1, 1);
            DEFAULT_TEXT_COLOR = new Color(1.0f, 1.0f, 1.0f);
            DEFAULT_TEXTURE_COLOR = new Color(0, 0, 0, 0.5f);
            DEFAULT_STYLE = new GUIStyle
            {
                fontSize = 13,
                fontStyle = FontStyle.Normal,
                normal = { textColor = DEFAULT_TEXT_COLOR },
            };

            Color[] pix = DEFAULT_TEXTURE.GetPixels();
            pix[0] = DEFAULT_TEXTURE_COLOR;
            DEFAULT_TEXTURE.SetPixels(pix);
            DEFAULT_TEXTURE.Apply();

            DEFAULT_STYLE.normal.background = DEFAULT_TEXTURE;
            isGUIInit = InitFlag.finished;
        }

        void OnGUI()
        {
        }
    }
}
