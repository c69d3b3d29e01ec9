/*
 * Lets Lua scripts use BookGame.BookType through xLua: scripts can build one from a name and a
 * number, and read or assign both fields. __Register installs the two getters and two setters on
 * the instance tables and the constructor on the class table. Every other method is a callback
 * that Lua reaches through those tables. Each callback finds the translator for its Lua state,
 * reads its arguments from the Lua stack and turns any C# exception into a Lua error.
 */
using System;

namespace XLua.CSObjectWrap
{
	public class BookGameBookTypeWrap
	{
		public BookGameBookTypeWrap()
		{
		}

		/// <summary>
		/// Must run for a Lua state before scripts touch BookType. The counts 0, 0, 2, 2 passed to
		/// BeginObjectRegister are the numbers of meta entries, methods, getters and setters, and
		/// they must stay in step with the RegisterFunc calls that follow. In those calls -2
		/// addresses the getter table and -1 the setter table, so the same field name can be in
		/// both.
		/// </summary>
		public static void __Register(IntPtr L)
		{
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(BookGame.BookType);
            Utils.BeginObjectRegister(type, L, translator, 0, 0, 2, 2, -1);
            Utils.RegisterFunc(L, -2, "name", new LuaDLL.lua_CSFunction(BookGameBookTypeWrap._g_get_name));
            Utils.RegisterFunc(L, -2, "type", new LuaDLL.lua_CSFunction(BookGameBookTypeWrap._g_get_type));
            Utils.RegisterFunc(L, -1, "name", new LuaDLL.lua_CSFunction(BookGameBookTypeWrap._s_set_name));
            Utils.RegisterFunc(L, -1, "type", new LuaDLL.lua_CSFunction(BookGameBookTypeWrap._s_set_type));
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
            Utils.BeginClassRegister(type, L, new LuaDLL.lua_CSFunction(BookGameBookTypeWrap.__CreateInstance), 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
		}

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int __CreateInstance(IntPtr L)
		{
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                int num = LuaDLL.Lua.lua_gettop(L);
                // Slot 1 holds the class table itself, so exactly two script arguments give a top
                // of 3. For BookType("Fiction", 2), slot 2 holds the string and slot 3 the number.
                // A nil name also passes and arrives as a null name. Any other count or type falls
                // through to the invalid-arguments error below.
                if (num == 3 && (LuaDLL.Lua.lua_isnil(L, 2) || LuaDLL.Lua.lua_type(L, 2) == LuaTypes.LUA_TSTRING) && LuaDLL.Lua.lua_type(L, 3) == LuaTypes.LUA_TNUMBER)
                {
                    string name = LuaDLL.Lua.lua_tostring(L, 2);
                    int bookType = LuaDLL.Lua.xlua_tointeger(L, 3);
                    BookGame.BookType obj = new BookGame.BookType(name, bookType);
                    translator.Push(L, obj);
                    return 1;
                }
            }
            catch (Exception e)
            {
                // A C# exception is not passed on into the Lua runtime; its full text is raised as
                // a Lua error, so the calling script receives it.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to BookGame.BookType constructor!");
		}

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _g_get_name(IntPtr L)
		{
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Slot 1 is the instance the field was read on. If it is not a BookType, the cast
                // throws and the script sees the Lua error from the catch.
                BookGame.BookType obj = (BookGame.BookType)translator.FastGetCSObj(L, 1);
                LuaDLL.Lua.lua_pushstring(L, obj.name);
            }
            catch (Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            // Returns 1 because exactly one result, the name string, was pushed.
            return 1;
		}

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _g_get_type(IntPtr L)
		{
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.BookType obj = (BookGame.BookType)translator.FastGetCSObj(L, 1);
                LuaDLL.Lua.xlua_pushinteger(L, obj.type);
            }
            catch (Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
		}

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _s_set_name(IntPtr L)
		{
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.BookType obj = (BookGame.BookType)translator.FastGetCSObj(L, 1);
                // The assigned value is in slot 2. Setters return 0 because an assignment yields
                // no results to Lua.
                obj.name = LuaDLL.Lua.lua_tostring(L, 2);
            }
            catch (Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
		}

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _s_set_type(IntPtr L)
		{
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.BookType obj = (BookGame.BookType)translator.FastGetCSObj(L, 1);
                // The number in slot 2 is read as an integer before it is stored in the type
                // field.
                obj.type = LuaDLL.Lua.xlua_tointeger(L, 2);
            }
            catch (Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
		}
	}
}
