using System.Windows.Input;

namespace Common
{
    /// <summary>What a key stands for when the user types into a cell or moves between cells.</summary>
    public static class KeyExtensions
    {
        public static bool IsArrow(this Key key)
        {
            return key == Key.Left || key == Key.Up || key == Key.Right || key == Key.Down;
        }

        /// <summary>A key that types or deletes text: letters, digits, space, punctuation, Delete and Backspace.</summary>
        public static bool IsText(this Key key)
        {
            return key == Key.Delete || key == Key.Back || key.ToChar() != '\0';
        }

        /// <summary>The character the key types (lower case, US layout), '\0' for keys that type none.</summary>
        public static char ToChar(this Key key)
        {
            if (key >= Key.A && key <= Key.Z)
                return (char)('a' + (key - Key.A));
            if (key >= Key.D0 && key <= Key.D9)
                return (char)('0' + (key - Key.D0));
            if (key >= Key.NumPad0 && key <= Key.NumPad9)
                return (char)('0' + (key - Key.NumPad0));

            switch (key)
            {
                case Key.Space: return ' ';
                case Key.OemMinus:
                case Key.Subtract: return '-';
                case Key.OemPlus: return '=';
                case Key.Add: return '+';
                case Key.Multiply: return '*';
                case Key.Divide:
                case Key.OemQuestion: return '/';
                case Key.OemComma: return ',';
                case Key.OemPeriod:
                case Key.Decimal: return '.';
                case Key.OemSemicolon: return ';';
                case Key.OemQuotes: return '\'';
                case Key.OemOpenBrackets: return '[';
                case Key.OemCloseBrackets: return ']';
                case Key.OemPipe:
                case Key.OemBackslash: return '\\';
                case Key.OemTilde: return '`';
                default: return '\0';
            }
        }
    }
}
