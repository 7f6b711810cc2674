/*
 * Works out the permissible cable length for a frequency converter through a shared base class,
 * whose protected lookup is overridden here to ask the frequency-converter database adapter for
 * the maximum length. The public method only passes the shielding flag to the base helper. Clone
 * builds a new provider from the same adapter, configurator, input builder and line voltage, and
 * equality compares line voltage, configurator and input builder.
 */
using System;
using System.Collections.Generic;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainServices.Common.PermissibleLengthProvider;
using Shared.Converter.DomainServices.Interfaces.Database;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainServices.FrequencyConverter.IConverterDomainServicesImplementation;

public class FCPermissibleCableLengthProvider(IDBAdapterForFreqConv dbAdapterForFreqConv, IConfigurator configurator, IConfigInputBuilder configInput, int lineVoltage) : PermissibleCableLengthProvider(configurator, configInput, lineVoltage), IPermissibleCableLengthProvider, ICloneable<IPermissibleCableLengthProvider>
{
    private IDBAdapterForFreqConv DbAdapterForFreqConv { get; } = dbAdapterForFreqConv;

    public SZDouble? GetPermissibleCableLength(bool isShielded) => GetPermissibleCableLengthInternal(isShielded);

    /// <summary>
    /// When orderNumberOperations is null, both the order number and the short options reach the
    /// adapter as null.
    /// </summary>
    protected override int? GetPermissibleCableLength(OrderNumberOperations? orderNumberOperations, int lineVoltage, InternalFilterTypes internalFilter, ExternalFilterTypes externalFilter, IList<OutputOptions> outputOptions, bool isShielded) => DbAdapterForFreqConv.GetCableLengthMax(orderNumberOperations?.GetOrderNumber(), orderNumberOperations?.GetShortOptionsAsString(), lineVoltage, internalFilter, externalFilter, outputOptions, isShielded);

    public IPermissibleCableLengthProvider Clone() => new FCPermissibleCableLengthProvider(DbAdapterForFreqConv, Configurator, ConfigInputBuilder, LineVoltage);

    #region Equals

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not FCPermissibleCableLengthProvider other)
        {
            return false;
        }

        if (LineVoltage != other.LineVoltage)
        {
            return false;
        }

        // The database adapter is not compared, so providers over different adapters but equal
        // line voltage, configurator and input builder count as equal; GetHashCode combines the
        // same three values.
        if (!Configurator.Equals(other.Configurator))
        {
            return false;
        }

        if (!ConfigInputBuilder.Equals(other.ConfigInputBuilder))
        {
            return false;
        }
        
        return true;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(Configurator, ConfigInputBuilder, LineVoltage);
    }

    #endregion
}
