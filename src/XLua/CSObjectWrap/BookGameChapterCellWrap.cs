/*
 * Lets Lua scripts use BookGame.ChapterCell through xLua: scripts can create an empty cell, call
 * its reset, setChapterData and refresh methods, and read or replace its nine array fields. These
 * are one ChapterData array, six GameObject arrays and two NGUI UILabel arrays. __Register
 * installs the instance methods, getters and setters and the class-level constructor. Every other
 * method is a callback that Lua reaches through those tables. Each callback finds the translator
 * for its Lua state, takes the cell from stack slot 1, reads any further arguments from the
 * following slots and turns any C# exception into a Lua error carrying the exception text.
 */
using System;
using UnityEngine;

namespace XLua.CSObjectWrap
{
	public class BookGameChapterCellWrap
	{
		public BookGameChapterCellWrap()
		{
		}

		/// <summary>
		/// Must run for a Lua state before scripts use ChapterCell. The counts 0, 3, 9, 9 are the
		/// numbers of meta entries, methods, getters and setters, and they must match the
		/// RegisterFunc calls below. In those calls -3 addresses the method table, -2 the getter
		/// table and -1 the setter table. A field added to the cell needs a getter and a setter
		/// registered here, with both counts raised.
		/// </summary>
		public static void __Register(IntPtr L)
		{
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(BookGame.ChapterCell);
            Utils.BeginObjectRegister(type, L, translator, 0, 3, 9, 9, -1);
            Utils.RegisterFunc(L, -3, "reset", new LuaDLL.lua_CSFunction(BookGameChapterCellWrap._m_reset));
            Utils.RegisterFunc(L, -3, "setChapterData", new LuaDLL.lua_CSFunction(BookGameChapterCellWrap._m_setChapterData));
            Utils.RegisterFunc(L, -3, "refresh", new LuaDLL.lua_CSFunction(BookGameChapterCellWrap._m_refresh));
            Utils.RegisterFunc(L, -2, "chapterData", new LuaDLL.lua_CSFunction(BookGameChapterCellWrap._g_get_chapterData));
            Utils.RegisterFunc(L, -2, "cell", new LuaDLL.lua_CSFunction(BookGameChapterCellWrap._g_get_cell));
            Utils.RegisterFunc(L, -2, "unlock", new LuaDLL.lua_CSFunction(BookGameChapterCellWrap._g_get_unlock));
            Utils.RegisterFunc(L, -2, "locked", new LuaDLL.lua_CSFunction(BookGameChapterCellWrap._g_get_locked));
            Utils.RegisterFunc(L, -2, "star1", new LuaDLL.lua_CSFunction(BookGameChapterCellWrap._g_get_star1));
            Utils.RegisterFunc(L, -2, "star2", new LuaDLL.lua_CSFunction(BookGameChapterCellWrap._g_get_star2));
            Utils.RegisterFunc(L, -2, "star3", new LuaDLL.lua_CSFunction(BookGameChapterCellWrap._g_get_star3));
            Utils.RegisterFunc(L, -2, "cd", new LuaDLL.lua_CSFunction(BookGameChapterCellWrap._g_get_cd));
            Utils.RegisterFunc(L, -2, "number", new LuaDLL.lua_CSFunction(BookGameChapterCellWrap._g_get_number));
            Utils.RegisterFunc(L, -1, "chapterData", new LuaDLL.lua_CSFunction(BookGameChapterCellWrap._s_set_chapterData));
            Utils.RegisterFunc(L, -1, "cell", new LuaDLL.lua_CSFunction(BookGameChapterCellWrap._s_set_cell));
            Utils.RegisterFunc(L, -1, "unlock", new LuaDLL.lua_CSFunction(BookGameChapterCellWrap._s_set_unlock));
            Utils.RegisterFunc(L, -1, "locked", new LuaDLL.lua_CSFunction(BookGameChapterCellWrap._s_set_locked));
            Utils.RegisterFunc(L, -1, "star1", new LuaDLL.lua_CSFunction(BookGameChapterCellWrap._s_set_star1));
            Utils.RegisterFunc(L, -1, "star2", new LuaDLL.lua_CSFunction(BookGameChapterCellWrap._s_set_star2));
            Utils.RegisterFunc(L, -1, "star3", new LuaDLL.lua_CSFunction(BookGameChapterCellWrap._s_set_star3));
            Utils.RegisterFunc(L, -1, "cd", new LuaDLL.lua_CSFunction(BookGameChapterCellWrap._s_set_cd));
            Utils.RegisterFunc(L, -1, "number", new LuaDLL.lua_CSFunction(BookGameChapterCellWrap._s_set_number));
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
            Utils.BeginClassRegister(type, L, new LuaDLL.lua_CSFunction(BookGameChapterCellWrap.__CreateInstance), 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
		}

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int __CreateInstance(IntPtr L)
		{
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // The constructor takes no script arguments. Slot 1 is the class table, so a top
                // of exactly 1 means ChapterCell() was called bare. Passing any argument falls
                // through to the invalid-arguments error.
                if (LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    BookGame.ChapterCell obj = new BookGame.ChapterCell();
                    translator.Push(L, obj);
                    return 1;
                }
            }
            catch (Exception e)
            {
                // The exception text is raised as a Lua error, so scripts see the C# failure and
                // do not receive a half-built cell.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to BookGame.ChapterCell constructor!");
		}

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _m_reset(IntPtr L)
		{
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Lua method calls with the colon syntax put the receiver in slot 1. A call with a
                // dot and no self fails the cast and becomes a Lua error.
                BookGame.ChapterCell obj = (BookGame.ChapterCell)translator.FastGetCSObj(L, 1);
                obj.reset();
                // reset returns nothing to Lua, so no results are reported.
                return 0;
            }
            catch (Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
		}

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _m_setChapterData(IntPtr L)
		{
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ChapterCell obj = (BookGame.ChapterCell)translator.FastGetCSObj(L, 1);
                // Arguments arrive in order after the receiver. For cell:setChapterData(2, data,
                // 5), slot 2 gives 2, slot 3 gives the ChapterData object and slot 4 gives 5.
                int first = LuaDLL.Lua.xlua_tointeger(L, 2);
                // The translator converts slot 3 to a ChapterData. The cast turns a value it
                // cannot convert into an exception and then a Lua error.
                BookGame.ChapterData data = (BookGame.ChapterData)translator.GetObject(L, 3, typeof(BookGame.ChapterData));
                int third = LuaDLL.Lua.xlua_tointeger(L, 4);
                // The call is made only after all three arguments have been read, so a bad
                // argument leaves the cell untouched.
                obj.setChapterData(first, data, third);
                return 0;
            }
            catch (Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
		}

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _m_refresh(IntPtr L)
		{
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ChapterCell obj = (BookGame.ChapterCell)translator.FastGetCSObj(L, 1);
                // refresh takes no arguments beyond the receiver, and any extra values a script
                // passes are ignored.
                obj.refresh();
                return 0;
            }
            catch (Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
		}

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _g_get_chapterData(IntPtr L)
		{
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ChapterCell obj = (BookGame.ChapterCell)translator.FastGetCSObj(L, 1);
                // The whole ChapterData array is pushed as a single value, and the getter reports
                // one result.
                translator.Push(L, obj.chapterData);
            }
            catch (Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
		}

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _g_get_cell(IntPtr L)
		{
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ChapterCell obj = (BookGame.ChapterCell)translator.FastGetCSObj(L, 1);
                // The cell field is a GameObject array, returned to Lua as one value, like the
                // other array getters below.
                translator.Push(L, obj.cell);
            }
            catch (Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
		}

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _g_get_unlock(IntPtr L)
		{
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ChapterCell obj = (BookGame.ChapterCell)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.unlock);
            }
            catch (Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
		}

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _g_get_locked(IntPtr L)
		{
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ChapterCell obj = (BookGame.ChapterCell)translator.FastGetCSObj(L, 1);
                // The getters for locked, unlock and the three star arrays differ only in the
                // field they read.
                translator.Push(L, obj.locked);
            }
            catch (Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
		}

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _g_get_star1(IntPtr L)
		{
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ChapterCell obj = (BookGame.ChapterCell)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.star1);
            }
            catch (Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
		}

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _g_get_star2(IntPtr L)
		{
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ChapterCell obj = (BookGame.ChapterCell)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.star2);
            }
            catch (Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
		}

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _g_get_star3(IntPtr L)
		{
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ChapterCell obj = (BookGame.ChapterCell)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.star3);
            }
            catch (Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
		}

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _g_get_cd(IntPtr L)
		{
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ChapterCell obj = (BookGame.ChapterCell)translator.FastGetCSObj(L, 1);
                // The cd field is an array of NGUI UILabel components, pushed as one value.
                translator.Push(L, obj.cd);
            }
            catch (Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
		}

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _g_get_number(IntPtr L)
		{
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ChapterCell obj = (BookGame.ChapterCell)translator.FastGetCSObj(L, 1);
                // number is also a UILabel array; indexing into it happens in Lua, not here.
                translator.Push(L, obj.number);
            }
            catch (Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
		}

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _s_set_chapterData(IntPtr L)
		{
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ChapterCell obj = (BookGame.ChapterCell)translator.FastGetCSObj(L, 1);
                // Assigning replaces the whole ChapterData array reference. The translator must be
                // able to convert slot 2 to ChapterData[], or the cast throws and the script gets
                // a Lua error with the old array still in place.
                obj.chapterData = (BookGame.ChapterData[])translator.GetObject(L, 2, typeof(BookGame.ChapterData[]));
            }
            catch (Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
		}

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _s_set_cell(IntPtr L)
		{
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ChapterCell obj = (BookGame.ChapterCell)translator.FastGetCSObj(L, 1);
                // The GameObject-array setters for cell, unlock, locked and the three star fields
                // all read the new array from slot 2 and swap it in whole.
                obj.cell = (GameObject[])translator.GetObject(L, 2, typeof(GameObject[]));
            }
            catch (Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
		}

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _s_set_unlock(IntPtr L)
		{
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ChapterCell obj = (BookGame.ChapterCell)translator.FastGetCSObj(L, 1);
                obj.unlock = (GameObject[])translator.GetObject(L, 2, typeof(GameObject[]));
            }
            catch (Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
		}

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _s_set_locked(IntPtr L)
		{
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ChapterCell obj = (BookGame.ChapterCell)translator.FastGetCSObj(L, 1);
                // Replacing locked does not change unlock or any other array; each field is set on
                // its own.
                obj.locked = (GameObject[])translator.GetObject(L, 2, typeof(GameObject[]));
            }
            catch (Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
		}

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _s_set_star1(IntPtr L)
		{
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ChapterCell obj = (BookGame.ChapterCell)translator.FastGetCSObj(L, 1);
                obj.star1 = (GameObject[])translator.GetObject(L, 2, typeof(GameObject[]));
            }
            catch (Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
		}

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _s_set_star2(IntPtr L)
		{
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ChapterCell obj = (BookGame.ChapterCell)translator.FastGetCSObj(L, 1);
                obj.star2 = (GameObject[])translator.GetObject(L, 2, typeof(GameObject[]));
            }
            catch (Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
		}

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _s_set_star3(IntPtr L)
		{
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ChapterCell obj = (BookGame.ChapterCell)translator.FastGetCSObj(L, 1);
                // star3 is set on its own, like star1 and star2, with no check that the three star
                // arrays have the same length.
                obj.star3 = (GameObject[])translator.GetObject(L, 2, typeof(GameObject[]));
            }
            catch (Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
		}

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _s_set_cd(IntPtr L)
		{
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ChapterCell obj = (BookGame.ChapterCell)translator.FastGetCSObj(L, 1);
                // The UILabel setters for cd and number convert slot 2 to UILabel[]; an
                // unconvertible value makes the cast throw before the field changes.
                obj.cd = (UILabel[])translator.GetObject(L, 2, typeof(UILabel[]));
            }
            catch (Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
		}

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _s_set_number(IntPtr L)
		{
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ChapterCell obj = (BookGame.ChapterCell)translator.FastGetCSObj(L, 1);
                obj.number = (UILabel[])translator.GetObject(L, 2, typeof(UILabel[]));
            }
            catch (Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            // Like every setter here, this returns 0 results to Lua.
            return 0;
		}
	}
}
