/*
 * Plays the UI effects. It sits on the "Effect" object of the effect asset bundle; the effects
 * themselves are art, so each one is a placeholder object named after its EffectType, made under
 * this object at the given local position. An auto-destroyed effect goes after effectTime (or the
 * given seconds); any other is kept, one per type, and shown again on the next play.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BookGame
{
    public class EffectManager : MonoBehaviour
    {
        // 连续的几段: Right3..Right9 (连对), RankFirst.., Rank1.. (排名1-3), PvpCombo3..PvpCombo9
        public enum EffectType
        {
            MainScene,
            AnswerRight,
            AnswerWrong,
            Right3, Right4, Right5, Right6, Right7, Right8, Right9,
            RankFirst, RankSecond, RankThird,
            Rank1, Rank2, Rank3,
            PvpQiangdaLeft,
            PvpQiangdaRight,
            PvpRight,
            PvpWrong,
            PvpCombo3, PvpCombo4, PvpCombo5, PvpCombo6, PvpCombo7, PvpCombo8, PvpCombo9,
            PvpTeshuti,
        }

        public static EffectManager instance;

        public float effectTime = 2f;

        Dictionary<EffectType, GameObject> effects = new Dictionary<EffectType, GameObject>();

        void Awake()
        {
            instance = this;
        }

        public GameObject playEffect(EffectType type)
        {
            return playEffect(type, Vector3.zero, false);
        }

        public GameObject playEffect(EffectType type, Vector3 pos, bool autoDestroy = true)
        {
            GameObject go = null;
            if (autoDestroy)
            {
                go = createEffect(type);
                Destroy(go, effectTime);
            }
            else
            {
                effects.TryGetValue(type, out go);
                if (go == null)
                {
                    go = createEffect(type);
                    effects[type] = go;
                }
                go.SetActive(false);
                go.SetActive(true);
            }
            go.transform.localPosition = pos;
            return go;
        }

        // seconds: 显示的秒数
        public GameObject playEffect(EffectType type, int seconds)
        {
            GameObject go = createEffect(type);
            Destroy(go, seconds);
            return go;
        }

        GameObject createEffect(EffectType type)
        {
            GameObject go = new GameObject(type.ToString());
            go.transform.SetParent(transform, false);
            go.layer = gameObject.layer;
            return go;
        }
    }
}
