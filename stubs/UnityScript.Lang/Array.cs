// Stand-in for the UnityScript runtime (UnityScript.Lang) that the Unity engine ships: the script
// Array and the parseInt builtin, built on Boo.Lang's list.
namespace UnityScript.Lang
{
    public class Array : Boo.Lang.List
    {
        public int length => Count;
    }

    public static class UnityBuiltins
    {
        public static int parseInt(string value) => int.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
    }
}
