/*
 * Stand-in for xLua's DelegateBridge with the generated __Gen_Delegate_ImpN methods the hot-fix
 * hooks call. A bridge holds a Lua function; each ImpN calls it with the hooked object first and
 * the method's arguments after it (reference types as objects, byte[] as a Lua string) and
 * converts its first result to the return type.
 */
using System;
using System.Collections;
using System.Linq;
using System.Linq.Expressions;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public class DelegateBridge : LuaBase
    {
        public DelegateBridge(int reference, LuaEnv luaenv) : base(reference, luaenv)
        {
        }

        public object Call(Type ret, object[] args)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.L;
                int errFunc = LuaAPI.load_error_func(L, luaEnv.errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                foreach (object a in args)
                {
                    luaEnv.translator.Push(L, a);
                }
                if (LuaAPI.lua_pcall(L, args.Length, 1, errFunc) != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                object r = ret == null ? null : luaEnv.translator.GetObject(L, errFunc + 1, ret);
                LuaAPI.lua_settop(L, errFunc - 1);
                return r;
            }
        }

        /// <summary>A delegate of the given type that calls the Lua function.</summary>
        public Delegate GetDelegateByType(Type type)
        {
            var invoke = type.GetMethod("Invoke");
            var ps = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            Type ret = invoke.ReturnType == typeof(void) ? null : invoke.ReturnType;
            Expression body = Expression.Call(Expression.Constant(this), typeof(DelegateBridge).GetMethod("Call"),
                Expression.Constant(ret, typeof(Type)), Expression.NewArrayInit(typeof(object), ps.Select(p => Expression.Convert(p, typeof(object)))));
            if (ret != null)
            {
                body = Expression.Convert(body, ret);
            }
            return Expression.Lambda(type, body, ps).Compile();
        }

        public void __Gen_Delegate_Imp2(object p0, object p1)
        {
            Call(null, new[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp3(object p0)
        {
            Call(null, new[] { p0 });
        }

        public IEnumerator __Gen_Delegate_Imp6(object p0)
        {
            return (IEnumerator)Call(typeof(IEnumerator), new[] { p0 });
        }

        public void __Gen_Delegate_Imp8(object p0, int p1)
        {
            Call(null, new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp10(object p0, bool p1)
        {
            Call(null, new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp12(object p0, int p1, byte[] p2)
        {
            Call(null, new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp16(object p0, uint p1)
        {
            Call(null, new object[] { p0, p1 });
        }

        public bool __Gen_Delegate_Imp51(object p0)
        {
            // The result goes through GetObject rather than Lua truth, so nil and the number 0
            // give false, and a string or table fails the cast with InvalidCastException. xLua's
            // generated code reads a bool result with lua_toboolean, where every value but nil and
            // false is true.
            return (bool)Call(typeof(bool), new[] { p0 });
        }

        public void __Gen_Delegate_Imp84(object p0, object p1, object p2, uint p3, bool p4)
        {
            Call(null, new object[] { p0, p1, p2, p3, p4 });
        }

        public void __Gen_Delegate_Imp85(object p0, byte p1, uint p2, uint p3)
        {
            Call(null, new object[] { p0, p1, p2, p3 });
        }

        public void __Gen_Delegate_Imp86(object p0, byte p1, int p2)
        {
            Call(null, new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp87(object p0, bool p1, object p2, int p3, int p4)
        {
            Call(null, new object[] { p0, p1, p2, p3, p4 });
        }
    }
}
