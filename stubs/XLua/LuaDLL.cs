/*
 * Stand-in for xLua's LuaDLL (XLua.LuaDLL.Lua, lua_CSFunction, LuaTypes, MonoPInvokeCallback).
 * The Lua calls go to the native Lua 5.4 that the KeraLua package ships (lua54). The xLua-only C
 * helpers are made from stock Lua 5.4 calls. A C# function never raises a Lua error itself:
 * luaL_error pushes a sentinel and the message, and the Lua closure that wraps every C# function
 * raises the error once the C# function has returned.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace XLua
{
    public enum LuaTypes
    {
        LUA_TNONE = -1,
        LUA_TNIL = 0,
        LUA_TBOOLEAN = 1,
        LUA_TLIGHTUSERDATA = 2,
        LUA_TNUMBER = 3,
        LUA_TSTRING = 4,
        LUA_TTABLE = 5,
        LUA_TFUNCTION = 6,
        LUA_TUSERDATA = 7,
        LUA_TTHREAD = 8,
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type t)
        {
        }
    }
}

namespace XLua.LuaDLL
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int lua_CSFunction(IntPtr L);

    public static class Lua
    {
        const string LIB = "lua54";
        /// <summary>
        /// This is a fixed value here. It is right for Lua 5.4 built with the default LUAI_MAXSTACK
        /// of 1000000, since -1000000 - 1000 = -1001000. xLua reads the registry index from its
        /// native library at run time instead.
        /// </summary>
        public const int LUA_REGISTRYINDEX = -1001000;
        const int LUA_RIDX_MAINTHREAD = 1;

        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr luaL_newstate();
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void luaL_openlibs(IntPtr L);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_close(IntPtr L);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_gettop(IntPtr L);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_settop(IntPtr L, int top);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_absindex(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushvalue(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_rotate(IntPtr L, int idx, int n);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_type")] static extern int lua_type_(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_toboolean")] static extern int lua_toboolean_(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern long lua_tointegerx(IntPtr L, int idx, IntPtr isnum);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern double lua_tonumberx(IntPtr L, int idx, IntPtr isnum);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_isinteger(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] static extern IntPtr lua_tolstring(IntPtr L, int idx, out UIntPtr len);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr lua_touserdata(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr lua_tothread(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushnil(IntPtr L);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushinteger(IntPtr L, long n);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushnumber(IntPtr L, double n);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushboolean(IntPtr L, int b);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] static extern IntPtr lua_pushlstring(IntPtr L, byte[] s, UIntPtr len);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushcclosure(IntPtr L, IntPtr fn, int n);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_createtable(IntPtr L, int narr, int nrec);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_rawget(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_rawgeti(IntPtr L, int idx, long n);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_rawset(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_rawseti(IntPtr L, int idx, long n);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr lua_newuserdatauv(IntPtr L, UIntPtr size, int nuvalue);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_getmetatable(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_setmetatable(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_pcallk(IntPtr L, int nargs, int nresults, int errfunc, IntPtr ctx, IntPtr k);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] static extern int luaL_loadbufferx(IntPtr L, byte[] buff, UIntPtr sz, string name, string mode);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern int luaL_ref(IntPtr L, int t);

        public static LuaTypes lua_type(IntPtr L, int idx)
        {
            return (LuaTypes)lua_type_(L, idx);
        }

        public static bool lua_toboolean(IntPtr L, int idx)
        {
            return lua_toboolean_(L, idx) != 0;
        }

        public static bool lua_isnil(IntPtr L, int idx)
        {
            return lua_type_(L, idx) == (int)LuaTypes.LUA_TNIL;
        }

        public static bool lua_isfunction(IntPtr L, int idx)
        {
            return lua_type_(L, idx) == (int)LuaTypes.LUA_TFUNCTION;
        }

        public static void lua_pop(IntPtr L, int n)
        {
            lua_settop(L, -n - 1);
        }

        public static void lua_remove(IntPtr L, int idx)
        {
            lua_rotate(L, idx, -1);
            lua_pop(L, 1);
        }

        public static int lua_pcall(IntPtr L, int nArgs, int nResults, int errfunc)
        {
            return lua_pcallk(L, nArgs, nResults, errfunc, IntPtr.Zero, IntPtr.Zero);
        }

        public static int xlua_tointeger(IntPtr L, int idx)
        {
            return (int)lua_tointegerx(L, idx, IntPtr.Zero);
        }

        public static uint xlua_touint(IntPtr L, int idx)
        {
            return lua_isinteger(L, idx) != 0 ? (uint)lua_tointegerx(L, idx, IntPtr.Zero) : (uint)lua_tonumberx(L, idx, IntPtr.Zero);
        }

        public static void xlua_pushinteger(IntPtr L, int n)
        {
            lua_pushinteger(L, n);
        }

        public static void lua_pushbytes(IntPtr L, byte[] b)
        {
            if (b == null)
            {
                lua_pushnil(L);
            }
            else
            {
                lua_pushlstring(L, b, (UIntPtr)b.Length);
            }
        }

        public static void lua_pushstring(IntPtr L, string s)
        {
            lua_pushbytes(L, s == null ? null : Encoding.UTF8.GetBytes(s));
        }

        public static void xlua_pushasciistring(IntPtr L, string s)
        {
            lua_pushstring(L, s);
        }

        public static byte[] lua_tobytes(IntPtr L, int idx)
        {
            if (lua_type_(L, idx) != (int)LuaTypes.LUA_TSTRING)
            {
                return null;
            }
            UIntPtr len;
            IntPtr p = lua_tolstring(L, idx, out len);
            byte[] b = new byte[(int)len];
            Marshal.Copy(p, b, 0, b.Length);
            return b;
        }

        public static string lua_tostring(IntPtr L, int idx)
        {
            UIntPtr len;
            IntPtr p = lua_tolstring(L, idx, out len);
            if (p == IntPtr.Zero)
            {
                return null;
            }
            byte[] b = new byte[(int)len];
            Marshal.Copy(p, b, 0, b.Length);
            return Encoding.UTF8.GetString(b);
        }

        public static int luaL_loadbuffer(IntPtr L, string chunk, string name)
        {
            byte[] b = Encoding.UTF8.GetBytes(chunk);
            return luaL_loadbufferx(L, b, (UIntPtr)b.Length, name, null);
        }

        public static void lua_getref(IntPtr L, int reference)
        {
            lua_rawgeti(L, LUA_REGISTRYINDEX, reference);
        }

        public static int load_error_func(IntPtr L, int reference)
        {
            lua_getref(L, reference);
            return lua_gettop(L);
        }

        /// <summary>The main thread of L's state (L itself unless L is a coroutine).</summary>
        public static IntPtr mainthread(IntPtr L)
        {
            lua_rawgeti(L, LUA_REGISTRYINDEX, LUA_RIDX_MAINTHREAD);
            IntPtr main = lua_tothread(L, -1);
            lua_pop(L, 1);
            return main;
        }

        /// <summary>[.. t .. k] to [.. t .. t[k]], metamethods run under pcall; returns the status.</summary>
        public static int xlua_pgettable(IntPtr L, int idx)
        {
            int t = lua_absindex(L, idx);
            int top = lua_gettop(L);
            lua_getref(L, ObjectTranslatorPool.Instance.Find(L).pgetRef);
            lua_pushvalue(L, t);
            lua_rotate(L, top, -1);
            return lua_pcall(L, 2, 1, 0);
        }

        /// <summary>[.. t .. k v] to [.. t ..] doing t[k] = v under pcall; returns the status.</summary>
        public static int xlua_psettable(IntPtr L, int idx)
        {
            int t = lua_absindex(L, idx);
            int top = lua_gettop(L);
            lua_getref(L, ObjectTranslatorPool.Instance.Find(L).psetRef);
            lua_pushvalue(L, t);
            lua_rotate(L, top - 1, -2);
            return lua_pcall(L, 3, 0, 0);
        }

        /// <summary>Flags an error: the caller returns this count and the wrapping closure raises msg.</summary>
        public static int luaL_error(IntPtr L, string msg)
        {
            lua_getref(L, ObjectTranslatorPool.Instance.Find(L).sentinelRef);
            lua_pushstring(L, msg);
            return 2;
        }
    }
}
