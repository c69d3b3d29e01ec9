/*
 * Collects the errors and exceptions the engine logs (from any thread); DebugManager only prints
 * errors to the console, so setErrorLog writes the collected ones into the log file before the
 * file is uploaded.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BookGame
{
    public class LogManager : MonoBehaviour
    {
        public static LogManager instance;

        List<string> errors = new List<string>();

        void Awake()
        {
            instance = this;
            Application.logMessageReceivedThreaded += onLog;
        }

        void OnDestroy()
        {
            Application.logMessageReceivedThreaded -= onLog;
        }

        void onLog(string condition, string stackTrace, LogType type)
        {
            if (type == LogType.Error || type == LogType.Exception || type == LogType.Assert)
            {
                lock (errors)
                {
                    errors.Add(condition + "\r\n" + stackTrace);
                }
            }
        }

        // 把收集到的错误写入日志文件
        public void setErrorLog()
        {
            lock (errors)
            {
                foreach (string error in errors)
                {
                    DebugManager.instance.addError(error, false);
                }
                errors.Clear();
            }
        }
    }
}
