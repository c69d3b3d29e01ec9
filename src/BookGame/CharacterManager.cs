/*
 * Picks Spine skeleton assets for a child figure and its pet from numeric sex, cloth and pet
 * codes, then places both figures for each UI panel and plays reaction animations on them. The
 * reset overloads swap each SkeletonAnimation's data asset and rebuild it. show and showPvp11
 * place and activate the figures, with every offset multiplied by a screen-aspect factor, and play
 * queues animations on track 0. A second child/pet pair is used only by the two-player methods.
 * Both the static instance and the layout factor are set in Awake, so callers depend on it having
 * run.
 */
using Spine.Unity;
using UnityEngine;

namespace BookGame
{
    public class CharacterManager : MonoBehaviour
    {

        /// <summary>
        /// Global access point assigned in Awake; if several managers exist, the one whose Awake
        /// ran last is the one kept.
        /// </summary>
        public static CharacterManager instance;

        /// <summary>
        /// Main figure used by every panel layout; child2 and pet2 form the right-hand pair in
        /// showPvp11, and hide checks only child2 for null before touching both.
        /// </summary>
        public SkeletonAnimation child;

        public SkeletonAnimation pet;

        public SkeletonAnimation child2;

        public SkeletonAnimation pet2;

        /// <summary>
        /// Fallback assets used when the cloth code has no case of its own: boy for sex 1, girl for
        /// any other sex value.
        /// </summary>
        public SkeletonDataAsset boy;

        public SkeletonDataAsset girl;

        /// <summary>
        /// Numbered variants selected by specific cloth codes in reset; the pairing is not in
        /// numeric order, e.g. cloth 22 selects boy6 while cloth 23 selects boy5.
        /// </summary>
        public SkeletonDataAsset boy1;

        public SkeletonDataAsset girl1;

        public SkeletonDataAsset boy2;

        public SkeletonDataAsset girl2;

        public SkeletonDataAsset boy3;

        public SkeletonDataAsset girl3;

        public SkeletonDataAsset boy4;

        public SkeletonDataAsset girl4;

        public SkeletonDataAsset boy5;

        public SkeletonDataAsset girl5;
        public SkeletonDataAsset boy6;

        public SkeletonDataAsset girl6;
        public SkeletonDataAsset boy7;

        public SkeletonDataAsset girl7;
        public SkeletonDataAsset boy8;

        public SkeletonDataAsset girl8;

        public SkeletonDataAsset boy9;

        public SkeletonDataAsset girl9;

        /// <summary>
        /// Pet assets chosen by pet id in reset; an id with no case there, including 0, leaves the
        /// pet's current asset in place.
        /// </summary>
        public SkeletonDataAsset pet_labuladuo;

        public SkeletonDataAsset pet_hashiqi;

        public SkeletonDataAsset pet_yangtuo;
        public SkeletonDataAsset pet_xiongmao;
        public SkeletonDataAsset pet_jiqiren;

        public SkeletonDataAsset pet_huoxingboshi;
        public SkeletonDataAsset pet_shaiyaren;

        public SkeletonDataAsset pet_xiantong;
        public SkeletonDataAsset pet_feilong;

        /// <summary>
        /// Optional camera whose depth show sets to 2, or to 6 for UserInfoPanel, when it is
        /// assigned.
        /// </summary>
        public Camera characterCamera;

        /// <summary>
        /// Layout factor equal to the screen aspect ratio divided by 16:9. Example: 1920x1080 gives
        /// 1.0 and 2400x1080 gives 1.25, so on wider screens the figures spread out and grow in
        /// proportion.
        /// </summary>
        float scale = 1f;

        private void Awake()
        {
            instance = this;
            // Computed only once here, so later resolution changes do not move the figures. The
            // int width is divided by a float, so this is float division.
            scale = Screen.width / 1.7777777f / Screen.height;
        }

        public void reset()
        {
            // Rebuilds the main pair from the stored user data.
            reset(child, Global.userData.sex, Global.userData.cloth, pet, Global.userData.pet);
        }

        public void reset(int sex,int cloth,int petId)
        {
            reset(child, sex, cloth, pet, petId);
        }

        /// <summary>
        /// Cloth takes priority over sex: a matching cloth case picks its numbered asset whatever
        /// the sex, and only unmatched cloth codes fall back to the sex default. Example: sex 2
        /// with cloth 13 gives boy1, while sex 2 with cloth 0 gives girl. The method ends by
        /// enabling a Camera component on this object.
        /// </summary>
        void reset(SkeletonAnimation saChild, int sex, int cloth, SkeletonAnimation saPet, int petId)
        {
            switch (cloth)
            {
                case 13:
                    saChild.skeletonDataAsset = boy1;
                    break;
                case 15:
                    saChild.skeletonDataAsset = boy2;
                    break;
                case 17:
                    saChild.skeletonDataAsset = boy3;
                    break;
                case 21:
                    saChild.skeletonDataAsset = boy4;
                    break;
                case 22:
                    saChild.skeletonDataAsset = boy6;
                    break;
                case 23:
                    saChild.skeletonDataAsset = boy5;
                    break;
                case 24:
                    saChild.skeletonDataAsset = boy7;
                    break;
                case 25:
                    saChild.skeletonDataAsset = boy8;
                    break;
                case 33:
                    saChild.skeletonDataAsset = boy9;
                    break;

                case 14:
                    saChild.skeletonDataAsset = girl1;
                    break;
                case 16:
                    saChild.skeletonDataAsset = girl2;
                    break;
                case 18:
                    saChild.skeletonDataAsset = girl3;
                    break;
                case 27:
                    saChild.skeletonDataAsset = girl4;
                    break;
                case 28:
                    saChild.skeletonDataAsset = girl6;
                    break;
                case 29:
                    saChild.skeletonDataAsset = girl5;
                    break;
                case 30:
                    saChild.skeletonDataAsset = girl7;
                    break;
                case 31:
                    saChild.skeletonDataAsset = girl8;
                    break;
                case 32:
                    saChild.skeletonDataAsset = girl9;
                    break;
                default:
                    if (sex == 1)
                    {
                        saChild.skeletonDataAsset = boy;
                    }
                    else
                    {
                        saChild.skeletonDataAsset = girl;
                    }
                    break;
            }

            // Reset rebuilds the skeleton from the asset just assigned, so the swap takes effect
            // at this point.
            saChild.Reset();

            switch (petId)
            {
                case 8:
                    saPet.skeletonDataAsset = pet_labuladuo;
                    break;
                case 9:
                    saPet.skeletonDataAsset = pet_hashiqi;
                    break;
                case 10:
                    saPet.skeletonDataAsset = pet_xiongmao;
                    break;
                case 11:
                    saPet.skeletonDataAsset = pet_jiqiren;
                    break;
                case 12:
                    saPet.skeletonDataAsset = pet_yangtuo;
                    break;
                case 19:
                    saPet.skeletonDataAsset = pet_huoxingboshi;
                    break;
                case 3:
                    saPet.skeletonDataAsset = pet_shaiyaren;
                    break;
                case 4:
                    saPet.skeletonDataAsset = pet_feilong;
                    break;
                case 5:
                    saPet.skeletonDataAsset = pet_xiantong;
                    break;

            }
            // Runs even when no pet case matched, rebuilding the pet from whatever asset it
            // already had.
            saPet.Reset();
            // Requires a Camera component on the same GameObject as this manager.
            gameObject.GetComponent<Camera>().enabled = true;
        }

        /// <summary>
        /// The panel name selects a fixed layout. Any other name hides both figures and returns
        /// before idle starts. Pet visibility follows Global.userData.pet rather than the loaded
        /// asset, so a stored pet id of 0 hides the pet.
        /// </summary>
        public void show(string panel)
        {
            // Set before the switch, so every panel starts from depth 2 and only UserInfoPanel
            // raises it.
            if (characterCamera != null)
            {
                characterCamera.depth = 2;
            }
            switch (panel)
            {
                case "MainPanel":
                    // Both position and scale are multiplied by scale. At a scale of 1.25 the
                    // child sits at (-2.5, -7.5) with a local scale of 1.0.
                    child.transform.localPosition = new Vector3(-2f, -6f, 0) * scale;
                    child.transform.localScale = new Vector3(0.8f, 0.8f, 1) * scale;

                    // The pet sits one unit off the child on z (-1 against 0), which keeps the two
                    // at separate depths.
                    pet.transform.localPosition = new Vector3(0.5f, -6f, -1) * scale;
                    pet.transform.localScale = new Vector3(0.8f, 0.8f, 1) * scale;
                    pet.gameObject.SetActive(Global.userData.pet > 0);
                    break;
                case "AnswerPanel":
                // These three panels share one left-side layout.
                case "BagPanel":
                case "MallPanel":
                    child.transform.localPosition = new Vector3(-10.5f, -4.6f, 0) * scale;
                    child.transform.localScale = new Vector3(1.1f, 1.1f, 1) * scale;

                    pet.transform.localPosition = new Vector3(-7f, -4.6f, -1) * scale;
                    pet.transform.localScale = new Vector3(1.1f, 1.1f, 1) * scale;
                    pet.gameObject.SetActive(Global.userData.pet > 0);
                    break;
                case "PvpMainPanel":
                    child.transform.localPosition = new Vector3(1.4f, -6f, 0) * scale;
                    pet.transform.localPosition = new Vector3(4.6f, -6f, -1) * scale;
                    child.transform.localScale = Vector3.one * scale;
                    pet.transform.localScale = Vector3.one * scale;
                    pet.gameObject.SetActive(Global.userData.pet > 0);
                    break;
                case "PvpResultPanel":
                    child.transform.localPosition = new Vector3(-10.5f, -5.6f, 0) * scale;
                    pet.transform.localPosition = new Vector3(-7f, -5.6f, -1) * scale;
                    child.transform.localScale = new Vector3(1.1f, 1.1f, 1) * scale;

                    pet.transform.localScale = new Vector3(1.1f, 1.1f, 1) * scale;
                    pet.gameObject.SetActive(Global.userData.pet > 0);
                    break;
                case "UserInfoPanel":
                    if (characterCamera != null)
                    {
                        characterCamera.depth = 6;
                    }
                    child.transform.localPosition = new Vector3(-7.8f, -3.4f, 0) * scale;
                    pet.transform.localPosition = new Vector3(-5.8f, -3.7f, -1) * scale;
                    child.transform.localScale = Vector3.one * scale;

                    pet.transform.localScale = Vector3.one * scale;
                    pet.gameObject.SetActive(Global.userData.pet > 0);
                    break;
                default:
                    child.gameObject.SetActive(false);
                    pet.gameObject.SetActive(false);
                    return;
            }
            // Reached only by the named panels; SetAnimation replaces track 0, so idle restarts
            // each time show is called.
            child.gameObject.SetActive(true);
            child.state.SetAnimation(0, "idle", true);
        }
        /// <summary>
        /// Places two pairs mirrored about x = 0, with the children at ±11 and the pets at ±8, and
        /// rebuilds each pair from its own codes. hide runs first so figures left over from an
        /// earlier layout are turned off.
        /// </summary>
        public void showPvp11(string panel,
            int sex1, int cloth1, int petId1,
            int sex2, int cloth2, int petId2
            )
        {
            hide();
            child.transform.localPosition = new Vector3(-11f, -5.6f, 0) * scale;
            child.transform.localScale = Vector3.one * scale;

            pet.transform.localPosition = new Vector3(-8f, -5.6f, -1) * scale;
            pet.transform.localScale = Vector3.one * scale;

            child2.transform.localPosition = new Vector3(11f, -5.6f, 0) * scale;
            child2.transform.localScale = Vector3.one * scale;

            pet2.transform.localPosition = new Vector3(8f, -5.6f, -1) * scale;
            pet2.transform.localScale = Vector3.one * scale;

            child.gameObject.SetActive(true);
            // Pet visibility here follows the ids passed in, not Global.userData.
            pet.gameObject.SetActive(petId1 > 0);
            reset(child, sex1, cloth1, pet, petId1);

            child2.gameObject.SetActive(true);
            pet2.gameObject.SetActive(petId2 > 0);
            reset(child2, sex2, cloth2, pet2, petId2);
        }
        /// <summary>
        /// Deactivates both pairs; the second pair is skipped only when child2 is unassigned.
        /// </summary>
        public void hide()
        {
            child.gameObject.SetActive(false);
            pet.gameObject.SetActive(false);
            if (child2 != null)
            {
                child2.gameObject.SetActive(false);
                pet2.gameObject.SetActive(false);
            }
        }


        /// <summary>
        /// Each value maps to an animation name in play; the member names are used as spelled.
        /// </summary>
        public enum AnimationType
        {
            Idle = 0,
            AnswerRight,
            AnserWrong,
            Win
        }

        public void play(AnimationType ani)
        {
            play(child, ani);
        }

        /// <summary>
        /// An Idle request is skipped for its side, so that figure keeps whatever it is playing;
        /// only non-Idle values change the animation.
        /// </summary>
        public void playPvp11(AnimationType ani,AnimationType ani2)
        {
            if (ani != AnimationType.Idle)
            {
                play(child, ani);
            }
            if (ani2 != AnimationType.Idle)
            {
                play(child2, ani2);
            }
        }

        /// <summary>
        /// Every branch uses track 0. SetAnimation replaces the current animation at once, and
        /// AddAnimation queues a looping idle after it with zero delay, so each reaction plays once
        /// and then returns to idle. For Idle nothing is replaced, and idle is only queued after
        /// the current entry.
        /// </summary>
        void play(SkeletonAnimation saChild,AnimationType ani)
        {
            switch (ani)
            {
                case AnimationType.Idle:
                    saChild.state.AddAnimation(0, "idle", true, 0);
                    break;
                case AnimationType.AnswerRight:
                    saChild.state.SetAnimation(0, "dd", false);
                    saChild.state.AddAnimation(0, "idle", true, 0);
                    break;
                case AnimationType.AnserWrong:
                    saChild.state.SetAnimation(0, "dc", false);
                    saChild.state.AddAnimation(0, "idle", true, 0);
                    break;
                case AnimationType.Win:
                    saChild.state.SetAnimation(0, "win1", false);
                    saChild.state.AddAnimation(0, "idle", true, 0);
                    break;
            }
        }

    }
}
