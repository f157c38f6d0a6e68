/*
 * Checks that LoadHtml builds one node per comment, that Comment and InnerHtml hold the same text,
 * that setting either one rewrites OuterHtml, and that an unclosed comment runs to the end of the
 * HTML.
 */
using Xunit;

namespace HtmlAgilityPack.Tests
{
    public class HtmlCommentNodeTests
    {
        [Fact]
        public void LoadHtml_CreatesACommentNodeForEachComment()
        {
            HtmlDocument document = new HtmlDocument();
            document.LoadHtml("<p>a</p><!-- one --><b>b</b><!--two-->");

            Assert.Equal(2, document.Comments.Count);
            Assert.Equal(" one ", document.Comments[0].Comment);
            Assert.Equal(" one ", document.Comments[0].InnerHtml);
            Assert.Equal("<!-- one -->", document.Comments[0].OuterHtml);
            Assert.Equal("two", document.Comments[1].Comment);

            // Loading again clears the earlier nodes.
            document.LoadHtml("<p>none</p>");
            Assert.Empty(document.Comments);
        }

        [Fact]
        public void SetComment_EvenEmpty_ReplacesTheDocumentText()
        {
            HtmlDocument document = new HtmlDocument();
            document.LoadHtml("<!-- one -->");
            HtmlCommentNode comment = document.Comments[0];
            comment.Comment = "x";
            Assert.Equal("x", comment.InnerHtml);
            Assert.Equal("<!--x-->", comment.OuterHtml);

            // Setting InnerHtml to empty still rewrites OuterHtml, leaving only the markers.
            comment.InnerHtml = "";
            Assert.Equal("", comment.Comment);
            Assert.Equal("<!---->", comment.OuterHtml);
        }

        [Fact]
        public void UnclosedComment_RunsToTheEndOfTheHtml()
        {
            HtmlDocument document = new HtmlDocument();
            // No "-->" follows, so the first node runs from index 1 to the end, and the next
            // search starts at that end and finds no second "<!--".
            document.LoadHtml("a<!-- b <!-- c");

            Assert.Single(document.Comments);
            Assert.Equal(" b <!-- c", document.Comments[0].Comment);
            Assert.Equal("<!-- b <!-- c", document.Comments[0].OuterHtml);
        }
    }
}
