/*
 * One book cell of the student info panel. Null hides the cell; otherwise it shows and takes the
 * book name.
 */
using UnityEngine;

namespace BookGame
{
    /// <summary>
    /// 学生信息面板中通过的书 (子节点 Name)
    /// </summary>
    public class UsrInfoBookCell : MonoBehaviour
    {
        public void setBook(BookMsg.BookLastInfo info)
        {
            gameObject.SetActive(info != null);
            if (info != null)
            {
                transform.Find("Name").GetComponent<UILabel>().text = info.bookName;
            }
        }
    }
}
