/*
 * Creates the permissible-cable-length provider for one axis, choosing the frequency-converter
 * implementation for single-axis drives and the motor-module implementation otherwise. It first
 * checks the axis and the culture, then reads the supply voltage and drive type from the axis
 * portfolio settings. It then builds the matching configuration input builder for the axis and
 * hands it to the provider together with the database adapter and the configurator.
 */
using System;
using System.Globalization;

using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;

using FCPermissibleCableLengthProvider = Shared.Converter.DomainServices.FrequencyConverter.IConverterDomainServicesImplementation.FCPermissibleCableLengthProvider;
using MMPermissibleCableLengthProvider = Shared.Converter.DomainServices.MotorModule.IConverterDomainServicesImplementation.MMPermissibleCableLengthProvider;

namespace Desktop.Converter.Infrastructure.Factories.Common;

public class PermissibleCableLengthProviderFactory : IPermissibleCableLengthProviderFactory
{
    private IConfigInputBuilderFactory ConverterConfigInputBuilderFactory { get; }
    private IConfigurator Configurator { get; }
    public IReadOnlyProject Project { get; }
    private IDBAdapterForMotorModules DbAdapterForMotorModules { get; }
    private IDBAdapterForFreqConv DbAdapterForFreqConv { get; }

    public PermissibleCableLengthProviderFactory(IReadOnlyProject project,
        IDBAdapterForMotorModules dbAdapterForMotorModules, IDBAdapterForFreqConv dbAdapterForFreqConv,
        IConfigInputBuilderFactory converterConfigInputBuilderFactory, IConfigurator configurator)
    {
        Project = project;
        DbAdapterForMotorModules = dbAdapterForMotorModules;
        DbAdapterForFreqConv = dbAdapterForFreqConv;
        ConverterConfigInputBuilderFactory = converterConfigInputBuilderFactory;
        Configurator = configurator;
    }

    public IPermissibleCableLengthProvider GetPermissibleCableLengthProvider(string axisId, CultureInfo culture)
    {
        var axis = Project.GetAxis(axisId);
        if (axis == null)
        {
            // A missing axis and a null culture both raise ArgumentNullException, so this method
            // never returns null.
            throw new ArgumentNullException(nameof(axis));
        }

        if (culture == null)
        {
            throw new ArgumentNullException(nameof(culture));
        }

        // The chain gives null when the portfolio settings are absent, and the ?? turns that into
        // 0; if the value is fractional, the later int cast truncates it, so 400.6 would become
        // 400.
        var supplyVoltage = (axis.GetPortfolioSettings()?.GetStandardVoltageOfSupplySystem()
            .Value ?? 0);
        // Throws when the drive type cannot be read, so neither provider is ever built without
        // one.
        var axisDriveType = axis.GetPortfolioSettings()?.GetAxisDriveType() ?? 
                            throw new InvalidOperationException("AxisDriveType could not be gathered");
        IConfigInputBuilder converterConfigInputBuilder;
        if (axisDriveType.IsSingleAxis())
        {
            converterConfigInputBuilder = ConverterConfigInputBuilderFactory.GetFreqConvInputBuilder(axis.Id,
                null, culture);
            return new FCPermissibleCableLengthProvider(DbAdapterForFreqConv, Configurator, converterConfigInputBuilder,
                (int)supplyVoltage);
        }

        // For drives that are not single-axis, the provider also receives whether the motor module
        // is internal and the axis's combi motor module order number.
        converterConfigInputBuilder = ConverterConfigInputBuilderFactory.GetMotorModuleInputBuilder(axis.Id, null, culture);
        return new MMPermissibleCableLengthProvider(DbAdapterForMotorModules, Configurator,
            converterConfigInputBuilder, (int)supplyVoltage, axis.IsMotorModuleInternal(), 
                axis.GetCombiMotorModuleOrderNumber());
    }
}
