/*
 * Exposes the C# type BookGame.MallPanel to Lua scripts through xLua by building lookup tables of
 * native callbacks for one Lua state. __Register runs first and fills three tables for instances
 * and two for the class: five instance methods, getters and setters for fifteen fields, the static
 * field instance, and a constructor. When a Lua script calls a method or reads or writes a field,
 * the matching static callback finds the ObjectTranslator bound to that state, pulls the C# object
 * and arguments off the Lua stack, does the work, and pushes any result back. Every callback turns
 * a thrown C# exception into a Lua error, so nothing escapes into native code.
 */
using XLua;


namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    using LuaAPI = XLua.LuaDLL.Lua;
    /// <summary>
    /// Holds no state of its own: every callback is static and receives the Lua state pointer, and
    /// it looks up the translator on each call, so the same wrapper code serves any number of Lua
    /// states.
    /// </summary>
    public class BookGameMallPanelWrap 
    {
		/// <summary>
		/// Empty constructor; all registration and dispatch go through the static members, so no
		/// instance of this wrapper is ever needed.
		/// </summary>
		public BookGameMallPanelWrap()
		{
		}
		/// <summary>
		/// Must run once for a Lua state before any script there touches a MallPanel. The calls
		/// inside must stay in this order, because RegisterFunc finds its target table by a
		/// negative stack position that only holds while the matching Begin call's tables sit on
		/// top of the stack.
		/// </summary>
		public static void __Register(System.IntPtr L)
		{
			// Finds the translator tied to this Lua state; it converts between C# objects and Lua
			// values for all the calls below.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(BookGame.MallPanel);
			// The counts 0, 5, 15 and 15 give the sizes of the metamethod, method, getter and
			// setter tables and match the registrations that follow; adding a field means raising
			// both field counts and adding a getter and a setter line.
			Utils.BeginObjectRegister(type, L, translator, 0, 5, 15, 15, -1);
			
			// Index -3 is the method table. The quoted string is the key a Lua script uses, so
			// renaming the C# method does not change the Lua name unless this string changes too.
			Utils.RegisterFunc(L, -3, "showPanel", _m_showPanel);
			Utils.RegisterFunc(L, -3, "open", _m_open);
			Utils.RegisterFunc(L, -3, "clear", _m_clear);
			Utils.RegisterFunc(L, -3, "reqMall", _m_reqMall);
			Utils.RegisterFunc(L, -3, "reqBuy", _m_reqBuy);
			
			// Index -2 is the getter table, so a read such as panel.toggleClothes in Lua runs
			// _g_get_toggleClothes.
			Utils.RegisterFunc(L, -2, "toggleClothes", _g_get_toggleClothes);
            Utils.RegisterFunc(L, -2, "togglePet", _g_get_togglePet);
            Utils.RegisterFunc(L, -2, "btnBack", _g_get_btnBack);
            Utils.RegisterFunc(L, -2, "labelGold", _g_get_labelGold);
            Utils.RegisterFunc(L, -2, "labelPrice", _g_get_labelPrice);
            Utils.RegisterFunc(L, -2, "labelName", _g_get_labelName);
            Utils.RegisterFunc(L, -2, "spriteIcon", _g_get_spriteIcon);
            Utils.RegisterFunc(L, -2, "labelDesc", _g_get_labelDesc);
            Utils.RegisterFunc(L, -2, "btnBuy", _g_get_btnBuy);
            Utils.RegisterFunc(L, -2, "goHasbuy", _g_get_goHasbuy);
            Utils.RegisterFunc(L, -2, "labelPage", _g_get_labelPage);
            Utils.RegisterFunc(L, -2, "btnLastPage", _g_get_btnLastPage);
            Utils.RegisterFunc(L, -2, "btnNextPage", _g_get_btnNextPage);
            Utils.RegisterFunc(L, -2, "mallCell", _g_get_mallCell);
            Utils.RegisterFunc(L, -2, "childPoint", _g_get_childPoint);
            
			// Index -1 is the setter table, so an assignment such as panel.labelGold = label in
			// Lua runs _s_set_labelGold; each name here has a getter of the same name above.
			Utils.RegisterFunc(L, -1, "toggleClothes", _s_set_toggleClothes);
            Utils.RegisterFunc(L, -1, "togglePet", _s_set_togglePet);
            Utils.RegisterFunc(L, -1, "btnBack", _s_set_btnBack);
            Utils.RegisterFunc(L, -1, "labelGold", _s_set_labelGold);
            Utils.RegisterFunc(L, -1, "labelPrice", _s_set_labelPrice);
            Utils.RegisterFunc(L, -1, "labelName", _s_set_labelName);
            Utils.RegisterFunc(L, -1, "spriteIcon", _s_set_spriteIcon);
            Utils.RegisterFunc(L, -1, "labelDesc", _s_set_labelDesc);
            Utils.RegisterFunc(L, -1, "btnBuy", _s_set_btnBuy);
            Utils.RegisterFunc(L, -1, "goHasbuy", _s_set_goHasbuy);
            Utils.RegisterFunc(L, -1, "labelPage", _s_set_labelPage);
            Utils.RegisterFunc(L, -1, "btnLastPage", _s_set_btnLastPage);
            Utils.RegisterFunc(L, -1, "btnNextPage", _s_set_btnNextPage);
            Utils.RegisterFunc(L, -1, "mallCell", _s_set_mallCell);
            Utils.RegisterFunc(L, -1, "childPoint", _s_set_childPoint);
            // Closes the instance tables; it has to follow every instance RegisterFunc call,
            // because those calls address the tables by stack position.
            Utils.EndObjectRegister(type, L, translator, null, null, 
			    null, null, null);

		    // Opens the class-level tables and makes __CreateInstance the constructor; the last
		    // two counts match the single static getter and setter registered next.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 1, 1);
			// Here -2 is the static getter table opened just above, not the instance getter table,
			// so this name resolves on the class, as in MallPanel.instance.
			Utils.RegisterFunc(L, -2, "instance", _g_get_instance);
			
			// Pairs with the getter above so a Lua script can also assign MallPanel.instance.
			Utils.RegisterFunc(L, -1, "instance", _s_set_instance);
            
			// Finishes the class tables; after this the state is ready for Lua scripts to use
			// MallPanel.
			Utils.EndClassRegister(type, L, translator);
		}

        /// <summary>
        /// Each callback carries this attribute so that ahead-of-time compiled builds can hand the
        /// static method to native Lua as a function pointer; removing it breaks those builds.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            
            // Every step sits inside try so a C# exception becomes a Lua error instead of
            // unwinding through native frames.
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Only a stack holding exactly one value builds an object; any other count, such
                // as a call that passes an extra argument, skips this branch and reaches the
                // invalid-arguments error below.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    // The new object goes back to Lua through the translator, and returning 1
                    // tells Lua that one result was pushed.
                    BookGame.MallPanel gen_ret = new BookGame.MallPanel();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                // Concatenating the exception calls its ToString, so the Lua error text carries
                // the exception type, message and stack trace after the prefix.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when the argument count check fails without an exception being thrown.
            return LuaAPI.luaL_error(L, "invalid arguments to BookGame.MallPanel constructor!");
            
        }
        
        
        
        
        
        /// <summary>
        /// Called as panel:showPanel(flag) from Lua, which puts the object at stack index 1 and the
        /// flag at index 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_showPanel(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // If index 1 holds an object of another type the cast throws, and a null object
                // makes the call below throw; the catch turns either into a Lua error.
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                {
                    // Follows Lua truthiness rather than numbers: showPanel(0) gives true because
                    // 0 is truthy in Lua, while showPanel(nil), showPanel(false) and showPanel()
                    // with nothing at index 2 give false.
                    bool _isShow = LuaAPI.lua_toboolean(L, 2);
                    
                    gen_to_be_invoked.showPanel( _isShow );
                    
                    
                    
                    // Returns 0 because nothing is pushed back to Lua after the call.
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Reads only the object at index 1; the stack size is never checked, so any extra
        /// arguments from Lua are ignored rather than rejected.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_open(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                {
                    
                    // Runs open on the object from index 1; anything it throws is reported through
                    // the catch below.
                    gen_to_be_invoked.open(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same pattern as open: only the object at index 1 is read, and Lua receives no return
        /// values.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_clear(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                {
                    
                    gen_to_be_invoked.clear(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same pattern as open: the object at index 1 is the only input, so the call takes no data
        /// from Lua, and it pushes no results.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_reqMall(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                {
                    
                    gen_to_be_invoked.reqMall(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same pattern again; reqBuy gets no arguments from Lua, so any data it needs must already
        /// be on the object.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_reqBuy(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                {
                    
                    gen_to_be_invoked.reqBuy(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Static getter, so no object is read from the stack; it pushes whatever
        /// MallPanel.instance holds at the time of the read, so a change made from C# shows up on
        /// the next read in Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_instance(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                translator.Push(L, BookGame.MallPanel.instance);
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached after a successful push and reports one result; the error path returns from
            // inside the catch instead.
            return 1;
        }
        
        /// <summary>
        /// Instance getter pattern used by all fifteen fields: the object comes from index 1, the
        /// field value is pushed, and the return value 1 counts that one pushed value.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_toggleClothes(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.toggleClothes);
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_togglePet(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.togglePet);
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_btnBack(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.btnBack);
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_labelGold(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                // Hands Lua the UILabel currently held in labelGold, read at call time rather than
                // at registration.
                translator.Push(L, gen_to_be_invoked.labelGold);
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_labelPrice(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.labelPrice);
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_labelName(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.labelName);
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_spriteIcon(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.spriteIcon);
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_labelDesc(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.labelDesc);
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_btnBuy(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.btnBuy);
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_goHasbuy(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                // Pushes the GameObject held in goHasbuy, read when the Lua script asks for it.
                translator.Push(L, gen_to_be_invoked.goHasbuy);
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_labelPage(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.labelPage);
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_btnLastPage(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.btnLastPage);
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_btnNextPage(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.btnNextPage);
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_mallCell(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                // Pushes the whole mallCell GameObject array as one value; a Lua script reads
                // single cells from that pushed value.
                translator.Push(L, gen_to_be_invoked.mallCell);
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_childPoint(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                // Pushes the Transform held in childPoint.
                translator.Push(L, gen_to_be_invoked.childPoint);
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// Static setter: with no object argument, the new value sits at index 1, as in
        /// MallPanel.instance = panel.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_instance(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
                // GetObject converts the Lua value at index 1 to MallPanel; if the result is of
                // another type the cast throws and the catch turns it into a Lua error, leaving
                // the field unchanged.
                BookGame.MallPanel.instance = (BookGame.MallPanel)translator.GetObject(L, 1, typeof(BookGame.MallPanel));
            } 
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Returns 0 because an assignment gives Lua no values back.
            return 0;
        }
        
        /// <summary>
        /// Instance setter pattern used by all fifteen fields: index 1 is the object and index 2
        /// the new value, as in panel.toggleClothes = toggle.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_toggleClothes(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                // The value is converted to UIToggle before the assignment, so a failed cast
                // throws before the field changes.
                gen_to_be_invoked.toggleClothes = (UIToggle)translator.GetObject(L, 2, typeof(UIToggle));
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_togglePet(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                // Same conversion as toggleClothes; a bad value at index 2 leaves togglePet
                // untouched and raises a Lua error.
                gen_to_be_invoked.togglePet = (UIToggle)translator.GetObject(L, 2, typeof(UIToggle));
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_btnBack(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                // btnBack takes a UnityEngine.GameObject, so the value at index 2 has to convert
                // to that type.
                gen_to_be_invoked.btnBack = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_labelGold(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                // Replaces the label reference that the labelGold getter returns from then on.
                gen_to_be_invoked.labelGold = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_labelPrice(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.labelPrice = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_labelName(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.labelName = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_spriteIcon(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                // spriteIcon is the one field of type UISprite, so the conversion target differs
                // from the label setters around it.
                gen_to_be_invoked.spriteIcon = (UISprite)translator.GetObject(L, 2, typeof(UISprite));
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_labelDesc(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.labelDesc = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_btnBuy(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                // btnBuy takes a GameObject like btnBack, converted from index 2.
                gen_to_be_invoked.btnBuy = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_goHasbuy(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                // goHasbuy takes a GameObject, converted from index 2 before it is stored.
                gen_to_be_invoked.goHasbuy = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_labelPage(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                // Swaps the UILabel that the labelPage getter returns.
                gen_to_be_invoked.labelPage = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_btnLastPage(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                // btnLastPage takes a GameObject converted from the value at index 2.
                gen_to_be_invoked.btnLastPage = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_btnNextPage(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                // btnNextPage takes a GameObject converted from the value at index 2.
                gen_to_be_invoked.btnNextPage = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_mallCell(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                // Assigns a new array reference to mallCell as a whole; the previous array object
                // is no longer held by this field.
                gen_to_be_invoked.mallCell = (UnityEngine.GameObject[])translator.GetObject(L, 2, typeof(UnityEngine.GameObject[]));
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_childPoint(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BookGame.MallPanel gen_to_be_invoked = (BookGame.MallPanel)translator.FastGetCSObj(L, 1);
                // childPoint takes a UnityEngine.Transform; a value that converts to another type
                // makes the cast throw and becomes a Lua error.
                gen_to_be_invoked.childPoint = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Like every setter here, returns 0 since nothing is pushed back to Lua.
            return 0;
        }
        
    }
}
