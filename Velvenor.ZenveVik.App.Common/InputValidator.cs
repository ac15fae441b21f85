using System.Linq;

namespace Velvenor.ZenveVik.App.Common
{
    /// <summary>
    /// The characters a part of a folder name may hold: letters, digits, '.' and '-'. The '_'
    /// separator and spaces are refused; control keys such as Backspace pass.
    /// </summary>
    public static class InputValidator
    {
        public static bool IsValidChar(char c)
        {
            return char.IsControl(c) || char.IsLetterOrDigit(c) || c == '.' || c == '-';
        }

        public static bool IsValidString(string value)
        {
            return value.All(c => !char.IsControl(c) && IsValidChar(c));
        }
    }
}
