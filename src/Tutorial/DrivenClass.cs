/*
 * Lua-visible sample for xLua: DrivenClass derives from BaseClass, adds the DMF property that the
 * extension methods read, and a generic method that logs its type argument.
 */
using UnityEngine;
using XLua;

namespace Tutorial
{
    [LuaCallCSharp (GenFlag.No)]
    public class DrivenClass : BaseClass
    {
        public int DMF { get; set; }

        public void GenericMethod<T> ()
        {
            Debug.Log ("GenericMethod<" + typeof (T) + ">");
        }
    }
}
