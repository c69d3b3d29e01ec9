/*
 * A selectable grade cell that shows either its Sel or its Bg child and passes clicks to
 * RankPanel.
 */
using UnityEngine;
using BookMsg;

public class RankGradeCell : MonoBehaviour
{
    GameObject sel;
    GameObject bg;

    [HideInInspector]
    public int grade;

    public void selCell(bool bSel)
    {
        if (sel == null)
        {
            sel = transform.Find("Sel").gameObject;
            bg = transform.Find("Bg").gameObject;
            // Only the last character of the GameObject name is parsed, so a name ending in 4
            // gives grade 4; grade stays 0 until the first selCell call.
            grade = int.Parse(name.Substring(name.Length - 1));
        }

        sel.SetActive(bSel);
        bg.SetActive(!bSel);
    }

    void OnClick()
    {
        BookGame.RankPanel.instance.selGradeCell(this);
    }
}
