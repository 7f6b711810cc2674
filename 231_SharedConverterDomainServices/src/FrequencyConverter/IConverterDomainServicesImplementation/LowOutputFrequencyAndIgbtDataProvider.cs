/*
 * Supplies derating data for low output frequencies and IGBT curves to
 * BaseLowOutputFrequencyAndIgbtDataProvider. The base class gets the converter and motor data, and
 * the two lookup overrides pass an IGBT type number straight to the frequency-converter database
 * adapter. Clone and equality treat that adapter as a shared service and not as part of the value.
 */
using Shared.Common.DomainModel;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.IConverterDomainServicesImplementation;
using Shared.Motor.DomainServices.Interfaces;

namespace Shared.Converter.DomainServices.FrequencyConverter.IConverterDomainServicesImplementation;

public sealed class LowOutputFrequencyAndIgbtDataProvider(
    IDBAdapterForFreqConv dbAdapterForFreqConv,
    IConverterDataProvider converterData,
    IMotorData4ConverterDimensioning motorData) :
    BaseLowOutputFrequencyAndIgbtDataProvider(converterData, motorData),
    IEquatable<LowOutputFrequencyAndIgbtDataProvider>
{
    /// <summary>
    /// Kept in a named field so that Clone can hand the same adapter instance to the copy.
    /// </summary>
    private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv = dbAdapterForFreqConv;

#pragma warning disable CA1716
    protected override IReadOnlyList<LowOutputFrequencyDeratingData> GetLowOutputFrequencyDeratingByIgbtType(
        int igbtType)
    {
        return _dbAdapterForFreqConv.GetLowOutputFrequencyDeratingByIgbtType(igbtType);
    }
#pragma warning restore CA1716

    protected override IgbtDeratingCurves GetIgbtDeratingCurvesByType(int igbtType)
    {
        return _dbAdapterForFreqConv.GetIgbtDeratingCurvesByType(igbtType);
    }

    public override ILowOutputFrequencyAndIgbtDataProvider Clone()
    {
        // The adapter is shared with the copy, while the converter and motor data are copied
        // through CloneSafe.
        return new LowOutputFrequencyAndIgbtDataProvider(_dbAdapterForFreqConv,
                                                         ConverterData.CloneSafe(),
                                                         MotorData.CloneSafe<IMotorData4ConverterDimensioning>());
    }

    #region Equatable

    public override bool Equals(object? obj)
    {
        return Equals(obj as LowOutputFrequencyAndIgbtDataProvider);
    }

    /// <summary>
    /// The adapter is ignored, so two providers that hold equal converter and motor data are equal
    /// even when they use different database adapters.
    /// </summary>
    public bool Equals(LowOutputFrequencyAndIgbtDataProvider? other)
    {
        if (other == null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        if (!ObjectExtensions.ObjectsEqual(ConverterData, other.ConverterData))
        {
            return false;
        }

        if (!ObjectExtensions.ObjectsEqual(MotorData, other.MotorData))
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        // Uses the same two members that Equals compares and leaves out the adapter as well.
        return HashCode.Combine(ConverterData, MotorData);
    }

    #endregion
}
