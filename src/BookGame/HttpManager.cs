/*
 * Hashing for the password fields sent to the server: makeMD5 gives the lower-case hex MD5 of the
 * UTF-8 text.
 */
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace BookGame
{
    public class HttpManager : MonoBehaviour
    {
        public static HttpManager instance;

        void Awake()
        {
            instance = this;
        }

        public string makeMD5(string s)
        {
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(s));
            StringBuilder builder = new StringBuilder();
            foreach (byte b in hash)
            {
                builder.Append(b.ToString("x2"));
            }
            return builder.ToString();
        }
    }
}
