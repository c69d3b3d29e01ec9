/*
 * Controls a progress window with a hint label, a slider and an app version label, all found by
 * child name in Awake.
 */
using UnityEngine;

public class DownloadPanel : MonoBehaviour
{
    public static DownloadPanel instance;
    private GameObject window;
    private UILabel hint;
    private UISlider slider;
    private UILabel version;
    void Awake()
    {
        instance = this;
        window = transform.Find("Window").gameObject;
        hint = window.transform.Find("Label").GetComponent<UILabel>();
        slider = window.transform.Find("Slider").GetComponent<UISlider>();
        version = window.transform.Find("Version").GetComponent<UILabel>();
    }

    void Start()
    {
        version.text = "v" + Application.version;
    }

    /// <summary>
    /// Keeps the slider's current progress.
    /// </summary>
    public void show(string txt)
    {
        show(txt, slider.value);
    }

    public void show(string txt, float p)
    {
        window.SetActive(true);
        // Logs the hint only when it changes, and displays it with six dots appended.
        if (hint.text != txt + "......")
        {
            DebugManager.instance.addLog(txt);
        }
        hint.text = txt + "......";
        slider.value = p;
    }

    public void hide()
    {
        window.SetActive(false);
    }

    public bool isActive()
    {
        // Also false when a parent of the window is inactive.
        return window.activeInHierarchy;
    }
}
