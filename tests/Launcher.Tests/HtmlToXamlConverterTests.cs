/*
 * Converts a small post with ConvertHtmlToXaml and parses the result as XML in the WPF
 * presentation namespace. It checks that bold text, links, line breaks, nested blocks and lists
 * map to FlowDocument elements. It also checks that script content and javascript URLs do not
 * appear anywhere in the output.
 */
namespace Launcher.Tests
{
    using System.Linq;
    using System.Xml.Linq;
    using HTMLConverter;
    using Xunit;

    public class HtmlToXamlConverterTests
    {
        private static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

        [Fact]
        public void APostBecomesAFlowDocumentWithItsFormattingLinksAndLists()
        {
            // The second argument asks for a FlowDocument root. The li tags are never closed, so
            // the two items show that a new li ends the one before it, and &amp; must come out as
            // a plain ampersand.
            var xaml = HtmlToXamlConverter.ConvertHtmlToXaml(
                "<p>Many <b>fixes</b> &amp; <a href=\"https://x.example/a\">notes</a><br>next<div>block</div></p>" +
                "<ul><li>one<li>two</ul><script>alert(1)</script><img src=\"javascript:x\">", true);

            var document = XDocument.Parse(xaml).Root;
            Assert.Equal(Xaml + "FlowDocument", document.Name);
            var paragraph = document.Elements(Xaml + "Paragraph").First();
            Assert.Equal("fixes", paragraph.Element(Xaml + "Bold").Value);
            Assert.Equal("https://x.example/a", paragraph.Element(Xaml + "Hyperlink").Attribute("NavigateUri").Value);
            Assert.Contains(" & ", paragraph.Value);
            Assert.NotNull(paragraph.Element(Xaml + "LineBreak"));
            // The div inside the paragraph ends up as a Section directly under the document, not
            // inside the Paragraph.
            Assert.Equal("block", document.Element(Xaml + "Section").Value);
            Assert.Equal(new[] { "one", "two" }, document.Element(Xaml + "List").Elements(Xaml + "ListItem").Select(t => t.Value));
            Assert.DoesNotContain("alert", xaml);
            Assert.DoesNotContain("javascript", xaml);
        }
    }
}
