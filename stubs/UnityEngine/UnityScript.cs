// Stand-in for the UnityScript runtime library: the growable Array.
namespace UnityScript.Lang
{
    public class Array : System.Collections.Generic.List<object> { }
}
