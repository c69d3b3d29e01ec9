/*
 * Exposes BookGame.UsrInfoPanel to Lua through xLua. __Register fills the instance tables with two
 * methods and twelve field getters and setters, and fills the class table with a constructor and
 * the static instance property. Each entry points at one static callback below. Every callback
 * follows the same path: find the ObjectTranslator for the Lua state L, take the panel from stack
 * slot 1 when the member belongs to an instance, convert any further argument, then touch the C#
 * member. Getters push one value and return 1, while setters and methods push nothing and return
 * 0. Any C# exception is caught and raised again as a Lua error that starts with "c# exception:",
 * so failures reach the calling script as ordinary Lua errors.
 */
using System;
using System.Collections.Generic;

namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Holds no fields, so each callback gets everything it needs from the Lua state passed in as
    /// L.
    /// </summary>
    public class BookGameUsrInfoPanelWrap 
    {
        public BookGameUsrInfoPanelWrap()
        {
        }
		
        /// <summary>
        /// Must run before any script touches UsrInfoPanel members. The object part is registered
        /// first, between BeginObjectRegister and EndObjectRegister. The class part follows,
        /// between BeginClassRegister and EndClassRegister. The negative indices below refer to
        /// tables that each Begin call leaves on the stack, so the registrations must stay inside
        /// their matching pair.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
            // The translator converts between Lua values and C# objects for this state. Every
            // callback looks it up again from L rather than keeping it.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(BookGame.UsrInfoPanel);
			// The counts 2, 12 and 12 match the two methods, twelve getters and twelve setters
			// registered below, so adding or removing a member means updating them together.
			Utils.BeginObjectRegister(type, L, translator, 0, 2, 12, 12, -1);
			
			
			
			
			
			
			// Index -3 selects the method table, -2 the getter table and -1 the setter table, as
			// the grouping of the registrations shows. Methods are called from Lua with colon
			// syntax, so the panel arrives in slot 1.
			Utils.RegisterFunc(L, -3, "hide", _m_hide);
			Utils.RegisterFunc(L, -3, "reqUserInfo", _m_reqUserInfo);

			// Each field name is registered twice, as a getter here and as a setter at -1, so
			// reading a name and assigning to it in Lua reach different callbacks.
			Utils.RegisterFunc(L, -2, "hintWin", _g_get_hintWin);
			Utils.RegisterFunc(L, -2, "btnBack", _g_get_btnBack);
			Utils.RegisterFunc(L, -2, "btnHelp", _g_get_btnHelp);
			Utils.RegisterFunc(L, -2, "btnCloseHintWin", _g_get_btnCloseHintWin);
			Utils.RegisterFunc(L, -2, "labelName", _g_get_labelName);
			Utils.RegisterFunc(L, -2, "labelGrade", _g_get_labelGrade);
			Utils.RegisterFunc(L, -2, "labelTitle", _g_get_labelTitle);
			Utils.RegisterFunc(L, -2, "labelPassedBookNum", _g_get_labelPassedBookNum);
			Utils.RegisterFunc(L, -2, "labelRecentlyPassedBook", _g_get_labelRecentlyPassedBook);
			Utils.RegisterFunc(L, -2, "labelStar", _g_get_labelStar);
			Utils.RegisterFunc(L, -2, "childPoint", _g_get_childPoint);
			Utils.RegisterFunc(L, -2, "bookCellList", _g_get_bookCellList);
			Utils.RegisterFunc(L, -1, "hintWin", _s_set_hintWin);
			Utils.RegisterFunc(L, -1, "btnBack", _s_set_btnBack);
			Utils.RegisterFunc(L, -1, "btnHelp", _s_set_btnHelp);
			Utils.RegisterFunc(L, -1, "btnCloseHintWin", _s_set_btnCloseHintWin);
			Utils.RegisterFunc(L, -1, "labelName", _s_set_labelName);
			Utils.RegisterFunc(L, -1, "labelGrade", _s_set_labelGrade);
			Utils.RegisterFunc(L, -1, "labelTitle", _s_set_labelTitle);
			Utils.RegisterFunc(L, -1, "labelPassedBookNum", _s_set_labelPassedBookNum);
			Utils.RegisterFunc(L, -1, "labelRecentlyPassedBook", _s_set_labelRecentlyPassedBook);
			Utils.RegisterFunc(L, -1, "labelStar", _s_set_labelStar);
			Utils.RegisterFunc(L, -1, "childPoint", _s_set_childPoint);
			Utils.RegisterFunc(L, -1, "bookCellList", _s_set_bookCellList);
			
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

			// The class table gets __CreateInstance as its constructor, plus one static getter and
			// one static setter, which are the two instance registrations below.
			Utils.BeginClassRegister(type, L, __CreateInstance, 1, 1, 1);
			// instance is static, so its getter and setter take no panel from slot 1.
			Utils.RegisterFunc(L, -2, "instance", _g_get_instance);
            Utils.RegisterFunc(L, -1, "instance", _s_set_instance);
			
			Utils.EndClassRegister(type, L, translator);
        }

        /// <summary>
        /// Builds a new UsrInfoPanel only when the Lua stack holds exactly one value. Any other
        /// count, meaning any constructor argument, falls through to the invalid-arguments error at
        /// the end. The new object is pushed through the translator, and returning 1 tells Lua that
        /// one result is on the stack.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            
            try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                if(XLua.LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    
                    BookGame.UsrInfoPanel gen_ret = new BookGame.UsrInfoPanel();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                // luaL_error raises the Lua error and does not return normally; the return only
                // satisfies the C# signature. The same pattern closes every callback in this
                // class.
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when the argument count did not match, since the success path returns
            // inside the try.
            return XLua.LuaDLL.Lua.luaL_error(L, "invalid arguments to BookGame.UsrInfoPanel constructor!");
            
        }
        
		
        /// <summary>
        /// Takes the panel from slot 1 and calls hide with no arguments. If slot 1 does not hold a
        /// UsrInfoPanel, the cast throws and the catch turns the failure into a Lua error. If the
        /// slot yields null, the call throws and ends the same way.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_hide(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                BookGame.UsrInfoPanel gen_to_be_invoked = (BookGame.UsrInfoPanel)translator.FastGetCSObj(L, 1);
            
                    gen_to_be_invoked.hide(  );
                    
                    
                    
                    return 0;
                
                
                
            }
            catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Called as panel:reqUserInfo(id), so the panel is in slot 1 and the id is in slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_reqUserInfo(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                BookGame.UsrInfoPanel gen_to_be_invoked = (BookGame.UsrInfoPanel)translator.FastGetCSObj(L, 1);
                // xlua_touint reads slot 2 as an unsigned 32-bit value, so the script is expected
                // to pass a number there.
                uint _uid = (uint)XLua.LuaDLL.Lua.xlua_touint(L, 2);
                
                gen_to_be_invoked.reqUserInfo( _uid );
                
                
                
                // Nothing is pushed, so the Lua call yields no values.
                return 0;
                
                
                
            }
            catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        /// <summary>
        /// Reads the static field, so it needs no panel argument and ignores the stack contents. It
        /// pushes whatever the field holds at the moment of the call.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_instance(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                translator.Push(L, BookGame.UsrInfoPanel.instance);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
            return 1;
        }
        
        /// <summary>
        /// Reads hintWin from the panel in slot 1 each time it is called and pushes it as the
        /// single result. The matching setter converts values to UnityEngine.GameObject. A null
        /// panel makes the field access throw, which becomes a Lua error like any other exception
        /// here.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_hintWin(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.UsrInfoPanel gen_to_be_invoked = (BookGame.UsrInfoPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.hintWin);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads btnBack from the panel in slot 1. The matching setter converts values to
        /// UnityEngine.GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_btnBack(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.UsrInfoPanel gen_to_be_invoked = (BookGame.UsrInfoPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.btnBack);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads btnHelp from the panel in slot 1 and pushes one result. The setter types this
        /// field as UnityEngine.GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_btnHelp(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.UsrInfoPanel gen_to_be_invoked = (BookGame.UsrInfoPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.btnHelp);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads btnCloseHintWin from the panel in slot 1. The setter types this field as
        /// UnityEngine.GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_btnCloseHintWin(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.UsrInfoPanel gen_to_be_invoked = (BookGame.UsrInfoPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.btnCloseHintWin);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads labelName from the panel in slot 1. This and the following label fields are typed
        /// UILabel, as their setters show.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_labelName(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.UsrInfoPanel gen_to_be_invoked = (BookGame.UsrInfoPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.labelName);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads labelGrade, a UILabel, from the panel in slot 1 and pushes it.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_labelGrade(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.UsrInfoPanel gen_to_be_invoked = (BookGame.UsrInfoPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.labelGrade);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads labelTitle, a UILabel, from the panel in slot 1.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_labelTitle(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.UsrInfoPanel gen_to_be_invoked = (BookGame.UsrInfoPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.labelTitle);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads labelPassedBookNum, a UILabel, from the panel in slot 1.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_labelPassedBookNum(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.UsrInfoPanel gen_to_be_invoked = (BookGame.UsrInfoPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.labelPassedBookNum);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads labelRecentlyPassedBook, a UILabel, from the panel in slot 1.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_labelRecentlyPassedBook(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.UsrInfoPanel gen_to_be_invoked = (BookGame.UsrInfoPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.labelRecentlyPassedBook);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads labelStar, a UILabel, from the panel in slot 1.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_labelStar(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.UsrInfoPanel gen_to_be_invoked = (BookGame.UsrInfoPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.labelStar);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads childPoint from the panel in slot 1. The setter types it as UnityEngine.Transform.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_childPoint(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.UsrInfoPanel gen_to_be_invoked = (BookGame.UsrInfoPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.childPoint);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads bookCellList from the panel in slot 1 and pushes the list object as one value. The
        /// setter types it as a List of BookGame.UsrInfoBookCell.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_bookCellList(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.UsrInfoPanel gen_to_be_invoked = (BookGame.UsrInfoPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.bookCellList);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// Static setter: with no panel to take, the new value sits in slot 1, not in slot 2 as it
        /// does for the field setters below.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_instance(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
				// GetObject converts slot 1 to a UsrInfoPanel. A value that cannot be cast throws,
				// and the catch reports it to Lua.
				BookGame.UsrInfoPanel.instance = (BookGame.UsrInfoPanel)translator.GetObject(L, 1, typeof(BookGame.UsrInfoPanel));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Field setters take the panel from slot 1 and the new value from slot 2, as in
        /// panel.hintWin = obj. They return 0 because an assignment gives nothing back to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_hintWin(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.UsrInfoPanel gen_to_be_invoked = (BookGame.UsrInfoPanel)translator.FastGetCSObj(L, 1);
                // A slot-2 value that does not convert to UnityEngine.GameObject fails the cast,
                // and the field keeps its old value.
                gen_to_be_invoked.hintWin = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns btnBack from slot 2, converted to UnityEngine.GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_btnBack(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.UsrInfoPanel gen_to_be_invoked = (BookGame.UsrInfoPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.btnBack = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns btnHelp from slot 2, converted to UnityEngine.GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_btnHelp(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.UsrInfoPanel gen_to_be_invoked = (BookGame.UsrInfoPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.btnHelp = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns btnCloseHintWin from slot 2, converted to UnityEngine.GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_btnCloseHintWin(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.UsrInfoPanel gen_to_be_invoked = (BookGame.UsrInfoPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.btnCloseHintWin = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns labelName from slot 2, converted to UILabel. The other label setters follow the
        /// same pattern.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_labelName(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.UsrInfoPanel gen_to_be_invoked = (BookGame.UsrInfoPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.labelName = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns labelGrade from slot 2 as a UILabel.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_labelGrade(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.UsrInfoPanel gen_to_be_invoked = (BookGame.UsrInfoPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.labelGrade = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns labelTitle from slot 2 as a UILabel.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_labelTitle(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.UsrInfoPanel gen_to_be_invoked = (BookGame.UsrInfoPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.labelTitle = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns labelPassedBookNum from slot 2 as a UILabel.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_labelPassedBookNum(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.UsrInfoPanel gen_to_be_invoked = (BookGame.UsrInfoPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.labelPassedBookNum = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns labelRecentlyPassedBook from slot 2 as a UILabel.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_labelRecentlyPassedBook(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.UsrInfoPanel gen_to_be_invoked = (BookGame.UsrInfoPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.labelRecentlyPassedBook = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns labelStar from slot 2 as a UILabel.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_labelStar(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.UsrInfoPanel gen_to_be_invoked = (BookGame.UsrInfoPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.labelStar = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns childPoint from slot 2, converted to UnityEngine.Transform.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_childPoint(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.UsrInfoPanel gen_to_be_invoked = (BookGame.UsrInfoPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.childPoint = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns bookCellList from slot 2, converted to a List of BookGame.UsrInfoBookCell.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_bookCellList(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.UsrInfoPanel gen_to_be_invoked = (BookGame.UsrInfoPanel)translator.FastGetCSObj(L, 1);
                // The converted list replaces the field's value as a whole; no individual element
                // is updated here.
                gen_to_be_invoked.bookCellList = (System.Collections.Generic.List<BookGame.UsrInfoBookCell>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<BookGame.UsrInfoBookCell>));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
