/*
 * A book cell in the rank panels. It keeps its bookID and toggles a "Sel" highlight. A click
 * passes the cell to RankPanel1 when the user's school is in Global.chgPanelSchList, and to
 * RankPanel otherwise.
 */
using UnityEngine;

namespace BookGame
{
    /// <summary>
    /// RankPanel / RankPanel1 的书目格子 (子节点 Sel)
    /// </summary>
    public class RankBookCell : MonoBehaviour
    {
        [HideInInspector]
        public int bookID;

        GameObject sel;

        public void selCell(bool bSel)
        {
            // The "Sel" child is looked up on the first call and cached.
            if (sel == null)
            {
                sel = transform.Find("Sel").gameObject;
            }
            sel.SetActive(bSel);
        }

        void OnClick()
        {
            if (Global.chgPanelSchList.Contains(Global.userData.schoolID))
            {
                RankPanel1.instance.selBookCell(this);
            }
            else
            {
                RankPanel.instance.selBookCell(this);
            }
        }
    }
}
