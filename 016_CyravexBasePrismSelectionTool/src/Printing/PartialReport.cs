/*
 * Carries one rendered report part's pages and bookmark, plus a priority that BookmarkCollector
 * uses to order that part's bookmarks in the combined report.
 */
using Stimulsoft.Report;
using System.Collections.Generic;
using Stimulsoft.Report.Components;

namespace Cyravex.Base.Prism.SelectionTool.Printing
{
    public class PartialReport
    {
        public PartialReport(IEnumerable<StiPage> pages, StiBookmark bookmark, int priority)
        {
            Pages = pages;
            Bookmark = bookmark;
            Priority = priority;
        }

        public StiBookmark Bookmark { get; }
        public IEnumerable<StiPage> Pages { get; }
        public int Priority { get; }
    }
}
