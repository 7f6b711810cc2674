/*
 * Supplies the report-head data for an axis's alien motor: a type-description header, a table of
 * article numbers and article rows with rendered icons. Initialize and Deinitialize do nothing, so
 * every Collect method reads the axis live at the moment it is called. The Collect methods return
 * null when there is nothing to show.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Motor.UI.Backend.Helpers.Alien;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using System;


namespace Desktop.Motor.UI.Printing.DataCollector.Alien;

public class AlienMotorReportHeadData : IReportHeadData, IDataInitialize
{
	/// <summary>
	/// Resolution passed with each icon to RenderToByteArray.
	/// </summary>
	private const double DefaultResolution = 96d;
	public IReadOnlyAxis Axis { get; }
	/// <summary>
	/// Called with a function that produces the image object and a resolution, and returns the
	/// rendered bytes.
	/// </summary>
	public Func<Func<object>, double, byte[]> RenderToByteArray { get; }
	private IFormatHelper FormatHelper { get; }
	public Shared.Common.Infrastructure.Globalization.ISizerGlobalization Globalization { get; }

	public AlienMotorReportHeadData(IReadOnlyAxis axis, Func<Func<object>, double, byte[]> renderToByteArray, IFormatHelper formatHelper, Shared.Common.Infrastructure.Globalization.ISizerGlobalization globalization)
	{
		Axis = axis;
		RenderToByteArray = renderToByteArray;
		FormatHelper = formatHelper;
		Globalization = globalization;
	}

	public void Initialize()
	{
	}

	public void Deinitialize()
	{
	}

	public TypeDescriptionData CollectTypeDescription()
	{
		// A NullReferenceException, for example from a missing FormatHelper, makes this method
		// return null instead of a partial header.
		try
		{
			var typeDescriptionData = new TypeDescriptionData
			{
				HeaderText = FormatHelper.GetTranslatedText("ID_Printing_TypeDescription") + ":",
				TypeDescription = FormatHelper.GetTranslatedText("ID_Product_Not_Available"),
			};

			return typeDescriptionData;
		}
		catch (NullReferenceException)
		{
			return null;
		}
	}

	public TableData CollectArticleNumbers()
	{
		// A null axis, a missing alien motor or an unselected motor all lead to no table.
		if (!(Axis?.GetAlienMotor()?.IsMotorSelected() ?? false))
		{
			return null;
		}

		var tableData = new TableData
		{
			HeaderText = FormatHelper.GetTranslatedText("ID_Printing_ArticleNumbers") + ":",
			DataDictionary = new Dictionary<string, string>(2),
		};

		// The table holds a single entry, keyed by the literal label "<motor>".
		tableData.DataDictionary.Add("<motor>", Axis.GetAlienMotor().GetOrderNumber());

		return tableData;
	}

	public DataRowList<ArticleData> CollectArticleData()
	{
		if (!(Axis?.GetAlienMotor()?.IsMotorSelected() ?? false))
		{
			return null;
		}
		// A selected motor without a technology also yields no article data.
		if (Axis.GetAlienMotor().GetTechnology() == null)
		{
			return null;
		}

		var dataRowList = new DataRowList<ArticleData>
		{
			HeaderText = FormatHelper.GetTranslatedText("ID_Printing_TypeDescription"),
			DataRows = GetArticleDataRows(Axis.GetAlienMotor()),
		};

		return dataRowList;
	}

	private List<ArticleData> GetArticleDataRows(Shared.Motor.Infrastructure.Adapter.Interfaces.Alien.IReadOnlyAlienMotor motor)
	{
		var result = new List<ArticleData>();

		var motorOrderNumber = motor.GetArticle()?.OrderNumber;
		var motorImageId = string.Empty;

		// Rows are added only for a non-empty order number; otherwise the result is an empty list,
		// not null.
		if (!string.IsNullOrEmpty(motorOrderNumber))
		{
			// The description is built from the whole axis and the globalization service, not from
			// the motor passed in.
			var articleDescription = AlienOrderListHelper.GetArticleDescription(Axis, Globalization);
			var motorArticle = new ArticleData
			{
				ArticleNumber = motorOrderNumber,
				Description = articleDescription,
				Icon = RenderToByteArray.Invoke(() => FormatHelper.GetImage(motorImageId), DefaultResolution),
			};

			result.Add(motorArticle);
		}

		return result;
	}
}
