/*
 * Reads CSV tables for WLAN data rates, the country list and identification-system data through a
 * resource service that resolves file paths. The country list and each data-rate file are loaded
 * once and kept in static caches shared by all callers, each guarded by a lock; data-rate files
 * are cached by their resolved path. Further helpers pick column names and frequency bands from
 * settings strings and match country-list rows.
 */
using Cyravex.Business.SelectionTool.Services;
using Cyravex.IO;
using System.Data;
using Cyravex.Base.Globalization;

namespace Cyravex.SelectionTool.Platform.Product;

public static class CsvHelper
{
	private static DataTable _countryListCache = new();
	private static readonly IDictionary<string, DataTable> DataRateCache = new Dictionary<string, DataTable>();

	/// <summary>
	/// The cache counts as filled only when it has rows, so a file that yields no rows is read
	/// again on the next call.
	/// </summary>
	public static DataTable GetCsvContentCountryList(ICsvResourceService csvResourceService)
	{
		lock (_countryListCache)
		{
			if (_countryListCache.Rows.Count > 0)
				return _countryListCache;

			var dataTable = new DataTable();
			dataTable.Merge(GetReaderCountryList(csvResourceService).GetCsvContent());
			_countryListCache = dataTable;
			return dataTable;
		}
	}

	/// <summary>
	/// The path is resolved before the standard is checked; a cached path is returned even if the
	/// standard lacks "802.11", while an uncached one gives a new empty table that is not stored.
	/// </summary>
	public static DataTable GetCsvContentDataRate(ICsvResourceService csvResourceService, IProductService productService, string iEeeStandard, string mlfb)
	{
		var filePath = GetFilePathForStandardAndDevice(csvResourceService, productService, iEeeStandard, mlfb);

		lock (DataRateCache)
		{
			if (DataRateCache.TryGetValue(filePath, out var dataTable))
				return dataTable;

			if (!iEeeStandard.Contains(value: "802.11"))
				return new DataTable();

			var reader = GetReaderDataRate(filePath);

			var dataTableCountryList = reader.GetCsvContent();
			DataRateCache.Add(filePath, dataTableCountryList);

			return dataTableCountryList;
		}
	}

	private static string GetFilePathForStandardAndDevice(ICsvResourceService csvResourceService, IProductService productService, string iEeeStandard, string mlfb)
	{
		var fileNameDataRate = string.Empty;
		var fileId = GetFileIdForMlfb(productService: productService, mlfb: mlfb);

		// The suffix picks the file family: "11b" shares the 11g file, and a standard matching
		// none of these leaves the name empty. E.g. "802.11a" with file id "760720" gives
		// WlanCardDataRate11a760720 before the path lookup.
		if (iEeeStandard.EndsWith(value: "11a"))
			fileNameDataRate = $"WlanCardDataRate{"11a"}{fileId}";
		else if (iEeeStandard.EndsWith(value: "11ac"))
			fileNameDataRate = $"WlanCardDataRate{"11ac"}{fileId}";
		else if (iEeeStandard.EndsWith(value: "11b"))
			fileNameDataRate = $"WlanCardDataRate{"11g"}{fileId}";
		else if (iEeeStandard.EndsWith(value: "11g"))
			fileNameDataRate = $"WlanCardDataRate{"11g"}{fileId}";
		else if (iEeeStandard.Contains(value: "11n"))
			fileNameDataRate = $"WlanCardDataRate{"11n"}{fileId}";

		fileNameDataRate = csvResourceService.GetPathOfFile("IndustrialCommunication", fileNameDataRate);
		return fileNameDataRate;
	}

	/// <summary>
	/// An mlfb not found in the fixed table falls back to article-group membership.
	/// </summary>
	private static string GetFileIdForMlfb(IProductService productService, string mlfb)
	{
		var fileId = GetFileIdByMlfb(mlfb: mlfb);

		if (string.IsNullOrEmpty(value: fileId))
			fileId = GetIWlanFileIdByMlfb(productService: productService, mlfb: mlfb);

		return fileId;
	}

	private static string GetFileIdByMlfb(string mlfb)
	{
		// Substring throws if mlfb is shorter than six characters; e.g. characters 4 and 5 being
		// "73" give "770730".
		var fileId = mlfb.Substring(startIndex: 4, length: 2);

		return fileId switch
		{
			"76" or "72" => "760720",
			"77" or "73" => "770730",
			"74" => "780740",
			_ => string.Empty,
		};
	}

	private static string? GetIWlanFileIdByMlfb(IProductService productService, string mlfb)
	{
		if (productService.IsMemberOfArticleGroup(mlfb: mlfb, groupName: "SCALANCE_W780"))
			return "780740";

		if (productService.IsMemberOfArticleGroup(mlfb: mlfb, groupName: "SCALANCE_W1788"))
			return "1788";

		return string.Empty;
	}

	/// <summary>
	/// A missing width or guard interval falls back to the plain DataTransferRate column; e.g.
	/// 40MHzPlus with 400 gives DataTransferRate_40MHz_400ns, and any other width or interval
	/// throws.
	/// </summary>
	public static string GetDataTransferRateColumnName11N(string channelWidth, int? guardInterval)
	{
		if (string.IsNullOrEmpty(value: channelWidth) || !guardInterval.HasValue)
			return "DataTransferRate";

		if (channelWidth == "WlanDistanceCalculator.Settings.ChannelWidth.20MHz")
		{
			if (guardInterval == 800)
				return "DataTransferRate_20MHz_800ns";

			if (guardInterval == 400)
				return "DataTransferRate_20MHz_400ns";
		}

		if (channelWidth == "WlanDistanceCalculator.Settings.ChannelWidth.40MHzMinus"
		    || channelWidth == "WlanDistanceCalculator.Settings.ChannelWidth.40MHzPlus")
		{
			if (guardInterval == 800)
				return "DataTransferRate_40MHz_800ns";

			if (guardInterval == 400)
				return "DataTransferRate_40MHz_400ns";
		}

		throw new Exception(message: "DataTransferColumnName11n not found");
	}

	public static string? GetFrequencyBandByIeeeStandard(string ieeeStandard)
	{
		// Only exact standard strings match; anything else yields an empty string rather than
		// null.
		return ieeeStandard switch
		{
			"802.11a" or "802.11na" or "802.11ac" => "WlanDistanceCalculator.Settings.FrequencyBand.5GHz",
			"802.11g" or "802.11ng" => "WlanDistanceCalculator.Settings.FrequencyBand.3GHz",
			_ => string.Empty,
		};
	}

	public static CsvReader GetReaderCountryList(ICsvResourceService csvResourceService)
	{
		var filenameCountrylist = "countrylist_SCALANCE";
		filenameCountrylist = csvResourceService.GetPathOfFile("IndustrialCommunication", filenameCountrylist);
		return CsvReader.CreateCsvReader(sourceFile: filenameCountrylist, withHeader: true);
	}

	private static CsvReader GetReaderDataRate(string fileNameDataRate)
	{
		return CsvReader.CreateCsvReader(sourceFile: fileNameDataRate, withHeader: true);
	}

	/// <summary>
	/// The channel is turned into text with the invariant-culture converter so it can be compared
	/// with the string CH column.
	/// </summary>
	public static bool HasAttributes(DataRow row, string country, string ieeeStandard, int channel)
	{
		return row.Field<string>(columnName: "COUNTRY") == country &&
		       row.Field<string>(columnName: "MODE") == ieeeStandard &&
		       row.Field<string>(columnName: "CH") == Cyravex.Base.Globalization.InvariantCultureConverter.IntToString(channel);
	}

	public static DataTable? GetDataTableForIdentificationSystems(ICsvResourceService csvResourceService, IdentDataTypes dataType, bool withHeader)
	{
		var filepath = csvResourceService.GetPathOfFile("IdentificationSystems", dataType.ToString());

		return CsvReader.CreateCsvReader(sourceFile: filepath, withHeader: withHeader, localeForCsv: null).GetCsvContent();
	}
}
