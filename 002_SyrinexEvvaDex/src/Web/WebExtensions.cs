using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace Syrinex.EvvaDex.Web {
    public static class WebExtensions {
		public static String EscapeJavaScript(this String input)
		{
			return HttpUtility.JavaScriptStringEncode(input);
		}

		public static String EscapeJavaScript(this String input, bool emitQuotes)
		{
			return HttpUtility.JavaScriptStringEncode(input, emitQuotes);
		}

		public static String EscapeHtml(this string input)
		{
			return HttpUtility.HtmlEncode(input);
		}

		public static String EscapeHtmlAttribute(this String input)
		{
			return HttpUtility.HtmlAttributeEncode(input);
		}

		public static String UnescapeHtml(this String input)
		{
			return HttpUtility.HtmlDecode(input);
		}

		public static String UnescapeAntiXSSSafeTags(this String encodedHTML, bool escapeQuotes)
		{
			// Quote used in restored attributes: \' when the result stays inside a single-quoted
			// JavaScript literal, otherwise a plain double quote.
			string quote = escapeQuotes ? "\\'" : "\"";
			StringBuilder unescaped = new StringBuilder(encodedHTML)
				.Replace("\\u003cb\\u003e", "<b>")
				.Replace("\\u003c/b\\u003e", "</b>")
				.Replace("\\u003cu\\u003e", "<u>")
				.Replace("\\u003c/u\\u003e", "</u>")
				.Replace("\\u003ci\\u003e", "<i>")
				.Replace("\\u003c/i\\u003e", "</i>")
				.Replace("\\u003cbr\\u003e", "<br>")
				.Replace("\\u003cbr/\\u003e", "<br/>")
				.Replace("\\u003ca", "<a")
				.Replace("\\u003c/a\\u003e", "</a>")
				.Replace("\\u003cfont", "<font")
				.Replace("\\u003c/font\\u003e", "</font>")
				.Replace("\\u003cstrong\\u003e", "<strong>")
				.Replace("\\u003c/strong\\u003e", "</strong>")
				.Replace("\\\"\\u003e", string.Format("{0}>", quote))
				.Replace("color=\\\"", string.Format("color={0}", quote))
				.Replace("size=\\\"", string.Format("size={0}", quote))
				.Replace("href=\\\"", string.Format("href={0}", quote))
				.Replace("target=\\\"", string.Format("target={0}", quote));
			// Matches run on a snapshot, and the lazy group stops at the first '>' or at the end
			// of the text, so an unterminated tag is still checked.
			foreach(Match match in Regex.Matches(unescaped.ToString(), "<(font|strong|a)(.*?)(>|$)", RegexOptions.Singleline))
			{
				// Turns leftover encoded closing quotes, such as the one between color=\"red\" and
				// size=, into the chosen quote before the tag is tested.
				string tag = new StringBuilder(match.Value)
						.Replace("\\\"\\u003e", quote)
						.Replace("\\\" ", quote + " ")
						.ToString();
				// StringBuilder.Replace swaps every occurrence, so identical tags are handled
				// together; a rejected tag keeps its escaped quotes and gets its '<' re-encoded.
				unescaped.Replace(match.Value, IsSafeTag(tag, quote) ? tag : match.Value.Replace("<", "\\u003c"));
			}
			return unescaped.ToString();
		}

		private static bool IsSafeTag(string tag, string quote)
		{
			string q = Regex.Escape(quote);
			const string value = @"[^""'\\<>\s]*";
			string pattern = "^<(?:strong|font(?:\\s+(?:color|size)=" + q + value + q + ")*|a(?:\\s+(?:target=" + q + value + q
				+ "|href=" + q + @"(?:(?:https?://|mailto:)(?:[^""'\\<>\s]|\\u0026)*|[^:""'\\<>\s]*)" + q + "))*)\\s*>\\z";
			return Regex.IsMatch(tag, pattern);
		}

		public static String UnescapeSafeTags(this String encodedHTML, bool escapeQuotes)
		{
			string quote = escapeQuotes ? "\\'" : "\"";
			StringBuilder unescaped = new StringBuilder(encodedHTML)
				.Replace("\\x26lt\\x3bb\\x26gt\\x3b", "<b>")
				.Replace("\\x26lt\\x3b\\x2fb\\x26gt\\x3b", "</b>")
				.Replace("\\x26lt\\x3bu\\x26gt\\x3b", "<u>")
				.Replace("\\x26lt\\x3b\\x2fu\\x26gt\\x3b", "</u>")
				.Replace("\\x26lt\\x3bi\\x26gt\\x3b", "<i>")
				.Replace("\\x26lt\\x3b\\x2fi\\x26gt\\x3b", "</i>")
				.Replace("\\x3cbr\\x3e", "<br>")
				.Replace("\\x3cbr/\\x3e", "<br/>")
				.Replace("\\x26lt\\x3ba", "<a")
				.Replace("\\x26lt\\x3b\\x2fa\\x26gt\\x3b", "</a>")
				.Replace("\\x26lt\\x3bfont", "<font")
				.Replace("\\x26lt\\x3b\\x2ffont\\x26gt\\x3b", "</font>")
				.Replace("\\x26quot\\x3b\\x26gt\\x3b", string.Format("{0}>", quote))
				.Replace("color\\x3d\\x26quot\\x3b", string.Format("color={0}", quote))
				.Replace("size\\x3d\\x26quot\\x3b", string.Format("size={0}", quote))
				.Replace("href\\x3d\\x26quot\\x3b", string.Format("href={0}", quote))
				.Replace("target\\x3d\\x26quot\\x3b", string.Format("target={0}", quote));
			foreach(Match match in Regex.Matches(unescaped.ToString(), "<(font|a)(.*?)>", RegexOptions.Singleline))
				unescaped.Replace(match.Value,
					new StringBuilder(match.Value)
						.Replace("\\x26quot\\x3b", quote)
						.Replace("http\\x3a\\x2f\\x2f", "http://")
						.Replace("https\\x3a\\x2f\\x2f", "https://")
						.ToString());
			return unescaped.ToString();
		}
    }
}
