/*
 * Table-of-contents entries for printing. Each IndexDataObject pairs a chapter title with its page
 * and chapter numbers as strings and flags main chapters. IndexDataPrintObject wraps the list with
 * an optional header logo.
 */
using System.Collections.Generic;

namespace Cyravex.Base.SelectionTool.Printing.ValueObjects
{
    public class IndexDataObject
    {
        public IndexDataObject(string chapter, string pageNumber, bool isMainChapter, string chapterNumber)
        {
            Chapter = chapter;
            PageNum = pageNumber;
            IsMainChapter = isMainChapter;
            ChapterNumber = chapterNumber;
        }

        public string Chapter { get; set; }
        public string PageNum { get; set; }
        public bool IsMainChapter { get; set; }

        public string ChapterNumber { get; set; }
    }

    public class IndexDataPrintObject
    {
        public IList<IndexDataObject> IndexDataObjects { get; set; }

        public IndexDataPrintObject(IList<IndexDataObject> indexList)
        {
            // Stores the caller's list itself, not a copy.
            IndexDataObjects = indexList;
        }

        public byte[] HeaderLogoBytes { get; set; }
    }
}
