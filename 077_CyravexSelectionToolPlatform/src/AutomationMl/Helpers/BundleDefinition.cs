// Order-number bundles that the engineering tool and the selection tool number differently (AutomationML exchange; written from its callers).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.Helpers;

/// <summary>
/// Pairs (selection-tool order number, engineering-tool order number). An order number without a
/// pair maps to itself, which the callers take as "no bundle". The pairs are product data that this
/// source tree does not hold, so the table is empty until they are entered here.
/// </summary>
public static class BundleDefinition
{
    private static readonly (string Tst, string TiaPortal)[] Bundles = [];

    public static string MapTstToTiaPortal(string mlfb) =>
        Bundles.FirstOrDefault(b => string.Equals(b.Tst, mlfb, StringComparison.InvariantCultureIgnoreCase)).TiaPortal ?? mlfb;

    public static string MapTiaPortalToTst(string mlfb) =>
        Bundles.FirstOrDefault(b => string.Equals(b.TiaPortal, mlfb, StringComparison.InvariantCultureIgnoreCase)).Tst ?? mlfb;
}
