/*
 * Mutable settings for one print or export run. They cover what to include (title, disclaimer,
 * table of contents, page numbers, index page, export date, author properties) and numbering and
 * bookmarks. They also cover the culture, orientation and page naming, the target format, path or
 * stream, and the root identifiables and order items to print. The disclaimer and
 * table-of-contents flags are fixed at construction; the parameterless constructor gives
 * disclaimer true and table of contents false.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;

namespace Cyravex.Base.SelectionTool.Printing;

public class PrintOptions
{
    private string _customTemplatePath;
    private IEnumerable<OrderItem> _optimizedOrderItems;

    public PrintOptions()
    {
    }

    public PrintOptions(bool printTableOfContent, bool printDisclaimer)
    {
        PrintDisclaimer = printDisclaimer;
        PrintTableOfContent = printTableOfContent;
    }

    public PrintOptions(bool printTableOfContent, bool printDisclaimer, string customTemplatePath)
    {
        CustomTemplatePath = customTemplatePath;
        PrintDisclaimer = printDisclaimer;
        PrintTableOfContent = printTableOfContent;
    }

    /// <summary>
    /// These flags default to true. AddIndexPage, AutoOpenTargetPath, UseOptimizeOrderListItems and
    /// the table-of-contents flag default to false.
    /// </summary>
    public bool AddExportDate { get; set; } = true;
    public bool AddAuthorProperties { get; set; } = true;
    public bool AddHeaderNumbers { get; set; } = true;
    public bool PostProcessBookmarks { get; set; } = true;
    public bool PrintDisclaimer { get; } = true;
    public bool PrintPageNumbers { get; set; } = true;
    public bool PrintTitle { get; set; } = true;
    public bool AddIndexPage { get; set; }

    public bool AutoOpenTargetPath { get; set; }

    public CultureInfo CurrentCulture { get; set; }

    /// <summary>
    /// The setter is private, so only the three-argument constructor sets this path; otherwise it
    /// stays null.
    /// </summary>
    public string CustomTemplatePath
    {
        get => _customTemplatePath;
        private set
        {
            if (!File.Exists(_customTemplatePath))
            {
                _customTemplatePath = string.Empty;
            }

            if (Equals(_customTemplatePath, value))
            {
                return;
            }

            _customTemplatePath = value;
        }
    }

    public IEnumerable<OrderItem> OptimizedOrderItems
    {
        // A null field is replaced with an empty list on read, so readers never get null, even
        // after null is assigned.
        get => _optimizedOrderItems ??= new List<OrderItem>();
        set => _optimizedOrderItems = value;
    }

    public OrderListSortOptions OrderListSortOptions { get; set; }

    public string PageName { get; set; }

    public string PageNumberFormat { get; set; }

    public PrintOrientations PrintOrientation { get; set; }

    public bool PrintTableOfContent { get; }

    public string ReportName { get; set; }

    public PrintFormats TargetFormat { get; set; }

    public string TargetPath { get; set; }

    public MemoryStream TargetStream { get; set; }

    public string TitleImageId { get; set; }

    public bool UseOptimizeOrderListItems { get; set; }

    public string RootBookmarkOverrideText { get; set; }

    /// <summary>
    /// Null until assigned; no default set is created.
    /// </summary>
    public IEnumerable<Identifiable> RootIdentifiables { get; set; }
}
