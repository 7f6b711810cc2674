/*
 * A technical comparison cell that resolves its display text once, at construction, and then
 * appends a unit. Price and order-number cells keep the raw value. Other cells are looked up
 * through the product service in the current culture, and comma-separated values are looked up
 * piece by piece and rejoined. Dispose only clears fields.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.ValueObjects;

public class TechnicalCompareCell : IDisposable
{
	public enum TechnicalCompareTypes
	{
		DefaultType,
		MlfbType,
		PriceType
	}

	private          string                _languageSpecificText;
	private          TechnicalCompareTypes? _technicalCompareType;
	private          string                _unit;

	public TechnicalCompareCell(string value, string unit,
		TechnicalCompareTypes technicalCompareType = TechnicalCompareTypes.DefaultType)
	{
		_technicalCompareType = technicalCompareType;
		CellValue = value;
		_unit = unit;

		// The text is computed once, so changing CellValue later does not change CompareValue.
		GetLanguageSpecificText();
	}

	public string CellValue { get; set; }
	/// <summary>
	/// Text "10" with unit "mm" gives "10 mm". A null unit leaves a trailing space.
	/// </summary>
	public string CompareValue => _languageSpecificText + " " + _unit;

	private void GetLanguageSpecificText()
	{
		var productService = ServiceLocator.Current.GetInstance<IProductService>();
		var localeService = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();

		// Null or empty values give empty text without any lookup.
		if (string.IsNullOrEmpty(CellValue))
		{
			_languageSpecificText = string.Empty;
			return;
		}

		if (_technicalCompareType == TechnicalCompareTypes.PriceType ||
			_technicalCompareType == TechnicalCompareTypes.MlfbType)
		{
			_languageSpecificText = CellValue;
			return;
		}

		if (CellValue.Contains(","))
		{
			// With "a, b", each piece is trimmed and looked up on its own. Pieces with no text are
			// dropped, and later pieces are prefixed with ", ".
			var cellValues = Regex.Split(CellValue, ",");

			var sb = new StringBuilder();
			var i = 0;
			foreach (var cellItem in cellValues)
			{
				var tmp = productService.GetTechnicalText(cellItem.Trim(), localeService.CurrentCulture);

				if (tmp != null)
				{
					if (i > 0)
						tmp = ", " + tmp.Trim();
					sb.Append(tmp);
				}

				i++;
			}

			_languageSpecificText = sb.ToString();
		}
		else
			_languageSpecificText = productService.GetTechnicalText(CellValue, localeService.CurrentCulture);
	}

	public override string ToString() => CompareValue;

	/// <summary>
	/// No resources are released; fields are only nulled, after which CompareValue is a single
	/// space.
	/// </summary>
	public void Dispose()
	{
		_unit                 = null;
		_languageSpecificText = null;
		_technicalCompareType = null;
		CellValue             = null;
	}
}
