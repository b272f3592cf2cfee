// Stand-in for the UnityScript runtime library: the growable Array and the length of a .NET array.
namespace UnityScript.Lang
{
    public class Array : System.Collections.Generic.List<object> { }

    public static class Extensions
    {
        public static int get_length(System.Array array) => array.Length;
    }
}
