/*
 * Holds a book category's display name and numeric type code, both set by the constructor.
 */
using UnityEngine;

namespace BookGame
{
    /// <summary>
    /// 书籍类型
    /// </summary>
    public class BookType
    {
        public string name;
        public int type;

        public BookType(string typeName, int typeNum)
        {
            name = typeName;
            type = typeNum;
        }
    }
}
