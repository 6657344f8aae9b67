/*
 * Two parallel arrays pair each Turkish letter with its ASCII replacement at the same index.
 */
namespace BRADAVAN.Text
{
    internal static class InternalConstants
    {
        internal static string[] TURKISH_CHARACTERS = new string[] { "Ü", "ü", "Ğ", "ğ", "Ş", "ş", "Ç", "ç", "Ö", "ö", "İ", "ı" };
        internal static string[] ENGLISH_MATCHES_OF_TURKISH_CHARACTERS = new string[] { "U", "u", "G", "g", "S", "s", "C", "c", "O", "o", "I", "i" };
    }
}
