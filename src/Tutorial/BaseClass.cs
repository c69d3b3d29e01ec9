/*
 * Lua-visible sample for xLua: BaseClass logs a static field and an instance property, and
 * extension methods log and return property values from BaseClass and DrivenClass objects.
 */
using UnityEngine;
using XLua;

namespace Tutorial
{
    [LuaCallCSharp (GenFlag.No)]
    public class BaseClass
    {
        public static int BSF = 1;
        public int BMF { get; set; }
        public static void BSFunc ()
        {
            Debug.Log ("Driven Static Func, BSF = " + BSF);
        }

        public void BMFunc ()
        {
            Debug.Log ("Driven Member Func, BMF = " + BMF);
        }

    }
    [LuaCallCSharp (GenFlag.No)]
    public static class DrivenClassExtensions
    {
        public static int GetSomeData (this DrivenClass obj)
        {
            Debug.Log ("GetSomeData ret = " + obj.DMF);
            return obj.DMF;
        }

        public static int GetSomeBaseData (this BaseClass obj)
        {
            Debug.Log ("GetSomeBaseData ret = " + obj.BMF);
            return obj.BMF;
        }

        /// <summary>
        /// Calls GenericMethod with the type argument fixed to string, so callers pass no type
        /// argument.
        /// </summary>
        public static void GenericMethodOfString (this DrivenClass obj)
        {
            obj.GenericMethod<string> ();
        }
    }
}
