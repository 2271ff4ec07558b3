using System.Runtime.InteropServices;

namespace LocalisedStrings
{
    /// <summary>Gets the text of the string with the given index.</summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    public delegate string GetStringByIndexDelegate(int index);

    /// <summary>Gets the index of the given English text, or -1.</summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    public delegate int GetIndexOfEnglishStringDelegate(string englishText);

    /// <summary>
    /// The string look-ups handed to native code (see StringLocaliser.GetLocalisedStringsApi).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class LocalisedStringsApi
    {
        public GetStringByIndexDelegate GetString;
        public GetIndexOfEnglishStringDelegate GetIndexOfEnglishString;
    }
}
