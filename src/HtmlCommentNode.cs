namespace HtmlAgilityPack
{
    /// <summary>
    /// Represents an HTML comment node.
    /// </summary>
    public class HtmlCommentNode : HtmlNode
    {
        #region Fields

        private string _comment;

        #endregion

        #region Internal Constructors

        /// <summary>
        /// Created by the owning document for the node at the given index.
        /// </summary>
        internal HtmlCommentNode(HtmlDocument ownerdocument, int index)
            : base(HtmlNodeType.Comment, ownerdocument, index)
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the comment string of the comment node.
        /// </summary>
        public string Comment
        {
            get
            {
                // When no comment text has been set, the text comes from the base node; any set
                // value, even an empty string, replaces it.
                if (null == _comment)
                {
                    return base.InnerHtml;
                }

                return _comment;
            }
            set { _comment = value; }
        }

        /// <summary>
        /// Gets or Sets the HTML between the start and end tags of the object.
        /// </summary>
        public override string InnerHtml {
            get
            {
                if (null == _comment)
                {
                    return base.InnerHtml;
                }

                return _comment;
            }
            set
            {
                _comment = value;
            }
        }

        /// <summary>
        /// Gets the object outer HTML.
        /// </summary>
        public override string OuterHtml
        {
            get
            {
                if (null == _comment)
                {
                    return base.OuterHtml;
                }

                // Only a set comment is wrapped in comment markers here; otherwise the base node
                // renders the outer HTML.
                return @"<!--" + _comment + @"-->";
            }
        }
        #endregion
    }
}
