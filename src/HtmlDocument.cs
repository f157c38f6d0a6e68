using System;
using System.Collections.Generic;

namespace HtmlAgilityPack
{
    /// <summary>
    /// Represents an HTML document and the comment nodes in it.
    /// </summary>
    public class HtmlDocument
    {
        #region Fields

        private string _text;
        private readonly List<HtmlCommentNode> _comments = new List<HtmlCommentNode>();

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the comment nodes of the loaded HTML, in document order.
        /// </summary>
        public List<HtmlCommentNode> Comments
        {
            get { return _comments; }
        }

        #endregion

        #region Internal Properties

        internal string Text
        {
            get { return _text; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Loads the HTML document from the specified string, replacing the comment nodes.
        /// </summary>
        public void LoadHtml(string html)
        {
            _text = html;
            _comments.Clear();
            int index = html.IndexOf("<!--", StringComparison.Ordinal);
            while (index >= 0)
            {
                HtmlCommentNode comment = new HtmlCommentNode(this, index);
                _comments.Add(comment);
                index = html.IndexOf("<!--", index + comment.OuterHtml.Length, StringComparison.Ordinal);
            }
        }

        #endregion
    }
}
