/*
 * Stand-in for xLua's ObjectTranslator and ObjectTranslatorPool. C# objects go to Lua as 4-byte
 * userdata holding an id (one userdata per live object), with the metatable of their type: the one
 * a generated wrapper registered, else one that reaches the members by reflection (private ones
 * after xlua.private_accessible, extension methods of [LuaCallCSharp] classes). Values coming back
 * are converted to the C# type asked for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using XLua.LuaDLL;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public class ObjectTranslatorPool
    {
        public static ObjectTranslatorPool Instance { get; } = new ObjectTranslatorPool();
        readonly Dictionary<IntPtr, ObjectTranslator> translators = new Dictionary<IntPtr, ObjectTranslator>();

        public void Add(IntPtr L, ObjectTranslator translator)
        {
            lock (translators)
            {
                translators[L] = translator;
            }
        }

        public void Remove(IntPtr L)
        {
            lock (translators)
            {
                translators.Remove(L);
            }
        }

        public ObjectTranslator Find(IntPtr L)
        {
            lock (translators)
            {
                ObjectTranslator t;
                if (translators.TryGetValue(L, out t))
                {
                    return t;
                }
            }
            IntPtr main = LuaAPI.mainthread(L);
            return main == L ? null : Find(main);
        }
    }

    public class ObjectTranslator
    {
        public readonly LuaEnv luaEnv;
        public int sentinelRef, wrapRef, objMetaRef, clsMetaRef, setCSRef, pgetRef, psetRef, cacheRef;
        readonly Dictionary<int, object> objects = new Dictionary<int, object>();
        readonly Dictionary<object, int> reverseMap = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        int nextId = 1;
        readonly List<Type> types = new List<Type>();
        readonly Dictionary<Type, int> typeMetas = new Dictionary<Type, int>();
        readonly HashSet<Type> privateAccessible = new HashSet<Type>();
        readonly List<lua_CSFunction> alive = new List<lua_CSFunction>();
        public readonly Dictionary<Type, Func<int, LuaEnv, LuaBase>> bridgeCreators = new Dictionary<Type, Func<int, LuaEnv, LuaBase>>();
        List<MethodInfo> extensionMethods;

        public ObjectTranslator(LuaEnv env)
        {
            luaEnv = env;
        }

        public int TypeId(Type t)
        {
            int id = types.IndexOf(t);
            if (id < 0)
            {
                types.Add(t);
                id = types.Count - 1;
            }
            return id;
        }

        /// <summary>Pushes f wrapped in the Lua closure that raises the errors luaL_error flags.</summary>
        public void PushCSFunction(IntPtr L, lua_CSFunction f)
        {
            alive.Add(f);
            LuaAPI.lua_getref(L, wrapRef);
            LuaAPI.lua_pushcclosure(L, Marshal.GetFunctionPointerForDelegate(f), 0);
            LuaAPI.lua_pcall(L, 1, 1, 0);
        }

        /// <summary>Calls the registry-held Lua function fnRef with the top nArgs values; leaves nResults.</summary>
        public void CallHelper(IntPtr L, int fnRef, int nArgs, int nResults)
        {
            LuaAPI.lua_getref(L, fnRef);
            LuaAPI.lua_rotate(L, -nArgs - 1, 1);
            if (LuaAPI.lua_pcall(L, nArgs, nResults, 0) != 0)
            {
                luaEnv.ThrowExceptionFromError(LuaAPI.lua_gettop(L) - 1);
            }
        }

        /// <summary>Makes the metatable of objects of type t from the four tables on the top of the stack.</summary>
        public void RegisterObjectMeta(IntPtr L, Type t)
        {
            for (int i = 0; i < 4; i++)
            {
                LuaAPI.lua_pushvalue(L, -4);
            }
            LuaAPI.lua_pushinteger(L, TypeId(t));
            LuaAPI.lua_rotate(L, -5, 1);
            CallHelper(L, objMetaRef, 5, 1);
            typeMetas[t] = LuaAPI.luaL_ref(L, LuaAPI.LUA_REGISTRYINDEX);
        }

        public void Push(IntPtr L, object o)
        {
            if (o == null)
            {
                LuaAPI.lua_pushnil(L);
                return;
            }
            Type t = o.GetType();
            if (o is string s)
            {
                LuaAPI.lua_pushstring(L, s);
            }
            else if (o is byte[] b)
            {
                LuaAPI.lua_pushbytes(L, b);
            }
            else if (o is bool v)
            {
                LuaAPI.lua_pushboolean(L, v ? 1 : 0);
            }
            else if (o is float || o is double || o is decimal)
            {
                LuaAPI.lua_pushnumber(L, Convert.ToDouble(o));
            }
            else if (t.IsPrimitive && o is IConvertible || t.IsEnum)
            {
                LuaAPI.lua_pushinteger(L, o is ulong u ? (long)u : Convert.ToInt64(o));
            }
            else if (o is LuaBase lb)
            {
                LuaAPI.lua_getref(L, lb.luaReference);
            }
            else
            {
                PushObject(L, o, t);
            }
        }

        void PushObject(IntPtr L, object o, Type t)
        {
            int id;
            LuaAPI.lua_getref(L, cacheRef);
            if (reverseMap.TryGetValue(o, out id))
            {
                if (LuaAPI.lua_rawgeti(L, -1, id) == (int)LuaTypes.LUA_TUSERDATA)
                {
                    LuaAPI.lua_remove(L, -2);
                    return;
                }
                LuaAPI.lua_pop(L, 1);
            }
            // A new id each time the cached userdata is gone, so a late __gc of the old one
            // frees only its own id.
            id = nextId++;
            objects[id] = o;
            reverseMap[o] = id;
            Marshal.WriteInt32(LuaAPI.lua_newuserdatauv(L, (UIntPtr)4, 0), id);
            int meta;
            if (!typeMetas.TryGetValue(t, out meta))
            {
                for (int i = 0; i < 4; i++)
                {
                    LuaAPI.lua_createtable(L, 0, 0);
                }
                RegisterObjectMeta(L, t);
                LuaAPI.lua_pop(L, 4);
                meta = typeMetas[t];
            }
            LuaAPI.lua_getref(L, meta);
            LuaAPI.lua_setmetatable(L, -2);
            LuaAPI.lua_pushvalue(L, -1);
            LuaAPI.lua_rawseti(L, -3, id);
            LuaAPI.lua_remove(L, -2);
        }

        /// <summary>The id in the userdata at idx when it is one of this translator's objects, else 0.</summary>
        int ObjectId(IntPtr L, int idx)
        {
            if (LuaAPI.lua_type(L, idx) != LuaTypes.LUA_TUSERDATA || LuaAPI.lua_getmetatable(L, idx) == 0)
            {
                return 0;
            }
            LuaAPI.lua_getref(L, sentinelRef);
            LuaAPI.lua_rawget(L, -2);
            bool ours = LuaAPI.lua_toboolean(L, -1);
            LuaAPI.lua_pop(L, 2);
            return ours ? Marshal.ReadInt32(LuaAPI.lua_touserdata(L, idx)) : 0;
        }

        public object FastGetCSObj(IntPtr L, int idx)
        {
            object o;
            objects.TryGetValue(ObjectId(L, idx), out o);
            return o;
        }

        public void CollectObject(int id)
        {
            object o;
            if (objects.Remove(id, out o))
            {
                int cur;
                if (reverseMap.TryGetValue(o, out cur) && cur == id)
                {
                    reverseMap.Remove(o);
                }
            }
        }

        public object GetObject(IntPtr L, int idx, Type t)
        {
            if (t.IsByRef)
            {
                t = t.GetElementType();
            }
            Type nt = Nullable.GetUnderlyingType(t) ?? t;
            switch (LuaAPI.lua_type(L, idx))
            {
                case LuaTypes.LUA_TNONE:
                case LuaTypes.LUA_TNIL:
                    return t.IsValueType && nt == t ? Activator.CreateInstance(t) : null;
                case LuaTypes.LUA_TBOOLEAN:
                    return LuaAPI.lua_toboolean(L, idx);
                case LuaTypes.LUA_TNUMBER:
                    if (nt.IsEnum)
                    {
                        return Enum.ToObject(nt, LuaAPI.lua_tointegerx(L, idx, IntPtr.Zero));
                    }
                    if (LuaAPI.lua_isinteger(L, idx) != 0)
                    {
                        long n = LuaAPI.lua_tointegerx(L, idx, IntPtr.Zero);
                        // Convert.ChangeType checks the range, so 3000000000 asked for as int
                        // throws OverflowException, which reaches the caller as an exception.
                        // xLua's generated code casts such an integer without a range check.
                        return nt == typeof(object) ? n : nt == typeof(ulong) ? (ulong)n : Convert.ChangeType(n, nt);
                    }
                    double d = LuaAPI.lua_tonumberx(L, idx, IntPtr.Zero);
                    return nt == typeof(object) ? d : Convert.ChangeType(d, nt);
                case LuaTypes.LUA_TSTRING:
                    return t == typeof(byte[]) ? LuaAPI.lua_tobytes(L, idx) : LuaAPI.lua_tostring(L, idx);
                case LuaTypes.LUA_TUSERDATA:
                    return FastGetCSObj(L, idx);
                case LuaTypes.LUA_TFUNCTION:
                    if (typeof(Delegate).IsAssignableFrom(t))
                    {
                        return GetDelegate(L, idx, t);
                    }
                    // A Lua function asked for as object, or as any other non-delegate type,
                    // becomes a DelegateBridge here, where xLua gives a LuaFunction.
                    return new DelegateBridge(Ref(L, idx), luaEnv);
                case LuaTypes.LUA_TTABLE:
                    Func<int, LuaEnv, LuaBase> create;
                    if (bridgeCreators.TryGetValue(t, out create))
                    {
                        return create(Ref(L, idx), luaEnv);
                    }
                    return new LuaTable(Ref(L, idx), luaEnv);
            }
            return null;
        }

        int Ref(IntPtr L, int idx)
        {
            LuaAPI.lua_pushvalue(L, idx);
            return LuaAPI.luaL_ref(L, LuaAPI.LUA_REGISTRYINDEX);
        }

        public void Get<T>(IntPtr L, int idx, out T v)
        {
            v = (T)GetObject(L, idx, typeof(T));
        }

        public bool Assignable<T>(IntPtr L, int idx)
        {
            return Assignable(L, idx, typeof(T));
        }

        public bool Assignable(IntPtr L, int idx, Type t)
        {
            if (t.IsByRef)
            {
                t = t.GetElementType();
            }
            Type nt = Nullable.GetUnderlyingType(t) ?? t;
            switch (LuaAPI.lua_type(L, idx))
            {
                case LuaTypes.LUA_TNONE:
                case LuaTypes.LUA_TNIL:
                    return !t.IsValueType || nt != t;
                case LuaTypes.LUA_TBOOLEAN:
                    return nt == typeof(bool) || t == typeof(object);
                case LuaTypes.LUA_TNUMBER:
                    return nt.IsPrimitive && nt != typeof(bool) || nt.IsEnum || t == typeof(object);
                case LuaTypes.LUA_TSTRING:
                    return t == typeof(string) || t == typeof(byte[]) || t == typeof(object);
                case LuaTypes.LUA_TUSERDATA:
                    object o = FastGetCSObj(L, idx);
                    return o != null && t.IsInstanceOfType(o);
                case LuaTypes.LUA_TFUNCTION:
                    return typeof(Delegate).IsAssignableFrom(t) || t.IsAssignableFrom(typeof(DelegateBridge));
                case LuaTypes.LUA_TTABLE:
                    return bridgeCreators.ContainsKey(t) || t.IsAssignableFrom(typeof(LuaTable));
            }
            return false;
        }

        public T GetDelegate<T>(IntPtr L, int idx) where T : class
        {
            return (T)GetDelegate(L, idx, typeof(T));
        }

        object GetDelegate(IntPtr L, int idx, Type t)
        {
            if (LuaAPI.lua_type(L, idx) != LuaTypes.LUA_TFUNCTION)
            {
                return FastGetCSObj(L, idx);
            }
            return new DelegateBridge(Ref(L, idx), luaEnv).GetDelegateByType(t);
        }

        // ---- reflection, for the members no generated wrapper registered ----

        BindingFlags Flags(Type t, bool isStatic)
        {
            return (isStatic ? BindingFlags.Static | BindingFlags.FlattenHierarchy : BindingFlags.Instance) | BindingFlags.Public
                | (privateAccessible.Contains(t) ? BindingFlags.NonPublic : 0);
        }

        public void PrivateAccessible(Type t)
        {
            privateAccessible.Add(t);
        }

        IEnumerable<MethodInfo> ExtensionMethods(Type t, string name)
        {
            if (extensionMethods == null)
            {
                extensionMethods = LuaEnv.GameTypes()
                    .Where(c => c.IsAbstract && c.IsSealed && c.IsDefined(typeof(LuaCallCSharpAttribute), false))
                    .SelectMany(c => c.GetMethods(BindingFlags.Public | BindingFlags.Static))
                    .Where(m => m.IsDefined(typeof(System.Runtime.CompilerServices.ExtensionAttribute), false)).ToList();
            }
            return extensionMethods.Where(m => m.Name == name && m.GetParameters()[0].ParameterType.IsAssignableFrom(t));
        }

        /// <summary>The indexer of o (array element or this[key]) for a key that is not a name.</summary>
        PropertyInfo Indexer(Type t)
        {
            return t.GetProperties().FirstOrDefault(p => p.GetIndexParameters().Length == 1);
        }

        /// <summary>Pushes (false, value) for a field or property, true for a method, nothing when absent.</summary>
        int IndexMember(IntPtr L, Type t, object o, string name)
        {
            if (name == null)
            {
                LuaAPI.lua_pushboolean(L, 0);
                if (o is Array a)
                {
                    Push(L, a.GetValue(LuaAPI.xlua_tointeger(L, 2)));
                }
                else
                {
                    PropertyInfo p = Indexer(t);
                    Push(L, p.GetValue(o, new[] { GetObject(L, 2, p.GetIndexParameters()[0].ParameterType) }));
                }
                return 2;
            }
            MemberInfo[] members = t.GetMember(name, Flags(t, o == null));
            foreach (MemberInfo m in members)
            {
                FieldInfo f = m as FieldInfo;
                PropertyInfo p = m as PropertyInfo;
                if (f != null || p != null && p.GetIndexParameters().Length == 0)
                {
                    LuaAPI.lua_pushboolean(L, 0);
                    Push(L, f != null ? f.GetValue(o) : p.GetValue(o));
                    return 2;
                }
            }
            if (members.OfType<MethodInfo>().Any() || o != null && ExtensionMethods(t, name).Any())
            {
                LuaAPI.lua_pushboolean(L, 1);
                return 1;
            }
            return 0;
        }

        void SetMember(IntPtr L, Type t, object o, string name, int idx)
        {
            if (name == null)
            {
                if (o is Array a)
                {
                    a.SetValue(GetObject(L, idx, t.GetElementType()), LuaAPI.xlua_tointeger(L, 2));
                }
                else
                {
                    PropertyInfo p = Indexer(t);
                    p.SetValue(o, GetObject(L, idx, p.PropertyType), new[] { GetObject(L, 2, p.GetIndexParameters()[0].ParameterType) });
                }
                return;
            }
            foreach (MemberInfo m in t.GetMember(name, Flags(t, o == null)))
            {
                if (m is FieldInfo f)
                {
                    f.SetValue(o, GetObject(L, idx, f.FieldType));
                    return;
                }
                if (m is PropertyInfo p && p.GetIndexParameters().Length == 0)
                {
                    p.SetValue(o, GetObject(L, idx, p.PropertyType));
                    return;
                }
            }
            throw new MissingMemberException(t.FullName, name);
        }

        /// <summary>Calls the first overload whose parameters take the Lua arguments from slot first on;
        /// returns the result and then the ref/out values.</summary>
        int Invoke(IntPtr L, Type t, string name, int mode, int first)
        {
            object self = null;
            if (mode == 0)
            {
                self = FastGetCSObj(L, first++);
            }
            int n = LuaAPI.lua_gettop(L) - first + 1;
            IEnumerable<MethodBase> candidates = mode == 2 ? t.GetConstructors(Flags(t, false))
                : t.GetMember(name, MemberTypes.Method, Flags(t, mode == 1)).Cast<MethodBase>();
            if (mode == 0)
            {
                candidates = candidates.Concat(ExtensionMethods(t, name));
            }
            if (mode == 2 && t.IsValueType && n == 0)
            {
                Push(L, Activator.CreateInstance(t));
                return 1;
            }
            foreach (MethodBase m in candidates)
            {
                if (m.ContainsGenericParameters)
                {
                    continue;
                }
                ParameterInfo[] ps = m.GetParameters();
                bool ext = m.IsStatic && mode == 0;
                object[] args = new object[ps.Length];
                int slot = first, i = 0;
                if (ext)
                {
                    args[i++] = self;
                }
                for (; i < ps.Length; i++)
                {
                    if (ps[i].IsOut)
                    {
                        continue;
                    }
                    if (slot >= first + n)
                    {
                        if (!ps[i].HasDefaultValue)
                        {
                            break;
                        }
                        args[i] = ps[i].DefaultValue;
                    }
                    else if (Assignable(L, slot, ps[i].ParameterType))
                    {
                        args[i] = GetObject(L, slot++, ps[i].ParameterType);
                    }
                    else
                    {
                        break;
                    }
                }
                if (i < ps.Length || slot != first + n)
                {
                    continue;
                }
                object ret;
                try
                {
                    ret = m is ConstructorInfo c ? c.Invoke(args) : m.Invoke(ext ? null : self, args);
                }
                catch (TargetInvocationException e)
                {
                    throw e.InnerException;
                }
                int count = 0;
                if (!(m is MethodInfo mi) || mi.ReturnType != typeof(void))
                {
                    Push(L, ret);
                    count++;
                }
                for (i = ext ? 1 : 0; i < ps.Length; i++)
                {
                    if (ps[i].ParameterType.IsByRef)
                    {
                        Push(L, args[i]);
                        count++;
                    }
                }
                return count;
            }
            return LuaAPI.luaL_error(L, "invalid arguments to " + t.FullName + "." + name);
        }

        // ---- C# functions the init script gets (raw; it wraps them) ----

        public static readonly lua_CSFunction[] Callbacks =
        {
            ObjIndex, ObjNewIndex, ClsIndex, ClsNewIndex, Call, Gc, ToStr, ImportType, Access, PrivateAccess,
        };

        static int Guard(IntPtr L, Func<ObjectTranslator, int> f)
        {
            try
            {
                return f(ObjectTranslatorPool.Instance.Find(L));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>The member name in slot 2, or null for an index key (a number or an object).</summary>
        static string Name(IntPtr L)
        {
            return LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING ? LuaAPI.lua_tostring(L, 2) : null;
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int ObjIndex(IntPtr L)
        {
            return Guard(L, tr =>
            {
                object o = tr.FastGetCSObj(L, 1);
                return tr.IndexMember(L, o.GetType(), o, Name(L));
            });
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int ObjNewIndex(IntPtr L)
        {
            return Guard(L, tr =>
            {
                object o = tr.FastGetCSObj(L, 1);
                tr.SetMember(L, o.GetType(), o, Name(L), 3);
                return 0;
            });
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int ClsIndex(IntPtr L)
        {
            return Guard(L, tr => tr.IndexMember(L, tr.types[LuaAPI.xlua_tointeger(L, 1)], null, LuaAPI.lua_tostring(L, 2)));
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int ClsNewIndex(IntPtr L)
        {
            return Guard(L, tr =>
            {
                tr.SetMember(L, tr.types[LuaAPI.xlua_tointeger(L, 1)], null, LuaAPI.lua_tostring(L, 2), 3);
                return 0;
            });
        }

        /// <summary>(type id, name, mode, args...): mode 0 instance method (self first), 1 static, 2 constructor.</summary>
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int Call(IntPtr L)
        {
            return Guard(L, tr => tr.Invoke(L, tr.types[LuaAPI.xlua_tointeger(L, 1)], LuaAPI.lua_tostring(L, 2), LuaAPI.xlua_tointeger(L, 3), 4));
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int Gc(IntPtr L)
        {
            return Guard(L, tr =>
            {
                tr.CollectObject(tr.ObjectId(L, 1));
                return 0;
            });
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int ToStr(IntPtr L)
        {
            return Guard(L, tr =>
            {
                // tostring gives just ToString() here, or an empty string when the userdata is not
                // one of this translator's live objects. xLua's version appends ": " and the
                // object's hash code.
                LuaAPI.lua_pushstring(L, tr.FastGetCSObj(L, 1) + "");
                return 1;
            });
        }

        /// <summary>The type id of the type so named, or nothing.</summary>
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int ImportType(IntPtr L)
        {
            return Guard(L, tr =>
            {
                Type t = LuaEnv.FindType(LuaAPI.lua_tostring(L, 1));
                if (t == null)
                {
                    return 0;
                }
                LuaAPI.lua_pushinteger(L, tr.TypeId(t));
                return 1;
            });
        }

        /// <summary>(type id, field, value): sets a static field, private ones too; a Lua function
        /// set into a DelegateBridge field becomes a bridge, nil clears it.</summary>
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int Access(IntPtr L)
        {
            return Guard(L, tr =>
            {
                Type t = tr.types[LuaAPI.xlua_tointeger(L, 1)];
                string name = LuaAPI.lua_tostring(L, 2);
                FieldInfo f = t.GetField(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (f == null)
                {
                    return LuaAPI.luaL_error(L, "no field " + name + " in " + t.FullName);
                }
                if (LuaAPI.lua_gettop(L) < 3)
                {
                    tr.Push(L, f.GetValue(null));
                    return 1;
                }
                object v = tr.GetObject(L, 3, f.FieldType);
                f.SetValue(null, v);
                if (v is DelegateBridge)
                {
                    tr.luaEnv.hooks.Add(f);
                }
                return 0;
            });
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int PrivateAccess(IntPtr L)
        {
            return Guard(L, tr =>
            {
                tr.PrivateAccessible(tr.types[LuaAPI.xlua_tointeger(L, 1)]);
                return 0;
            });
        }
    }
}
