/*
 * Loads the "sxlm" scene asynchronously on start. A UISlider creeps up one percent per frame
 * toward the real load progress, and the scene is activated once the bar reaches 98.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

namespace BookGame
{
    public class loading : MonoBehaviour
    {
        public UISlider processView;
        void Start()
        {
            StartCoroutine(StartLoading_4("sxlm"));
        }
        void Update()
        {

        }
        IEnumerator StartLoading_4(string scene)
        {
            int displayProgress = 0;
            int toProgress = 0;
            AsyncOperation op = SceneManager.LoadSceneAsync(scene);
            // While activation is held back, Unity's progress stops at 0.9, which is why the loop
            // below waits for that value instead of 1.
            op.allowSceneActivation = false;
            while (op.progress < 0.9f)
            {
                toProgress = (int)(op.progress * 100);
                // The bar moves one step per frame instead of jumping; a progress of 0.45 gives a
                // target of 45, reached over 45 frames from 0.
                while (displayProgress < toProgress)
                {
                    ++displayProgress;
                    SetLoadingPercentage(displayProgress);
                    yield return new WaitForEndOfFrame();
                }
                yield return null;
            }

            toProgress = 98;
            while (displayProgress < toProgress)
            {
                ++displayProgress;
                SetLoadingPercentage(displayProgress);
                yield return new WaitForEndOfFrame();
            }

            op.allowSceneActivation = true;
        }
        void SetLoadingPercentage(float v)
        {
            // Maps the 0–100 step count onto the slider's 0–1 range.
            processView.value = v / 100f;
        }
    }
}
