using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Axis.DomainModel;
using Shared.Motor.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.VoltageData;

namespace Shared.Motor.DomainServices.MotorVoltage;

/// <summary>
/// Represents a collection of all motor voltage datasets required to determine the appropriate motor voltage
/// for a given motor type and variant in accordance with current LH portfolio calculation rules.
/// </summary>
public class MotorVoltageData4SearchServices
{
    /// <summary>
    /// Exclusive section usage of unconstrained frequency converter series - there is no active not-terminated section.
    /// Then the frequencyConverter series is selected by user or has to be selected by the algorithm.
    /// The possible motor voltage based on the selected converter can and has to be calculated.
    /// The assumed converter is empty as there has been no frequency converter selected and assumed - the algorithms has to use the lowest fitting series.
    /// </summary>
    public bool IsFreqConvSelected { get; }
    /// <summary>
    /// Converter has been assumed already and is committed.
    /// </summary>
    public bool IsFreqConvAssumed { get; }

    /// <summary>
    /// Returns whether any motor voltage data is available.
    /// Covers selected/assumed/possibly committed data.
    /// </summary>
    public bool HasAnyVoltageData => this.PossibleMotorVoltageData.Any() || this.FixMotorVoltageData != null;

    /// <summary>
    /// Motor voltage or null, if it needs to be calculated based on the selected or assumed converter.
    /// </summary>
    /// <remarks>
    /// Field must not be public.
    /// </remarks>
    internal MotorVoltageData FixMotorVoltageData { get; }

    /// <summary>
    /// All possible motor voltages.
    /// Includes voltages with multiple estimated fitting converter series.
    /// Is empty if supply system is selected / a frequency converter has been already selected.
    /// </summary>
    /// <remarks>
    /// Field must not be public.
    /// </remarks>
    internal IReadOnlyList<MotorVoltageData> PossibleMotorVoltageData { get; }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="isFreqConvSelected">Specifies whether a selected frequency converter series is available.</param>
    /// <param name="fixMotorVoltageData">
    /// Existing and validated (EOptimalSolution) motor voltage data containing the frequency converter series id.
    /// This motor voltage data with the selected/assumed FC series id can be directly used for motor dimensioning and so on.
    /// NO check is done nor must be done that this matches the assumed frequency converter series id.
    /// Null, if possibleMotorVoltageData must be used.
    /// </param>
    /// <param name="possibleMotorVoltageData">
    /// Collection of possible motor voltage data calculated based on the possible frequency converter series ids.
    /// Empty list, if there is only a selectedFreqConvSeriesId or assumedFreqConvSeriesId,
    /// does not include any null or unset values.
    /// </param>
    public MotorVoltageData4SearchServices(bool isFreqConvSelected,
        MotorVoltageData? fixMotorVoltageData, 
        IReadOnlyList<MotorVoltageData> possibleMotorVoltageData)
    {
        FixMotorVoltageData = fixMotorVoltageData;
        // The list must exist, so HasAnyVoltageData and the LINQ lookups can rely on it; an empty
        // list is allowed.
        PossibleMotorVoltageData = possibleMotorVoltageData ?? throw new ArgumentNullException(nameof(possibleMotorVoltageData));

        IsFreqConvSelected = false;
        IsFreqConvAssumed = false;
        IsFreqConvSelected = isFreqConvSelected;
        if (!IsFreqConvSelected)
        {
            // A fixed dataset with a converter series id counts as assumed; a missing dataset,
            // missing series info or id −1 means nothing is assumed. This is only checked when
            // nothing is selected, so selected and assumed are never both true.
            IsFreqConvAssumed = !((fixMotorVoltageData?.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId ?? -1) == -1);
        }
    }

    /// <summary>
    /// Returns the selected/assumed motor voltage data as single information containing the optionally possible motor voltage information.
    /// </summary>
    /// <returns>Returns the selected/assumed motor voltage data as single information containing the possible motor voltage information.</returns>
    public MotorVoltageInformation GetMotorVoltageInformation()
    {
        (double? motorVoltage, int? freqConvSeriesId) = GetMotorVoltageDataForConcreteFreqConv();
        // Stays empty when a converter is selected, even if possible data was passed in.
        IReadOnlyList<MotorVoltageData> possibleMotorVoltageData = GetPossibleMotorVoltageData();
        
        return new MotorVoltageInformation(motorVoltage, freqConvSeriesId, possibleMotorVoltageData);
    }

    /// <summary>
    /// If a motor voltage which belongs to a concrete frequency converter series
    /// has been determined - either by selection or by assuming -
    /// this motor voltage is returned here.
    /// Otherwise an empty result is returned.
    /// </summary>
    /// <returns>
    /// If a motor voltage which belongs to a concrete frequency converter series
    /// has been determined - either by selection or assuming -
    /// and - importantly - belongs to a concrete motor series
    /// the corresponding motor voltage and frequency converter series are delivered.
    /// Otherwise an empty result is returned.
    /// </returns>
    private (double? motorVoltage, int? freqConvSeriesId) GetMotorVoltageDataForConcreteFreqConv()
    {
        if (IsFreqConvSelected || IsFreqConvAssumed)
        {
            // May return nulls if no fixed dataset exists even though a converter is flagged as
            // selected.
            return (FixMotorVoltageData?.MotorTerminalVoltage, FixMotorVoltageData?.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId);
        }

        return (null, null);
    }

    /// <summary>
    /// Returns all possible motor voltage data.
    /// </summary>
    /// <returns>
    /// Returns all possible motor voltage data.
    /// In case no frequency converter series has been selected and assumed,
    /// the list can be empty but not null.
    /// </returns>
    private IReadOnlyList<MotorVoltageData> GetPossibleMotorVoltageData()
    {
        // Possible voltages only matter while the converter is still open; once selected, only the
        // fixed voltage applies.
        if (!IsFreqConvSelected)
        {
            return PossibleMotorVoltageData;
        }

        return new List<MotorVoltageData>();
    }

    /// <summary>
    /// Returns the appropriate motor voltage for the to be consume motor series,
    /// selected/assumed/possibly committed frequency converter combination
    /// and optionally the operational data frequency converter.
    /// </summary>
    /// <param name="motorSeriesId">Id of a motor series</param>
    /// <param name="operationalDataFreqConvSeriesId">
    /// Frequency converter series id which shall or must have been
    /// the used frequency converter series id by the operational data.
    /// </param>
    /// <param name="combinations">Frequency converter motor combinations data.</param>
    /// <param name="selectedFcSeriesInPortfolio">Selected frequency converter series data in the LH-portfolio.</param>
    public MotorVoltageData? GetMotorVoltageDataForMotorDimensioning(int motorSeriesId,
        int? operationalDataFreqConvSeriesId, List<MotorFreqConvCombinationData>? combinations,
        IReadOnlyList<ConverterSeriesInfo> selectedFcSeriesInPortfolio)
    {
        MotorVoltageData? voltageData = null;

        // Only a fixed dataset that passes the combination check is copied. The copy keeps the
        // shared fixed instance from being handed out.
        if (IsSelectedOrAssumedFreqConvCombinable(combinations, selectedFcSeriesInPortfolio))
        {
            voltageData = new MotorVoltageData(
                FixMotorVoltageData!.MotorSeriesId,
                FixMotorVoltageData.MotorTerminalVoltage,
                FixMotorVoltageData.MotorTerminalVoltageWithStf,
                FixMotorVoltageData.DcLinkVoltage,
                FixMotorVoltageData.AssumedOrSelectedFreqConvSeriesInfo);
        }

        // There is a selected / assumed motor voltage available, but it does not fit to a given FreqConvSeriesId.
        if (voltageData != null && operationalDataFreqConvSeriesId.HasValue &&
            operationalDataFreqConvSeriesId != voltageData.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId)
        {
            // If operationalData is not null, then the existing and valid voltageData (= fixMotorVoltageData)
            // has to have a frequency converter series. And this has to be the preferred and required for the operational data.
            return null;
        }

        // Calculate motor voltage data based on possible motor voltage data for possible concrete frequency converter series ids.
        if (voltageData == null)
        {
            // Prefers the entry whose converter matches the operational data. When
            // operationalDataFreqConvSeriesId is null, this matches entries without a converter
            // series id.
            IEnumerable<MotorVoltageData> res = this.PossibleMotorVoltageData.Where(x => x.MotorSeriesId == motorSeriesId);
            voltageData = res.FirstOrDefault(x => x.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId == operationalDataFreqConvSeriesId)
                        ?? res.FirstOrDefault(); // if no voltage data matches operationalDataFreqConvSeriesId then take the first voltage data available for the motor series.
        }

        return voltageData;
    }

    /// <summary>
    /// Tests the selection/assumption and combination of frequency converter and motor.
    /// </summary>
    /// <param name="combinations">Frequency converter motor combinations data.</param>
    /// <param name="selectedFcSeriesInPortfolio">Selected frequency converter series data in the LH-portfolio.</param>
    /// <returns>
    /// True, if there is a defined motor voltage and
    /// -> a frequency converter has been selected in LH-portfolio
    /// -> or a frequency converter has been assumed and there is a combination data set.
    /// False, otherwise
    /// </returns>
    private bool IsSelectedOrAssumedFreqConvCombinable(List<MotorFreqConvCombinationData>? combinations,
        IReadOnlyList<ConverterSeriesInfo> selectedFcSeriesInPortfolio)
    {
        // A selected converter is accepted without checking combinations or the portfolio.
        if ((IsFreqConvSelected) && (FixMotorVoltageData != null))
        {
            return true;
        }

        // Without combination data an assumed converter cannot be confirmed.
        if (combinations == null)
        {
            return false;
        }
        
        // −1 stands for no assumed series and is expected not to match any portfolio entry.
        int fcSeriesId = FixMotorVoltageData?.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId ?? -1;
        if (selectedFcSeriesInPortfolio.All(x => x.SeriesId != fcSeriesId))
        {
            return false;
        }
        
        // An assumed converter needs at least one combination entry; the list contents are not
        // checked further.
        return IsFreqConvAssumed && combinations.Any();
    }
}
