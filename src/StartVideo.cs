/*
 * Plays an intro video, then moves on to the next scene. On Windows NT 5.1 the video is switched
 * off and "scene" is loaded at once. Otherwise Update polls the media player every frame, and when
 * playback ends it shows the loading object and runs the same stepped progress-bar coroutine as
 * loading to load "sxlm". videoFinished loads "scene" directly instead. The finshedRun flag stops
 * the polling from starting more than one load.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class StartVideo : MonoBehaviour {

    public RenderHeads.Media.AVProVideo.MediaPlayer media;

    public GameObject loading;
    bool finshedRun = false;
    AsyncOperation async;

    public UISlider processView;
    // Use this for initialization

    void Start()
    {
        if (System.Environment.OSVersion.Platform == System.PlatformID.Win32NT)
        {
            // Version 5.1 is the XP case named in the comment below.
            if (System.Environment.OSVersion.Version.Major == 5 && System.Environment.OSVersion.Version.Minor == 1)
            {//系统是XP版本
                media.gameObject.SetActive(false);
                finshedRun = true;
                SceneManager.LoadScene("scene");
                return;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        checkFinshed();
    }

    public void videoFinished()
    {
        Debug.Log("is finished");
        // Loads synchronously and sets the flag so that the per-frame check cannot start a second
        // load.
        SceneManager.LoadScene("scene");
        finshedRun = true;
    }

    public void checkFinshed()
    {
        if (!finshedRun && media.Control.IsFinished())
        {
            // The flag is set before the load starts, so later frames skip this branch.
            finshedRun = true;
            loading.SetActive(true);
            loadingScene();
        }
    }

    public void loadingScene()
    {
        StartCoroutine(StartLoading_4("sxlm"));
    }

    IEnumerator StartLoading_4(string scene)
    {
        int displayProgress = 0;
        int toProgress = 0;
        AsyncOperation op = SceneManager.LoadSceneAsync(scene);
        // Activation is held back so the bar can finish its climb to 98 before the new scene takes
        // over.
        op.allowSceneActivation = false;
        while (op.progress < 0.9f)
        {
            toProgress = (int)(op.progress * 100);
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
        processView.value = v / 100f;
    }
}
