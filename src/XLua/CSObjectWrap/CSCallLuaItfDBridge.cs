/*
 * Lets C# code use a Lua table as a CSCallLua.ItfD. The bridge keeps a reference to the table in
 * luaReference and looks up each interface member by name on that table. add calls the table's add
 * function as a method, and f1 and f2 read and write the table fields with those names. Every
 * member takes luaEnv.luaEnvLock, so calls from different threads run one at a time, and each
 * member leaves the Lua stack at the height it found it.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;


namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    public class CSCallLuaItfDBridge : LuaBase, CSCallLua.ItfD
    {

        public CSCallLuaItfDBridge(int reference, LuaEnv luaenv) : base(reference, luaenv)
        {
        }

        /// <summary>
        /// Builds a bridge for the given table reference and environment by forwarding both to the
        /// constructor.
        /// </summary>
        public static LuaBase __Create(int reference, LuaEnv luaenv)
        {
            return new CSCallLuaItfDBridge(reference, luaenv);
        }
        
        
		public int @add(int a, int b)
		{
			lock (luaEnv.luaEnvLock)
            {
			    IntPtr L = luaEnv.L;
			    // With n values already on the stack, the error handler lands at slot n+1, which
			    // is oldTop. The table goes to n+2, and the add function is looked up into n+3.
			    int oldTop = LuaAPI.load_error_func(L, luaEnv.errorFuncRef);
				LuaAPI.lua_getref(L, luaReference);
				LuaAPI.xlua_pushasciistring(L, "add");
				if (0 != LuaAPI.xlua_pgettable(L, -2))
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
				
				// A missing or non-function add field gets its own error message instead of
				// failing inside lua_pcall.
				if (!LuaAPI.lua_isfunction(L, -1))
				{
					LuaAPI.xlua_pushasciistring(L, "no such function add");
                    luaEnv.ThrowExceptionFromError(oldTop-1);
				}
				// Copying the table and removing the original leaves the function at n+2 and the
				// table at n+3. a and b then go to n+4 and n+5, so the table reaches the function
				// as self.
				LuaAPI.lua_pushvalue(L, -2);
				LuaAPI.lua_remove(L, -3);
				LuaAPI.xlua_pushinteger(L, a);
                LuaAPI.xlua_pushinteger(L, b);
                
                // Three arguments count self, a and b, and the single result lands at n+2, which
                // is oldTop+1. settop(oldTop-1) then drops everything back to n.
                int __gen_error = LuaAPI.lua_pcall(L, 3, 1, oldTop);
				if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
				
				int __gen_ret = LuaAPI.xlua_tointeger(L, oldTop + 1);
				LuaAPI.lua_settop(L, oldTop - 1);
				return __gen_ret;
            }
		}
		
		/// <summary>
		/// Pushes the table, replaces the key "f1" with its value, reads that value from the top,
		/// then pops both the value and the table.
		/// </summary>
		public int f1 
        { 
            get 
            {
                lock (luaEnv.luaEnvLock)
                {
                    IntPtr L = luaEnv.L;
                    int oldTop = LuaAPI.lua_gettop(L);
                    LuaAPI.lua_getref(L, luaReference);
					LuaAPI.xlua_pushasciistring(L, "f1");
					if (0 != LuaAPI.xlua_pgettable(L, -2))
                        luaEnv.ThrowExceptionFromError(oldTop);
					int __gen_ret = LuaAPI.xlua_tointeger(L, -1);
                    LuaAPI.lua_pop(L, 2);
                    return __gen_ret;
                }
            } 
			// psettable consumes the key and the value, leaving only the table, which the final
			// pop removes.
			set { lock (luaEnv.luaEnvLock)
            {
                
                IntPtr L = luaEnv.L;
                int oldTop = LuaAPI.lua_gettop(L);
                
                LuaAPI.lua_getref(L, luaReference);
				LuaAPI.xlua_pushasciistring(L, "f1");
				LuaAPI.xlua_pushinteger(L, value);
				if (0 != LuaAPI.xlua_psettable(L, -3))
                    luaEnv.ThrowExceptionFromError(oldTop);

				LuaAPI.lua_pop(L, 1);
            } } 
		}
		/// <summary>
		/// Same scheme as f1, keyed by "f2".
		/// </summary>
		public int f2 
        { 
            get 
            {
                lock (luaEnv.luaEnvLock)
                {
                    IntPtr L = luaEnv.L;
                    int oldTop = LuaAPI.lua_gettop(L);
                    LuaAPI.lua_getref(L, luaReference);
					LuaAPI.xlua_pushasciistring(L, "f2");
					if (0 != LuaAPI.xlua_pgettable(L, -2))
                        luaEnv.ThrowExceptionFromError(oldTop);
					int __gen_ret = LuaAPI.xlua_tointeger(L, -1);
                    LuaAPI.lua_pop(L, 2);
                    return __gen_ret;
                }
            } 
			set { lock (luaEnv.luaEnvLock)
            {
                
                IntPtr L = luaEnv.L;
                int oldTop = LuaAPI.lua_gettop(L);
                
                LuaAPI.lua_getref(L, luaReference);
				LuaAPI.xlua_pushasciistring(L, "f2");
				LuaAPI.xlua_pushinteger(L, value);
				if (0 != LuaAPI.xlua_psettable(L, -3))
                    luaEnv.ThrowExceptionFromError(oldTop);

				LuaAPI.lua_pop(L, 1);
            } } 
		}

		
		
    }

}
