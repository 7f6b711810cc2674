/*
 * Pairs a model item with its report bookmark and holds child entries, forming a tree of report
 * entries.
 */
using Stimulsoft.Report;
using Cyravex.Business.SelectionTool.Model;
using Stimulsoft.Report.Components;
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.Printing.Utility
{
    public class ReportObject
    {
        public Identifiable Identifiable { get; set; }

        public StiBookmark Bookmark { get; set; }

        /// <summary>
        /// The constructor does not set this, so it stays null until assigned.
        /// </summary>
        public List<ReportObject> Children { get; set; }

        public ReportObject(Identifiable identifiable, StiBookmark bookmark)
        {
            Identifiable = identifiable;
            Bookmark = bookmark;
        }
    }
}
