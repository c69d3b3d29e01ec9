/*
 * Stand-in for xLua's LuaEnv, LuaBase, LuaTable, LuaException and attributes (Hotfix, LuaCallCSharp,
 * GenFlag). A LuaEnv is one Lua 5.4 state (KeraLua's native lua54) with the CS table, the xlua
 * table (hotfix, access, private_accessible) and every generated wrapper of XLua.CSObjectWrap
 * registered in it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using XLua.LuaDLL;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public enum GenFlag
    {
        No = 0,
    }

    public class HotfixAttribute : Attribute
    {
    }

    public class LuaCallCSharpAttribute : Attribute
    {
        /// <summary>
        /// This stub drops the flag and requires the argument, whereas xLua's attribute defaults it
        /// to GenFlag.No and keeps it for its Flag property.
        /// </summary>
        public LuaCallCSharpAttribute(GenFlag flag)
        {
        }
    }

    public class LuaException : Exception
    {
        public LuaException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Unlike xLua's LuaBase, which implements IDisposable and releases its registry reference when
    /// it is disposed or finalized, this stub has no Dispose and never releases luaReference, so
    /// each reference it takes stays in the registry until the state is closed.
    /// </summary>
    public abstract class LuaBase
    {
        public int luaReference;
        public LuaEnv luaEnv;

        public LuaBase(int reference, LuaEnv luaenv)
        {
            luaReference = reference;
            luaEnv = luaenv;
        }
    }

    public class LuaTable : LuaBase
    {
        public LuaTable(int reference, LuaEnv luaenv) : base(reference, luaenv)
        {
        }

        public T Get<T>(string key)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.L;
                int oldTop = LuaAPI.lua_gettop(L);
                LuaAPI.lua_getref(L, luaReference);
                LuaAPI.lua_pushstring(L, key);
                if (LuaAPI.xlua_pgettable(L, -2) != 0)
                {
                    luaEnv.ThrowExceptionFromError(oldTop);
                }
                T v = (T)luaEnv.translator.GetObject(L, -1, typeof(T));
                LuaAPI.lua_settop(L, oldTop);
                return v;
            }
        }
    }

    public class LuaEnv : IDisposable
    {
        public IntPtr L;
        public readonly object luaEnvLock = new object();
        public int errorFuncRef;
        public ObjectTranslator translator;
        public LuaTable Global;
        internal readonly List<FieldInfo> hooks = new List<FieldInfo>();

        // The argument list is the raw C# functions of ObjectTranslator.Callbacks, in that order.
        const string init = @"
local index, newindex, sindex, snewindex, call, gc, tostr, import, access, private = ...
local S = {}
local rawequal, rawget, rawset, setmetatable, error, type, pairs = rawequal, rawget, rawset, setmetatable, error, type, pairs
local function check(s, ...)
    if rawequal(s, S) then error((...), 0) end
    return s, ...
end
local function wrap(f)
    return function(...) return check(f(...)) end
end
index, newindex, sindex, snewindex, call, gc, tostr, import, access, private =
    wrap(index), wrap(newindex), wrap(sindex), wrap(snewindex), wrap(call), wrap(gc), wrap(tostr), wrap(import), wrap(access), wrap(private)

local function objmeta(tid, meta, methods, getters, setters)
    local cache = {}
    meta[S] = true
    meta.__gc = gc
    meta.__tostring = tostr
    meta.__index = function(o, k)
        local v = methods[k]
        if v ~= nil then return v end
        v = getters[k]
        if v ~= nil then return v(o) end
        v = cache[k]
        if v ~= nil then return v end
        local ismethod, r = index(o, k)
        if ismethod then
            r = function(...) return call(tid, k, 0, ...) end
            cache[k] = r
        end
        return r
    end
    meta.__newindex = function(o, k, v)
        local s = setters[k]
        if s ~= nil then s(o, v) else newindex(o, k, v) end
    end
    return meta
end

local tids = {}
local function clsmeta(tid, cls, meta, getters, setters)
    tids[cls] = tid
    meta.__index = function(t, k)
        local g = getters[k]
        if g ~= nil then return g() end
        local ismethod, r = sindex(tid, k)
        if ismethod then
            r = function(...) return call(tid, k, 1, ...) end
            rawset(t, k, r)
        end
        return r
    end
    meta.__newindex = function(t, k, v)
        local s = setters[k]
        if s ~= nil then s(v) else snewindex(tid, k, v) end
    end
    if meta.__call == nil then
        meta.__call = function(t, ...) return call(tid, '.ctor', 2, ...) end
    end
    setmetatable(cls, meta)
end

local ns = {}
function ns.__index(t, k)
    local name = rawget(t, '.fqn')
    name = name and name .. '.' .. k or k
    local tid = import(name)
    local v
    if tid then
        v = {}
        clsmeta(tid, v, {}, {}, {})
    else
        v = setmetatable({['.fqn'] = name}, ns)
    end
    rawset(t, k, v)
    return v
end
CS = setmetatable({}, ns)
local function setcs(name, cls)
    local t, path = CS, nil
    for part, dot in name:gmatch('([^%.]+)(%.?)') do
        path = path and path .. '.' .. part or part
        if dot == '' then
            rawset(t, part, cls)
        else
            local sub = rawget(t, part)
            if sub == nil then
                sub = setmetatable({['.fqn'] = path}, ns)
                rawset(t, part, sub)
            end
            t = sub
        end
    end
end

local function tid(cs)
    return tids[cs] or error('not a C# class: ' .. tostring(cs), 3)
end
xlua = {}
function xlua.private_accessible(cs)
    private(tid(cs))
end
function xlua.access(cs, field, ...)
    return access(tid(cs), field, ...)
end
function xlua.hotfix(cs, field, func)
    local fields = type(field) == 'table' and field or {[field] = func or false}
    for k, f in pairs(fields) do
        local name = k == '.ctor' and '_c__Hotfix0_ctor' or '__Hotfix0_' .. k
        access(tid(cs), name, f or nil)
    end
    private(tid(cs))
end

local cache = setmetatable({}, {__mode = 'v'})
return S, wrap, objmeta, clsmeta, setcs, function(t, k) return t[k] end, function(t, k, v) t[k] = v end,
    cache, function(m) return debug.traceback(tostring(m), 2) end, _G
";

        public LuaEnv()
        {
            L = LuaAPI.luaL_newstate();
            LuaAPI.luaL_openlibs(L);
            translator = new ObjectTranslator(this);
            ObjectTranslatorPool.Instance.Add(L, translator);
            lock (luaEnvLock)
            {
                if (LuaAPI.luaL_loadbuffer(L, init, "xlua_init") != 0)
                {
                    ThrowExceptionFromError(0);
                }
                foreach (lua_CSFunction f in ObjectTranslator.Callbacks)
                {
                    LuaAPI.lua_pushcclosure(L, System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(f), 0);
                }
                if (LuaAPI.lua_pcall(L, ObjectTranslator.Callbacks.Length, 10, 0) != 0)
                {
                    ThrowExceptionFromError(0);
                }
                Global = new LuaTable(LuaAPI.luaL_ref(L, LuaAPI.LUA_REGISTRYINDEX), this);
                errorFuncRef = LuaAPI.luaL_ref(L, LuaAPI.LUA_REGISTRYINDEX);
                translator.cacheRef = LuaAPI.luaL_ref(L, LuaAPI.LUA_REGISTRYINDEX);
                translator.psetRef = LuaAPI.luaL_ref(L, LuaAPI.LUA_REGISTRYINDEX);
                translator.pgetRef = LuaAPI.luaL_ref(L, LuaAPI.LUA_REGISTRYINDEX);
                translator.setCSRef = LuaAPI.luaL_ref(L, LuaAPI.LUA_REGISTRYINDEX);
                translator.clsMetaRef = LuaAPI.luaL_ref(L, LuaAPI.LUA_REGISTRYINDEX);
                translator.objMetaRef = LuaAPI.luaL_ref(L, LuaAPI.LUA_REGISTRYINDEX);
                translator.wrapRef = LuaAPI.luaL_ref(L, LuaAPI.LUA_REGISTRYINDEX);
                translator.sentinelRef = LuaAPI.luaL_ref(L, LuaAPI.LUA_REGISTRYINDEX);

                // What xLua's generated initer does: every wrapper registers its class, and every
                // interface bridge becomes the way a Lua table turns into that interface.
                foreach (Type t in GameTypes().Where(t => t.Namespace == "XLua.CSObjectWrap"))
                {
                    MethodInfo register = t.GetMethod("__Register", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(IntPtr) }, null);
                    if (register != null)
                    {
                        register.Invoke(null, new object[] { L });
                    }
                    MethodInfo create = t.GetMethod("__Create", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(int), typeof(LuaEnv) }, null);
                    if (create != null)
                    {
                        var creator = (Func<int, LuaEnv, LuaBase>)create.CreateDelegate(typeof(Func<int, LuaEnv, LuaBase>));
                        foreach (Type itf in t.GetInterfaces())
                        {
                            translator.bridgeCreators[itf] = creator;
                        }
                    }
                }
            }
        }

        /// <summary>The types of the assemblies that use xLua (the wrappers and the [LuaCallCSharp] classes).</summary>
        internal static IEnumerable<Type> GameTypes()
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (!a.GetReferencedAssemblies().Any(n => n.Name == "XLua"))
                {
                    continue;
                }
                Type[] types;
                try
                {
                    types = a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                foreach (Type t in types)
                {
                    yield return t;
                }
            }
        }

        /// <summary>The type so named (a nested one with a dot too) in any loaded assembly.</summary>
        internal static Type FindType(string name)
        {
            int dot = name.LastIndexOf('.');
            string nested = dot < 0 ? null : name.Substring(0, dot) + "+" + name.Substring(dot + 1);
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(name) ?? (nested == null ? null : a.GetType(nested));
                if (t != null)
                {
                    return t;
                }
            }
            return null;
        }

        /// <summary>Runs a chunk; returns its results.</summary>
        public object[] DoString(string chunk, string chunkName = "chunk")
        {
            // xLua's DoString also takes an optional LuaTable env that becomes the chunk's
            // environment, and has a byte[] overload; this stub offers neither, so every chunk
            // runs with the global table as its environment.
            lock (luaEnvLock)
            {
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                if (LuaAPI.luaL_loadbuffer(L, chunk, chunkName) != 0 || LuaAPI.lua_pcall(L, 0, -1, errFunc) != 0)
                {
                    ThrowExceptionFromError(errFunc - 1);
                }
                int top = LuaAPI.lua_gettop(L);
                object[] ret = new object[top - errFunc];
                for (int i = 0; i < ret.Length; i++)
                {
                    ret[i] = translator.GetObject(L, errFunc + 1 + i, typeof(object));
                }
                LuaAPI.lua_settop(L, errFunc - 1);
                return ret;
            }
        }

        /// <summary>Throws the error value on the top of the stack, after setting the top to oldTop.</summary>
        public void ThrowExceptionFromError(int oldTop)
        {
            object err = translator.GetObject(L, -1, typeof(object));
            LuaAPI.lua_settop(L, oldTop);
            if (err is Exception e)
            {
                throw e;
            }
            throw new LuaException(err == null ? "Unknown Lua Error" : err.ToString());
        }

        /// <summary>Closes the state. A hook still holding a patch of this env is cleared first, so
        /// its C# body runs again.</summary>
        public void Dispose()
        {
            lock (luaEnvLock)
            {
                if (L == IntPtr.Zero)
                {
                    return;
                }
                // Where xLua's Dispose throws an InvalidOperationException if a C# callback into
                // this env is still alive, this stub sets to null each recorded hotfix field that
                // still holds a bridge of this env and then closes the state.
                foreach (FieldInfo f in hooks)
                {
                    if (f.GetValue(null) is DelegateBridge b && b.luaEnv == this)
                    {
                        f.SetValue(null, null);
                    }
                }
                LuaAPI.lua_close(L);
                ObjectTranslatorPool.Instance.Remove(L);
                L = IntPtr.Zero;
            }
        }
    }
}
