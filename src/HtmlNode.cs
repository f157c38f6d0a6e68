using System;

namespace HtmlAgilityPack
{
    /// <summary>
    /// Represents a node of an HTML document.
    /// </summary>
    public class HtmlNode
    {
        #region Fields

        private string _innerHtml;
        private readonly string _outerHtml;

        #endregion

        #region Internal Constructors

        /// <summary>
        /// Reads the node that starts with "&lt;!--" at the given index of the document's HTML; it
        /// ends after the next "--&gt;", or at the end of the HTML where there is none.
        /// </summary>
        internal HtmlNode(HtmlNodeType type, HtmlDocument ownerdocument, int index)
        {
            string html = ownerdocument.Text;
            int end = html.IndexOf("-->", index + 4, StringComparison.Ordinal);
            if (end < 0)
            {
                end = html.Length;
            }

            _innerHtml = html.Substring(index + 4, end - index - 4);
            _outerHtml = html.Substring(index, Math.Min(end + 3, html.Length) - index);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or Sets the HTML between the start and end tags of the object.
        /// </summary>
        public virtual string InnerHtml
        {
            get { return _innerHtml; }
            set { _innerHtml = value; }
        }

        /// <summary>
        /// Gets the object outer HTML.
        /// </summary>
        public virtual string OuterHtml
        {
            get { return _outerHtml; }
        }

        #endregion
    }
}
