/*
 * Converts a raw compare-table value into display text each time ToString is called. Empty values
 * become empty text. Whole numbers, other numbers, and values of the price or MLFB kinds are shown
 * unchanged. Any other text is treated as text-id keys, which the product service looks up for the
 * current culture. A comma-separated value is split and each part is looked up on its own, and the
 * texts found are joined with ", ".
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using Cyravex.Base.Locale;
using Cyravex.Business.Services;
using Cyravex.Business.ValueObjects;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.UI;

internal class DeviceTypeTechnicalCompareCell
{
    /// <summary>
    /// Compared by value with the string constants below; any string that matches none of them
    /// behaves like DefaultType.
    /// </summary>
    private readonly string _technicalCompareType;

    public DeviceTypeTechnicalCompareCell(string value, string technicalCompareType = DefaultType)
    {
        _technicalCompareType = technicalCompareType;
        CellValue = value;
    }

    public const string DefaultType = "DefaultType";
    public const string MlfbType = "MlfbType";
    public const string PriceType = "PriceType";

    public string CellValue { get; set; }

    public override string ToString()
    {
        // Both services are resolved on every call, even when the value turns out to be empty.
        var productService = ServiceLocator.Current.GetInstance<Business.SelectionTool.Services.IProductService>();

        var localeAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();

        if (string.IsNullOrEmpty(CellValue))
        {
            return string.Empty;
        }

        // This check runs before the type checks, so "12" is returned unchanged whatever the type.
        if (int.TryParse(CellValue, out _))
        {
            return CellValue;
        }

        if (_technicalCompareType == PriceType)
        {
            return CellValue;
        }

        // double.TryParse uses the current culture, so in a culture whose decimal separator is a
        // comma, "1,5" parses here and never reaches the comma split below.
        if (double.TryParse(CellValue, out _))
        {
            return CellValue;
        }

        if (_technicalCompareType == MlfbType)
        {
            return CellValue;
        }

        if (CellValue.Contains(","))
        {
            // Example: for "A, B" the parts are "A" and " B", trimmed before lookup. Parts whose
            // lookup returns null are left out, but i counts every part, so the separator depends
            // on position and not on earlier output.
            string[] splitValues = Regex.Split(CellValue, ",");
            var stringBuilder = new StringBuilder();
            var i = 0;
            foreach (string splitValue in splitValues)
            {
                string idText = productService.GetIdText(splitValue.Trim(), localeAppComponent.CurrentCulture);

                if (idText != null)
                {
                    if (i > 0)
                    {
                        idText = ", " + idText.Trim();
                    }

                    stringBuilder.Append(idText);
                }

                i++;
            }

            return stringBuilder.ToString();
        }

        string cellIdText = productService.GetIdText(CellValue, localeAppComponent.CurrentCulture);

        // A missing or empty lookup falls back to the raw value; the comma branch above has no
        // such fallback.
        return string.IsNullOrEmpty(cellIdText) ? CellValue : cellIdText;
    }
}
