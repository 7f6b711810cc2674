namespace Cyravex.Plugin;

/// <summary>
///   Represents the possible configuration for a report
/// </summary>
[PublicAPI]
public class ReportConfiguration
{
    /// <summary>
    ///   Override the text for root bookmark entries.
    /// </summary>
    /// <example>
    ///   Output XXX => XXX -> YYY -> ZZZ
    ///   with
    ///   ProjectTreeItem XXX
    ///   -> ProjectTreeItem YYY
    ///      -> ProjectTreeItem ZZZ
    /// </example>
    public string RootBookmarkOverrideText { get; set; }

    /// <summary>
    ///   Tell the system to not run the post-processing of the bookmarks when creating a bookmark file.
    /// </summary>
    /// <example>
    ///   This bookmark file is missing the root element but has the structure XXX->YYY->ZZZ.
    ///   If PostProcessBookmarks is set to true, the output will be XXX -> XXX -> YYY -> ZZZ and no change otherwise
    /// </example>
    public bool PostProcessBookmarks { get; set; } = true;

    /// <summary>
    ///   Gets or sets a value indicating whether to use the default disclaimer in the footer.
    /// </summary>
    public bool UseDefaultDisclaimer { get; set; } = true;


    /// <summary>
    ///   Gets or sets the option of whether to use the default title page.
    /// </summary>
    public bool UseDefaultTitlePage { get; set; } = true;

    /// <summary>
    ///   Gets or sets a value indicating whether page numbers are displayed.
    /// </summary>
    public bool DisplayPageNumbers { get; set; } = true;

    /// <summary>
    ///   Gets or sets a value indicating whether to include the table of contents in the report.
    /// </summary>
    public bool IncludeTableOfContents { get; set; } = true;
}
