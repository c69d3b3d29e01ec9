/*
 * Exposes BookGame.SchoolPKHallPanel to Lua through xLua, so Lua scripts can build the panel, call
 * its ten methods, and read or write its three instance fields and its static instance field.
 * __Register builds the instance-side tables (methods, getters, setters) and then the class-side
 * table, which holds the constructor and the static instance accessor. Every callback follows one
 * pattern. It looks up the ObjectTranslator for the Lua state, takes self from stack slot 1 where
 * there is one, and converts the remaining slots to C# values. It then calls the panel and returns
 * the number of values it pushed back to Lua. Any C# exception is raised as a Lua error.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace XLua.CSObjectWrap
{
	using Utils = XLua.Utils;
	public class BookGameSchoolPKHallPanelWrap
	{
		/// <summary>
		/// Called by xLua with the Lua state to register. The object-side and class-side
		/// registrations must each be opened and closed in pairs, and every RegisterFunc call
		/// between a Begin and its End adds to that pending table.
		/// </summary>
		public static void __Register(RealStatePtr l)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(l);
			System.Type type = typeof(BookGame.SchoolPKHallPanel);
			// The counts passed here match the registrations that follow: 10 methods, 3 getters
			// and 3 setters. Adding a member to the wrapper means adjusting these numbers as well.
			Utils.BeginObjectRegister(type, l, translator, 0, 10, 3, 3, -1);
			Utils.RegisterFunc(l, Utils.METHOD_IDX, "showPanel", _m_showPanel);
			Utils.RegisterFunc(l, Utils.METHOD_IDX, "reqMatchList", _m_reqMatchList);
			Utils.RegisterFunc(l, Utils.METHOD_IDX, "recSchoolPKCreateMatchStudent", _m_recSchoolPKCreateMatchStudent);
			Utils.RegisterFunc(l, Utils.METHOD_IDX, "recMatchList", _m_recMatchList);
			Utils.RegisterFunc(l, Utils.METHOD_IDX, "reqEnterMatch", _m_reqEnterMatch);
			Utils.RegisterFunc(l, Utils.METHOD_IDX, "recEnterMatch", _m_recEnterMatch);
			Utils.RegisterFunc(l, Utils.METHOD_IDX, "reqSignup", _m_reqSignup);
			Utils.RegisterFunc(l, Utils.METHOD_IDX, "reqCancelSignup", _m_reqCancelSignup);
			Utils.RegisterFunc(l, Utils.METHOD_IDX, "reqRank", _m_reqRank);
			Utils.RegisterFunc(l, Utils.METHOD_IDX, "showRankWindow", _m_showRankWindow);
			Utils.RegisterFunc(l, Utils.GETTER_IDX, "prefabHallCell", _g_get_prefabHallCell);
			Utils.RegisterFunc(l, Utils.GETTER_IDX, "prefabRankCell", _g_get_prefabRankCell);
			Utils.RegisterFunc(l, Utils.GETTER_IDX, "onRecMatchList", _g_get_onRecMatchList);
			Utils.RegisterFunc(l, Utils.SETTER_IDX, "prefabHallCell", _s_set_prefabHallCell);
			Utils.RegisterFunc(l, Utils.SETTER_IDX, "prefabRankCell", _s_set_prefabRankCell);
			Utils.RegisterFunc(l, Utils.SETTER_IDX, "onRecMatchList", _s_set_onRecMatchList);
			Utils.EndObjectRegister(type, l, translator, null, null, null, null, null);

			// The class table gets __CreateInstance as its constructor, plus one static getter and
			// one static setter, both for instance.
			Utils.BeginClassRegister(type, l, __CreateInstance, 1, 1, 1);
			Utils.RegisterFunc(l, Utils.CLS_GETTER_IDX, "instance", _g_get_instance);
			Utils.RegisterFunc(l, Utils.CLS_SETTER_IDX, "instance", _s_set_instance);
			Utils.EndClassRegister(type, l, translator);
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int __CreateInstance(RealStatePtr l)
		{
			try
			{
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(l);
				if(LuaAPI.lua_gettop(l)==1){
					BookGame.SchoolPKHallPanel o=new BookGame.SchoolPKHallPanel();
					translator.Push(l,o);
					return 1;
				}
			}
			catch(Exception e)
			{
				// Exceptions are reported as Lua errors carrying the full exception text, not
				// returned as values.
				return LuaAPI.luaL_error(l,"c# exception:"+e);
			}
			return LuaAPI.luaL_error(l,"invalid arguments to BookGame.SchoolPKHallPanel constructor!");
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int _m_showPanel(RealStatePtr l)
		{
			try
			{
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(l);
				BookGame.SchoolPKHallPanel self=(BookGame.SchoolPKHallPanel)translator.FastGetCSObj(l,1);
				bool a1=LuaAPI.lua_toboolean(l,2);
				self.showPanel(a1);
				return 0;
			}
			catch(Exception e)
			{
				return LuaAPI.luaL_error(l,"c# exception:"+e);
			}
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int _m_reqMatchList(RealStatePtr l)
		{
			try
			{
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(l);
				BookGame.SchoolPKHallPanel self=(BookGame.SchoolPKHallPanel)translator.FastGetCSObj(l,1);
				self.reqMatchList();
				return 0;
			}
			catch(Exception e)
			{
				return LuaAPI.luaL_error(l,"c# exception:"+e);
			}
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int _m_recSchoolPKCreateMatchStudent(RealStatePtr l)
		{
			try
			{
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(l);
				BookGame.SchoolPKHallPanel self=(BookGame.SchoolPKHallPanel)translator.FastGetCSObj(l,1);
				int a1=LuaAPI.xlua_tointeger(l,2);
				byte[] a2=LuaAPI.lua_tobytes(l,3);
				self.recSchoolPKCreateMatchStudent(a1,a2);
				return 0;
			}
			catch(Exception e)
			{
				return LuaAPI.luaL_error(l,"c# exception:"+e);
			}
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int _m_recMatchList(RealStatePtr l)
		{
			try
			{
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(l);
				BookGame.SchoolPKHallPanel self=(BookGame.SchoolPKHallPanel)translator.FastGetCSObj(l,1);
				int a1=LuaAPI.xlua_tointeger(l,2);
				byte[] a2=LuaAPI.lua_tobytes(l,3);
				self.recMatchList(a1,a2);
				return 0;
			}
			catch(Exception e)
			{
				return LuaAPI.luaL_error(l,"c# exception:"+e);
			}
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int _m_reqEnterMatch(RealStatePtr l)
		{
			try
			{
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(l);
				BookGame.SchoolPKHallPanel self=(BookGame.SchoolPKHallPanel)translator.FastGetCSObj(l,1);
				uint a1=LuaAPI.xlua_touint(l,2);
				self.reqEnterMatch(a1);
				return 0;
			}
			catch(Exception e)
			{
				return LuaAPI.luaL_error(l,"c# exception:"+e);
			}
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int _m_recEnterMatch(RealStatePtr l)
		{
			try
			{
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(l);
				BookGame.SchoolPKHallPanel self=(BookGame.SchoolPKHallPanel)translator.FastGetCSObj(l,1);
				int a1=LuaAPI.xlua_tointeger(l,2);
				byte[] a2=LuaAPI.lua_tobytes(l,3);
				self.recEnterMatch(a1,a2);
				return 0;
			}
			catch(Exception e)
			{
				return LuaAPI.luaL_error(l,"c# exception:"+e);
			}
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int _m_reqSignup(RealStatePtr l)
		{
			try
			{
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(l);
				BookGame.SchoolPKHallPanel self=(BookGame.SchoolPKHallPanel)translator.FastGetCSObj(l,1);
				BookMsg.SchoolPKMatchInfo a1=(BookMsg.SchoolPKMatchInfo)translator.GetObject(l,2,typeof(BookMsg.SchoolPKMatchInfo));
				self.reqSignup(a1);
				return 0;
			}
			catch(Exception e)
			{
				return LuaAPI.luaL_error(l,"c# exception:"+e);
			}
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int _m_reqCancelSignup(RealStatePtr l)
		{
			try
			{
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(l);
				BookGame.SchoolPKHallPanel self=(BookGame.SchoolPKHallPanel)translator.FastGetCSObj(l,1);
				BookMsg.SchoolPKMatchInfo a1=(BookMsg.SchoolPKMatchInfo)translator.GetObject(l,2,typeof(BookMsg.SchoolPKMatchInfo));
				self.reqCancelSignup(a1);
				return 0;
			}
			catch(Exception e)
			{
				return LuaAPI.luaL_error(l,"c# exception:"+e);
			}
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int _m_reqRank(RealStatePtr l)
		{
			try
			{
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(l);
				BookGame.SchoolPKHallPanel self=(BookGame.SchoolPKHallPanel)translator.FastGetCSObj(l,1);
				int argc = LuaAPI.lua_gettop(l);
				if(argc==3 && LuaAPI.lua_type(l,2)==LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(l,3)==LuaTypes.LUA_TNUMBER){
					// The cast to byte keeps only the low 8 bits in C#'s default unchecked
					// context, so a Lua value of 300 arrives as 44.
					byte a1=(byte)LuaAPI.xlua_tointeger(l,2);
					int a2=LuaAPI.xlua_tointeger(l,3);
					self.reqRank(a1,a2);
					return 0;
				}
				if(argc==2 && LuaAPI.lua_type(l,2)==LuaTypes.LUA_TNUMBER){
					byte a1=(byte)LuaAPI.xlua_tointeger(l,2);
					// The missing second argument is filled with 0 here.
					self.reqRank(a1,0);
					return 0;
				}
			}
			catch(Exception e)
			{
				return LuaAPI.luaL_error(l,"c# exception:"+e);
			}
			return LuaAPI.luaL_error(l,"invalid arguments to BookGame.SchoolPKHallPanel.reqRank!");
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int _m_showRankWindow(RealStatePtr l)
		{
			try
			{
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(l);
				BookGame.SchoolPKHallPanel self=(BookGame.SchoolPKHallPanel)translator.FastGetCSObj(l,1);
				int argc = LuaAPI.lua_gettop(l);
				// Five stack values: self, a boolean, something assignable to GameObject, and two
				// numbers.
				if(argc==5 && LuaAPI.lua_type(l,2)==LuaTypes.LUA_TBOOLEAN && translator.Assignable<UnityEngine.GameObject>(l,3) && LuaAPI.lua_type(l,4)==LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(l,5)==LuaTypes.LUA_TNUMBER){
					bool a1=LuaAPI.lua_toboolean(l,2);
					UnityEngine.GameObject a2=(UnityEngine.GameObject)translator.GetObject(l,3,typeof(UnityEngine.GameObject));
					int a3=LuaAPI.xlua_tointeger(l,4);
					int a4=LuaAPI.xlua_tointeger(l,5);
					self.showRankWindow(a1,a2,a3,a4);
					return 0;
				}
				// Four stack values: the last integer is filled with 0.
				if(argc==4 && LuaAPI.lua_type(l,2)==LuaTypes.LUA_TBOOLEAN && translator.Assignable<UnityEngine.GameObject>(l,3) && LuaAPI.lua_type(l,4)==LuaTypes.LUA_TNUMBER){
					bool a1=LuaAPI.lua_toboolean(l,2);
					UnityEngine.GameObject a2=(UnityEngine.GameObject)translator.GetObject(l,3,typeof(UnityEngine.GameObject));
					int a3=LuaAPI.xlua_tointeger(l,4);
					self.showRankWindow(a1,a2,a3,0);
					return 0;
				}
				// Three stack values: both integers are filled with 0.
				if(argc==3 && LuaAPI.lua_type(l,2)==LuaTypes.LUA_TBOOLEAN && translator.Assignable<UnityEngine.GameObject>(l,3)){
					bool a1=LuaAPI.lua_toboolean(l,2);
					UnityEngine.GameObject a2=(UnityEngine.GameObject)translator.GetObject(l,3,typeof(UnityEngine.GameObject));
					self.showRankWindow(a1,a2,0,0);
					return 0;
				}
				// Two stack values: only the flag is given, so the GameObject is null and both
				// integers are 0.
				if(argc==2 && LuaAPI.lua_type(l,2)==LuaTypes.LUA_TBOOLEAN){
					bool a1=LuaAPI.lua_toboolean(l,2);
					self.showRankWindow(a1,null,0,0);
					return 0;
				}
			}
			catch(Exception e)
			{
				return LuaAPI.luaL_error(l,"c# exception:"+e);
			}
			// Reached when no argument shape matched and no exception was thrown.
			return LuaAPI.luaL_error(l,"invalid arguments to BookGame.SchoolPKHallPanel.showRankWindow!");
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int _g_get_instance(RealStatePtr l)
		{
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(l);
				translator.Push(l,BookGame.SchoolPKHallPanel.instance);
			}
			catch(Exception e) {
				return LuaAPI.luaL_error(l,"c# exception:"+e);
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int _g_get_prefabHallCell(RealStatePtr l)
		{
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(l);
				BookGame.SchoolPKHallPanel self=(BookGame.SchoolPKHallPanel)translator.FastGetCSObj(l,1);
				translator.Push(l,self.prefabHallCell);
			}
			catch(Exception e) {
				return LuaAPI.luaL_error(l,"c# exception:"+e);
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int _g_get_prefabRankCell(RealStatePtr l)
		{
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(l);
				BookGame.SchoolPKHallPanel self=(BookGame.SchoolPKHallPanel)translator.FastGetCSObj(l,1);
				translator.Push(l,self.prefabRankCell);
			}
			catch(Exception e) {
				return LuaAPI.luaL_error(l,"c# exception:"+e);
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int _g_get_onRecMatchList(RealStatePtr l)
		{
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(l);
				BookGame.SchoolPKHallPanel self=(BookGame.SchoolPKHallPanel)translator.FastGetCSObj(l,1);
				translator.Push(l,self.onRecMatchList);
			}
			catch(Exception e) {
				return LuaAPI.luaL_error(l,"c# exception:"+e);
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int _s_set_instance(RealStatePtr l)
		{
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(l);
				BookGame.SchoolPKHallPanel.instance=(BookGame.SchoolPKHallPanel)translator.GetObject(l,1,typeof(BookGame.SchoolPKHallPanel));
			}
			catch(Exception e) {
				return LuaAPI.luaL_error(l,"c# exception:"+e);
			}
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int _s_set_prefabHallCell(RealStatePtr l)
		{
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(l);
				BookGame.SchoolPKHallPanel self=(BookGame.SchoolPKHallPanel)translator.FastGetCSObj(l,1);
				self.prefabHallCell=(UnityEngine.GameObject)translator.GetObject(l,2,typeof(UnityEngine.GameObject));
			}
			catch(Exception e) {
				return LuaAPI.luaL_error(l,"c# exception:"+e);
			}
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int _s_set_prefabRankCell(RealStatePtr l)
		{
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(l);
				BookGame.SchoolPKHallPanel self=(BookGame.SchoolPKHallPanel)translator.FastGetCSObj(l,1);
				self.prefabRankCell=(UnityEngine.GameObject)translator.GetObject(l,2,typeof(UnityEngine.GameObject));
			}
			catch(Exception e) {
				return LuaAPI.luaL_error(l,"c# exception:"+e);
			}
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int _s_set_onRecMatchList(RealStatePtr l)
		{
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(l);
				BookGame.SchoolPKHallPanel self=(BookGame.SchoolPKHallPanel)translator.FastGetCSObj(l,1);
				self.onRecMatchList=translator.GetDelegate<System.Action>(l,2);
			}
			catch(Exception e) {
				return LuaAPI.luaL_error(l,"c# exception:"+e);
			}
			return 0;
		}
	}
}
