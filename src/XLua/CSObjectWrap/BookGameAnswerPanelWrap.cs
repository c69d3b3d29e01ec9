/*
 * Exposes BookGame.AnswerPanel to Lua through xLua. __Register fills the Lua-side method, getter
 * and setter tables for the type, and each static callback below carries one Lua call into C#.
 * Every callback looks up the ObjectTranslator for the calling Lua state, reads its arguments from
 * fixed stack slots, touches the panel member, pushes any result, and returns how many values it
 * left for Lua. Instance callbacks expect the panel in slot 1 and read their arguments from slot 2
 * on. Any C# exception is caught and raised as a Lua error carrying the exception text.
 */
using System;
using XLua;
using System.Collections.Generic;
using LuaAPI = XLua.LuaDLL.Lua;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;


namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    /// <summary>
    /// Holds no state of its own. Every member Lua reaches is static and receives only the Lua
    /// state pointer, so each callback must find the translator and the target object again from
    /// that pointer and the stack.
    /// </summary>
    public class BookGameAnswerPanelWrap
    {
		
		public BookGameAnswerPanelWrap() {
		}
		
		/// <summary>
		/// Installs the bindings for one Lua state. The Begin/End calls must bracket the
		/// RegisterFunc calls that belong to them: instance members go between BeginObjectRegister
		/// and EndObjectRegister, and the static field goes between BeginClassRegister and
		/// EndClassRegister.
		/// </summary>
		public static void __Register(IntPtr L) {
			// Callbacks are static and get nothing but the raw state pointer, so the translator
			// that maps Lua values to C# objects for this state is looked up from the pool here
			// and again in every callback.
			ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(BookGame.AnswerPanel);
			// The counts 0, 5, 17 and 17 equal the metamethods, methods, getters and setters
			// registered below (5 methods, 17 getters, 17 setters) and size the tables ahead of
			// time. Keep them in step when a registration is added or removed.
			Utils.BeginObjectRegister(type, L, objectTranslator, 0, 5, 17, 17, -1);
			
			// These strings are the keys Lua scripts look up, so each must match the spelling used
			// on the Lua side exactly, including "restar".
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "showPanel", _m_showPanel);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "startGame", _m_startGame);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "startExam", _m_startExam);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "startSelection", _m_startSelection);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "restar", _m_restar);
			// A field gets one entry in the getter table and one in the setter table under the
			// same name. Lua reads go through the getter and writes through the setter, so leaving
			// one out would make that field write-only or read-only from Lua.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "windowCountdown", _g_get_windowCountdown);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "labelCountdown", _g_get_labelCountdown);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "labelTime", _g_get_labelTime);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "sliderTime", _g_get_sliderTime);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "sliderBar", _g_get_sliderBar);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "labelQuestionRemain", _g_get_labelQuestionRemain);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "crossword", _g_get_crossword);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "choice", _g_get_choice);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "linematch", _g_get_linematch);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "labelQuestion", _g_get_labelQuestion);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "mask", _g_get_mask);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "goFlagRemember", _g_get_goFlagRemember);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "goFlagUnderstand", _g_get_goFlagUnderstand);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "labelGold", _g_get_labelGold);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "wallet", _g_get_wallet);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "fxNumber", _g_get_fxNumber);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "fxGold", _g_get_fxGold);
			// Setters for the same 17 fields, in the same order as the getters above, so each
			// readable field is also writable from Lua.
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "windowCountdown", _s_set_windowCountdown);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "labelCountdown", _s_set_labelCountdown);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "labelTime", _s_set_labelTime);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "sliderTime", _s_set_sliderTime);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "sliderBar", _s_set_sliderBar);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "labelQuestionRemain", _s_set_labelQuestionRemain);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "crossword", _s_set_crossword);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "choice", _s_set_choice);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "linematch", _s_set_linematch);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "labelQuestion", _s_set_labelQuestion);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "mask", _s_set_mask);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "goFlagRemember", _s_set_goFlagRemember);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "goFlagUnderstand", _s_set_goFlagUnderstand);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "labelGold", _s_set_labelGold);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "wallet", _s_set_wallet);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "fxNumber", _s_set_fxNumber);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "fxGold", _s_set_fxGold);
			// Closes the instance-side registration. It must come after every instance
			// RegisterFunc call above, since those calls fill the tables that BeginObjectRegister
			// opened.
			Utils.EndObjectRegister(type, L, objectTranslator, null, null,
			    null, null, null);

			// Opens the class-side table and sets __CreateInstance as the function that runs when
			// Lua calls the class itself to build a new panel.
			Utils.BeginClassRegister(type, L, __CreateInstance, 1, 1, 1);
			// "instance" is the only static member exposed, with both a getter and a setter.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "instance", _g_get_instance);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "instance", _s_set_instance);
			
			Utils.EndClassRegister(type, L, objectTranslator);
		}
		
		
		/// <summary>
		/// Runs when Lua calls the class table. Slot 1 holds that table, so a stack top of exactly
		/// 1 means no constructor arguments were passed. For example, AnswerPanel() gives top 1,
		/// builds and pushes a panel and returns 1, while AnswerPanel(5) gives top 2 and skips the
		/// branch.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(IntPtr L) {
			
			// Anything the AnswerPanel constructor throws is caught below and reported to Lua
			// instead of escaping into native code.
			try {
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				if(LuaAPI.lua_gettop(L) == 1)
				{
					
					BookGame.AnswerPanel gen_ret = new BookGame.AnswerPanel();
					// The new panel goes back to Lua as the single return value, which is why the
					// branch returns 1.
					objectTranslator.Push(L, gen_ret);
                    
					return 1;
				}
				
			} 
			catch(Exception gen_e) 
			{
				// Concatenating the exception calls its ToString, so the Lua error message carries
				// the exception type, its message and its stack trace.
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
			// Reached only when the argument count did not match the one parameterless
			// constructor, including any call that passes extra arguments.
			return LuaAPI.luaL_error(L, "invalid arguments to BookGame.AnswerPanel constructor!");
            
        }
        
        
        /// <summary>
        /// Lua calls this as panel:showPanel(flag), so the panel sits in slot 1 and the flag in
        /// slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_showPanel(IntPtr L) {
            try {
			
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                // The cast throws if slot 1 holds a non-null object of another type, for example
                // when Lua uses a dot instead of a colon. The catch turns that into a Lua error.
                BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                // lua_toboolean follows Lua truth rules: only nil and false give false. A missing
                // argument therefore hides the panel, and showPanel(0) passes true because 0 is
                // truthy in Lua.
                bool _show = LuaAPI.lua_toboolean(L, 2);
                
                gen_to_be_invoked.showPanel( _show );
                
                
                
                // showPanel returns nothing, so no values are pushed and the count is 0.
                return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Takes no argument besides the panel in slot 1. Any extra Lua arguments are never read
        /// and so are ignored.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_startGame(IntPtr L) {
            try {
			
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                
                gen_to_be_invoked.startGame(  );
                
                return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Arguments come from slots 2, 3 and 4 in the same order as the C# parameters, so
        /// panel:startExam(type, list, style) from Lua maps straight across. Changing the parameter
        /// order in C# would need the same change here.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_startExam(IntPtr L) {
            try {
			
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                // Both integer arguments go through xlua_tointeger. A value Lua cannot turn into a
                // number arrives as 0 rather than raising an error, so a wrong argument silently
                // becomes question type 0.
                int _ques_type = LuaAPI.xlua_tointeger(L, 2);
                // The cast makes sure GetObject produced a List<BookGame.QuestionData>. A non-null
                // object of any other type throws and becomes a Lua error before startExam runs.
                System.Collections.Generic.List<BookGame.QuestionData> _list = (System.Collections.Generic.List<BookGame.QuestionData>)objectTranslator.GetObject(L, 3, typeof(System.Collections.Generic.List<BookGame.QuestionData>));
                int _answer_style = LuaAPI.xlua_tointeger(L, 4);
                
                gen_to_be_invoked.startExam( _ques_type, _list, _answer_style );
                
                
                
                return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Like startExam, but the fourth argument is a callback instead of an answer style.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_startSelection(IntPtr L) {
            try {
			
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                int _ques_type = LuaAPI.xlua_tointeger(L, 2);
                System.Collections.Generic.List<BookGame.QuestionData> _list = (System.Collections.Generic.List<BookGame.QuestionData>)objectTranslator.GetObject(L, 3, typeof(System.Collections.Generic.List<BookGame.QuestionData>));
                // GetDelegate wraps the Lua value in slot 4 as an Action taking a
                // RecSchoolPKSelectionEnd. If the panel invokes it, control goes back into Lua
                // with that message object as the argument.
                System.Action<BookMsg.RecSchoolPKSelectionEnd> _func_end = objectTranslator.GetDelegate<System.Action<BookMsg.RecSchoolPKSelectionEnd>>(L, 4);
                
                gen_to_be_invoked.startSelection( _ques_type, _list, _func_end );
                
                
                
                return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Same shape as startGame: only the panel is read from the stack, and nothing is returned.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_restar(IntPtr L) {
            try {
			
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                
                gen_to_be_invoked.restar(  );
                
                return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// A static getter, so no panel is read from slot 1. It pushes whatever
        /// BookGame.AnswerPanel.instance holds at the moment of the call.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_instance(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			
                objectTranslator.Push(L, BookGame.AnswerPanel.instance);
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // The return sits after the try, so it is reached only when Push completed. The one
            // value it pushed is the getter's result.
            return 1;
        }
        
        /// <summary>
        /// Every instance getter below has this shape: take the panel from slot 1, push one field,
        /// return 1. Its setter shows the field holds a GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_windowCountdown(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                objectTranslator.Push(L, gen_to_be_invoked.windowCountdown);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads labelCountdown, which its setter types as a UILabel.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_labelCountdown(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                objectTranslator.Push(L, gen_to_be_invoked.labelCountdown);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads labelTime. Its setter takes a UILabel.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_labelTime(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                objectTranslator.Push(L, gen_to_be_invoked.labelTime);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads sliderTime. Its setter casts incoming values to UISlider.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_sliderTime(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                objectTranslator.Push(L, gen_to_be_invoked.sliderTime);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads sliderBar. Its setter casts incoming values to UISprite, not UISlider, despite the
        /// similar name.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_sliderBar(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                objectTranslator.Push(L, gen_to_be_invoked.sliderBar);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads labelQuestionRemain, a UILabel according to its setter.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_labelQuestionRemain(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                objectTranslator.Push(L, gen_to_be_invoked.labelQuestionRemain);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads the crossword component. Its setter expects a BookGame.Crossword.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_crossword(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                objectTranslator.Push(L, gen_to_be_invoked.crossword);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads the choice component. Its setter expects a BookGame.Choice.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_choice(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                objectTranslator.Push(L, gen_to_be_invoked.choice);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads the linematch component. Its setter expects a BookGame.LineMatch.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_linematch(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                objectTranslator.Push(L, gen_to_be_invoked.linematch);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads labelQuestion, typed as UILabel by its setter.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_labelQuestion(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                objectTranslator.Push(L, gen_to_be_invoked.labelQuestion);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads mask, which its setter types as a GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_mask(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                objectTranslator.Push(L, gen_to_be_invoked.mask);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads goFlagRemember, a GameObject according to its setter.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_goFlagRemember(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                objectTranslator.Push(L, gen_to_be_invoked.goFlagRemember);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads goFlagUnderstand, a GameObject according to its setter.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_goFlagUnderstand(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                objectTranslator.Push(L, gen_to_be_invoked.goFlagUnderstand);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads labelGold, a UILabel according to its setter.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_labelGold(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                objectTranslator.Push(L, gen_to_be_invoked.labelGold);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads wallet, which its setter types as a GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_wallet(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                objectTranslator.Push(L, gen_to_be_invoked.wallet);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads fxNumber, a GameObject according to its setter.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_fxNumber(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                objectTranslator.Push(L, gen_to_be_invoked.fxNumber);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads fxGold, the last registered getter, a GameObject according to its setter.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_fxGold(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                objectTranslator.Push(L, gen_to_be_invoked.fxGold);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// The static setter takes its new value from slot 1 because no panel occupies that slot
        /// here. Later reads through the instance getter return the value stored here.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_instance(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    // A non-null value of another type fails the cast and raises a Lua error, leaving
			    // the field unchanged.
			    BookGame.AnswerPanel.instance = (BookGame.AnswerPanel)objectTranslator.GetObject(L, 1, typeof(BookGame.AnswerPanel));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Every instance setter below has this shape: the panel is in slot 1, the new value is in
        /// slot 2, and it returns 0 because nothing is pushed. The cast rejects non-null values of
        /// another type with a Lua error before the field changes.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_windowCountdown(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                gen_to_be_invoked.windowCountdown = (UnityEngine.GameObject)objectTranslator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns labelCountdown from slot 2 as a UILabel.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_labelCountdown(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                gen_to_be_invoked.labelCountdown = (UILabel)objectTranslator.GetObject(L, 2, typeof(UILabel));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns labelTime from slot 2. The value must be a UILabel.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_labelTime(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                gen_to_be_invoked.labelTime = (UILabel)objectTranslator.GetObject(L, 2, typeof(UILabel));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns sliderTime. The incoming value is cast to UISlider.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_sliderTime(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                gen_to_be_invoked.sliderTime = (UISlider)objectTranslator.GetObject(L, 2, typeof(UISlider));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns sliderBar. The incoming value is cast to UISprite.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_sliderBar(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                gen_to_be_invoked.sliderBar = (UISprite)objectTranslator.GetObject(L, 2, typeof(UISprite));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns labelQuestionRemain from slot 2 as a UILabel.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_labelQuestionRemain(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                gen_to_be_invoked.labelQuestionRemain = (UILabel)objectTranslator.GetObject(L, 2, typeof(UILabel));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns the crossword component. Slot 2 must hold a BookGame.Crossword.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_crossword(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                gen_to_be_invoked.crossword = (BookGame.Crossword)objectTranslator.GetObject(L, 2, typeof(BookGame.Crossword));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns the choice component. Slot 2 must hold a BookGame.Choice.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_choice(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                gen_to_be_invoked.choice = (BookGame.Choice)objectTranslator.GetObject(L, 2, typeof(BookGame.Choice));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns the linematch component. Slot 2 must hold a BookGame.LineMatch.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_linematch(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                gen_to_be_invoked.linematch = (BookGame.LineMatch)objectTranslator.GetObject(L, 2, typeof(BookGame.LineMatch));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns labelQuestion from slot 2 as a UILabel.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_labelQuestion(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                gen_to_be_invoked.labelQuestion = (UILabel)objectTranslator.GetObject(L, 2, typeof(UILabel));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns mask from slot 2 as a GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_mask(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                gen_to_be_invoked.mask = (UnityEngine.GameObject)objectTranslator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns goFlagRemember from slot 2 as a GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_goFlagRemember(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                gen_to_be_invoked.goFlagRemember = (UnityEngine.GameObject)objectTranslator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns goFlagUnderstand from slot 2 as a GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_goFlagUnderstand(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                gen_to_be_invoked.goFlagUnderstand = (UnityEngine.GameObject)objectTranslator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns labelGold from slot 2. The value must be a UILabel.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_labelGold(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                gen_to_be_invoked.labelGold = (UILabel)objectTranslator.GetObject(L, 2, typeof(UILabel));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns wallet from slot 2 as a GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_wallet(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                gen_to_be_invoked.wallet = (UnityEngine.GameObject)objectTranslator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns fxNumber from slot 2 as a GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_fxNumber(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                gen_to_be_invoked.fxNumber = (UnityEngine.GameObject)objectTranslator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns fxGold, the last registered setter, from slot 2 as a GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_fxGold(IntPtr L) {
            try {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			    BookGame.AnswerPanel gen_to_be_invoked = (BookGame.AnswerPanel)objectTranslator.FastGetCSObj(L, 1);
                gen_to_be_invoked.fxGold = (UnityEngine.GameObject)objectTranslator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
    }
}
