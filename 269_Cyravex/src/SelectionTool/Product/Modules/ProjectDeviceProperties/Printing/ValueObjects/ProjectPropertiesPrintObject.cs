/*
 * Data holders for a printed properties page. They have no logic, and every value is set by
 * whoever builds the printout. ProjectPropertiesPrintObject holds project values as strings, each
 * alongside a matching Description string. SolutionPropertiesPrintObject extends it with revision
 * history, customer and editor contact fields, the solution name, and a flag.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Product.Modules.ProjectDeviceProperties.Printing.ValueObjects;

/// <summary>
/// This class packs everything which will appear in the printed property page.
/// </summary>
public class ProjectPropertiesPrintObject : PrintObjectWithSiemensHeader
{
    /// <summary>
    /// Times are stored as strings, so any formatting has to happen before assignment.
    /// </summary>
    public string CreationTime { get; set; }
    public string CreationTimeDescription { get; set; }
    public string Editor { get; set; }
    public string EditorDescription { get; set; }

    public string Application { get; set; }
    public string ApplicationDescription { get; set; }
    /// <summary>
    /// Unlike its neighbours, FeaturesDescription has no paired value property.
    /// </summary>
    public string FeaturesDescription { get; set; }

    public string LastWriteTime { get; set; }
    public string LastWriteTimeDescription { get; set; }

    public string Notes { get; set; }
    public string NotesDescription { get; set; }

    public string ProjectName { get; set; }
}

/// <summary>
/// This class is internal and adds solution-level fields while keeping all project fields and the
/// inherited header base.
/// </summary>
internal class SolutionPropertiesPrintObject : ProjectPropertiesPrintObject
{
    public string HistoryDescription { get; set; }
    public string HistoryStatusDescription { get; set; }
    public string HistoryVersionDescription { get; set; }
    public string HistoryNotesDescription { get; set; }
    public string HistoryEditorDescription { get; set; }
    public string HistoryDateDescription { get; set; }

    public string CustomerDescription { get; set; }
    public string CustomerContact { get; set; }
    public string EditorContact { get; set; }

    /// <summary>
    /// History is an auto-property with no initializer, so it stays null until a caller assigns a
    /// list.
    /// </summary>
    public List<ProjectRevision> History { get; set; }
    public string SolutionName { get; set; }

    /// <summary>
    /// The flag defaults to false when not set.
    /// </summary>
    public bool IncludeAuthorProperties { get; set; }
}
