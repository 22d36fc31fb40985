/*
 * Checks that StripHtml drops script blocks and [thumb] tags along with their content, keeping
 * only the text around them.
 */
namespace Launcher.Tests
{
    using Launcher.Components;
    using Xunit;

    public class HtmlStripperTests
    {
        [Fact]
        public void TextBetweenTwoScriptOrThumbBlocksIsKept()
        {
            var stripped = HtmlStripper.StripHtml("<script>a()</script>first<script>b()</script>[thumb]1[/thumb] second [thumb]2[/thumb]");

            Assert.Equal("first second", stripped);
        }
    }
}
