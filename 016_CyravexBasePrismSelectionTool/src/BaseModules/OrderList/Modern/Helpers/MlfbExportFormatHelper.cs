/*
 * Builds the article-number text for an order item, followed by its E and C rows in braces. The
 * base number is the EAN, the gearbox Mlfb of a drive train, or the plain Mlfb. Items in the
 * "IntegratedForeignProduct" article group get null.
 */
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Helpers;

internal static class MlfbExportFormatHelper
{
    public static string GetFullArticleNumber(OrderListItem orderItem, IProductService productService, IDriveTrainService driveTrainService, bool showEanNumbers)
    {
        if (productService.IsMemberOfArticleGroup(orderItem.Mlfb, "IntegratedForeignProduct"))
        {
            return null;
        }

        string fullArticleNumber;

        if (showEanNumbers)
        {
            // An empty or missing EAN falls back to the Mlfb. The EAN choice also skips the
            // drive-train gearbox lookup.
            fullArticleNumber = string.IsNullOrEmpty(orderItem.Ean) ? orderItem.Mlfb : orderItem.Ean;
        }
        else if (orderItem.FullMlfb?.IsDriveTrain == true || driveTrainService.IsDriveTrainMlfb(orderItem.Mlfb))
        {
            // When the context container has no gearbox Mlfb, the item's own Mlfb is used.
            fullArticleNumber = driveTrainService.GetContextContainerValue(orderItem.Mlfb, DriveTrainContextContainerKey.GearBoxMlfb) ?? orderItem.Mlfb;
        }
        else
        {
            fullArticleNumber = orderItem.Mlfb;
        }

        // Falls ein Artikelschlüssel Objekt vorhanden ist, dann nutze die Erows von hier
        if (orderItem.FullMlfb != null)
        {
            // ERows come before CRows. When FullMlfb exists but both are empty, nothing is
            // appended and EcRawString is ignored.
            if (orderItem.FullMlfb.ERows.Any())
            {
                fullArticleNumber += FormatEcRows(orderItem.FullMlfb.ERows);
            }
            if (orderItem.FullMlfb.CRows.Any())
            {
                fullArticleNumber += FormatEcRows(orderItem.FullMlfb.CRows);
            }
        }
        // Ansonsten geben wir die ErowsRawString aus
        else if (!string.IsNullOrEmpty(orderItem.EcRawString))
        {
            // Each line of the raw string becomes its own brace group: Mlfb "X" with raw "a\nb"
            // gives "X {a}{b}".
            fullArticleNumber = $"{fullArticleNumber} {{{orderItem.EcRawString.ReplaceLineEndings("}{")}}}";
        }

        return fullArticleNumber;
    }

    /// <summary>
    /// Turns the rows {K1:"a\nb", K2:"c"} into " {K1:a b}{K2:c}". Line breaks inside a value become
    /// spaces, so every row stays in one group.
    /// </summary>
    private static string FormatEcRows(IReadOnlyDictionary<string, string> rows)
    {
        var ecList = rows.Select(ecRow => $"{ecRow.Key}:{ecRow.Value.ReplaceLineEndings(" ")}");
        return $" {{{string.Join("}{", ecList)}}}";
    }
}
