/*
 * xLua sample of C# calling Lua: ItfD is the interface a Lua table is read as (its add function
 * and its f1 and f2 fields); CSCallLuaItfDBridge implements it over the table.
 */
public class CSCallLua
{
    public interface ItfD
    {
        int f1 { get; set; }
        int f2 { get; set; }
        int add (int a, int b);
    }
}
