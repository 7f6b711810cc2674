using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Annotations;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Printing;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Printing.DataObjects.OverviewDataObjects;

/// <summary>
///     A <see cref="DataObjectBase" /> providing properties that represent the properties of the plugin safety report
///     overview.
/// </summary>
public class OverviewDataObject : DataObjectBase
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="OverviewDataObject" /> class.
    /// </summary>
    /// <param name="source">The <see cref="SafetyReportSource" /> providing information for initializing the object.</param>
    /// <param name="cultureProvider">The culture information.</param>
    /// <param name="graph">The graph.</param>
    /// <param name="applicationSettings">The application settings.</param>
    /// <param name="localization">The localization.</param>
    public OverviewDataObject(
        SafetyReportSource source,
        ICultureProvider cultureProvider,
        IReadOnlyGraph graph,
        IApplicationSettings applicationSettings,
        ILocalization localization)
        : base(cultureProvider, localization)
    {
        // The project node supplies the creation and last-write times shown in the overview; the
        // rows below are added in this order and appear in the report in the same order.
        var group = graph.GetProject();

        PageTitle = GetText("SafetyEvaluation.Report.PageTitle");
        Title = GetText("SafetyEvaluation.Report.Overview.Title");
        InfosTitle = GetText("SafetyEvaluation.Report.Overview.InfosTitle");

        Infos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Overview.Creator"), source.CreatorName));
        Infos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Overview.Manager"), source.ManagerName));
        Infos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Overview.Tester"), source.TesterName));
        // All standards of the exported areas are joined into one row rather than one row per
        // area.
        Infos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Overview.Standards"), GetStandardsTexts(source)));
        Infos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Overview.Created"), GetDateAsText(group.CreationTime)));
        Infos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Overview.Changed"),
            GetDateAsText(group.LastWriteTime)));
        // The version row shows the "Version" application setting as a string as it stands.
        Infos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Overview.TstVersion"),
            applicationSettings.GetValue<string>("Version")));
    }

    /// <summary>
    ///     Gets the text of infos title.
    /// </summary>
    /// <value>
    ///     The infos title text.
    /// </value>
    [UsedImplicitly]
    public string InfosTitle { get; }

    /// <summary>
    ///     Gets a list of infos.
    /// </summary>
    /// <value>
    ///     The infos.
    /// </value>
    [UsedImplicitly]
    public List<InfoRow> Infos { get; } = new();

    /// <summary>
    ///     Gets the text of page title of safety report.
    /// </summary>
    /// <value>
    ///     The page title text.
    /// </value>
    [UsedImplicitly]
    public string PageTitle { get; }

    /// <summary>
    ///     Gets the text of title.
    /// </summary>
    /// <value>
    ///     The title text.
    /// </value>
    [UsedImplicitly]
    public string Title { get; }

    /// <summary>
    /// Builds a comma-separated list of the localized names of the distinct standards used by
    /// exported areas. For example, two areas on one standard and one on another give two names. If
    /// no area is exported, the result is an empty string.
    /// </summary>
    private string GetStandardsTexts(SafetyReportSource source)
    {
        // Only areas contribute; other export items such as functions are ignored here. Distinct
        // keeps each standard to one entry in first-seen order.
        var standards = source.ExportItems
            .Where(i => i is Area)
            .Select(i => ((Area)i).Standard)
            .Distinct();
        return string.Join(", ",
            standards.Select(s => GetText("SafetyEvaluation.SafetyValues.SafetyNorm." + s)));
    }
}
