using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Launcher.Components {
    class HtmlStripper
    {
        // Replace these charaters with another thing
        private static readonly Dictionary<string, string> _entities = new Dictionary<string, string>
        {
            {"&bull;", " * "},
            {"&lsaquo;", "<"},
            {"&rsaquo;", ">"},
            {"&trade;", "(tm)"},
            {"&frasl;", "/"},
            {"&lt;", "<"},
            {"&gt;", ">"},
            {"&copy;", "(c)"},
            {"&reg;", "(r)"},
            {"&amp;", "&"},
        };

        static string GetRegexForOpeningTag(string tag)
        {
            // Matches the tag name followed by any attributes; "p" also matches tags such as "pre"
            // or "param".
            return "<( )*" + tag + "([^>])*>";
        }

        static string GetRegexForClosingTag(string tag)
        {
            // Produces the same pattern as the opening version, so a closing slash is not matched.
            return "<( )*" + tag + "([^>])*>";
        }

        public static string StripHtml(string input)
        {
            try
            {
                var stripped = input;

                stripped = stripped.Replace("\t", ""); // tabs are annoying
                // All runs of spaces and raw line breaks collapse to one space, so only tags
                // decide line breaks later on.
                stripped = Regex.Replace(stripped, @"( )+|\r|\n", " ");

                // Remove head
                stripped = BlockClean(stripped, "head");
                // Head and script blocks go before any tag removal so their contents never show as
                // text.
                stripped = BlockClean(stripped, "script");
                stripped = BlockClean(stripped, "script");
#region Replace common "block starts" with new lines

                // Replace opening <td> tags with \t
                stripped = Regex.Replace(stripped, @"<( )*td([^>])*>", "\t", RegexOptions.IgnoreCase);
                // Replace all types of line break eg(br /> <br/ > <BR > </br> </ BR> etc) with new lines
                stripped = Regex.Replace(stripped, @"( )*</?( )*br( )*/?>( )*", "\r", RegexOptions.IgnoreCase);
                 // List item tags are often used without closing tags so they should get a new line also (extra new lines don't matter).
                stripped = Regex.Replace(stripped, @"<( )*li( )*>", "\r-- ", RegexOptions.IgnoreCase);

                // Thumb blocks are removed with their contents; each opening thumb matches up to
                // the nearest closing thumb.
                stripped = Regex.Replace(stripped, @"(( )*\[( )*thumb[^\]]*\]).*?(\[/thumb\])", "", RegexOptions.IgnoreCase);
                // Any remaining bracketed forum tag is dropped, keeping the text between tags.
                stripped = Regex.Replace(stripped, @"\[[^\]]*\]", "", RegexOptions.IgnoreCase);
#endregion
#region remove common html used for text formatting

                // Replace common "block starts" with new lines so there is a bit more separation between blocks of text.
                stripped = Regex.Replace(stripped, GetRegexForOpeningTag("div"), "\r\r", RegexOptions.IgnoreCase);
                // Matches h, h1 to h9, and any other tag starting with h.
                stripped = Regex.Replace(stripped, GetRegexForOpeningTag("h(\\d)?"), "\r\r", RegexOptions.IgnoreCase);
                stripped = Regex.Replace(stripped, GetRegexForOpeningTag("tr"), "\r\r", RegexOptions.IgnoreCase);
                stripped = Regex.Replace(stripped, GetRegexForOpeningTag("p"), "\r\r", RegexOptions.IgnoreCase);
#endregion

                // Remove every tag
                stripped = Regex.Replace(stripped, @"<[^>]*>", string.Empty, RegexOptions.IgnoreCase);

                // Replace non-breaking spaces html char with normal spaces
                stripped = Regex.Replace(stripped, @" ", " ", RegexOptions.IgnoreCase);
#region Replace special chars

                // Replace special characters with their real counterparts
                stripped = _entities.Aggregate(stripped, (current, i) => Regex.Replace(current, i.Key, i.Value, RegexOptions.IgnoreCase));
#endregion

                #region make the newlines and indenting consistent
                // now some minor cleanup
                stripped = stripped.Replace("\n", "\r"); // replace unix line ends with windows line ends
                // replace any pair of line break sand any spaces in between with just a line break.
                stripped = Regex.Replace(stripped, @"(\r)( )+(\r)", "\r\r", RegexOptions.IgnoreCase);
                stripped = Regex.Replace(stripped, @"(\t)( )+(\t)", "\t\t", RegexOptions.IgnoreCase);
                stripped = Regex.Replace(stripped, @"(\t)( )+(\r)", "\t\r", RegexOptions.IgnoreCase);
                stripped = Regex.Replace(stripped, @"(\r)( )+(\t)", "\r\t", RegexOptions.IgnoreCase);
                // replace any number of new lines that are next to each other with just 2.
                stripped = Regex.Replace(stripped, @"(\r)(\t)+(\r)", "\r\r", RegexOptions.IgnoreCase);
                stripped = Regex.Replace(stripped, @"(\r)(\t)+", "\r\t", RegexOptions.IgnoreCase);
                #endregion

                return stripped.Trim(); // get rid of leading and trailing new lines and whitespace.
            }
            catch
            {
                // On any failure the original text is shown rather than nothing.
                return input;
            }
        }

        static string BlockClean(string input, string tag)
        {
            var stripped = input;
            // Normalises spacing and attributes so the block match below sees plain opening and
            // closing tags.
            stripped = Regex.Replace(stripped, @"<( )*" + tag + "([^>])*>", "<" + tag + ">", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            stripped = Regex.Replace(stripped, @"(<( )*(/)( )*" + tag + "( )*>)", "</" + tag + ">", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            // Lazy match: each opening tag is removed up to its nearest closing tag, so text
            // between separate blocks is kept.
            stripped = Regex.Replace(stripped, @"(<" + tag + @">).*?(</" + tag + ">)", "", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            return stripped;
        }
    }
}
