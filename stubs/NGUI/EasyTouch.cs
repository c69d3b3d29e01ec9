/*
 * Stand-in for HedgehogTeam EasyTouch: its simple-tap event. NGUIHost.Click raises it for a click
 * on an object with a collider, that object being the picked one.
 */
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        public GameObject pickedObject;
    }

    public class EasyTouch
    {
        public delegate void TouchHandler(Gesture gesture);

        public static event TouchHandler On_SimpleTap;

        internal static void tap(GameObject picked)
        {
            Gesture gesture = new Gesture();
            gesture.pickedObject = picked;
            On_SimpleTap?.Invoke(gesture);
        }
    }
}
