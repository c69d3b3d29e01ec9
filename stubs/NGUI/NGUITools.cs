/*
 * Stand-in for NGUI's NGUITools helpers the game calls: AddChild (instantiates a prefab under a
 * parent), PlaySound with the soundVolume kept in PlayerPrefs ("Sound"), FindCameraForLayer
 * (the camera of a UICamera on that layer).
 */
using UnityEngine;

public static class NGUITools
{
    static AudioSource mSource;

    public static float soundVolume
    {
        get { return PlayerPrefs.HasKey("Sound") ? PlayerPrefs.GetFloat("Sound") : 1f; }
        set { PlayerPrefs.SetFloat("Sound", value); }
    }

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.SetParent(parent.transform);
            t.localPosition = Vector3.zero;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    public static AudioSource PlaySound(AudioClip clip)
    {
        float volume = soundVolume;
        if (clip == null || volume <= 0.01f)
        {
            return null;
        }
        if (mSource == null)
        {
            mSource = new GameObject("NGUI Sound").AddComponent<AudioSource>();
        }
        mSource.clip = clip;
        mSource.volume = volume;
        mSource.Play();
        return mSource;
    }

    public static Camera FindCameraForLayer(int layer)
    {
        foreach (UICamera cam in UICamera.list)
        {
            if (cam != null && cam.enabled && cam.gameObject.layer == layer)
            {
                return cam.GetComponent<Camera>();
            }
        }
        return null;
    }
}
