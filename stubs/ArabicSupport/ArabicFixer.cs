// A small working replacement for ArabicSupport's ArabicFixer, outside code that no registry serves: it gives each
// Arabic letter its joined presentation form and reverses the text, so that Arabic reads right in Unity's left-to-right Text.
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace ArabicSupport
{
	public static class ArabicFixer
	{
		const char Hamza = '\u0621';
		const string JoinsBeforeOnly = "آأؤإاةدذرزوى";

		public static string Fix (string text, bool showTashkeel, bool useHinduNumbers)
		{
			if (!text.Any (IsLetter))
				return text;
			var shaped = new StringBuilder ();
			for (int i = 0; i < text.Length; i++) {
				char c = text [i];
				if (IsLetter (c)) {
					bool before = c != Hamza && JoinsAfter (Neighbour (text, i, -1));
					bool after = JoinsAfter (c) && IsLetter (Neighbour (text, i, 1)) && Neighbour (text, i, 1) != Hamza;
					shaped.Append (c > '\u063A' && c < '\u0641' ? c : (char) (FirstForm (c) + (before ? (after ? 3 : 1) : (after ? 2 : 0))));
				} else if (IsTashkeel (c)) {
					if (showTashkeel)
						shaped.Append (c);
				} else {
					shaped.Append (useHinduNumbers && c >= '0' && c <= '9' ? (char) (c - '0' + '\u0660') : c);
				}
			}
			var runs = Regex.Matches (shaped.ToString (), "[A-Za-z0-9\u0660-\u0669]+|.", RegexOptions.Singleline);
			return string.Concat (runs.Reverse ().Select (run => run.Value));
		}

		static bool IsLetter (char c) { return c >= Hamza && c <= '\u064A'; }
		static bool IsTashkeel (char c) { return c >= '\u064B' && c <= '\u0652'; }
		static bool JoinsAfter (char c) { return IsLetter (c) && c != Hamza && JoinsBeforeOnly.IndexOf (c) < 0; }

		// The nearest letter on that side, past any tashkeel.
		static char Neighbour (string text, int i, int step)
		{
			do
				i += step;
			while (i >= 0 && i < text.Length && IsTashkeel (text [i]));
			return i >= 0 && i < text.Length ? text [i] : ' ';
		}

		// The isolated form; final, initial and medial follow it. Hamza has one form, letters that join only
		// to the letter before them two, the rest four; U+063B to U+0640 have none.
		static int FirstForm (char letter)
		{
			int form = 0xFE80;
			for (char c = Hamza; c < letter; c++)
				form += c == Hamza ? 1 : c > '\u063A' && c < '\u0641' ? 0 : JoinsBeforeOnly.IndexOf (c) >= 0 ? 2 : 4;
			return form;
		}
	}
}
