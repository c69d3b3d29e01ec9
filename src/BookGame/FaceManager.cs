/*
 * Names the face photo uploaded for face login: ResetRandomNameString makes a new random name,
 * GetRandomNameString returns the current one (the uploaded file and the login request use it).
 */
using System;
using UnityEngine;

namespace BookGame
{
    public class FaceManager : MonoBehaviour
    {
        public static FaceManager instance;

        string randomName;

        void Awake()
        {
            instance = this;
        }

        public void ResetRandomNameString()
        {
            randomName = DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        public string GetRandomNameString()
        {
            if (randomName == null)
            {
                ResetRandomNameString();
            }
            return randomName;
        }
    }
}
