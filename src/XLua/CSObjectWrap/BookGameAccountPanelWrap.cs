/*
 * Exposes BookGame.AccountPanel to Lua through xLua: __Register builds the tables that route Lua
 * field reads, field writes and the showPanel call to the static callbacks below, and adds a class
 * table with a constructor and the static instance field. Every callback receives the Lua state,
 * finds the ObjectTranslator bound to it, reads self from stack slot 1 and any argument from the
 * next slot, and returns how many values it pushed. Any C# exception inside a callback is caught
 * and turned into a Lua error carrying the exception text. The wrapper keeps no state of its own;
 * all data lives in the panel objects and their static instance field, and Lua can reach none of
 * it until __Register has run for that state.
 */
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

using System;
using XLua;
namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Holds no fields, so every callback works only through the Lua stack and the translator for
    /// the state it is given.
    /// </summary>
    public class BookGameAccountPanelWrap
    {
        /// <summary>
        /// Called once per Lua state with that state's pointer. Registration comes in two brackets
        /// that must stay paired and in order: BeginObjectRegister, then instance methods, getters
        /// and setters, then EndObjectRegister; after that BeginClassRegister, then static members,
        /// then EndClassRegister. A member registered outside its bracket lands in the wrong table.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
			// The translator looked up here must be the one owning L. Objects pushed into a state
			// are tracked by that state's translator, so a translator from another state would not
			// resolve them.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(BookGame.AccountPanel);
			// The numeric arguments size the instance tables: no metamethods, 1 method, 16 getters
			// and 16 setters. These match the RegisterFunc calls below, so adding or removing an
			// exposed member means changing these counts as well.
			Utils.BeginObjectRegister(type, L, translator, 0, 1, 16, 16);
			
			// Lua calls this with colon syntax, panel:showPanel(flag), so the panel is stack slot
			// 1 and the flag is slot 2 when _m_showPanel runs.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "showPanel", _m_showPanel);
			
			// Each getter is keyed by the field name as Lua writes it, so panel.btnOk in Lua runs
			// _g_get_btnOk. The sixteen names here match the sixteen setters registered next, so
			// every exposed field is both readable and writable.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "btnOk", _g_get_btnOk);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "spriteHead", _g_get_spriteHead);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "labelClass", _g_get_labelClass);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "labelName", _g_get_labelName);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "spriteSex", _g_get_spriteSex);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "labelStar", _g_get_labelStar);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "labelTitle", _g_get_labelTitle);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "labelNextTitle", _g_get_labelNextTitle);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "labelNextStar", _g_get_labelNextStar);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "labelGradeBook", _g_get_labelGradeBook);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "labelTottleBook", _g_get_labelTottleBook);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "labelGradeWord", _g_get_labelGradeWord);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "labelTottleWord", _g_get_labelTottleWord);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "btnHint", _g_get_btnHint);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "windowHint", _g_get_windowHint);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "btnHintConfirm", _g_get_btnHintConfirm);
            
			// The setters use the same sixteen names as the getters. Assigning panel.btnOk = x in
			// Lua runs _s_set_btnOk with the panel in slot 1 and x in slot 2.
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "btnOk", _s_set_btnOk);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "spriteHead", _s_set_spriteHead);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "labelClass", _s_set_labelClass);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "labelName", _s_set_labelName);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "spriteSex", _s_set_spriteSex);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "labelStar", _s_set_labelStar);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "labelTitle", _s_set_labelTitle);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "labelNextTitle", _s_set_labelNextTitle);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "labelNextStar", _s_set_labelNextStar);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "labelGradeBook", _s_set_labelGradeBook);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "labelTottleBook", _s_set_labelTottleBook);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "labelGradeWord", _s_set_labelGradeWord);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "labelTottleWord", _s_set_labelTottleWord);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "btnHint", _s_set_btnHint);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "windowHint", _s_set_windowHint);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "btnHintConfirm", _s_set_btnHintConfirm);
            
			// The null arguments mean no extra indexers or fallback handlers are attached. Field
			// names outside the sixteen registered above get no callback from this wrapper.
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

		    // __CreateInstance becomes the constructor reached by calling the class table from
		    // Lua. The three counts size the class table and its static getter and setter tables,
		    // matching the one getter and one setter for instance below.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 1, 1);
			
            // Static members belong to the class table, not to panel objects, so Lua reads this
            // one as BookGame.AccountPanel.instance, with no panel receiver on the stack.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "instance", _g_get_instance);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "instance", _s_set_instance);
            
			// Closes the class bracket opened above; static members registered after this call
			// would not reach the class table.
			Utils.EndClassRegister(type, L, translator);
        }
        
		/// <summary>
		/// The attribute marks this as a native callback so it can be handed to the Lua C library
		/// under ahead-of-time compiled runtimes. Every callback in this class carries it for the
		/// same reason.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Only an empty constructor call is accepted. When Lua runs
                // BookGame.AccountPanel(), the class table itself sits in slot 1, so the top is 1.
                // Any argument, as in AccountPanel(5), raises the top to 2, skips this branch, and
                // falls through to the invalid-arguments error below.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    // Built with the parameterless constructor. The object is not assigned to the
                    // static instance field, so creating one from Lua leaves that field unchanged.
                    BookGame.AccountPanel __cl_gen_ret = new BookGame.AccountPanel();
                    translator.Push(L, __cl_gen_ret);
                    
                    // One return value: the new panel that was just pushed.
                    return 1;
                }
                
            } catch(System.Exception e) {
                // Turns a C# exception into a Lua error whose message is the exception's full
                // text, so the failure shows up on the script side instead of unwinding through
                // native frames.
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            // Reached only when the argument count check fails. Its message names the constructor
            // so the script author can see which call was wrong.
            return LuaAPI.luaL_error(L, "invalid arguments to BookGame.AccountPanel constructor!");
            
        }
        
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_showPanel(RealStatePtr L)
        {
            try {
            
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Slot 1 is the receiver. If Lua used a dot instead of a colon, the slot holds the
                // flag instead of the panel, and the failure comes out as a Lua error through the
                // catch below.
                BookGame.AccountPanel obj = (BookGame.AccountPanel)translator.FastGetCSObj(L, 1);
                    
                
                {
                    // Lua truthiness applies: only nil and false give false. A missing argument
                    // reads as nil, so panel:showPanel() passes false, while 0 or an empty table
                    // passes true.
                    bool _state = LuaAPI.lua_toboolean(L, 2);
                    
                    obj.showPanel( _state );
                    
                    
                    
                    // showPanel returns nothing to Lua, so the result count is zero.
                    return 0;
                }
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        
        
		/// <summary>
		/// Static getter with no receiver; it reads the shared static field that every panel object
		/// and every Lua state sees.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_instance(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                // Pushes whatever the static field currently holds. Lua writes made through
                // _s_set_instance show up here on the next read.
                translator.Push(L, BookGame.AccountPanel.instance);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            } 
            // The return sits outside the try because a successful push always leaves exactly one
            // value on the stack.
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_btnOk(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Slot 1 is the panel Lua indexed. Every instance getter below fetches its
                // receiver the same way before reading its one field.
                BookGame.AccountPanel gen_to_be_invoked = (BookGame.AccountPanel)translator.FastGetCSObj(L, 1);
                // Pushes the field's current GameObject reference. Lua gets a handle to the same
                // object, so changes made through it act on the panel's own button object, not on
                // a copy.
                translator.Push(L, gen_to_be_invoked.btnOk);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            // Every getter returns one value, matching the single push made inside the try.
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_spriteHead(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AccountPanel gen_to_be_invoked = (BookGame.AccountPanel)translator.FastGetCSObj(L, 1);
                // spriteHead is a UISprite; its setter converts the incoming Lua value to that
                // type.
                translator.Push(L, gen_to_be_invoked.spriteHead);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_labelClass(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AccountPanel gen_to_be_invoked = (BookGame.AccountPanel)translator.FastGetCSObj(L, 1);
                // Reads one of the UILabel fields. Ten of the sixteen exposed fields are UILabel;
                // the rest are UISprite or GameObject, which matters when assigning from Lua.
                translator.Push(L, gen_to_be_invoked.labelClass);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_labelName(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AccountPanel gen_to_be_invoked = (BookGame.AccountPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.labelName);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_spriteSex(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AccountPanel gen_to_be_invoked = (BookGame.AccountPanel)translator.FastGetCSObj(L, 1);
                // spriteSex is the second UISprite field.
                translator.Push(L, gen_to_be_invoked.spriteSex);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_labelStar(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AccountPanel gen_to_be_invoked = (BookGame.AccountPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.labelStar);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_labelTitle(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AccountPanel gen_to_be_invoked = (BookGame.AccountPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.labelTitle);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_labelNextTitle(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AccountPanel gen_to_be_invoked = (BookGame.AccountPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.labelNextTitle);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_labelNextStar(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AccountPanel gen_to_be_invoked = (BookGame.AccountPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.labelNextStar);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_labelGradeBook(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AccountPanel gen_to_be_invoked = (BookGame.AccountPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.labelGradeBook);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_labelTottleBook(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AccountPanel gen_to_be_invoked = (BookGame.AccountPanel)translator.FastGetCSObj(L, 1);
                // The Lua-side name keeps its spelling, labelTottleBook. Lua code must use exactly
                // this key, since a differently spelled key finds no registered getter.
                translator.Push(L, gen_to_be_invoked.labelTottleBook);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_labelGradeWord(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AccountPanel gen_to_be_invoked = (BookGame.AccountPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.labelGradeWord);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_labelTottleWord(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AccountPanel gen_to_be_invoked = (BookGame.AccountPanel)translator.FastGetCSObj(L, 1);
                // Like labelTottleBook, this key must be written exactly as registered.
                translator.Push(L, gen_to_be_invoked.labelTottleWord);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_btnHint(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AccountPanel gen_to_be_invoked = (BookGame.AccountPanel)translator.FastGetCSObj(L, 1);
                // btnHint, windowHint and btnHintConfirm are GameObject fields, like btnOk.
                translator.Push(L, gen_to_be_invoked.btnHint);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_windowHint(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AccountPanel gen_to_be_invoked = (BookGame.AccountPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.windowHint);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_btnHintConfirm(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AccountPanel gen_to_be_invoked = (BookGame.AccountPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.btnHintConfirm);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_instance(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
                // Static setter: the new value is in slot 1, not slot 2, because a static write
                // has no receiver. It replaces the shared reference seen by every reader of
                // instance, C# code included.
                BookGame.AccountPanel.instance = (BookGame.AccountPanel)translator.GetObject(L, 1, typeof(BookGame.AccountPanel));
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            // Setters push nothing, so they return zero.
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_btnOk(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // The receiver comes first, in slot 1, and the assigned value in slot 2, matching
                // how Lua hands an assignment panel.btnOk = x to the registered setter.
                BookGame.AccountPanel gen_to_be_invoked = (BookGame.AccountPanel)translator.FastGetCSObj(L, 1);
                // GetObject converts slot 2 toward the requested type, and the explicit cast then
                // checks it. If the value cannot be cast to GameObject, the cast throws and the
                // catch reports it as a Lua error, leaving the field unchanged.
                gen_to_be_invoked.btnOk = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_spriteHead(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AccountPanel gen_to_be_invoked = (BookGame.AccountPanel)translator.FastGetCSObj(L, 1);
                // The value must convert to UISprite. Passing a UILabel or a GameObject here fails
                // the cast and becomes a Lua error instead of storing a wrong type.
                gen_to_be_invoked.spriteHead = (UISprite)translator.GetObject(L, 2, typeof(UISprite));
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_labelClass(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AccountPanel gen_to_be_invoked = (BookGame.AccountPanel)translator.FastGetCSObj(L, 1);
                // UILabel setter; the conversion and error path are the same as for the other
                // typed setters.
                gen_to_be_invoked.labelClass = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_labelName(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AccountPanel gen_to_be_invoked = (BookGame.AccountPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.labelName = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_spriteSex(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AccountPanel gen_to_be_invoked = (BookGame.AccountPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.spriteSex = (UISprite)translator.GetObject(L, 2, typeof(UISprite));
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_labelStar(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AccountPanel gen_to_be_invoked = (BookGame.AccountPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.labelStar = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_labelTitle(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AccountPanel gen_to_be_invoked = (BookGame.AccountPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.labelTitle = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_labelNextTitle(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AccountPanel gen_to_be_invoked = (BookGame.AccountPanel)translator.FastGetCSObj(L, 1);
                // labelNextTitle and labelNextStar are separate fields from labelTitle and
                // labelStar. Each has its own setter, so assigning one leaves the others
                // unchanged.
                gen_to_be_invoked.labelNextTitle = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_labelNextStar(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AccountPanel gen_to_be_invoked = (BookGame.AccountPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.labelNextStar = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_labelGradeBook(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AccountPanel gen_to_be_invoked = (BookGame.AccountPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.labelGradeBook = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_labelTottleBook(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AccountPanel gen_to_be_invoked = (BookGame.AccountPanel)translator.FastGetCSObj(L, 1);
                // Uses the same registered spelling as its getter; the getter and setter for a
                // field share one key.
                gen_to_be_invoked.labelTottleBook = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_labelGradeWord(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AccountPanel gen_to_be_invoked = (BookGame.AccountPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.labelGradeWord = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_labelTottleWord(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AccountPanel gen_to_be_invoked = (BookGame.AccountPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.labelTottleWord = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_btnHint(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AccountPanel gen_to_be_invoked = (BookGame.AccountPanel)translator.FastGetCSObj(L, 1);
                // Replaces the GameObject reference held by the panel. The previous object is not
                // destroyed here; only the field stops pointing to it.
                gen_to_be_invoked.btnHint = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_windowHint(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AccountPanel gen_to_be_invoked = (BookGame.AccountPanel)translator.FastGetCSObj(L, 1);
                // Same GameObject conversion as btnOk and btnHint.
                gen_to_be_invoked.windowHint = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_btnHintConfirm(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AccountPanel gen_to_be_invoked = (BookGame.AccountPanel)translator.FastGetCSObj(L, 1);
                // Last of the sixteen setters. A new field exposed to Lua needs a getter and
                // setter in this pattern, both RegisterFunc lines, and the counts passed to
                // BeginObjectRegister raised to match.
                gen_to_be_invoked.btnHintConfirm = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
    }
}
