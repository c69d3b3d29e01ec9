/*
 * Exposes BookGame.ResultPanel to Lua: __Register builds the Lua-side tables, binding two instance
 * methods, fifteen instance fields as getter and setter pairs, the static instance field and a
 * constructor. Each callback receives a Lua state, finds its ObjectTranslator in the pool, reads
 * arguments from the Lua stack and pushes any result back. The panel sits at index 1 for instance
 * members, and a setter's new value follows it. Every callback catches C# exceptions and turns
 * them into Lua errors carrying the exception text, so failures surface in the Lua caller. The
 * callbacks are reachable from Lua only through the registrations made in __Register.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;


namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    /// <summary>
    /// Holds no state of its own; every member is static and works on the Lua state passed in, so
    /// the same callbacks serve any Lua state whose translator the pool can find.
    /// </summary>
    public class BookGameResultPanelWrap 
    {
		/// <summary>
		/// Constructor handed to BeginClassRegister; the attribute marks it as a native callback so
		/// it can be passed to the Lua library as a function pointer on ahead-of-time compiled
		/// platforms, as every callback here is.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
			try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // A stack top of exactly 1 is the only accepted shape; a call with one extra
                // argument, for example, leaves 2 values, skips this branch and reaches the
                // invalid-arguments error below.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    BookGame.ResultPanel gen_ret = new BookGame.ResultPanel();
                    // The new panel is pushed to Lua as a reference to this C# object, and
                    // returning 1 tells Lua that one result sits on top of the stack.
                    translator.Push(L, gen_ret);
                    
                    return 1;
                }
                
            }
            catch(Exception gen_e) {
                // luaL_error raises a Lua error and does not return normally, so the return only
                // satisfies the C# signature; concatenating the exception uses its ToString, so
                // the message carries the type, message and stack trace.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when the argument count check fails without an exception being thrown.
            return LuaAPI.luaL_error(L, "invalid arguments to BookGame.ResultPanel constructor!");
            
        }
        
        /// <summary>
        /// Builds the per-object table first, between BeginObjectRegister and EndObjectRegister,
        /// then the class table, between BeginClassRegister and EndClassRegister; each Begin is
        /// closed by its End before the next pair opens.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(BookGame.ResultPanel);
			// The trailing counts 0, 2, 15 and 15 match the registrations that follow: no
			// metamethods, two methods, fifteen getters and fifteen setters. A member added or
			// removed below needs these numbers kept in step.
			Utils.BeginObjectRegister(type, L, translator, 0, 2, 15, 15);
			
			
			// Methods are registered under these Lua names; called with colon syntax, such as
			// panel:showPanel(true), Lua puts the panel at index 1 where the callbacks read it.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "showPanel", _m_showPanel);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "open", _m_open);
			
			
			// Each field gets a getter here and a setter under the same name below, so Lua reads
			// and assigns it like a plain field, as in panel.labelGold.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "spriteTitle", _g_get_spriteTitle);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "spriteWin", _g_get_spriteWin);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "labelLose", _g_get_labelLose);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "labelLoseSmall", _g_get_labelLoseSmall);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "sliderTime", _g_get_sliderTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "labelTime", _g_get_labelTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "labelGold", _g_get_labelGold);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "labelEvaluate", _g_get_labelEvaluate);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "gridRank", _g_get_gridRank);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "prefabRank", _g_get_prefabRank);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "myRankCell", _g_get_myRankCell);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "btnContinue", _g_get_btnContinue);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "btnReplay", _g_get_btnReplay);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "btnBack", _g_get_btnBack);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "btnBookRank", _g_get_btnBookRank);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "spriteTitle", _s_set_spriteTitle);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "spriteWin", _s_set_spriteWin);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "labelLose", _s_set_labelLose);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "labelLoseSmall", _s_set_labelLoseSmall);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "sliderTime", _s_set_sliderTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "labelTime", _s_set_labelTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "labelGold", _s_set_labelGold);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "labelEvaluate", _s_set_labelEvaluate);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "gridRank", _s_set_gridRank);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "prefabRank", _s_set_prefabRank);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "myRankCell", _s_set_myRankCell);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "btnContinue", _s_set_btnContinue);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "btnReplay", _s_set_btnReplay);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "btnBack", _s_set_btnBack);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "btnBookRank", _s_set_btnBookRank);
            
			// Passes null for every optional extra handler, so lookups on a panel rely on the
			// names registered above.
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // __CreateInstance becomes the constructor; the last two counts match the one static
		    // getter and the one static setter for instance.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 1, 1);
			// Static members go into the class-level slots, so instance is read and written on the
			// class table rather than on a panel object.
			Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "instance", _g_get_instance);
            
			Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "instance", _s_set_instance);
            
			Utils.EndClassRegister(type, L, translator);
        }
        
        /// <summary>
        /// Calls showPanel on the panel at index 1 with a flag taken from index 2, then returns no
        /// values to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_showPanel(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
			    // If index 1 does not hold a panel, the cast throws or the call below fails on
			    // null; either way the catch turns it into a Lua error. Calling with a dot instead
			    // of a colon moves the flag into index 1 and lands in this case.
			    BookGame.ResultPanel gen_to_be_invoked = (BookGame.ResultPanel)translator.FastGetCSObj(L, 1);
            
                
                // lua_toboolean follows Lua truthiness: nil and false give false, and any other
                // value gives true. For example, the number 0 passes true, and a missing second
                // argument passes false.
                bool _bSave = LuaAPI.lua_toboolean(L, 2);
                
                gen_to_be_invoked.showPanel( _bSave );
            
            
            
            // Zero results: the call's outcome reaches Lua only through the panel's own effects.
            return 0;
        } catch(Exception gen_e) {
            return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
        }
        }
        
        /// <summary>
        /// Calls open on the panel at index 1; only that index is read, so any extra Lua arguments
        /// are ignored.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_open(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
			    BookGame.ResultPanel gen_to_be_invoked = (BookGame.ResultPanel)translator.FastGetCSObj(L, 1);
            
            gen_to_be_invoked.open(  );
            
            
            
            // Returns no values, like showPanel.
            return 0;
        } catch(Exception gen_e) {
            return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
        }
        }
        
        
        /// <summary>
        /// Static getter: reads ResultPanel.instance without reading any stack argument and pushes
        /// it as the single result.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_instance(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    translator.Push(L, BookGame.ResultPanel.instance);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // The push happens inside the try, so this return of 1 is reached only after the value
            // is on the stack.
            return 1;
        }
        
        /// <summary>
        /// Pushes the UISprite held in spriteTitle; the panel is read from index 1, as in every
        /// instance getter, so panel.spriteTitle in Lua resolves here.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_spriteTitle(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                translator.Push(L, ((BookGame.ResultPanel)translator.FastGetCSObj(L, 1)).spriteTitle);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// spriteWin also holds a UISprite, going by the cast in its setter.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_spriteWin(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                translator.Push(L, ((BookGame.ResultPanel)translator.FastGetCSObj(L, 1)).spriteWin);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// labelLose, labelLoseSmall, labelTime, labelGold and labelEvaluate all hold UILabel
        /// references, going by their setters' casts.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_labelLose(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                translator.Push(L, ((BookGame.ResultPanel)translator.FastGetCSObj(L, 1)).labelLose);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_labelLoseSmall(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                translator.Push(L, ((BookGame.ResultPanel)translator.FastGetCSObj(L, 1)).labelLoseSmall);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// sliderTime holds a UISlider; this hands Lua the component itself, not its value.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_sliderTime(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                translator.Push(L, ((BookGame.ResultPanel)translator.FastGetCSObj(L, 1)).sliderTime);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_labelTime(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                translator.Push(L, ((BookGame.ResultPanel)translator.FastGetCSObj(L, 1)).labelTime);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_labelGold(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                translator.Push(L, ((BookGame.ResultPanel)translator.FastGetCSObj(L, 1)).labelGold);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_labelEvaluate(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                translator.Push(L, ((BookGame.ResultPanel)translator.FastGetCSObj(L, 1)).labelEvaluate);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// gridRank holds a UIGrid.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_gridRank(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                translator.Push(L, ((BookGame.ResultPanel)translator.FastGetCSObj(L, 1)).gridRank);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// prefabRank holds a UnityEngine.GameObject, as do the four button fields that follow.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_prefabRank(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                translator.Push(L, ((BookGame.ResultPanel)translator.FastGetCSObj(L, 1)).prefabRank);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// myRankCell holds a BookGame.ChapterRankCell, the only instance field here typed from the
        /// BookGame namespace.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_myRankCell(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                translator.Push(L, ((BookGame.ResultPanel)translator.FastGetCSObj(L, 1)).myRankCell);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// btnContinue, btnReplay, btnBack and btnBookRank are exposed as GameObjects, so Lua gets
        /// the objects themselves rather than any button component on them.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_btnContinue(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                translator.Push(L, ((BookGame.ResultPanel)translator.FastGetCSObj(L, 1)).btnContinue);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_btnReplay(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                translator.Push(L, ((BookGame.ResultPanel)translator.FastGetCSObj(L, 1)).btnReplay);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_btnBack(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                translator.Push(L, ((BookGame.ResultPanel)translator.FastGetCSObj(L, 1)).btnBack);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_btnBookRank(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                translator.Push(L, ((BookGame.ResultPanel)translator.FastGetCSObj(L, 1)).btnBookRank);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Last of the fifteen getters counted in BeginObjectRegister.
            return 1;
        }
        
        /// <summary>
        /// Static setter: with no object to address, the new value is at index 1, not 2 as in the
        /// instance setters below. Assigning replaces the shared ResultPanel.instance that every
        /// later read through _g_get_instance returns.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_instance(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    // The right side is evaluated before the assignment, so if the conversion or the
			    // cast throws, the catch reports it and instance keeps its old value.
			    BookGame.ResultPanel.instance = (BookGame.ResultPanel)translator.GetObject(L, 1, typeof(BookGame.ResultPanel));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Instance setters read the panel from index 1 and the new value from index 2, as in
        /// panel.spriteTitle = sprite; the cast on the right must match the field's declared type.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_spriteTitle(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                ((BookGame.ResultPanel)translator.FastGetCSObj(L, 1)).spriteTitle = (UISprite)translator.GetObject(L, 2, typeof(UISprite));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // An assignment yields nothing to Lua, so every setter returns 0.
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_spriteWin(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                ((BookGame.ResultPanel)translator.FastGetCSObj(L, 1)).spriteWin = (UISprite)translator.GetObject(L, 2, typeof(UISprite));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_labelLose(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                ((BookGame.ResultPanel)translator.FastGetCSObj(L, 1)).labelLose = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_labelLoseSmall(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                ((BookGame.ResultPanel)translator.FastGetCSObj(L, 1)).labelLoseSmall = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Replaces only the slider reference; nothing here changes the slider's value or the time
        /// label.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_sliderTime(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                ((BookGame.ResultPanel)translator.FastGetCSObj(L, 1)).sliderTime = (UISlider)translator.GetObject(L, 2, typeof(UISlider));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_labelTime(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                ((BookGame.ResultPanel)translator.FastGetCSObj(L, 1)).labelTime = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_labelGold(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                ((BookGame.ResultPanel)translator.FastGetCSObj(L, 1)).labelGold = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_labelEvaluate(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                ((BookGame.ResultPanel)translator.FastGetCSObj(L, 1)).labelEvaluate = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_gridRank(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                ((BookGame.ResultPanel)translator.FastGetCSObj(L, 1)).gridRank = (UIGrid)translator.GetObject(L, 2, typeof(UIGrid));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// The field is set to the given GameObject with no further check.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_prefabRank(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                ((BookGame.ResultPanel)translator.FastGetCSObj(L, 1)).prefabRank = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// The Lua value must convert to a BookGame.ChapterRankCell; otherwise the conversion or
        /// cast fails and the field keeps its old reference.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_myRankCell(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                ((BookGame.ResultPanel)translator.FastGetCSObj(L, 1)).myRankCell = (BookGame.ChapterRankCell)translator.GetObject(L, 2, typeof(BookGame.ChapterRankCell));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_btnContinue(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                ((BookGame.ResultPanel)translator.FastGetCSObj(L, 1)).btnContinue = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_btnReplay(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                ((BookGame.ResultPanel)translator.FastGetCSObj(L, 1)).btnReplay = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_btnBack(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                ((BookGame.ResultPanel)translator.FastGetCSObj(L, 1)).btnBack = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Last of the fifteen setters counted in BeginObjectRegister; a new field needs a getter
        /// and setter, both registrations in __Register and raised counts there.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_btnBookRank(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                ((BookGame.ResultPanel)translator.FastGetCSObj(L, 1)).btnBookRank = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
    }
}
