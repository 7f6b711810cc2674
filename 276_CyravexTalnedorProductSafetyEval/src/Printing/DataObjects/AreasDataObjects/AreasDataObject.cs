/*
 * Builds the areas chapter of the safety report from a SafetyReportSource, numbered as chapter 1
 * with one AreasAreaObject for each exported area. The export items are read once into a list, and
 * that same list goes to every area, which picks its own functions from it.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Annotations;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Printing;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Printing.DataObjects.AreasDataObjects
{
    public class AreasDataObject : DataObjectBase
    {
        public AreasDataObject(SafetyReportSource source, ISafetyEvaluationExplorer explorer, SelectionProvider selection, IControlRenderer controlRenderer, ICultureProvider cultureProvider, IReadOnlyGraph graph, ILocalization localization) : base(cultureProvider, localization)
        {
            PageTitle = GetText("SafetyEvaluation.Report.PageTitle");
            Title = $"1 {GetText("SafetyEvaluation.Report.Areas.Title")}";

            // The list is materialized so the export sequence is enumerated once here and not
            // again in each area.
            var exportItems = source.ExportItems.ToList();
            var baseCounter = 1;

            ///---------------------------------------------------
            /// Add all Areas.
            ///---------------------------------------------------
            var areaCounter = 1;
            // Areas are numbered in export order starting at 1 under base 1, so two exported areas
            // become 1.1 and 1.2.
            foreach (var area in exportItems.OfType<Area>())
            {
                var areaObject = new AreasAreaObject(explorer, controlRenderer, baseCounter, areaCounter, area, exportItems, selection, cultureProvider, graph, localization);
                Areas.Add(areaObject);
                areaCounter++;
            }
        }

        [UsedImplicitly]
        public List<AreasAreaObject> Areas { get; } = new();

        [UsedImplicitly]
        public string PageTitle { get; }

        [UsedImplicitly]
        public string Title { get; }
    }
}
