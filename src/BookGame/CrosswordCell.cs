/*
 * One tappable character tile, used both in the nine-tile pool and in the answer row. It forwards
 * NGUI clicks to its Crossword and shows right or wrong feedback.
 */
using System.Collections;
using UnityEngine;

namespace BookGame
{
    public class CrosswordCell : MonoBehaviour
    {
        public UILabel labelWord;
        public GameObject rightEffect;
        public GameObject wrongEffect;
        public char word;
        Collider _collider;
        Crossword crossword;

        // Use this for initialization
        public void initWord(Crossword cw, char w, bool isQuestion, Color c)
        {
            crossword = cw;
            word = w;
            labelWord.text = w.ToString();
            labelWord.color = c;
            rightEffect.SetActive(false);
            wrongEffect.SetActive(false);
            if(_collider == null)
            {
                _collider = GetComponent<Collider>();
            }
            _collider.enabled = isQuestion;
        }

        /// <summary>
        /// Disables the collider so a used tile cannot be picked again. Crossword's hint depends on
        /// this.
        /// </summary>
        public void showRight()
        {
            rightEffect.SetActive(true);
            labelWord.color = Color.white;
            _collider.enabled = false;
        }

        public void showWrong()
        {
            StartCoroutine(wrong());
        }

        /// <summary>
        /// Blinks the wrong effect twice in 0.15 s steps, 0.45 s in total, and leaves it off. The
        /// tile stays clickable.
        /// </summary>
        IEnumerator wrong()
        {
            wrongEffect.SetActive(true);
            yield return new WaitForSeconds(0.15f);
            wrongEffect.SetActive(false);
            yield return new WaitForSeconds(0.15f);
            wrongEffect.SetActive(true);
            yield return new WaitForSeconds(0.15f);
            wrongEffect.SetActive(false);
        }

        /// <summary>
        /// NGUI sends OnClick to objects with an enabled collider. initWord must have set crossword
        /// before this runs.
        /// </summary>
        void OnClick()
        {
            crossword.clkCell(this);
        }
    }
}
