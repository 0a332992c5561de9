/*
 * Text helpers for the login form: an MD5 hex digest for stored passwords, star masking, a
 * key-to-character map that follows Shift, Caps Lock and the number pad, and a sorted copy of a
 * string array.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace Login
{
    // Text helpers of the form; named Convert, so System.Convert is written in full here.
    public static class Convert
    {
        /// <summary>
        /// OemKeys, OemChars and OemShiftChars are parallel, 17 entries each: Oemcomma at index 3
        /// gives ',' or, with Shift, '&lt;'; the last five, on the number pad, give the same
        /// character either way.
        /// </summary>
        static readonly Keys[] OemKeys = { Keys.Space, Keys.OemSemicolon, Keys.Oemplus, Keys.Oemcomma, Keys.OemMinus, Keys.OemPeriod,
            Keys.OemQuestion, Keys.Oemtilde, Keys.OemOpenBrackets, Keys.OemPipe, Keys.OemCloseBrackets, Keys.OemQuotes,
            Keys.Multiply, Keys.Add, Keys.Subtract, Keys.Decimal, Keys.Divide };
        const string OemChars      = " ;=,-./`[\\]'*+-./";
        const string OemShiftChars = " :+<_>?~{|}\"*+-./";

        public static string StrToMD5(string str)
        {
            using (MD5 md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(str ?? string.Empty))).Replace("-", string.Empty).ToLower();
            }
        }

        public static string StrToPassword(string str)
        {
            return new string('*', str.Length);
        }

        // The character that the key types, or '\0' where it types none. Number pad digits arrive only while Num Lock is on.
        public static char KeyCodeToChar(Keys key, bool shift, bool caps, bool numLock)
        {
            // Keys.A to Keys.Z are the upper-case codes; Shift and Caps Lock cancel each other
            // through the XOR, and +32 gives the lower case, so A with both on gives 'a'.
            if (key >= Keys.A && key <= Keys.Z)
                return (char)(shift ^ caps ? key : key + 32);
            // Shift picks from the symbol row by digit: D1 gives '!', D0 gives ')'.
            if (key >= Keys.D0 && key <= Keys.D9)
                return shift ? ")!@#$%^&*("[key - Keys.D0] : (char)key;
            if (key >= Keys.NumPad0 && key <= Keys.NumPad9)
                return (char)('0' + (key - Keys.NumPad0));
            int index = Array.IndexOf(OemKeys, key);
            return index < 0 ? '\0' : (shift ? OemShiftChars : OemChars)[index];
        }

        public static string[] SortStrArray(string[] array)
        {
            // Sorting a clone leaves the caller's array in its old order.
            string[] sorted = (string[])array.Clone();
            Array.Sort(sorted, StringComparer.OrdinalIgnoreCase);
            return sorted;
        }
    }
}
