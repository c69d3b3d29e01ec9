/*
 * Exposes BookGame.ExamPanel to Lua through xLua. __Register fills three per-object tables and one
 * class-level table, binding each Lua-visible name to one static callback in this class. Every
 * callback finds the ObjectTranslator for the calling Lua state, reads the receiver from stack
 * slot 1 and any argument from slot 2, and forwards to the matching panel member. It then returns
 * how many values it pushed. Each callback catches C# exceptions and turns them into Lua errors
 * rather than letting them unwind through the native Lua call. The callbacks are private, so Lua
 * reaches them only through the tables __Register builds.
 */
using System;
using UnityEngine;
using XLua;

namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Holds only static members and keeps no state between calls. Every callback resolves the
    /// translator again from the L it is given, so one class serves any number of Lua states.
    /// </summary>
    public class BookGameExamPanelWrap
    {
        /// <summary>
        /// Order matters here: each Begin call leaves its target tables on the stack at fixed
        /// negative indices, and RegisterFunc writes through those indices. Names must therefore be
        /// registered between the matching Begin and End calls.
        /// </summary>
        public static void __Register(IntPtr L)
        {
            // This translator maps between Lua values and C# objects for this state. It is passed
            // to both the object registration and the class registration.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(BookGame.ExamPanel);
            // The 6, 15 and 15 match the numbers of methods, getters and setters registered below.
            // Keep them in step when a member is added or removed; the other arguments are left as
            // they stand.
            Utils.BeginObjectRegister(type, L, translator, 0, 6, 15, 15, -1);

            // Index -3 is the method table. A Lua call such as panel:showPanel(true) lands in
            // _m_showPanel with the panel in slot 1 and true in slot 2.
            Utils.RegisterFunc(L, -3, "showPanel", _m_showPanel);
            Utils.RegisterFunc(L, -3, "reqExam", _m_reqExam);
            Utils.RegisterFunc(L, -3, "startExam", _m_startExam);
            Utils.RegisterFunc(L, -3, "showResult", _m_showResult);
            Utils.RegisterFunc(L, -3, "startQueryExam", _m_startQueryExam);
            Utils.RegisterFunc(L, -3, "stopQueryExam", _m_stopQueryExam);

            // Index -2 is the getter table, so reading panel.labelStar in Lua runs
            // _g_get_labelStar. All fifteen names reappear below as setters, so every one of these
            // fields is both readable and writable from Lua.
            Utils.RegisterFunc(L, -2, "labelStar", _g_get_labelStar);
            Utils.RegisterFunc(L, -2, "btnBack", _g_get_btnBack);
            Utils.RegisterFunc(L, -2, "gridExam", _g_get_gridExam);
            Utils.RegisterFunc(L, -2, "prefabExamCell", _g_get_prefabExamCell);
            Utils.RegisterFunc(L, -2, "windowResult", _g_get_windowResult);
            Utils.RegisterFunc(L, -2, "go100", _g_get_go100);
            Utils.RegisterFunc(L, -2, "goCrown", _g_get_goCrown);
            Utils.RegisterFunc(L, -2, "spriteHead", _g_get_spriteHead);
            Utils.RegisterFunc(L, -2, "spriteStar", _g_get_spriteStar);
            Utils.RegisterFunc(L, -2, "spriteBorder1", _g_get_spriteBorder1);
            Utils.RegisterFunc(L, -2, "spriteBorder2", _g_get_spriteBorder2);
            Utils.RegisterFunc(L, -2, "spriteScore1", _g_get_spriteScore1);
            Utils.RegisterFunc(L, -2, "spriteScore2", _g_get_spriteScore2);
            Utils.RegisterFunc(L, -2, "labelBook", _g_get_labelBook);
            Utils.RegisterFunc(L, -2, "btnResultBack", _g_get_btnResultBack);

            // Index -1 is the setter table. Assigning panel.labelStar = x runs _s_set_labelStar
            // with the panel in slot 1 and x in slot 2.
            Utils.RegisterFunc(L, -1, "labelStar", _s_set_labelStar);
            Utils.RegisterFunc(L, -1, "btnBack", _s_set_btnBack);
            Utils.RegisterFunc(L, -1, "gridExam", _s_set_gridExam);
            Utils.RegisterFunc(L, -1, "prefabExamCell", _s_set_prefabExamCell);
            Utils.RegisterFunc(L, -1, "windowResult", _s_set_windowResult);
            Utils.RegisterFunc(L, -1, "go100", _s_set_go100);
            Utils.RegisterFunc(L, -1, "goCrown", _s_set_goCrown);
            Utils.RegisterFunc(L, -1, "spriteHead", _s_set_spriteHead);
            Utils.RegisterFunc(L, -1, "spriteStar", _s_set_spriteStar);
            Utils.RegisterFunc(L, -1, "spriteBorder1", _s_set_spriteBorder1);
            Utils.RegisterFunc(L, -1, "spriteBorder2", _s_set_spriteBorder2);
            Utils.RegisterFunc(L, -1, "spriteScore1", _s_set_spriteScore1);
            Utils.RegisterFunc(L, -1, "spriteScore2", _s_set_spriteScore2);
            Utils.RegisterFunc(L, -1, "labelBook", _s_set_labelBook);
            Utils.RegisterFunc(L, -1, "btnResultBack", _s_set_btnResultBack);

            // Closes the object registration. It must follow every RegisterFunc aimed at -3, -2 or
            // -1, because those indices only point at the right tables between Begin and End.
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // Class-level registration, with __CreateInstance as the constructor hook. The counts
            // are sized for the single static member exposed below, instance, which gets a getter
            // at -2 and a setter at -1.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 1, 1);
            // instance is a static field, so its getter and setter take no receiver from the
            // stack.
            Utils.RegisterFunc(L, -2, "instance", _g_get_instance);
            Utils.RegisterFunc(L, -1, "instance", _s_set_instance);
            Utils.EndClassRegister(type, L, translator);
        }

        /// <summary>
        /// The attribute lets a static method be handed to native Lua as a lua_CSFunction under
        /// ahead-of-time compilation. Every callback below carries it for the same reason.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // The panel is constructed only when the stack holds exactly one value, meaning
                // the call carried no constructor arguments. With two or more values, control
                // leaves the try and reaches the invalid-arguments error.
                if (XLua.LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    BookGame.ExamPanel panel = new BookGame.ExamPanel();
                    // Pushes the new panel and returns 1, so Lua receives exactly one result.
                    translator.Push(L, panel);
                    return 1;
                }
            }
            catch (Exception e)
            {
                // Concatenating e adds its full ToString text, with type, message and stack trace,
                // to the Lua error message.
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            // Reached only when the argument-count check fails. A thrown exception never gets
            // here, because the catch has already returned.
            return XLua.LuaDLL.Lua.luaL_error(L, "invalid arguments to BookGame.ExamPanel constructor!");
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_showPanel(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Slot 1 is the receiver from a colon call. If it holds another type, the cast
                // throws; if it yields null, the method call throws. Either way the catch turns it
                // into a Lua error.
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                // Lua truthiness applies here: only nil and false give false. So showPanel(0)
                // still passes true, and calling showPanel with no argument reads an empty slot
                // and passes false.
                bool todo = XLua.LuaDLL.Lua.lua_toboolean(L, 2);
                panel.showPanel(todo);
                // Returns 0 because showPanel gives nothing back, so the Lua caller receives no
                // results.
                return 0;
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_reqExam(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                // reqExam takes no argument, so any values past slot 1 are ignored.
                panel.reqExam();
                return 0;
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_startExam(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                // Slot 2 is converted to int with no type check first. For example,
                // panel:startExam(3) forwards 3 to startExam.
                int times = XLua.LuaDLL.Lua.xlua_tointeger(L, 2);
                panel.startExam(times);
                return 0;
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_showResult(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                // Argument handling matches _m_startExam: slot 2 becomes the int passed to
                // showResult, and nothing is returned to Lua.
                int times = XLua.LuaDLL.Lua.xlua_tointeger(L, 2);
                panel.showResult(times);
                return 0;
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_startQueryExam(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                // startQueryExam and stopQueryExam are registered as a separate pair. This wrapper
                // only forwards each call and imposes no order between them.
                panel.startQueryExam();
                return 0;
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_stopQueryExam(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                // Same shape as _m_startQueryExam. Only the receiver is read from the stack, and
                // no value is pushed.
                panel.stopQueryExam();
                return 0;
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_instance(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Static read that takes nothing from the stack. The current value of
                // ExamPanel.instance, whatever it holds at this moment, is pushed as the one
                // result.
                translator.Push(L, BookGame.ExamPanel.instance);
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            // return 1 sits after the try, so only the success path reports a pushed value. The
            // catch path returns the luaL_error result instead.
            return 1;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_labelStar(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Every instance getter below follows this shape: it fetches the receiver from
                // slot 1, pushes one field, and reports one result.
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, panel.labelStar);
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_btnBack(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, panel.btnBack);
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_gridExam(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                // gridExam is the only UIGrid field exposed here, as the cast in its setter shows.
                translator.Push(L, panel.gridExam);
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_prefabExamCell(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                // prefabExamCell is a GameObject field according to its setter. Its getter pushes
                // the stored GameObject as it stands.
                translator.Push(L, panel.prefabExamCell);
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_windowResult(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, panel.windowResult);
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_go100(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                // go100 and goCrown are GameObject fields according to their setters. Their
                // getters push the stored GameObject.
                translator.Push(L, panel.go100);
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_goCrown(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, panel.goCrown);
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_spriteHead(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                // The five getters from spriteHead through spriteScore2 differ only in the field
                // they read. All five read UISprite fields, as their setters' casts show.
                translator.Push(L, panel.spriteHead);
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_spriteStar(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, panel.spriteStar);
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_spriteBorder1(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, panel.spriteBorder1);
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_spriteBorder2(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, panel.spriteBorder2);
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_spriteScore1(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, panel.spriteScore1);
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_spriteScore2(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, panel.spriteScore2);
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_labelBook(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                // labelBook is the second UILabel field, alongside labelStar, according to its
                // setter's cast.
                translator.Push(L, panel.labelBook);
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_btnResultBack(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                // This is the last getter. Like btnBack, it reads a GameObject field.
                translator.Push(L, panel.btnResultBack);
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_instance(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // A static setter has no receiver, so the new value sits in slot 1, not slot 2 as
                // in the instance setters below. GetObject converts it to ExamPanel. If the result
                // is another type, the cast throws before the assignment, which raises a Lua error
                // and leaves the field unchanged.
                BookGame.ExamPanel.instance = (BookGame.ExamPanel)translator.GetObject(L, 1, typeof(BookGame.ExamPanel));
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            // Returns 0 because setters push nothing back to Lua.
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_labelStar(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                // Slot 1 is the panel and slot 2 the assigned value, which is converted to
                // UILabel. A mismatched value makes the cast throw before the assignment, so
                // labelStar keeps its old value and Lua gets an error.
                panel.labelStar = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_btnBack(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                // Same shape with GameObject as the target type. The receiver is fetched before
                // the value, so a bad receiver fails before the value is ever converted.
                panel.btnBack = (GameObject)translator.GetObject(L, 2, typeof(GameObject));
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_gridExam(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                // The only setter that converts to UIGrid.
                panel.gridExam = (UIGrid)translator.GetObject(L, 2, typeof(UIGrid));
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_prefabExamCell(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                // GameObject setters such as this one, windowResult, go100, goCrown and
                // btnResultBack all convert slot 2 to GameObject before assigning.
                panel.prefabExamCell = (GameObject)translator.GetObject(L, 2, typeof(GameObject));
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_windowResult(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                panel.windowResult = (GameObject)translator.GetObject(L, 2, typeof(GameObject));
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_go100(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                panel.go100 = (GameObject)translator.GetObject(L, 2, typeof(GameObject));
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_goCrown(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                panel.goCrown = (GameObject)translator.GetObject(L, 2, typeof(GameObject));
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_spriteHead(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                // The five sprite setters from here through spriteScore2 each convert slot 2 to
                // UISprite and differ only in the field they assign.
                panel.spriteHead = (UISprite)translator.GetObject(L, 2, typeof(UISprite));
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_spriteStar(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                panel.spriteStar = (UISprite)translator.GetObject(L, 2, typeof(UISprite));
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_spriteBorder1(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                panel.spriteBorder1 = (UISprite)translator.GetObject(L, 2, typeof(UISprite));
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_spriteBorder2(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                panel.spriteBorder2 = (UISprite)translator.GetObject(L, 2, typeof(UISprite));
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_spriteScore1(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                panel.spriteScore1 = (UISprite)translator.GetObject(L, 2, typeof(UISprite));
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_spriteScore2(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                panel.spriteScore2 = (UISprite)translator.GetObject(L, 2, typeof(UISprite));
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_labelBook(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                // Converts to UILabel, like the labelStar setter.
                panel.labelBook = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_btnResultBack(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.ExamPanel panel = (BookGame.ExamPanel)translator.FastGetCSObj(L, 1);
                // This is the last setter. It converts to GameObject like btnBack and, like every
                // setter here, returns 0 after the assignment.
                panel.btnResultBack = (GameObject)translator.GetObject(L, 2, typeof(GameObject));
            }
            catch (Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
    }
}
