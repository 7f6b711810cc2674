/*
 * Finds the maximum permissible motor cable length for a motor module in the motor-module
 * database. An external module goes through the computation inherited from
 * PermissibleCableLengthProvider, and the protected override supplies that computation's database
 * lookup from an order number, short options, filters and output options. An internal module
 * instead queries its stored order number directly, with no options, no filters and output options
 * marked as not relevant. Clone, Equals and GetHashCode work on the constructor inputs.
 */
using Shared.Cable.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Converter.DomainServices.Common.PermissibleLengthProvider;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainServices.Interfaces.Database;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainServices.MotorModule.IConverterDomainServicesImplementation;

public class MMPermissibleCableLengthProvider(IDBAdapterForMotorModules dbAdapterForMotorModules, IConfigurator configurator, IConfigInputBuilder configInput,
    int lineVoltage, bool isInternal, string internalMomoOrderNumber) : PermissibleCableLengthProvider(configurator, configInput, lineVoltage), IPermissibleCableLengthProvider
{
    private IDBAdapterForMotorModules DbAdapterForMotorModules { get; } = dbAdapterForMotorModules;
    private bool IsInternal { get; } = isInternal;
    private string InternalMomoOrderNumber { get; } = internalMomoOrderNumber;

    public SZDouble? GetPermissibleCableLength(bool isShielded)
    {
        // Internal modules skip the inherited computation and use the fixed order number given to
        // the constructor.
        if (IsInternal)
        {
            return GetPermissibleCableLengthForInternalMomo(isShielded);
        }

        return GetPermissibleCableLengthInternal(isShielded);
    }

    protected override int? GetPermissibleCableLength(OrderNumberOperations orderNumberOperations, int lineVoltage, InternalFilterTypes internalFilter, ExternalFilterTypes externalFilter, IList<OutputOptions> outputOptions, bool isShielded)
    {
        // A null orderNumberOperations sends null for both the order number and the short options
        // to the adapter.
        return DbAdapterForMotorModules.GetCableLengthMax(orderNumberOperations?.GetOrderNumber(), orderNumberOperations?.GetShortOptionsAsString(), lineVoltage, internalFilter, externalFilter, outputOptions, isShielded);
    }

    private SZDouble? GetPermissibleCableLengthForInternalMomo(bool isShielded)
    {
        // An empty option string, no internal or external filter and a single NotRelevant output
        // option describe a bare internal module to the lookup.
        var val = DbAdapterForMotorModules.GetCableLengthMax(InternalMomoOrderNumber, 
            string.Empty, 
            LineVoltage, 
            InternalFilterTypes.NoInternalFilter, 
            ExternalFilterTypes.NoExternalFilter, 
            [OutputOptions.NotRelevant],
            isShielded);

        // A missing database value stays null rather than becoming 0; for example 150 becomes
        // SZDouble 150.
        return val.HasValue ? new SZDouble(val.Value) : null;
    }

    public IPermissibleCableLengthProvider Clone()
    {
        // The new provider shares the adapter, the configurator and the config input builder with
        // this one instead of copying them.
        return new MMPermissibleCableLengthProvider(DbAdapterForMotorModules, Configurator, ConfigInputBuilder, LineVoltage, IsInternal, InternalMomoOrderNumber);
    }

    /// <summary>
    /// Compares every constructor input except the database adapter, which is also left out of
    /// GetHashCode below.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (this == obj) { return true; }
        if (obj is not MMPermissibleCableLengthProvider other) { return false; }

        if (LineVoltage != other.LineVoltage) { return false; }
        if (!Configurator.Equals(other.Configurator)) { return false; }
        if (!ConfigInputBuilder.Equals(other.ConfigInputBuilder)) { return false; }
        if (IsInternal != other.IsInternal) { return false; }
        if (InternalMomoOrderNumber != other.InternalMomoOrderNumber) { return false; }

        return true;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(Configurator, ConfigInputBuilder, LineVoltage, IsInternal, InternalMomoOrderNumber);
    }
}
