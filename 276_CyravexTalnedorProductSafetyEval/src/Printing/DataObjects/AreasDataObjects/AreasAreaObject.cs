/*
 * Builds one numbered area section of the printed safety report: a heading, info rows for the
 * area's standard, description and status, and one AreasFunctionObject for each function of the
 * area that is also in the export. The numbers passed in from the report level are extended here,
 * so a function heading reads baseCount.areaCount.functionCount.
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
    public class AreasAreaObject : DataObjectBase
    {
        public AreasAreaObject(ISafetyEvaluationExplorer explorer, IControlRenderer controlRenderer, int baseCount, int areaCount, Area area, List<object> exportItems, SelectionProvider selection, ICultureProvider cultureProvider, IReadOnlyGraph graph, ILocalization localization) : base(cultureProvider, localization)
        {
            Title = $"{baseCount}.{areaCount} {area.Name}";
            InfosTitle = GetText("SafetyEvaluation.Report.Areas.Area.InfosTitle");

            // Intersect keeps the exported functions that belong to this area, in export order and
            // without duplicates. Example: an export of F1, F2, F3 and an area holding F3 and F1
            // give F1 then F3.
            var functions = exportItems.OfType<Function>().Intersect(area.Functions);

            ///---------------------------------------------------
            /// Add Area-Infos.
            ///---------------------------------------------------
            Infos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Areas.Area.Standard"), GetLongStandardText(area.Standard)));
            Infos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Areas.Area.Description"), area.Description));
            // Both status texts carry the same six-space prefix, and Status is set to warning or
            // ok from HasViolations alongside the text.
            Infos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Areas.Area.Status"), area.HasViolations ? "      " + GetText("SafetyEvaluation.Report.Areas.Area.StatusHasWarning") : "      " + GetText("SafetyEvaluation.Report.Areas.Area.StatusOk")) { Status = area.HasViolations ? "warning" : "ok" });

            ///---------------------------------------------------
            /// Add Functions.
            ///---------------------------------------------------
            var functionCount = 1;
            // functionCount advances only for kept functions, so the numbers have no gaps: in the
            // example above, with base 1 and area 2, F1 becomes 1.2.1 and F3 becomes 1.2.2.
            foreach (var function in functions)
            {
                var functionObject = new AreasFunctionObject(explorer, controlRenderer, baseCount, areaCount, functionCount, function, area, selection, cultureProvider, graph, Localization);
                Functions.Add(functionObject);
                functionCount++;
            }
        }

        private string GetLongStandardText(SafetyStandard standard)
        {
            // Standards other than the two handled map to an empty string, which leaves the
            // Standard row blank.
            return standard switch
            {
                SafetyStandard.Iec62061 => GetText("SafetyEvaluation.Report.Areas.Area.Iec62061LongText"),
                SafetyStandard.Iso138491 => GetText("SafetyEvaluation.Report.Areas.Area.Iso138491LongText"),
                _ => ""
            };
        }

        [UsedImplicitly]
        public List<AreasFunctionObject> Functions { get; } = new();

        [UsedImplicitly]
        public List<InfoRow> Infos { get; } = new();

        [UsedImplicitly]
        public string InfosTitle { get; }

        [UsedImplicitly]
        public string Title { get; }
    }
}
