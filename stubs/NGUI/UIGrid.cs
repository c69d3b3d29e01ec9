/*
 * Stand-in for NGUI's layout parts: UIGrid (lays its active children out one under another,
 * cellHeight apart, when it starts and after repositionNow), UIScrollView, UIPanel and UICamera.
 * Nothing is clipped or scrolled here: a panel's view is the whole screen. A disabled UICamera
 * takes no clicks for the objects under its parent (NGUIHost.Click).
 */
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellHeight = 200f;
    public bool repositionNow;

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            Reposition();
        }
    }

    public List<Transform> GetChildList()
    {
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (t.gameObject.activeSelf)
            {
                children.Add(t);
            }
        }
        return children;
    }

    public void Reposition()
    {
        repositionNow = false;
        List<Transform> children = GetChildList();
        for (int i = 0; i < children.Count; i++)
        {
            children[i].localPosition = new Vector3(0f, -i * cellHeight, 0f);
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    // Puts the content back at its start; the content is never scrolled here.
    public void ResetPosition()
    {
    }
}

public class UIPanel : MonoBehaviour
{
    public Vector2 GetViewSize()
    {
        return new Vector2(Screen.width, Screen.height);
    }
}

public class UICamera : MonoBehaviour
{
    internal static readonly List<UICamera> list = new List<UICamera>();

    void Awake()
    {
        list.Add(this);
    }

    void OnDestroy()
    {
        list.Remove(this);
    }
}
