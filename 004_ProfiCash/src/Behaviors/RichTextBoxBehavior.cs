using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace ProfiCash.Behaviors
{
    public static class RichTextBoxBehavior
    {
        private static readonly Regex LineBreak = new Regex(@"<\s*br\s*/?\s*>|<\s*/\s*(p|div|li|h[1-6]|tr)\s*>", RegexOptions.IgnoreCase);
        private static readonly Regex Tag = new Regex(@"<[^>]*>");

        /// <summary>
        /// Turns a text with HTML markup into plain lines: a line break, or the end of a
        /// paragraph, list item, heading or table row, ends a line; other tags are dropped and
        /// entities decoded. Empty lines are left out.
        /// </summary>
        public static IEnumerable<string> ConvertHtmlToStrings(string html)
        {
            var text = LineBreak.Replace(html ?? string.Empty, "\n");
            text = WebUtility.HtmlDecode(Tag.Replace(text, string.Empty));
            return text.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None)
                .Select(x => x.Trim())
                .Where(x => x.Length > 0)
                .ToList();
        }
    }
}
