/*
 * Loads, places and animates 3D avatars and optional pets that a dedicated camera draws, lined up
 * with the active UI panel. reset builds an outfit prefab name from sex and cloth id. It reuses
 * the live instance when that instance's name contains the prefab name; otherwise it destroys it
 * and instantiates a new one from the asset manager, and pets follow the same path. show and
 * showPvp11 then move the character root, or each avatar, into place for a panel. For some panels
 * a UI anchor is projected through the UI camera to the screen and back into this camera's world.
 * Array slot 0 serves single-avatar views, and slots 0 and 1 serve showPvp11.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BookGame
{
    public class ChildMgr : MonoBehaviour
    {
        /// <summary>
        /// Happy and Angry share the underlying values of Right and Wrong, so play handles them
        /// through those two cases.
        /// </summary>
        public enum AnimationType
        {
            Idle,
            Right,
            Wrong,
            Win,
            Lose,
            Happy = Right,
            Angry = Wrong,
        }

        /// <summary>
        /// Assigned in Awake, so it points at the most recently awakened instance.
        /// </summary>
        public static ChildMgr instance;
        [HideInInspector]
        public Camera childCamera;
        /// <summary>
        /// Finds the UI camera by scene path on first use and caches it for later calls.
        /// </summary>
        Camera uiCamera
        {
            get
            {
                if (_uiCamera == null)
                {
                    _uiCamera = GameObject.Find("UI Root/Camera").GetComponent<Camera>();
                }
                return _uiCamera;
            }
        }
        Camera _uiCamera;

        #region [Script Life Cycle]

        /// <summary>
        /// Caches this object's camera, the Character child and its shadow child; the methods below
        /// use character and shadow without null checks, so both children must exist.
        /// </summary>
        void Awake()
        {
            instance = this;
            childCamera = GetComponent<Camera>();
            character = transform.Find("Character");
            shadow = character.Find("Shandow");
        }

        void Start()
        {
            // Tapping any object that has an Animator sends it the Idle animation and also fires
            // the slot-0 pet's idle trigger; taps that hit nothing are ignored.
            HedgehogTeam.EasyTouch.EasyTouch.On_SimpleTap += delegate (HedgehogTeam.EasyTouch.Gesture gesture)
            {
                if (gesture.pickedObject == null)
                    return;

                Animator ani = gesture.pickedObject.GetComponent<Animator>();
                if (ani != null)
                {
                    play(ani, AnimationType.Idle);
                    playPetIdle();
                }
            };

        }


        #endregion [Script Life Cycle]

        /// <summary>
        /// Unity runs the constructor before Awake, so these tables exist before any reset call.
        /// Keys are cloth or pet ids and values are prefab names. Keys 0 and 1 are also the
        /// fallback outfits that reset uses when a cloth id is unknown, looked up by the sex value.
        /// </summary>
        public ChildMgr()
        {
            dicCloth = new Dictionary<int, string>()
            {
                { 13, "男魔法师套装"},
                { 15, "男小书童套装"},
                { 17, "男阅读达人套装"},
                { 21, "男阅读大师套装"},
                { 23, "男诺贝尔套装"},
                { 22, "男大先知套装"},
                { 24, "男天外来客套装"},
                { 25, "男神思者套装"},
                { 33, "男文曲星套装"},

                { 14, "女魔法师套装"},
                { 16, "女小书童套装"},
                { 18, "女阅读达人套装"},
                { 27, "女阅读大师套装"},
                { 29, "女诺贝尔套装"},
                { 28, "女大先知套装"},
                { 30, "女天外来客套装"},
                { 31, "女神思者套装"},
                { 32, "女文曲星套装"},

                { 1, "男初始套装"},
                { 0, "女初始套装"},
            };
            dicPet = new Dictionary<int, string>()
            {
                { 8, "拉布拉多"},
                { 9, "哈士奇"},
                { 10, "熊猫"},
                { 11, "机器人"},
                { 12, "羊驼"},
                { 19, "火星博士"},

                { 3, "赛亚人"},
                { 4, "飞龙"},
                { 5, "仙童"},
            };

            // Two slots each: index 0 is used by every single-avatar path, and index 1 only by
            // showPvp11 and play(1, ...).
            childs = new Animator[2];
            pets = new Animator[2];

        }

        Dictionary<int, string> dicCloth;
        Dictionary<int, string> dicPet;

        Animator[] childs;
        Animator[] pets;
        Transform character;
        Transform shadow;

        /// <summary>
        /// Rebuilds slot 0 from the stored user sex, cloth and pet.
        /// </summary>
        public void reset()
        {
            reset(Global.userData.sex, Global.userData.cloth, Global.userData.pet);
        }

        /// <summary>
        /// Maps cloth 0 with sex 1 to cloth 1, so the sex-1 player gets the id-1 default outfit
        /// instead of id 0, then always builds slot 0.
        /// </summary>
        public void reset(int sex, int cloth, int petId)
        {
            if (cloth == 0 && sex == 1)
            {
                cloth = 1;
            }
            reset(0, sex, cloth, petId);
        }

        /// <summary>
        /// Resolution order for the outfit: cloth id, then sex as a key, else return. For example,
        /// cloth 99 with sex 0 falls back to the entry keyed 0, while cloth 99 with sex 5 returns
        /// without touching either slot or the camera.
        /// </summary>
        void reset(int i, int sex, int cloth, int petId)
        {
            if (cloth == 0 && sex == 1)
            {
                cloth = 1;
            }

            string clothName = string.Empty;
            if (dicCloth.ContainsKey(cloth))
                clothName = dicCloth[cloth];
            else if (dicCloth.ContainsKey(sex))
                clothName = dicCloth[sex];
            else
            {
                return;
            }

            if (i >= childs.Length )
            {
                return;
            }

            Animator child = childs[i];
            // Instantiated objects carry a "(Clone)" suffix, so Contains rather than equality
            // matches an existing avatar built from the same prefab, and that avatar is simply
            // shown again.
            if (child != null && child.gameObject.name.Contains(clothName))
            {
                child.gameObject.SetActive(true);
                shadow.gameObject.SetActive(true);
            }
            else
            {
                // When the asset can't be loaded, the method returns and the old avatar, the pet
                // and the camera state stay as they were.
                UnityEngine.Object cObj = AssetManager.instance.getAsset("child", clothName);
                if (cObj == null)
                    return;

                // The shadow stays hidden after a swap until a later show or reuse turns it back
                // on.
                if (child != null)
                {
                    Destroy(child.gameObject);
                    shadow.gameObject.SetActive(false);
                }

                // The new avatar sits at the Character root's origin, turned 180 degrees about Y,
                // at unit scale, and on this object's layer.
                GameObject childObj = Instantiate(cObj) as GameObject;
                if (childObj != null)
                {
                    Transform childTran = childObj.transform;
                    childTran.SetParent(character);
                    childTran.localPosition = Vector3.zero;
                    childTran.localEulerAngles = new Vector3(0, 180, 0);
                    childTran.localScale = Vector3.one;
                    childObj.layer = gameObject.layer;
                }
                childs[i] = childObj.GetComponent<Animator>();
            }

            // Pet id 0 means no pet: the slot's pet is destroyed and cleared. An unknown nonzero
            // id returns early and skips enabling the camera.
            if (petId != 0)
            {
                string petName = string.Empty;
                if (dicPet.ContainsKey(petId))
                    petName = dicPet[petId];
                else
                {
                    return;
                }
                if (i >= this.pets.Length )
                {
                    return;
                }

                Animator pet = this.pets[i];
                if (pet != null && pet.gameObject.name.Contains(petName))
                {
                    pet.gameObject.SetActive(true);
                }
                else
                {
                    UnityEngine.Object pObj = AssetManager.instance.getAsset("child", petName);
                    if (pObj == null)
                        return;

                    if (pet != null)
                    {
                        Destroy(pet.gameObject);
                    }

                    GameObject petObj = Instantiate(pObj) as GameObject;
                    if (petObj != null)
                    {
                        Transform petTran = petObj.transform;
                        // Pets are parented to this object, not to Character, so moving the
                        // character root in show leaves the pet where it is, and each pet is
                        // placed separately.
                        petTran.SetParent(transform);
                        petTran.localPosition = Vector3.zero;
                        petTran.localEulerAngles = new Vector3(0, 180, 0);
                        petTran.localScale = Vector3.one;
                        petObj.layer = gameObject.layer;
                    }
                    this.pets[i] = petObj.GetComponent<Animator>();
                }
            }
            else 
            {
                if (this.pets[i] != null)
                {
                    Destroy(this.pets[i].gameObject);
                }
                this.pets[i] = null;
            }

            // Reached only when no early return fired along the way.
            childCamera.enabled = true;
        }

        void OnGUI()
        {
        }

        /// <summary>
        /// Ensures slot 0 has an avatar by rebuilding it from user data, raises the camera depth to
        /// 2, then applies a per-panel layout. An unknown panel name only reactivates the avatar
        /// and pet where they are.
        /// </summary>
        public void show(string panel, Transform point = null)
        {
            Animator child = childs[0];
            if (child == null)
            {
                reset();
                child = childs[0];
            }
            Animator pet = pets[0];

            if (childCamera.depth != 2)
            {
                childCamera.depth = 2;
            }

            if (panel == "MainPanel")
            {
                // The two outfits matched here by exact clone name get their own root x offset: on
                // MainPanel -0.22 instead of 0.
                if (child.gameObject.name == "男阅读达人套装(Clone)" || child.gameObject.name == "女阅读达人套装(Clone)")
                {
                    character.localPosition = new Vector3(-0.22f, -1.45f, 7);
                }
                else 
                {
                    character.localPosition = new Vector3(0, -1.45f, 7);
                }
                child.transform.localPosition = Vector3.zero;
                child.transform.localEulerAngles = new Vector3(0, 180, 0);
                // The pet is moved only when the user's pet id is above 0 and slot 0 holds a pet.
                if (Global.userData.pet > 0 && pet != null)
                {
                    pet.transform.localPosition = new Vector3(0.59f, -1.45f, 7);
                    pet.transform.localEulerAngles = new Vector3(0, 180, 0);
                }
                shadow.gameObject.SetActive(true);
            }
            else if (panel == "AnswerPanel")
            {
                if (child.gameObject.name == "男阅读达人套装(Clone)" || child.gameObject.name == "女阅读达人套装(Clone)")
                {
                    character.localPosition = new Vector3(-2.45f, -0.86f, 6.88f);
                }
                else
                {
                    character.localPosition = new Vector3(-2.25f, -0.86f, 6.88f);
                }
                child.transform.localPosition = Vector3.zero;
                // LookAt turns the avatar toward this camera, then pitch and roll are zeroed so
                // only the yaw of that turn remains.
                child.transform.LookAt(transform);
                child.transform.localEulerAngles = new Vector3(0, child.transform.localEulerAngles.y, 0);
                if (Global.userData.pet > 0 && pet != null)
                {
                    pet.transform.localPosition = new Vector3(-1.7f, -0.86f, 7.2f);
                    pet.transform.localEulerAngles = new Vector3(0, 180, 0);
                    pet.transform.LookAt(transform);
                }
                shadow.gameObject.SetActive(false);
            }
            else if (panel == "MallPanel" || panel == "BagPanel")
            {
                // The mall and bag panels share one anchor from MallPanel. Its world position is
                // projected to the screen by the UI camera and then mapped into this camera's
                // world by setCharacterPoint.
                Transform point_ = MallPanel.instance.childPoint;
                Vector3 screenPos = uiCamera.WorldToScreenPoint(point_.position);
                setCharacterPoint(character.transform, screenPos, new Vector3(-1.84f, -0.86f, 7.2f), child, pet);
                shadow.gameObject.SetActive(false);
            }
            else if (panel == "PvpMainPanel")
            {
                if (child.gameObject.name == "男阅读达人套装(Clone)" || child.gameObject.name == "女阅读达人套装(Clone)")
                {
                    character.localPosition = new Vector3(-0.28f, -1.2f, 6.64f);
                }
                else
                {
                    character.localPosition = new Vector3(0f, -1.2f, 6.64f);
                }
                child.transform.localPosition = Vector3.zero;
                child.transform.localEulerAngles = new Vector3(0, 180, 0);
                if (Global.userData.pet > 0 && pet != null)
                {
                    pet.transform.localPosition = new Vector3(0.65f, -1.2f, 6.9f);
                    pet.transform.localEulerAngles = new Vector3(0, 180, 0);
                }
                shadow.gameObject.SetActive(false);
            }
            else if (panel == "PvpResultPanel")
            {
                if (child.gameObject.name == "男阅读达人套装(Clone)" || child.gameObject.name == "女阅读达人套装(Clone)")
                {
                    character.localPosition = new Vector3(-2.45f, -0.86f, 6.88f);
                }
                else
                {
                    character.localPosition = new Vector3(-2.25f, -0.86f, 6.88f);
                }
                child.transform.localPosition = Vector3.zero;
                child.transform.LookAt(transform);
                child.transform.localEulerAngles = new Vector3(0, child.transform.localEulerAngles.y, 0);
                // Unlike the other panels, this one ignores the user's pet id and moves any pet
                // present in slot 0.
                if (pet != null)
                {
                    pet.transform.localPosition = new Vector3(-1.7f, -0.86f, 7.2f);
                    pet.transform.localEulerAngles = new Vector3(0, 180, 0);
                    pet.transform.LookAt(transform);
                }
                shadow.gameObject.SetActive(false);
            }
            else if (panel == "UserInfoPanel")
            {
                Transform point_ = UsrInfoPanel.instance.childPoint;
                Vector3 screenPos = uiCamera.WorldToScreenPoint(point_.position);

                setCharacterPoint(character.transform, screenPos, new Vector3(-1.6f, -0.74f, 7.35f), child, pet);
                // Depth 6 instead of the 2 set above.
                childCamera.depth = 6;
                shadow.gameObject.SetActive(false);
            }

            // A separate if rather than another else-if: on this path point is dereferenced, so
            // the caller must supply it.
            if(panel == "RankPanelSC")
            {
                Vector3 screenPos = uiCamera.WorldToScreenPoint(point.position);
                setCharacterPoint(character.transform, screenPos, new Vector3(-1.6f, -0.74f, 9f), child, pet);
                childCamera.depth = 6;
                shadow.gameObject.SetActive(false);
            }

            child.gameObject.SetActive(true);
            if (pet != null)
                pet.gameObject.SetActive(true);
        }

        /// <summary>
        /// Hides everything, builds both slots from the two players' data, and zeroes the character
        /// root so that each avatar is positioned directly. Pets go at mirrored x of -2.4 and 2.4.
        /// The final loop activates both avatars, so both resets must have produced one.
        /// </summary>
        public void showPvp11(string panel, int sex1, int cloth1, int petId1, int sex2, int cloth2, int petId2)
        {
            hide();

            reset(0, sex1, cloth1, petId1);
            reset(1, sex2, cloth2, petId2);

            character.localPosition = new Vector3(0, 0, 0);  
            shadow.gameObject.SetActive(false);

            Transform leftPointTran = Pvp11Panel.instance.leftPoint;
            Transform rightPointTran = Pvp11Panel.instance.rightPoint;
            Vector3 screenPos = uiCamera.WorldToScreenPoint(leftPointTran.position);
            Vector3 screenPosRight = uiCamera.WorldToScreenPoint(rightPointTran.position);
            setPvpChildPoint(childs[0].transform, screenPos, new Vector3(-2.9f, -1.3f, 8f));
            setPvpChildPoint(childs[1].transform, screenPosRight, new Vector3(-2.9f, -1.3f, 8f));
            if (pets[0] != null)
            {
                pets[0].transform.localPosition = new Vector3(-2.4f, -1.3f, 8f);
                pets[0].transform.LookAt(transform);
                pets[0].transform.localEulerAngles = new Vector3(0, pets[0].transform.localEulerAngles.y, 0);
            }
            if (pets[1] != null)
            {
                pets[1].transform.localPosition = new Vector3(2.4f, -1.3f, 8f);
                pets[1].transform.LookAt(transform);
                pets[1].transform.localEulerAngles = new Vector3(0, pets[1].transform.localEulerAngles.y, 0);
            }

            for (int i = 0; i < 2; i++)
            {
                childs[i].gameObject.SetActive(true);
                if (pets[i] != null)
                    pets[i].gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Sets the root to initVec so this camera can give its screen depth. The UI anchor's
        /// screen x and y at that depth are then converted back to world, which puts the root under
        /// the anchor. World z is then taken from initVec's z.
        /// </summary>
        void setCharacterPoint(Transform character, Vector3 point, Vector3 initVec, Animator child, Animator pet)
        {
            character.localPosition = initVec;
            Vector3 charPos = childCamera.WorldToScreenPoint(character.position);
            Vector3 screenPos = new Vector3(point.x, point.y, charPos.z);
            Vector3 worldPos = childCamera.ScreenToWorldPoint(screenPos);
            worldPos = new Vector3(worldPos.x, worldPos.y, character.localPosition.z);
            character.position = worldPos;

            child.transform.localPosition = Vector3.zero;
            child.transform.LookAt(transform);
            child.transform.localEulerAngles = new Vector3(0, child.transform.localEulerAngles.y, 0);
            // With a pet present, the root shifts left and the pet goes right by twice that shift.
            // For default outfits, a root at x 1.0 moves to 0.75 and the pet gets x 1.25.
            if (pet != null)
            {
                if (child.gameObject.name == "男阅读达人套装(Clone)" || child.gameObject.name == "女阅读达人套装(Clone)")
                {
                    character.position = character.position + new Vector3(-0.35f, 0, 0);
                    pet.transform.localPosition = character.position + new Vector3(0.7f, 0, 0);
                }
                else
                {
                    character.position = character.position + new Vector3(-0.25f, 0, 0);
                    pet.transform.localPosition = character.position + new Vector3(0.5f, 0, 0);
                }
                    
                pet.transform.localEulerAngles = new Vector3(0, 180, 0);
                pet.transform.LookAt(transform);
            }
        }

        /// <summary>
        /// Uses the same screen-space mapping as setCharacterPoint, but for one avatar transform
        /// without a pet. It ends by turning the avatar to face this camera on yaw only.
        /// </summary>
        void setPvpChildPoint(Transform child, Vector3 point, Vector3 initVec)
        {
            child.localPosition = initVec;
            Vector3 charPos = childCamera.WorldToScreenPoint(child.position);
            Vector3 screenPos = new Vector3(point.x, point.y, charPos.z);
            Vector3 worldPos = childCamera.ScreenToWorldPoint(screenPos);
            worldPos = new Vector3(worldPos.x, worldPos.y, child.localPosition.z);
            child.position = worldPos;

            child.LookAt(transform);
            child.localEulerAngles = new Vector3(0, child.localEulerAngles.y, 0);
        }

        /// <summary>
        /// index is only bounds-checked; the avatar is always built in slot 0, and pos offsets only
        /// the pet's position.
        /// </summary>
        public void showChild(Vector3 pos, int clothId, int sex, int petId = 0, int index = 0)
        {
            if (childs.Length <= index)
            {
                return;
            }

            reset(0, sex, clothId, petId);

            Animator child = childs[0];
            if (child == null)
            {
                reset();
                child = childs[0];
            }

            character.localPosition = new Vector3(0, -1.45f, 7);
            child.transform.localPosition = Vector3.zero;
            child.transform.localEulerAngles = new Vector3(0, 180, 0);
            if (petId > 0 && pets[0] != null)
            {
                Animator pet = pets[0];
                pet.transform.localPosition = pos + new Vector3(0.59f, -1.45f, 7);
                pet.transform.localEulerAngles = new Vector3(0, 180, 0);
            }
            shadow.gameObject.SetActive(true);
        }

        /// <summary>
        /// Deactivates every avatar and pet; the shadow is hidden only if at least one avatar slot
        /// is filled.
        /// </summary>
        public void hide()
        {
            foreach (var item in childs)
            {
                if (item != null)
                {
                    shadow.gameObject.SetActive(false);
                    item.gameObject.SetActive(false);
                }
            }
            foreach (var item in pets)
            {
                if (item != null)
                    item.gameObject.SetActive(false);
            }
        }

        public void play(AnimationType at)
        {
            play(0, at);
        }

        public void playPvp11(AnimationType at1, AnimationType at2)
        {
            play(0, at1);
            play(1, at2);
        }

        /// <summary>
        /// An out-of-range index or an empty slot is ignored silently.
        /// </summary>
        public void play(int i, AnimationType at)
        {
            if (i >= childs.Length)
            {
                return;
            }

            Animator ani = childs[i];
            if (ani == null)
            {
                return;
            }

            play(ani, at);
        }

        /// <summary>
        /// Idle fires the idle trigger only from standby and otherwise does nothing. Every other
        /// type fires its trigger from standby, and from any other state calls Play to switch
        /// straight to the state of the same name.
        /// </summary>
        void play(Animator ani, AnimationType at)
        {
            switch (at)
            {
                case AnimationType.Idle:
                    AnimatorStateInfo aniState = ani.GetCurrentAnimatorStateInfo(0);
                    if (aniState.IsName("standby"))
                    {
                        ani.SetTrigger("idle");
                    }
                    break;

                case AnimationType.Right:
                    aniState = ani.GetCurrentAnimatorStateInfo(0);
                    if (aniState.IsName("standby"))
                    {
                        ani.SetTrigger("right");
                    }
                    else
                    {
                        ani.Play("right");
                    }

                    break;

                case AnimationType.Wrong:
                    aniState = ani.GetCurrentAnimatorStateInfo(0);
                    if (aniState.IsName("standby"))
                    {
                        ani.SetTrigger("wrong");
                    }
                    else
                    {
                        ani.Play("wrong");
                    }
                    break;

                case AnimationType.Win:
                    aniState = ani.GetCurrentAnimatorStateInfo(0);
                    if (aniState.IsName("standby"))
                    {
                        ani.SetTrigger("win");
                    }
                    else
                    {
                        ani.Play("win");
                    }
                    break;

                case AnimationType.Lose:
                    aniState = ani.GetCurrentAnimatorStateInfo(0);
                    if (aniState.IsName("standby"))
                    {
                        ani.SetTrigger("lose");
                    }
                    else
                    {
                        ani.Play("lose");
                    }
                    break;
            }
        }


        /// <summary>
        /// Fires the idlePet trigger on the slot-0 pet only while that pet is in standby.
        /// </summary>
        public void playPetIdle()
        {
            if (pets[0] != null)
            {
                AnimatorStateInfo aniState = pets[0].GetCurrentAnimatorStateInfo(0);
                if (aniState.IsName("standby"))
                {
                    pets[0].SetTrigger("idlePet");
                }
            }
        }
    }
}
