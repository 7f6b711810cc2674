/*
 * Returns the maximum cable length for a converter in a drive system by reading filter and output
 * choices out of a configuration status and passing them, with order number, line voltage and
 * shielding, to the frequency-converter database adapter. Holds no state besides the adapter, and
 * every instance of the type compares equal to every other.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainServices.Common.ConfigurationConsequences;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Converter.DomainServices.FrequencyConverter.IConverterDomainServicesImplementation;

public class FCPermissibleCableLengthProvider4DriveSystem(IDBAdapterForFreqConv dBAdapterForFreqConv) : EqualityComparerBase<FCPermissibleCableLengthProvider4DriveSystem>, IFCPermissibleCableLengthProvider4DriveSystem
{
    private IDBAdapterForFreqConv DBAdapterForFreqConv { get; } = dBAdapterForFreqConv;

    public int? GetPermissibleCableLength(OrderNumberOperations? orderNumberOperations, int lineVoltage, IConfigurationStatus? converterConfigurationStatus, bool isShielded)
    {
        ConverterConfigurationConsequences? converterConfigurationConsequences =
            ExtractConverterConfigurationConsequences.ExtractDimensioningData(converterConfigurationStatus?.ConfigurationConsequence);

        // A null status or missing consequences fall back to no internal filter and no external
        // filter.
        InternalFilterTypes internalFilter = (InternalFilterTypes?)converterConfigurationConsequences?.InternalFilterType ?? InternalFilterTypes.NoInternalFilter;
        ExternalFilterTypes externalFilter = (ExternalFilterTypes?)converterConfigurationConsequences?.ExternalFilterType ?? ExternalFilterTypes.NoExternalFilter;
        // The list always holds one entry, the output reactor or filter type or NotRelevant when
        // absent; VPM is appended only when SelectedVpm is true, so a configured output reactor
        // with VPM gives two entries.
        IList<OutputOptions>? outputOptions = new List<OutputOptions>()
        {
            (OutputOptions?)converterConfigurationConsequences?.OutputReactorOrFilterType ?? OutputOptions.NotRelevant,
        };

        if (converterConfigurationConsequences?.SelectedVpm == true)
        {
            outputOptions.Add(OutputOptions.VPM);
        }

        return DBAdapterForFreqConv.GetCableLengthMax(orderNumberOperations?.GetOrderNumber(), orderNumberOperations?.GetShortOptionsAsString(), lineVoltage, internalFilter, externalFilter, outputOptions, isShielded);
    }

    public override bool Equals(object? obj)
    {
        if (this == obj)
        {
            return true;
        }

        // The adapter is not compared: any other instance of this type counts as equal.
        if (obj is not FCPermissibleCableLengthProvider4DriveSystem)
        {
            return false;
        }

        return true;
    }

    public IFCPermissibleCableLengthProvider4DriveSystem Clone()
    {
        return new FCPermissibleCableLengthProvider4DriveSystem(DBAdapterForFreqConv);
    }

    public override int GetHashCode()
    {
        // A constant hash keeps all instances hashing alike, matching Equals, which treats them
        // all as equal.
        return 4711;
    }
}
