/*
 * Static helpers check whether a string is all ASCII digits, and remove or replace Turkish letters
 * by running one string replacement per array entry.
 */
namespace BRADAVAN.Text
{
    public class TextProcessor
    {
        public static bool IsNumeric(string value)
        {
            // An empty string returns false, so a numeric value needs at least one character.
            if (value.Length == 0)
                return false;

            foreach (char character in value)
            {
                // Codes 48 to 57 are '0' to '9', so signs, decimal points and non-ASCII digits all
                // fail.
                if (!(character > 47 && character < 58))
                    return false;
            }

            return true;
        }

        public static string RemoveTRSpecificCharacters(string input)
        {
            string output = input;
            foreach(string character in InternalConstants.TURKISH_CHARACTERS)
            {
                output = output.Replace(character, string.Empty);
            }

            return output;
        }

        public static string ReplaceTRCharactersWithEN(string input)
        {
            string output = input;
            for(int i = 0; i < InternalConstants.TURKISH_CHARACTERS.Length; i++)
            {
                // Index i assumes both arrays keep the same length and order; for example, "Şişli"
                // becomes "Sisli".
                output = output.Replace(InternalConstants.TURKISH_CHARACTERS[i], InternalConstants.ENGLISH_MATCHES_OF_TURKISH_CHARACTERS[i]);
            }

            return output;
        }
    }
}
