/*
 * Pairs a book id with that book's raw byte data.
 */
using UnityEngine;

namespace BookGame
{
    /// <summary>
    /// 书籍数据
    /// </summary>
    public class BookDate
    {
        public int id;
        public byte[] data;
    }
}
