/*
 * Connects the BookGame.BooksPanel class to xLua so that Lua scripts can construct a panel, call
 * five of its methods, read and write forty of its instance fields, and reach its static instance
 * field. __Register is the only entry point. It files every callback under its script-facing name
 * in method, getter and setter tables, then registers the constructor and the static getter and
 * setter. When a callback runs, it looks up the ObjectTranslator for the calling Lua state and
 * reads its arguments by stack slot: the panel at slot 1 and the value or first argument from slot
 * 2. It then acts on the panel and turns any C# exception into a Lua error. The callbacks keep no
 * state of their own; everything they touch lives on panel objects or in the static instance
 * field.
 */
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using System;
using System.Collections.Generic;
using XLua;
namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Holds only static callbacks and is never instantiated. Each callback takes the raw Lua state
    /// pointer and reads everything else from that state's stack, so the same callback serves any
    /// number of panels and Lua states.
    /// </summary>
    public class BookGameBooksPanelWrap
    {
        /// <summary>
        /// Must run for a Lua state before scripts use BooksPanel there. The object pair
        /// BeginObjectRegister/EndObjectRegister is opened and closed first, and only then does the
        /// class pair start. All RegisterFunc calls for a section must sit between that section's
        /// Begin and End calls.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
			// Resolves the translator that belongs to this particular Lua state. Every callback
			// below repeats this lookup instead of caching a translator, so each one always
			// converts values against the state that actually invoked it.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(BookGame.BooksPanel);
			// The trailing numbers match the registrations that follow: 0 meta functions, 5
			// methods, 40 getters and 40 setters. Keep them in step when a member is added or
			// removed, since they describe the tables these entries go into.
			Utils.BeginObjectRegister(type, L, translator, 0, 5, 40, 40, -1);
			
			// The string is the exact key Lua uses. For example, panel:showPanel(true) in a script
			// resolves to _m_showPanel. Renaming a string changes the script-facing API without
			// touching the C# method it forwards to.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "showPanel", _m_showPanel);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "open", _m_open);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "reqBook", _m_reqBook);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "clear", _m_clear);
			// showBookDesc is the only registered method besides showPanel that takes arguments;
			// the other three are called with self alone.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "showBookDesc", _m_showBookDesc);
			
			// Every name in this getter list also appears in the setter list below, so each of the
			// forty fields is both readable and writable from Lua. A field added to only one list
			// becomes read-only or write-only for scripts.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "bookCells", _g_get_bookCells);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "texCover", _g_get_texCover);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "btnLastPage", _g_get_btnLastPage);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "btnNextPage", _g_get_btnNextPage);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "toggleHot", _g_get_toggleHot);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "toggleCollect", _g_get_toggleCollect);
            // The six numbered book-type toggles are registered as separate named fields, not as
            // an array. A script reaches them as toggleBookType1 through toggleBookType6 and
            // cannot loop over them by index.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "toggleBookType1", _g_get_toggleBookType1);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "toggleBookType2", _g_get_toggleBookType2);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "toggleBookType3", _g_get_toggleBookType3);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "toggleBookType4", _g_get_toggleBookType4);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "toggleBookType5", _g_get_toggleBookType5);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "toggleBookType6", _g_get_toggleBookType6);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "inputSearch", _g_get_inputSearch);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "btnSearch", _g_get_btnSearch);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "labelStar", _g_get_labelStar);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "btnAccount", _g_get_btnAccount);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "btnBack", _g_get_btnBack);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "windowBook", _g_get_windowBook);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "textureCover", _g_get_textureCover);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "labelBookName", _g_get_labelBookName);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "labelBookAuthor", _g_get_labelBookAuthor);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "labelQuestionMaker1", _g_get_labelQuestionMaker1);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "labelQuestionMaker2", _g_get_labelQuestionMaker2);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "btnBookMask", _g_get_btnBookMask);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "btnAnswer", _g_get_btnAnswer);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "btnCollect", _g_get_btnCollect);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "labelCollect", _g_get_labelCollect);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "btnDesc", _g_get_btnDesc);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "windowDesc", _g_get_windowDesc);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "labelDesc", _g_get_labelDesc);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "boxDesc", _g_get_boxDesc);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "btnDescBack", _g_get_btnDescBack);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "windowSearch", _g_get_windowSearch);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "gridSearch", _g_get_gridSearch);
            // prefabBookcell sits next to bookCells and gridSearch in what Lua sees. Its setter
            // below takes a GameObject, while bookCells is an array of BookGame.BookCell.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "prefabBookcell", _g_get_prefabBookcell);
            // library is the one field whose value is a generic list, List of BookMsg.BookInfo, as
            // its setter shows. Lua reads the whole list through this single key.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "library", _g_get_library);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "goToggleNormal", _g_get_goToggleNormal);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "goToggleSpecial", _g_get_goToggleSpecial);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "toggleLibrary", _g_get_toggleLibrary);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "toggleBookshelf", _g_get_toggleBookshelf);
            
			// The setter list mirrors the getter list name for name and in the same order. That
			// keeps the single count of 40 in BeginObjectRegister true for both tables.
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "bookCells", _s_set_bookCells);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "texCover", _s_set_texCover);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "btnLastPage", _s_set_btnLastPage);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "btnNextPage", _s_set_btnNextPage);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "toggleHot", _s_set_toggleHot);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "toggleCollect", _s_set_toggleCollect);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "toggleBookType1", _s_set_toggleBookType1);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "toggleBookType2", _s_set_toggleBookType2);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "toggleBookType3", _s_set_toggleBookType3);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "toggleBookType4", _s_set_toggleBookType4);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "toggleBookType5", _s_set_toggleBookType5);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "toggleBookType6", _s_set_toggleBookType6);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "inputSearch", _s_set_inputSearch);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "btnSearch", _s_set_btnSearch);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "labelStar", _s_set_labelStar);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "btnAccount", _s_set_btnAccount);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "btnBack", _s_set_btnBack);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "windowBook", _s_set_windowBook);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "textureCover", _s_set_textureCover);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "labelBookName", _s_set_labelBookName);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "labelBookAuthor", _s_set_labelBookAuthor);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "labelQuestionMaker1", _s_set_labelQuestionMaker1);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "labelQuestionMaker2", _s_set_labelQuestionMaker2);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "btnBookMask", _s_set_btnBookMask);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "btnAnswer", _s_set_btnAnswer);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "btnCollect", _s_set_btnCollect);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "labelCollect", _s_set_labelCollect);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "btnDesc", _s_set_btnDesc);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "windowDesc", _s_set_windowDesc);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "labelDesc", _s_set_labelDesc);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "boxDesc", _s_set_boxDesc);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "btnDescBack", _s_set_btnDescBack);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "windowSearch", _s_set_windowSearch);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "gridSearch", _s_set_gridSearch);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "prefabBookcell", _s_set_prefabBookcell);
            // Assigning library from Lua replaces the panel's whole book list in one step; no
            // wrapper here adds or removes single entries.
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "library", _s_set_library);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "goToggleNormal", _s_set_goToggleNormal);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "goToggleSpecial", _s_set_goToggleSpecial);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "toggleLibrary", _s_set_toggleLibrary);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "toggleBookshelf", _s_set_toggleBookshelf);
            
			
			// All five optional hooks are null. The object side therefore gets no meta functions
			// and no custom index or newindex handlers beyond the tables filled above.
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // __CreateInstance becomes the function that runs when a script calls the class table
		    // itself. The three counts describe the static section, whose only members are the
		    // instance getter and setter.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 1, 1);
			
			
            
			// instance is the only static member exposed. Scripts read it on the class, as
			// BookGame.BooksPanel.instance, and never on a panel object.
			Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "instance", _g_get_instance);
            
			// Scripts can overwrite the static instance. Any C# code that later reads
			// BooksPanel.instance sees whatever a script stored last.
			Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "instance", _s_set_instance);
            
			
			// Closes the static section opened by BeginClassRegister; the two static RegisterFunc
			// calls above must stay between the two calls.
			Utils.EndClassRegister(type, L, translator);
        }
        
        /// <summary>
        /// Marks the method as one that native Lua code calls directly, which AOT platforms such as
        /// IL2CPP need before a static C# method can be handed out as a native function pointer.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
            // Everything that can throw sits inside the try, so a failing constructor comes back
            // as a Lua error rather than an exception escaping into native code.
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
                // When a script calls the class table, the class table itself is the only value on
                // the stack, so a count of exactly 1 means a call with no arguments. For example,
                // BooksPanel() gives a count of 1 and builds a panel, while BooksPanel(5) gives a
                // count of 2 and skips this branch.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    // Uses the parameterless constructor, the only overload this wrapper offers to
                    // Lua.
                    BookGame.BooksPanel gen_ret = new BookGame.BooksPanel();
                    // Hands the new panel to Lua through the translator, which wraps it so later
                    // getter, setter and method callbacks can read it back from slot 1.
                    translator.Push(L, gen_ret);
                    // One value, the new panel, is returned to the script.
                    return 1;
                }
				
            } catch (System.Exception gen_e) {
                // Joins the prefix with the exception's ToString, so the Lua error text carries
                // the exception type, message and stack trace.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when the argument count was not 1. Calls with any extra arguments end
            // here as a Lua error naming the constructor.
            return LuaAPI.luaL_error(L, "invalid arguments to BookGame.BooksPanel constructor!");
            
        }
        
		
		
		
		
		
        /// <summary>
        /// Forwards panel:showPanel(flag) to the C# method. It reads self from slot 1 and the flag
        /// from slot 2, and returns nothing to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_showPanel(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    // Slot 1 holds self because scripts call with colon syntax. If slot 1 is not a
			    // BooksPanel, the cast or the call that follows throws, and the catch turns that
			    // into a Lua error.
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
            
            
            
                // Uses Lua truthiness, not a type check: only nil and false give false. For
                // example, showPanel() with the argument left out gives false, showPanel(0) gives
                // true because 0 is truthy in Lua, and showPanel("no") also gives true.
                bool _isShow = LuaAPI.lua_toboolean(L, 2);
                
                gen_to_be_invoked.showPanel( _isShow );
                
                
                
                // A return of 0 tells Lua that no values were pushed, so the script gets no result
                // from showPanel.
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Forwards panel:open() and reads only self. Any extra values a script passes after self
        /// are ignored, because no slot beyond 1 is read.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_open(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
            
            
            
                
                // The panel's own open runs synchronously inside this callback; the script's call
                // returns only once it has finished or thrown.
                gen_to_be_invoked.open(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Forwards panel:reqBook(). Like open, it reads nothing beyond self and pushes no result,
        /// so a script cannot learn from this call's return value whether the request did anything.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_reqBook(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
            
            
            
                
                // Whatever reqBook starts, this wrapper returns to Lua as soon as the C# call
                // itself returns.
                gen_to_be_invoked.reqBook(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Forwards panel:clear(). Any exception thrown inside clear lands in the catch below, so a
        /// failing clear shows up in Lua as an error whose text holds the full exception.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_clear(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
            
            
            
                
                gen_to_be_invoked.clear(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Forwards panel:showBookDesc(index, texture). The three stack slots are self, an integer
        /// index and a texture, in that order.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_showBookDesc(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
            
            
            
                // Reads slot 2 as a Lua integer. The value goes to showBookDesc unchanged, without
                // any range check against the panel's book list.
                int _index = LuaAPI.xlua_tointeger(L, 2);
                // Slot 3 is converted by asking the translator for a UnityEngine.Texture, and the
                // result is cast. This parameter takes any Texture, while the texCover field's
                // setter below requires a Texture2D.
                UnityEngine.Texture _tex = (UnityEngine.Texture)translator.GetObject(L, 3, typeof(UnityEngine.Texture));
                
                // The index and texture are passed in the same order they were read, index first.
                gen_to_be_invoked.showBookDesc( _index, _tex );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Static getter behind BookGame.BooksPanel.instance. Because it belongs to the class, no
        /// panel is read from slot 1; the stack holds nothing this method uses.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_instance(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                // Pushes the current static instance. Until something assigns it, Lua sees
                // whatever default the field holds.
                translator.Push(L, BookGame.BooksPanel.instance);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // The return sits after the try and is reached only when the push succeeded. The one
            // pushed value is the getter's result.
            return 1;
        }
        
        /// <summary>
        /// Reads slot 1 as the panel and pushes its bookCells field, which the matching setter
        /// shows is an array of BookGame.BookCell.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_bookCells(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.bookCells);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes texCover, the Texture2D field that the setter below accepts. It is separate from
        /// textureCover, which holds a UITexture widget.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_texCover(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.texCover);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes btnLastPage, a plain GameObject according to its setter rather than a button
        /// component. Scripts get the object and must fetch any component themselves.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_btnLastPage(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.btnLastPage);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes btnNextPage, the GameObject paired with btnLastPage.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_btnNextPage(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.btnNextPage);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes toggleHot, an NGUI UIToggle according to its setter, so scripts can read or
        /// change its state through NGUI's API.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_toggleHot(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.toggleHot);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes toggleCollect, another UIToggle field that works like toggleHot.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_toggleCollect(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.toggleCollect);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// First of six getters for the numbered UIToggle fields toggleBookType1 to
        /// toggleBookType6. Each one reads only its own field, so adding a seventh needs a new
        /// getter, a new setter, new registrations and higher counts.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_toggleBookType1(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.toggleBookType1);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_toggleBookType2(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.toggleBookType2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_toggleBookType3(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.toggleBookType3);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_toggleBookType4(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.toggleBookType4);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_toggleBookType5(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.toggleBookType5);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_toggleBookType6(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.toggleBookType6);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes inputSearch, the NGUI UIInput field that its setter accepts.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_inputSearch(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.inputSearch);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes btnSearch, a GameObject field.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_btnSearch(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.btnSearch);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes labelStar, an NGUI UILabel field. The getters from here through labelDesc return
        /// either UILabel or GameObject values, as their setters show.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_labelStar(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.labelStar);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes btnAccount, a GameObject field.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_btnAccount(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.btnAccount);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes btnBack, a GameObject field.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_btnBack(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.btnBack);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes windowBook, a GameObject field.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_windowBook(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.windowBook);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes textureCover, the NGUI UITexture widget. It differs in type from texCover, which
        /// holds a Texture2D.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_textureCover(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.textureCover);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes labelBookName, a UILabel field.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_labelBookName(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.labelBookName);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes labelBookAuthor, a UILabel field.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_labelBookAuthor(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.labelBookAuthor);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes labelQuestionMaker1, one of two UILabel fields numbered 1 and 2 that each have
        /// their own getter.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_labelQuestionMaker1(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.labelQuestionMaker1);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes labelQuestionMaker2, a UILabel field.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_labelQuestionMaker2(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.labelQuestionMaker2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes btnBookMask, a GameObject field.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_btnBookMask(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.btnBookMask);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes btnAnswer, a GameObject field.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_btnAnswer(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.btnAnswer);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes btnCollect, a GameObject field that is separate from the toggleCollect UIToggle.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_btnCollect(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.btnCollect);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes labelCollect, a UILabel field.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_labelCollect(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.labelCollect);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes btnDesc, a GameObject field.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_btnDesc(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.btnDesc);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes windowDesc, a GameObject field.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_windowDesc(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.windowDesc);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes labelDesc, a UILabel field.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_labelDesc(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.labelDesc);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes boxDesc, the only UnityEngine.BoxCollider field in this wrapper, as its setter
        /// shows.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_boxDesc(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.boxDesc);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes btnDescBack, a GameObject field.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_btnDescBack(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.btnDescBack);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes windowSearch, a GameObject field.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_windowSearch(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.windowSearch);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes gridSearch, the NGUI UIGrid field that its setter accepts.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_gridSearch(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.gridSearch);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes prefabBookcell, a GameObject field.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_prefabBookcell(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.prefabBookcell);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes library, the panel's List of BookMsg.BookInfo. It is the only generic collection
        /// reachable through these getters.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_library(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.library);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes goToggleNormal. Despite the toggle in its name, its setter takes a GameObject,
        /// not a UIToggle.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_goToggleNormal(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.goToggleNormal);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes goToggleSpecial, a GameObject field like goToggleNormal.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_goToggleSpecial(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.goToggleSpecial);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes toggleLibrary, a UIToggle field.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_toggleLibrary(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.toggleLibrary);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes toggleBookshelf, a UIToggle field. It is the last of the forty getters.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_toggleBookshelf(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.toggleBookshelf);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        
        /// <summary>
        /// Static setter behind BookGame.BooksPanel.instance = value. With no self on the stack,
        /// the new value sits at slot 1, unlike every instance setter below, which reads it from
        /// slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_instance(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    // The translator fills gen_value with slot 1 converted to BooksPanel. The cast on
			    // the next line keeps the type the field already has.
			    BookGame.BooksPanel gen_value;translator.Get(L, 1, out gen_value);
				BookGame.BooksPanel.instance = (BookGame.BooksPanel)gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Setters return 0 because an assignment gives no value back to the script.
            return 0;
        }
        
        /// <summary>
        /// Instance setter for bookCells. The panel comes from slot 1 and the new value from slot
        /// 2, the same layout every setter below uses.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_bookCells(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                // Converts slot 2 to an array of BookGame.BookCell. A failed conversion throws
                // inside the try and becomes a Lua error, leaving the field as it was.
                BookGame.BookCell[] gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.bookCells = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_texCover(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                // Requires a Texture2D, which is narrower than the Texture that showBookDesc
                // accepts.
                UnityEngine.Texture2D gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.texCover = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_btnLastPage(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                // Button fields such as btnLastPage take a plain GameObject. A component passed
                // from Lua is converted as a GameObject, not as the component type.
                UnityEngine.GameObject gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.btnLastPage = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_btnNextPage(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                UnityEngine.GameObject gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.btnNextPage = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_toggleHot(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                // Toggle fields take an NGUI UIToggle; this and the other UIToggle setters differ
                // only in which field they assign.
                UIToggle gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.toggleHot = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_toggleCollect(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                UIToggle gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.toggleCollect = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_toggleBookType1(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                // The numbered toggleBookType setters run from 1 to 6, and each writes only its
                // own field.
                UIToggle gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.toggleBookType1 = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_toggleBookType2(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                UIToggle gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.toggleBookType2 = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_toggleBookType3(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                UIToggle gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.toggleBookType3 = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_toggleBookType4(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                UIToggle gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.toggleBookType4 = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_toggleBookType5(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                UIToggle gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.toggleBookType5 = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_toggleBookType6(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                UIToggle gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.toggleBookType6 = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_inputSearch(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                // inputSearch takes an NGUI UIInput, the only field of that type.
                UIInput gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.inputSearch = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_btnSearch(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                UnityEngine.GameObject gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.btnSearch = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_labelStar(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                // Label fields take an NGUI UILabel; the same conversion serves labelStar, the
                // book name, author, question-maker, collect and description labels.
                UILabel gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.labelStar = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_btnAccount(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                UnityEngine.GameObject gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.btnAccount = gen_value;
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
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                UnityEngine.GameObject gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.btnBack = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_windowBook(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                UnityEngine.GameObject gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.windowBook = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_textureCover(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                // textureCover takes an NGUI UITexture, not a Unity texture asset.
                UITexture gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.textureCover = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_labelBookName(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                UILabel gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.labelBookName = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_labelBookAuthor(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                UILabel gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.labelBookAuthor = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_labelQuestionMaker1(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                UILabel gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.labelQuestionMaker1 = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_labelQuestionMaker2(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                UILabel gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.labelQuestionMaker2 = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_btnBookMask(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                UnityEngine.GameObject gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.btnBookMask = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_btnAnswer(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                UnityEngine.GameObject gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.btnAnswer = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_btnCollect(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                UnityEngine.GameObject gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.btnCollect = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_labelCollect(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                UILabel gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.labelCollect = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_btnDesc(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                UnityEngine.GameObject gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.btnDesc = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_windowDesc(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                UnityEngine.GameObject gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.windowDesc = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_labelDesc(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                UILabel gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.labelDesc = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_boxDesc(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                // boxDesc takes a UnityEngine.BoxCollider, the only physics component in this
                // wrapper.
                UnityEngine.BoxCollider gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.boxDesc = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_btnDescBack(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                UnityEngine.GameObject gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.btnDescBack = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_windowSearch(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                UnityEngine.GameObject gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.windowSearch = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_gridSearch(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                // gridSearch takes an NGUI UIGrid.
                UIGrid gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.gridSearch = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_prefabBookcell(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                UnityEngine.GameObject gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.prefabBookcell = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_library(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                // Converts slot 2 into a List of BookMsg.BookInfo, and the next line then replaces
                // the panel's library with it.
                System.Collections.Generic.List<BookMsg.BookInfo> gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.library = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_goToggleNormal(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                // goToggleNormal and goToggleSpecial take GameObjects; the UIToggle type is
                // reserved for the fields named toggle.
                UnityEngine.GameObject gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.goToggleNormal = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_goToggleSpecial(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                UnityEngine.GameObject gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.goToggleSpecial = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_toggleLibrary(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                UIToggle gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.toggleLibrary = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for toggleBookshelf, the last of the forty instance setters. Like the others, it
        /// assigns the field and nothing more; any reaction to the change is left to the panel or
        /// the scripts.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_toggleBookshelf(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.BooksPanel gen_to_be_invoked = (BookGame.BooksPanel)translator.FastGetCSObj(L, 1);
                UIToggle gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.toggleBookshelf = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
