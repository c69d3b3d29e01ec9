/*
 * Hands each message to the handlers registered for its id. Panels register handlers by message
 * id; NetManager calls receive on the main thread for every packet that arrives and, with the
 * negative ids of ConnectMsg, for connection events. Every handler registered for an id is called,
 * in the order of registration; registering the same handler again changes nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class MessageManager : MonoBehaviour
{
    static Dictionary<int, List<MessageHandle>> handles = new Dictionary<int, List<MessageHandle>>();

    public static void register(int id, MessageHandle handle)
    {
        List<MessageHandle> list;
        if (!handles.TryGetValue(id, out list))
        {
            list = new List<MessageHandle>();
            handles[id] = list;
        }
        if (!list.Contains(handle))
        {
            list.Add(handle);
        }
    }

    public static void receive(int id, byte[] data)
    {
        List<MessageHandle> list;
        if (!handles.TryGetValue(id, out list))
        {
            return;
        }
        // A copy, so a handler may register more handlers while the others run.
        foreach (MessageHandle handle in list.ToArray())
        {
            handle(id, data);
        }
    }

    private void OnDestroy()
    {
        // The registrations belong to the game that this manager served.
        handles.Clear();
    }
}
