/*
 * Stand-in for xLua's Utils: the registration calls of the generated wrappers. Begin*Register
 * pushes four tables (object: meta, methods, getters, setters; class: class table, its metatable,
 * static getters, static setters), RegisterFunc files a C# function into one of them by its index
 * constant, End*Register builds the metamethods over them and pops the four. A class table is
 * published at CS.<namespace>.<name>.
 */
using System;
using XLua.LuaDLL;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public static class Utils
    {
        public const int OBJ_META_IDX = -4;
        public const int METHOD_IDX = -3;
        public const int GETTER_IDX = -2;
        public const int SETTER_IDX = -1;
        public const int CLS_IDX = -4;
        public const int CLS_META_IDX = -3;
        public const int CLS_GETTER_IDX = -2;
        public const int CLS_SETTER_IDX = -1;

        public static void BeginObjectRegister(Type type, IntPtr L, ObjectTranslator translator, int meta_count, int method_count,
            int getter_count, int setter_count, int type_id = -1)
        {
            LuaAPI.lua_createtable(L, 0, meta_count);
            LuaAPI.lua_createtable(L, 0, method_count);
            LuaAPI.lua_createtable(L, 0, getter_count);
            LuaAPI.lua_createtable(L, 0, setter_count);
        }

        public static void RegisterFunc(IntPtr L, int idx, string name, lua_CSFunction func)
        {
            int t = LuaAPI.lua_absindex(L, idx);
            LuaAPI.lua_pushstring(L, name);
            ObjectTranslatorPool.Instance.Find(L).PushCSFunction(L, func);
            LuaAPI.lua_rawset(L, t);
        }

        public static void EndObjectRegister(Type type, IntPtr L, ObjectTranslator translator, lua_CSFunction csIndexer,
            lua_CSFunction csNewIndexer, Type base_type, lua_CSFunction arrayIndexer, lua_CSFunction arrayNewIndexer)
        {
            // Any custom indexer makes this stub throw NotSupportedException, and only object
            // metatables without them can be built. xLua's EndObjectRegister instead folds
            // csIndexer, csNewIndexer and the array indexers into the object's __index and
            // __newindex.
            if (csIndexer != null || csNewIndexer != null || arrayIndexer != null || arrayNewIndexer != null)
            {
                throw new NotSupportedException("custom indexers");
            }
            translator.RegisterObjectMeta(L, type);
            LuaAPI.lua_pop(L, 4);
        }

        public static void BeginClassRegister(Type type, IntPtr L, lua_CSFunction creator, int class_field_count,
            int static_getter_count, int static_setter_count)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            LuaAPI.lua_createtable(L, 0, class_field_count);
            LuaAPI.lua_createtable(L, 0, 3);
            LuaAPI.lua_createtable(L, 0, static_getter_count);
            LuaAPI.lua_createtable(L, 0, static_setter_count);
            if (creator != null)
            {
                LuaAPI.lua_pushstring(L, "__call");
                translator.PushCSFunction(L, creator);
                LuaAPI.lua_rawset(L, -5);
            }
            LuaAPI.lua_pushstring(L, type.FullName.Replace('+', '.'));
            LuaAPI.lua_pushvalue(L, -5);
            translator.CallHelper(L, translator.setCSRef, 2, 0);
        }

        public static void EndClassRegister(Type type, IntPtr L, ObjectTranslator translator)
        {
            LuaAPI.lua_pushinteger(L, translator.TypeId(type));
            for (int i = 0; i < 4; i++)
            {
                LuaAPI.lua_pushvalue(L, -5);
            }
            translator.CallHelper(L, translator.clsMetaRef, 5, 0);
            LuaAPI.lua_pop(L, 4);
        }
    }
}
