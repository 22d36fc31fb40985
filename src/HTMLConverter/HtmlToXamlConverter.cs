/*
 * Converts HTML to XAML in two passes. Parse reads the string with one regular expression and
 * builds a loose tree of Node objects on a stack: it closes open paragraphs and list items when
 * needed and ignores stray end tags. WriteBlocks then walks that tree with an XmlWriter and splits
 * each element's children into block elements and runs of inline content. WriteBlock and
 * WriteInlines call each other's helpers recursively and pass a preformatted flag down, so text
 * inside pre keeps its line breaks. Link, iframe and image addresses all pass through AbsoluteUri
 * before they reach the output.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace HTMLConverter
{
    /// <summary>
    /// Turns the HTML of a news post into flow-document XAML: paragraphs, headings, lists,
    /// sections, links, images and bold/italic/underlined text. Tags it does not know keep only
    /// their content; scripts, styles and comments are dropped.
    /// </summary>
    public static class HtmlToXamlConverter
    {
        /// <summary>
        /// Every element is written in this namespace, so the output loads as WPF presentation
        /// XAML.
        /// </summary>
        private const string XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

        /// <summary>
        /// Elements that take no content. Parse adds them to their parent without pushing them, so
        /// text after a br stays in the enclosing element.
        /// </summary>
        private static readonly HashSet<string> VoidElements = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "br", "img", "hr", "input", "meta", "link", "source", "wbr", "col", "area", "base", "embed", "param", "track"
        };

        /// <summary>
        /// WriteBlocks treats these names as blocks and everything else as inline. In Parse,
        /// opening any of them while a p is on top of the stack closes that p first. hr and iframe
        /// are listed here and get their own cases in WriteBlock.
        /// </summary>
        private static readonly HashSet<string> BlockElements = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "p", "div", "section", "article", "header", "footer", "aside", "blockquote", "pre", "ul", "ol", "li",
            "h1", "h2", "h3", "h4", "h5", "h6", "table", "thead", "tbody", "tfoot", "tr", "td", "th", "hr",
            "figure", "figcaption", "iframe", "dl", "dt", "dd", "center"
        };

        /// <summary>
        /// Font sizes for headings. Being listed here also lets an element with only inline
        /// children become a Paragraph rather than a Section; for example, an h2 holding text
        /// becomes a bold Paragraph with FontSize 22.
        /// </summary>
        private static readonly Dictionary<string, int> HeadingSizes = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            {"h1", 26}, {"h2", 22}, {"h3", 19}, {"h4", 17}, {"h5", 15}, {"h6", 14}
        };

        /// <summary>
        /// The alternatives, in order, are: comments; whole script or style elements with their
        /// content, where group 1 names the tag so the end tag must match; CDATA; other
        /// declarations starting with "&lt;!"; and ordinary tags. For ordinary tags, group 2 is "/"
        /// on an end tag, group 3 is the name and group 4 is the attribute text, whose quoted
        /// values may contain '&gt;'. Only the last alternative sets group 3. Singleline lets the
        /// lazy .*? span newlines.
        /// </summary>
        private static readonly Regex TokenRegex = new Regex(
            @"<!--.*?-->|<(script|style)\b[^>]*>.*?</\1\s*>|<!\[CDATA\[.*?\]\]>|<![^>]*>|<(/?)([a-zA-Z][a-zA-Z0-9]*)((?:[^>""']|""[^""]*""|'[^']*')*)>",
            RegexOptions.Singleline | RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Group 1 is the name. The value comes from group 2 (double-quoted), group 3
        /// (single-quoted) or group 4 (unquoted). An attribute without '=' matches none of them,
        /// and Parse then stores an empty string. Example: src='a.png' fills group 3 with a.png.
        /// </summary>
        private static readonly Regex AttributeRegex = new Regex(
            @"([a-zA-Z_:][-a-zA-Z0-9_:.]*)\s*(?:=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+)))?",
            RegexOptions.Compiled);

        /// <summary>
        /// Collapses any run of whitespace, newlines included, into one space for text outside pre.
        /// </summary>
        private static readonly Regex WhitespaceRegex = new Regex(@"\s+", RegexOptions.Compiled);

        /// <summary>
        /// Returns the XAML of a FlowDocument, or of a Section when asFlowDocument is false.
        /// </summary>
        public static string ConvertHtmlToXaml(string htmlString, bool asFlowDocument)
        {
            // Null input is treated as empty, which yields an empty FlowDocument or Section
            // element.
            var root = Parse(htmlString ?? "");

            var builder = new StringBuilder();
            // Omitting the declaration leaves a bare XAML element with no XML header in front of
            // it.
            var settings = new XmlWriterSettings { OmitXmlDeclaration = true };
            // The writer must be disposed before builder is read, because the XmlWriter buffers
            // and disposal flushes the last end tags into builder.
            using (var writer = XmlWriter.Create(new StringWriter(builder, CultureInfo.InvariantCulture), settings))
            {
                writer.WriteStartElement(asFlowDocument ? "FlowDocument" : "Section", XamlNamespace);
                // Top-level content starts without preformatting; only a pre element turns it on
                // for its descendants.
                WriteBlocks(writer, root.Children, false);
                writer.WriteEndElement();
            }
            return builder.ToString();
        }

        #region Parsing

        /// <summary>
        /// A parsed element or piece of text. Text nodes have a null Name and carry decoded Text.
        /// Elements have a lowercase Name, attributes with case-insensitive keys, and children in
        /// document order.
        /// </summary>
        private class Node
        {
            public string Name;
            public string Text;
            public Dictionary<string, string> Attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            public readonly List<Node> Children = new List<Node>();

            public bool IsText { get { return Name == null; } }

            /// <summary>
            /// Returns null when the attribute is absent, and AbsoluteUri turns that into no link
            /// or image.
            /// </summary>
            public string Attribute(string name)
            {
                string value;
                return Attributes.TryGetValue(name, out value) ? value : null;
            }
        }

        /// <summary>
        /// The top of the stack is the element that receives new content. The root is never popped:
        /// a closing tag pops only when an element of that name is on the stack, and a tag name can
        /// never equal "#root". Elements still open at the end simply stay in the tree.
        /// </summary>
        private static Node Parse(string html)
        {
            var root = new Node { Name = "#root" };
            var stack = new Stack<Node>();
            stack.Push(root);

            var position = 0;
            // Matches come in order and never overlap, so position marks the end of the previous
            // token and the gap before each match is plain text.
            foreach (Match match in TokenRegex.Matches(html))
            {
                // Text before this token goes to the current element before the stack changes, so
                // text just before a closing tag stays inside that element.
                AddText(stack.Peek(), html.Substring(position, match.Index - position));
                position = match.Index + match.Length;

                if (!match.Groups[3].Success)
                {
                    // Comment, script, style or declaration.
                    continue;
                }

                // Names are lowercased so that comparisons with "p", "li" and the stack entries
                // can be ordinal.
                var name = match.Groups[3].Value.ToLowerInvariant();
                if (match.Groups[2].Value == "/")
                {
                    // Closes the nearest open element of that name; a stray closing tag is ignored.
                    if (stack.Any(t => t.Name == name))
                    {
                        // This also pops everything above the match. Example: with root, div, b on
                        // the stack, </div> pops b and then div, so the unclosed b ends as well.
                        while (stack.Peek().Name != name)
                        {
                            stack.Pop();
                        }
                        stack.Pop();
                    }
                    continue;
                }

                // A block closes an open paragraph, and a list item closes the previous one.
                if (BlockElements.Contains(name) && stack.Peek().Name == "p")
                {
                    // Only the top of the stack is checked, so a p with an open span inside it
                    // stays open when a block starts.
                    stack.Pop();
                }
                if (name == "li" && stack.Peek().Name == "li")
                {
                    // Example: "<li>a<li>b" gives two sibling li nodes instead of b nested inside
                    // a. As with p, only the top is checked, so an li whose b child is still open
                    // gets the next li nested inside it.
                    stack.Pop();
                }

                var element = new Node { Name = name };
                var attributes = match.Groups[4].Value;
                foreach (Match attribute in AttributeRegex.Matches(attributes))
                {
                    var value = attribute.Groups[2].Success ? attribute.Groups[2].Value
                        : attribute.Groups[3].Success ? attribute.Groups[3].Value
                        : attribute.Groups[4].Value;
                    // The indexer keeps the last of any duplicate attributes. Values are decoded
                    // here, and the XmlWriter escapes them again on output.
                    element.Attributes[attribute.Groups[1].Value] = WebUtility.HtmlDecode(value);
                }
                stack.Peek().Children.Add(element);

                // An element is pushed only when it can have content. Void names and tags ending
                // in "/", such as "<span/>", are added as empty children.
                if (!VoidElements.Contains(name) && !attributes.TrimEnd().EndsWith("/", StringComparison.Ordinal))
                {
                    stack.Push(element);
                }
            }
            // Text after the last token goes to whichever element is still open.
            AddText(stack.Peek(), html.Substring(position));

            return root;
        }

        /// <summary>
        /// An empty gap between adjacent tokens adds no node. Text that is only whitespace is kept
        /// here and later dropped or collapsed by the writers.
        /// </summary>
        private static void AddText(Node parent, string text)
        {
            if (text.Length > 0)
            {
                parent.Children.Add(new Node { Text = WebUtility.HtmlDecode(text) });
            }
        }

        #endregion

        #region Writing

        private static bool IsBlock(Node node)
        {
            // Text nodes are never blocks, whatever their content.
            return !node.IsText && BlockElements.Contains(node.Name);
        }

        /// <summary>
        /// Writes nodes into a block container; runs of inline content become paragraphs.
        /// </summary>
        private static void WriteBlocks(XmlWriter writer, IEnumerable<Node> nodes, bool preformatted)
        {
            // Collects consecutive inline nodes so that each run between blocks becomes one
            // Paragraph. Example: text, b, p, text gives a Paragraph, the p's own Paragraph, then
            // another Paragraph.
            var pending = new List<Node>();
            foreach (var node in nodes)
            {
                if (IsBlock(node))
                {
                    WritePendingParagraph(writer, pending, preformatted);
                    WriteBlock(writer, node, preformatted);
                }
                else
                {
                    pending.Add(node);
                }
            }
            WritePendingParagraph(writer, pending, preformatted);
        }

        private static void WritePendingParagraph(XmlWriter writer, List<Node> pending, bool preformatted)
        {
            // A run is written only if it holds an element or text that is not all whitespace, so
            // the line breaks between block tags produce no empty Paragraphs; an empty span
            // element still counts.
            if (pending.Any(t => !t.IsText || !string.IsNullOrWhiteSpace(t.Text)))
            {
                writer.WriteStartElement("Paragraph", XamlNamespace);
                WriteInlines(writer, pending, preformatted);
                writer.WriteEndElement();
            }
            // The list is cleared in every case, because the caller reuses it for the next run.
            pending.Clear();
        }

        private static void WriteBlock(XmlWriter writer, Node node, bool preformatted)
        {
            switch (node.Name)
            {
                case "ul":
                case "ol":
                    writer.WriteStartElement("List", XamlNamespace);
                    // ol gets numbered markers and ul gets bullets.
                    writer.WriteAttributeString("MarkerStyle", node.Name == "ol" ? "Decimal" : "Disc");
                    // Non-li children, such as stray text, become ListItems of their own inside
                    // WriteListItems.
                    WriteListItems(writer, node.Children, preformatted);
                    writer.WriteEndElement();
                    break;
                case "li":
                    // A stray li gets its own one-item List, because a ListItem can only sit
                    // inside a List.
                    writer.WriteStartElement("List", XamlNamespace);
                    WriteListItems(writer, new[] { node }, preformatted);
                    writer.WriteEndElement();
                    break;
                case "hr":
                    // Separator is a UI element, so it needs a BlockUIContainer to sit in the flow
                    // content.
                    writer.WriteStartElement("BlockUIContainer", XamlNamespace);
                    writer.WriteStartElement("Separator", XamlNamespace);
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    break;
                case "iframe":
                    // Embedded players cannot be shown; their address is offered as a link.
                    var source = AbsoluteUri(node.Attribute("src"));
                    // An iframe without a usable http(s) src writes nothing at all.
                    if (source != null)
                    {
                        writer.WriteStartElement("Paragraph", XamlNamespace);
                        writer.WriteStartElement("Hyperlink", XamlNamespace);
                        writer.WriteAttributeString("NavigateUri", source);
                        WriteRun(writer, source);
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                    }
                    break;
                default:
                    // Elements that hold blocks become Sections, and so does every block name
                    // other than p, pre and the headings (div, table, td and so on). Only p, pre
                    // and headings with inline-only children become a Paragraph, so a table shows
                    // its cells as stacked blocks rather than as a grid.
                    if (node.Children.Any(IsBlock) || !(node.Name == "p" || node.Name == "pre" || HeadingSizes.ContainsKey(node.Name)))
                    {
                        writer.WriteStartElement("Section", XamlNamespace);
                        if (node.Name == "blockquote")
                        {
                            // Indents a blockquote by 20 units on the left.
                            writer.WriteAttributeString("Margin", "20,0,0,0");
                        }
                        // The flag is passed on, so blocks nested inside pre keep their line
                        // breaks too.
                        WriteBlocks(writer, node.Children, preformatted || node.Name == "pre");
                        writer.WriteEndElement();
                    }
                    else
                    {
                        writer.WriteStartElement("Paragraph", XamlNamespace);
                        int size;
                        // A heading gets its size from HeadingSizes and is set bold; a pre element
                        // gets a monospaced family below.
                        if (HeadingSizes.TryGetValue(node.Name, out size))
                        {
                            writer.WriteAttributeString("FontSize", size.ToString(CultureInfo.InvariantCulture));
                            writer.WriteAttributeString("FontWeight", "Bold");
                        }
                        if (node.Name == "pre")
                        {
                            writer.WriteAttributeString("FontFamily", "Courier New");
                        }
                        WriteInlines(writer, node.Children, preformatted || node.Name == "pre");
                        writer.WriteEndElement();
                    }
                    break;
            }
        }

        private static void WriteListItems(XmlWriter writer, IEnumerable<Node> children, bool preformatted)
        {
            foreach (var child in children)
            {
                // Whitespace-only text between li tags is skipped; any other non-li child becomes
                // its own ListItem. Example: "<ul>text<li>a</li></ul>" gives two items.
                if (child.IsText && string.IsNullOrWhiteSpace(child.Text))
                {
                    continue;
                }
                writer.WriteStartElement("ListItem", XamlNamespace);
                // A ListItem holds blocks, so its content goes through WriteBlocks, which wraps
                // inline content in a Paragraph.
                WriteBlocks(writer, child.Name == "li" ? child.Children : new List<Node> { child }, preformatted);
                writer.WriteEndElement();
            }
        }

        private static void WriteInlines(XmlWriter writer, IEnumerable<Node> nodes, bool preformatted)
        {
            foreach (var node in nodes)
            {
                if (node.IsText)
                {
                    if (preformatted)
                    {
                        // CRLF is turned into LF first so no carriage return stays in a Run. Each
                        // line break then becomes a LineBreak element. Example: "a\r\nb" writes
                        // Run a, LineBreak, Run b. Blank lines still produce their LineBreak,
                        // because only the empty Run is skipped.
                        var lines = node.Text.Replace("\r\n", "\n").Split('\n');
                        for (var i = 0; i < lines.Length; i++)
                        {
                            if (i > 0)
                            {
                                writer.WriteStartElement("LineBreak", XamlNamespace);
                                writer.WriteEndElement();
                            }
                            WriteRun(writer, lines[i]);
                        }
                    }
                    else
                    {
                        // Outside pre, leading and trailing spaces survive as single spaces, so
                        // words on either side of a tag stay apart.
                        WriteRun(writer, WhitespaceRegex.Replace(node.Text, " "));
                    }
                    continue;
                }

                switch (node.Name)
                {
                    case "br":
                        writer.WriteStartElement("LineBreak", XamlNamespace);
                        writer.WriteEndElement();
                        break;
                    case "img":
                        // An image without an absolute http(s) source is dropped. Uniform with
                        // DownOnly lets a wide image shrink to fit but never enlarges a small one.
                        var source = AbsoluteUri(node.Attribute("src"));
                        if (source != null)
                        {
                            writer.WriteStartElement("InlineUIContainer", XamlNamespace);
                            writer.WriteStartElement("Image", XamlNamespace);
                            writer.WriteAttributeString("Source", source);
                            writer.WriteAttributeString("Stretch", "Uniform");
                            writer.WriteAttributeString("StretchDirection", "DownOnly");
                            writer.WriteEndElement();
                            writer.WriteEndElement();
                        }
                        break;
                    case "a":
                        var target = AbsoluteUri(node.Attribute("href"));
                        // A link whose href is relative, mailto or missing keeps its text as a
                        // plain Span.
                        writer.WriteStartElement(target != null ? "Hyperlink" : "Span", XamlNamespace);
                        if (target != null)
                        {
                            writer.WriteAttributeString("NavigateUri", target);
                        }
                        WriteInlines(writer, node.Children, preformatted);
                        writer.WriteEndElement();
                        break;
                    case "b":
                    case "strong":
                        WriteSpan(writer, "Bold", node, preformatted);
                        break;
                    case "i":
                    case "em":
                        WriteSpan(writer, "Italic", node, preformatted);
                        break;
                    case "u":
                        WriteSpan(writer, "Underline", node, preformatted);
                        break;
                    default:
                        // Unknown inline tags, such as span, font or code, become a plain Span, so
                        // their content is kept.
                        WriteSpan(writer, "Span", node, preformatted);
                        break;
                }
            }
        }

        private static void WriteSpan(XmlWriter writer, string elementName, Node node, bool preformatted)
        {
            writer.WriteStartElement(elementName, XamlNamespace);
            WriteInlines(writer, node.Children, preformatted);
            writer.WriteEndElement();
        }

        private static void WriteRun(XmlWriter writer, string text)
        {
            // Empty text writes no Run, which is how blank lines in pre and empty text pieces
            // vanish.
            if (text.Length == 0)
            {
                return;
            }
            writer.WriteStartElement("Run", XamlNamespace);
            // xml:space="preserve" keeps spaces at the edges and in runs, which XAML would
            // otherwise normalise away; the reserved xml prefix needs no namespace declaration.
            writer.WriteAttributeString("xml", "space", null, "preserve");
            writer.WriteString(text);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Null for anything that is not an absolute http(s) address, since XAML would reject it.
        /// </summary>
        private static string AbsoluteUri(string value)
        {
            Uri uri;
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }
            if (value.StartsWith("//", StringComparison.Ordinal))
            {
                // A protocol-relative address such as "//host/x" is taken as https.
                value = "https:" + value;
            }
            // Only http and https pass; file, javascript and relative paths return null.
            // AbsoluteUri gives the escaped, normalised form that is written to the attribute.
            if (Uri.TryCreate(value.Trim(), UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                return uri.AbsoluteUri;
            }
            return null;
        }

        #endregion
    }
}
