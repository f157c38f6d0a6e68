using System;
using HtmlAgilityPack;

// Prints the GB2312 bytes of the text given as the first argument, the text decoded back from
// them, and each HTML comment in it.
string text = args[0];
byte[] bytes = Gb2312Encoding.Current.GetBytes(text);
Console.WriteLine("GB2312:  " + Convert.ToHexString(bytes));
Console.WriteLine("Decoded: " + Gb2312Encoding.Current.GetString(bytes, 0, bytes.Length));
HtmlDocument document = new HtmlDocument();
document.LoadHtml(text);
foreach (HtmlCommentNode comment in document.Comments)
{
    Console.WriteLine("Comment: \"" + comment.Comment + "\" in " + comment.OuterHtml);
}
