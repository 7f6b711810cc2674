/*
 * Read-only layout description of a printed page. It holds the header, footer and headline, column
 * widths and text alignments keyed by column index, the orientation, and whether the last row is
 * bold. Values are set only through the full constructor; the parameterless one leaves every
 * reference null and LastRowBold false.
 */
using System.Collections.Generic;

namespace Cyravex.Base.SelectionTool.Layout
{
    public class PageDescription
    {
        private readonly string _pageHeader;
        private readonly string _pageFooter;
        private readonly string _headline;
        private readonly Dictionary<int, int> _columnWidth;
        private readonly Dictionary<int, string> _textAlignment;
        private readonly string _pageOrientation;
        private readonly bool _lastRowBold;

        /// <summary>
        /// Values meant for the TextAlignment entries, which are plain strings.
        /// </summary>
        public const string TextAlignmentLeft = "left";
        public const string TextAlignmentRight = "right";

        /// <summary>
        /// Values meant for PageOrientation.
        /// </summary>
        public const string PageOrientationLandscape = "landscape";
        public const string PageOrientationPortrait = "portrait";

        public PageDescription()
        {
            
        }
        public PageDescription(string pageHeader,
                                string pageFooter,
                                string headline,
                                Dictionary<int, int> columnWidth,
                                Dictionary<int, string> textAlignment,
                                string pageOrientation,
                                bool lastRowBold)
        {
            _pageHeader = pageHeader;
            _pageFooter = pageFooter;
            _headline = headline;
            _columnWidth = columnWidth;
            _textAlignment = textAlignment;
            _pageOrientation = pageOrientation;
            _lastRowBold = lastRowBold;

        }

        public string PageHeader => _pageHeader;

        public string PageFooter => _pageFooter;

        public string Headline => _headline;

        public string PageOrientation => _pageOrientation;

        /// <summary>
        /// Returns the dictionary the caller passed in, not a copy. A readonly field fixes only the
        /// reference, so changes to the contents show through.
        /// </summary>
        public Dictionary<int,int> ColumnWidth => _columnWidth;

        public Dictionary<int, string> TextAlignment => _textAlignment;

        public bool LastRowBold => _lastRowBold;
    }
}
