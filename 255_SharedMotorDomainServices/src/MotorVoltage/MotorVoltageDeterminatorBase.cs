using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.Interfaces;

namespace Shared.Motor.DomainServices.MotorVoltage;

/// <summary>
/// Does the voltage related, calculations for the motors.
/// </summary>
public abstract class MotorVoltageDeterminatorBase : EqualityComparerBase<MotorVoltageDeterminator>
{
	/// <summary>
	/// The <see cref="IDBAdapterForSysConstr"/>.
	/// </summary>
	private IDBAdapterForSysConstr DbAdapterForSysConstr { get; }

	/// <summary>
	/// Initializes a new instance of the <see cref="MotorVoltageDeterminatorBase"/> class.
	/// </summary>
	/// <param name="dbAdapterForSysConstr">The <see cref="IDBAdapterForSysConstr"/>.</param>
	protected MotorVoltageDeterminatorBase(IDBAdapterForSysConstr dbAdapterForSysConstr)
	{
		// Assigned before the null check, but the throw still stops construction, so the null
		// value never escapes.
		DbAdapterForSysConstr = dbAdapterForSysConstr;

		if (dbAdapterForSysConstr == null)
		{
			throw new ArgumentNullException(nameof(dbAdapterForSysConstr));
		}
	}

	/// <summary>
	/// Gets all relevant voltage combinations for the related motor for the filtering services.
	/// </summary>
	public IReadOnlyList<MotorVoltageData> CalculateAllRelevantMotorVoltageDataSets(
		IReadOnlyList<int> motorSeries,
		IConverterDataProvider converterDataProvider)
	{
		ArgumentNullException.ThrowIfNull(converterDataProvider);

		var retListVoltData = new List<MotorVoltageData>();

		// Assign relevant fcSeries to rotary/linear n-series
		if (motorSeries is not { Count: > 0 })
			return retListVoltData;

		var relevantFreqConverterSeriesInfos = converterDataProvider.GetRelevantConverterSeriesInfos();
		// No relevant converter series means no combinations, even though the per-series
		// calculation could fall back to supply voltage.
		if (relevantFreqConverterSeriesInfos.Count == 0)
			return retListVoltData;

		foreach (var motorSeriesId in motorSeries)
		{
			// If motor series id is already in VoltageData, do not calculate again
			if (retListVoltData.Any(x => x.MotorSeriesId == motorSeriesId))
				continue;

			var oneMsVoltRetList = CalculateMotorVoltageDataForMotorSeriesId(motorSeriesId, -1, converterDataProvider);

			// add combinations of one series to all series's combinations
			retListVoltData.AddRange(oneMsVoltRetList);
		}

		return retListVoltData;
	}

	/// <summary>
	/// Gets the relevant voltage data for the filtering service.
	/// </summary>
	public MotorVoltageData4SearchServices CalculateMotorVoltageData4SearchService(IReadOnlyList<int> motorSeries,
		IConverterDataProvider converterDataProvider)
	{
		ArgumentNullException.ThrowIfNull(converterDataProvider);

		// Unselected converter series returns -1
		// --> This does not make sense to select a converter series for a queried motor,
		// because search for a properly combined is intended.
		// -> The selected motor in UI is searched only for visualization of the status at the results in UI.
		var fcSeriesIdToUse = converterDataProvider.GetSelectedConverterSeriesId() ?? -1;

		// isConvSeriesSelected is false, if fcSeriesIdToUse is -1 / unselected
		var fixVoltageData4Fc = GetFixVoltageDataForFcSeriesId(fcSeriesIdToUse, converterDataProvider);
		// Both a missing fixed voltage and no selected converter trigger the full calculation, so
		// a selected series that is not relevant still yields all combinations.
		bool isConvSeriesSelected = converterDataProvider?.IsConverterSelected() ?? false;

		var relMotorVoltageData = new List<MotorVoltageData>();

		if (fixVoltageData4Fc == null || !isConvSeriesSelected)
		{
			// The cast works because CalculateAllRelevantMotorVoltageDataSets always returns a
			// List; changing that return type would make this null.
			relMotorVoltageData = CalculateAllRelevantMotorVoltageDataSets(motorSeries, converterDataProvider) as List<MotorVoltageData>;
		}

		return new MotorVoltageData4SearchServices(isConvSeriesSelected,
			fixVoltageData4Fc,
			relMotorVoltageData);
	}

	/// <summary>
	/// Gets the voltages for the related converter series id and the relevant voltage data sets.
	/// </summary>
	/// <param name="motorSeriesId">Represents the relevant motor series id.</param>
	/// <param name="converterDataProvider">The <see cref="IConverterDataProvider"/>.</param>
	/// <returns>Returns the <see cref="IMotorOrDriveSystemVoltageInformation"/>.</returns>
	public IMotorOrDriveSystemVoltageInformation GetMotorVoltageInformationFromSupplyVoltage(
		int motorSeriesId,
		IConverterDataProvider converterDataProvider)
	{
		ArgumentNullException.ThrowIfNull(converterDataProvider);

		// Set the base voltage values
		MotorVoltageData motVoltData = GetMotorVoltageDataFromSupplyVoltage(motorSeriesId, converterDataProvider);

		var mostValueableCombination = new List<MotorVoltageData>();
		// A null series id asks the provider for supply-based voltages; a null result falls back
		// to 0.0 terminal voltage.
		var motVoltage = converterDataProvider.GetVoltagesForConverterSeriesId(null);

		mostValueableCombination.Add(motVoltData);

		// -1 marks that no converter series applies to this information.
		return new MotorVoltageInformation(motVoltage?.TerminalVoltage ?? 0.0,
			-1,
			mostValueableCombination);
	}

	/// <summary>
	/// Calculates the terminalVoltage with STF, if available, from supply voltage for the related combinations of motor and converter series id.
	/// </summary>
	/// <param name="motorSeries">Represents the collection of the motor series ids.</param>
	/// <param name="converterDataProvider">The <see cref="IConverterDataProvider"/>.</param>
	/// <returns>Returns the <see cref="IReadOnlyList{T}"/>.</returns>
	public IReadOnlyList<MotorVoltageData> CalculateMotorVoltageDataSetFromSupplyVoltage(
		IReadOnlyList<int> motorSeries,
		IConverterDataProvider converterDataProvider)
	{
		ArgumentNullException.ThrowIfNull(converterDataProvider);

		var voltageData = new List<MotorVoltageData>();
		// A null motorSeries throws here; each id gets one entry, duplicates included.
		foreach (int motorSeriesId in motorSeries)
		{
			MotorVoltageData motVoltData =
				GetMotorVoltageDataFromSupplyVoltage(motorSeriesId, converterDataProvider);
			voltageData.Add(motVoltData);
		}

		return voltageData;
	}

	/// <summary>
	/// Gets one <see cref="MotorVoltageData"/> for the given <see cref="motorSeriesId"/> with the values of the supply voltages.
	/// </summary>
	/// <param name="motorSeriesId">Represents the relevant motor series id.</param>
	/// <param name="converterDataProvider">Represents the <see cref="IConverterDataProvider"/> for getting the supply voltage values.</param>
	internal static MotorVoltageData GetMotorVoltageDataFromSupplyVoltage(int motorSeriesId, IConverterDataProvider converterDataProvider)
	{
		var calcVoltages = converterDataProvider.GetVoltagesForConverterSeriesId(null);
		// Missing voltages become 0.0 for terminal and DC-link voltage, while the STF voltage and
		// converter info stay null.
		return new MotorVoltageData(
			motorSeriesId,
			calcVoltages?.TerminalVoltage ?? 0.0,
			calcVoltages?.TerminalVoltageWithStf,
			calcVoltages?.DcLinkVoltage ?? 0.0,
			calcVoltages?.ConverterSeriesInfo);
	}

	/// <summary>
	/// Gets the <see cref="MotorVoltageData"/> for the given <see cref="fcSeriesId"/>
	/// </summary>
	/// <param name="fcSeriesId">The frequency converter series id which is used to get the <see cref="MotorVoltageData"/>.</param>
	/// <param name="converterDataProvider">Is the <see cref="IConverterDataProvider"/>.</param>
	/// <returns>Returns the corresponding <see cref="MotorVoltageData" />.</returns>
	internal MotorVoltageData GetFixVoltageDataForFcSeriesId(int fcSeriesId, IConverterDataProvider converterDataProvider)
	{
		ArgumentNullException.ThrowIfNull(converterDataProvider);

		// -1 is the "no converter series selected" marker used throughout this class.
		if (fcSeriesId == -1) return null;

		var fcSeriesInfos = converterDataProvider.GetRelevantConverterSeriesInfos();
		// A series that is not among the relevant ones has no fixed voltage, even if the provider
		// could calculate it.
		if (fcSeriesInfos.All(x => x.SeriesId != fcSeriesId))
			return null;

		var calcVoltages = converterDataProvider.GetVoltagesForConverterSeriesId(fcSeriesId);

		if (calcVoltages != null)
			return new MotorVoltageData(calcVoltages);

		return null;
	}

	/// <summary>
	/// Does the complete voltage calculation for the current selections.
	/// </summary>
	/// <returns>Returns the duty voltage for given combination of motor and converter series.</returns>
	internal MotorVoltageData CalculateMotorVoltageDataUsingFreqConv(
		int motorSeriesId,
		int freqConvSeriesId,
		IConverterDataProvider converterDataProvider)
	{
		// The current combination of converter series id and motor series id:
		ArgumentNullException.ThrowIfNull(converterDataProvider);

		// An unavailable requested series returns a placeholder with 0 V and an empty name, so
		// callers still see which series was asked for.
		if (freqConvSeriesId != -1 && !converterDataProvider.IsConverterSeriesAvailable(freqConvSeriesId))
		{
			return new MotorVoltageData(
				motorSeriesId,
				0d,
				null,
				0d,
				new ConverterSeriesInfo(freqConvSeriesId, string.Empty));
		}

		var motorVoltageData =
			CalculateMotorVoltageDataForMotorSeriesId(motorSeriesId, freqConvSeriesId, converterDataProvider);

		// The combination, that was calculated with the selected converter series id is the searched one:
		// If no converter series is selected, take the calculated one.
		// 1) The searched VoltageData WITH selected fcSeriesId
		return motorVoltageData.FirstOrDefault(x => x.AssumedOrSelectedFreqConvSeriesInfo
			?.SeriesId == freqConvSeriesId || freqConvSeriesId == -1)
			 // 2) No search for a voltage data is performed, the first one is taken.
			 ?? motorVoltageData.FirstOrDefault();
	}

	/// <summary>
	/// Gets all combinations of converter and motor voltages for a given motorSeriesId.
	/// </summary>
	/// <param name="motorSeriesId">Represents the motor series id.</param>
	/// <param name="defaultFreqConvSeriesId">(Optional) represents the default frequency converter series id. Is -1 in case of not selected, or unknown.</param>
	/// <param name="converterDataProvider">Represents the <see cref="IConverterDataProvider" />.</param>
	/// <returns>The related <see cref="MotorVoltageData" />.</returns>
	[SuppressMessage("Design", "CA1002:Do not expose generic lists", Justification = "<Pending>")]
	internal List<MotorVoltageData> CalculateMotorVoltageDataForMotorSeriesId(int motorSeriesId,
		int defaultFreqConvSeriesId,
		IConverterDataProvider converterDataProvider)
	{
		ArgumentNullException.ThrowIfNull(converterDataProvider);

		var relevantFreqConverterSeriesInfos = converterDataProvider.GetRelevantConverterSeriesInfos();

		var converterSeriesIdsFromMotorSeriesId = GetConverterSeriesIdsFromMotorSeriesId(motorSeriesId,
			defaultFreqConvSeriesId,
			relevantFreqConverterSeriesInfos);

		var retListVoltData =
			new List<MotorVoltageData>();

		foreach (var convSeriesId in converterSeriesIdsFromMotorSeriesId)
		{
			CalculatedVoltages voltageForFreqConverter =
				converterDataProvider.GetVoltagesForConverterSeriesId(convSeriesId);
			// combination FcSeries-MotSeries
			retListVoltData.Add(new MotorVoltageData(motorSeriesId,
				voltageForFreqConverter?.TerminalVoltage ?? 0.0,
				voltageForFreqConverter?.TerminalVoltageWithStf,
				voltageForFreqConverter?.DcLinkVoltage ?? 0.0,
				voltageForFreqConverter?.ConverterSeriesInfo));
		}

		// With no allowed converter series, one entry based on supply voltage is added, so the
		// result is never empty.
		if (converterSeriesIdsFromMotorSeriesId.Count == 0)
		{
			// If there is no converter available
			CalculatedVoltages voltageForFreqConverter = converterDataProvider.GetVoltagesForConverterSeriesId(null);

			retListVoltData.Add(new MotorVoltageData(motorSeriesId,
				voltageForFreqConverter?.TerminalVoltage ?? 0.0,
				voltageForFreqConverter?.TerminalVoltageWithStf,
				voltageForFreqConverter?.DcLinkVoltage ?? 0.0,
				voltageForFreqConverter?.ConverterSeriesInfo));
		}

		return retListVoltData;
	}

	/// <summary>
	/// Gets the converter series ids for just one motor series id.
	/// If the <see cref="defaultFreqConvSeriesId"/> is available for the related motor series id, only it is used.
	/// </summary>
	/// <param name="rotaryMotorSeriesId">Represents the series id of the relevant motor. It can be a rotary motor series id, or a linear motor series id.</param>
	/// <param name="defaultFreqConvSeriesId">(Optional) Represents the selected converter series id. If any input value for converter series id is given, and it is available for the related motor series id,
	/// this one is used. in any other case, all available combinations are taken.</param>
	/// <param name="relevantFreqConverterSeriesInfos">Represents the available converter series.</param>
	/// <returns>Returns the suiting converter series ids, which are available and suiting for the motor series id.</returns>
	[SuppressMessage("Design", "CA1002:Do not expose generic lists", Justification = "<Pending>")]
	internal List<int> GetConverterSeriesIdsFromMotorSeriesId(int rotaryMotorSeriesId,
		int defaultFreqConvSeriesId,
		IReadOnlyList<ConverterSeriesInfo> relevantFreqConverterSeriesInfos)
	{
		IReadOnlyList<MotorFreqConvSeriesIdCombination> availableMotorFreqConvCombinations =
			DbAdapterForSysConstr.GetAvailableMotorFreqConvCombinations();

		// availableMotorFreqConvCombinations can not be null, at least an empty list is returned.
		ArgumentNullException.ThrowIfNull(availableMotorFreqConvCombinations);

		// The default fc series is allowed for the motor series
		// --> use the selected converter series id:
		if (IsFcSeriesIdAllowedForMotorSeriesId(defaultFreqConvSeriesId, rotaryMotorSeriesId, availableMotorFreqConvCombinations))
		{
			return new List<int> { defaultFreqConvSeriesId };
		}

		// The selected converter series is not allowed with the given motor series id.
		// --> takes all fitting ones, possibly none.
		var fittingFcSeriesIds = GetFittingFcSeriesIds(rotaryMotorSeriesId,
			relevantFreqConverterSeriesInfos,
			availableMotorFreqConvCombinations);

		return fittingFcSeriesIds;
	}

	/// <summary>
	/// Gets the first converter series id, for which an entry with the given motor series id exists in the given combinations.
	/// </summary>
	/// <param name="motorSeriesId">The motor series id which is relevant for the criteria.</param>
	/// <param name="relevantFreqConverterSeriesInfos">Represents the relevant <see cref="ConverterSeriesInfo" /> instances.</param>
	/// <param name="combinations">Represents the available combinations.</param>
	/// <returns>Returns the first fitting fc series id for the given motor series id, null in any other case.</returns>
	internal int? GetFirstFittingFcSeriesId(int motorSeriesId,
		IReadOnlyList<ConverterSeriesInfo> relevantFreqConverterSeriesInfos,
		IReadOnlyList<MotorFreqConvSeriesIdCombination> combinations)
	{
		ArgumentNullException.ThrowIfNull(relevantFreqConverterSeriesInfos);

		// Order follows relevantFreqConverterSeriesInfos, so "first" depends on the provider's
		// ordering.
		foreach (var fcSeriesInfo in relevantFreqConverterSeriesInfos)
		{
			if (combinations.Any(x => x.MotorSeriesId == motorSeriesId && x.FreqConvSeriesId == fcSeriesInfo.SeriesId))
			{
				return fcSeriesInfo.SeriesId;
			}
		}

		return null;
	}

	/// <summary>
	/// Gets all fitting converter series id, for the given motor series id.
	/// </summary>
	/// <param name="motorSeriesId">The subjected motor series id.</param>
	/// <param name="relevantFreqConverterSeriesInfos">A list of all possible <see cref="ConverterSeriesInfo" /> instances.</param>
	/// <param name="combinations">A list of all possible <see cref="MotorFreqConvSeriesIdCombination" /> instances.</param>
	/// <returns>Returns a list of all suiting, fitting converter series ids for the given motor series id.</returns>
	[SuppressMessage("Design", "CA1002:Do not expose generic lists", Justification = "<Pending>")]
	internal static List<int> GetFittingFcSeriesIds(int motorSeriesId,
		IReadOnlyList<ConverterSeriesInfo> relevantFreqConverterSeriesInfos,
		IReadOnlyList<MotorFreqConvSeriesIdCombination> combinations)
	{
		ArgumentNullException.ThrowIfNull(relevantFreqConverterSeriesInfos);

		var retList = new List<int>();
		// Result order follows relevantFreqConverterSeriesInfos; a series listed twice there is
		// added twice.
		foreach (var fcSeriesInfo in relevantFreqConverterSeriesInfos)
		{
			if (combinations.Any(x => x.MotorSeriesId == motorSeriesId && x.FreqConvSeriesId == fcSeriesInfo.SeriesId))
			{
				retList.Add(fcSeriesInfo.SeriesId);
			}
		}

		return retList;
	}

	internal bool IsFcSeriesIdAllowedForMotorSeriesId(int fcSeriesId, int motorSeriesId, IReadOnlyList<MotorFreqConvSeriesIdCombination> combinations)
	{
		// -1 never matches a combination, even if the data held such an entry.
		if (fcSeriesId == -1)
		{
			return false;
		}

		return combinations.Any(x => x.MotorSeriesId == motorSeriesId && x.FreqConvSeriesId == fcSeriesId);
	}
}
