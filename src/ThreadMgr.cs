/*
 * Background threads for NetManager's worker: each thread calls its proc again and again, sleeping
 * a little after a SLEEP result, until the proc returns STOP or release is called.
 */
using System.Collections.Generic;
using System.Threading;

public class ThreadMgr
{
    const int SLEEP_MS = 10;
    static List<Thread> threads = new List<Thread>();
    static CancellationTokenSource stop = new CancellationTokenSource();

    public static void createThread(threadProc proc)
    {
        CancellationToken token = stop.Token;
        Thread thread = new Thread(() =>
        {
            while (!token.IsCancellationRequested)
            {
                TRHEAD_RESULT result = proc();
                if (result == TRHEAD_RESULT.STOP)
                {
                    break;
                }
                if (result == TRHEAD_RESULT.SLEEP)
                {
                    Thread.Sleep(SLEEP_MS);
                }
            }
        });
        thread.IsBackground = true;
        lock (threads)
        {
            threads.Add(thread);
        }
        thread.Start();
    }

    /// <summary>
    /// Ends every thread started so far and waits for each to finish its current pass.
    /// </summary>
    public static void release()
    {
        Thread[] items;
        lock (threads)
        {
            items = threads.ToArray();
            threads.Clear();
        }
        stop.Cancel();
        stop = new CancellationTokenSource();
        foreach (Thread thread in items)
        {
            if (thread != Thread.CurrentThread)
            {
                thread.Join(1000);
            }
        }
    }
}
