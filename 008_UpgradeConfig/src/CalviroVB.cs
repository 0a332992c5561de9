/*
 * Gives inireader the VB runtime's string and array helpers as static members, each passing
 * straight to Microsoft.VisualBasic's Strings, Information or Constants, so VB behaviour holds:
 * positions count from 1.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace UpgradeConfig
{
	/// <summary>
	/// The VB runtime functions that inireader calls, under the names it calls them by.
	/// </summary>
	public static class CalviroVB
	{
		public static readonly string vbTab = Constants.vbTab;
		public static readonly string vbNewLine = Constants.vbNewLine;

		public static int Ubound(Array array) => Information.UBound(array);
		/// <summary>
		/// The ?? turns a null result into an empty string, so callers never get null.
		/// </summary>
		public static string Replace(string text, string find, string replacement) => Strings.Replace(text, find, replacement) ?? "";
		public static string LCase(string text) => Strings.LCase(text);
		/// <summary>
		/// Returns a 1-based position, or 0 when find is not in text.
		/// </summary>
		public static int InStr(string text, string find) => Strings.InStr(text, find);
		public static string Mid(string text, int start) => Strings.Mid(text, start);
		public static string Mid(string text, int start, int length) => Strings.Mid(text, start, length);
		public static string Trim(string text) => Strings.Trim(text);
		public static string[] Split(string text, string delimiter) => Strings.Split(text, delimiter);
	}
}
