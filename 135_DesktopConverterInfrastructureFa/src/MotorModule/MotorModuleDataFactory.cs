/*
 * Creates motor module data (MMData) either for a project axis or for a bare order number, on top
 * of the ConverterDataFactory base, which receives the database adapters, configurator, input
 * builder factory, globalization and project. One path reuses the base GetConverterData. The other
 * three construct MMData directly and differ in where the order number, series id, config input
 * and CombiInfo values come from. Each MMData built directly here gets ControlMode.None.
 */
using Desktop.Converter.Infrastructure.Factories.Common;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Shared.Converter.DomainServices.Interfaces.LineModule.Combi;
using Shared.Converter.DomainServices.MotorModule.IConverterDomainServicesImplementation;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.DomainServices.Interfaces.Database;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Converter.Infrastructure.Factories.MotorModule;

public class MotorModuleDataFactory : ConverterDataFactory, IMotorModuleDataFactory, IMotorModuleDataForCombiFactory, Shared.Converter.DomainServices.Interfaces.LineModule.Combi.IInternalMotorModuleDataForCombiFactory
{
    /// <summary>
    /// The first base argument is passed as null, and every other dependency is handed straight
    /// through.
    /// </summary>
    public MotorModuleDataFactory(IDBAdapterForMotorModules dbAdapterForMotorModules, IDBAdapterForPortfolioSelection portfolioSelectionQueries, IDBAdapterForDcLink dbAdapterForDcLink, IConfigurator configurator, IConfigInputBuilderFactory configInputBuilderFactory, ISizerGlobalization globalization, IPortfolioSelectionSettingsProviderFactory portfolioSelectionSettingsProviderFactory, IReadOnlyProject project) : base(null, dbAdapterForMotorModules, portfolioSelectionQueries, dbAdapterForDcLink, configurator, configInputBuilderFactory, globalization, portfolioSelectionSettingsProviderFactory, project)
    {
        
    }

    public IMotorModuleData? GetMotorModuleData(string axisId, string? userSelectedOrderNumber = null)
    {
        // The 'as' cast returns null when the base produces data that is not IMotorModuleData, so
        // callers see null both in that case and for a null base result.
        return GetConverterData(axisId, userSelectedOrderNumber) as IMotorModuleData;
    }
    
    public IMotorModuleData GetInternalMotorModuleData(string orderNumber, Shared.Common.DomainModel.Commons.Enums.ControlUnitGeneration controlUnitGeneration, int seriesId, MotorModulePortfolioSelectionSettings portfolioSelectionSettings)
    {
        // No project axis is involved here. No config input is built (null is passed), the caller
        // supplies the control unit generation and the series id, and the second CombiInfo flag is
        // true, unlike in the axis-based overloads.
        return new MMData(DbAdapterForDcLink, DbAdapterForMotorModules, Configurator, null, orderNumber, controlUnitGeneration, PortfolioSelectionQueries, portfolioSelectionSettings, seriesId, Shared.Common.DomainModel.Commons.Enums.ControlMode.None, new CombiInfo(true, true, seriesId));
    }

    public IMotorModuleData? GetMotorModuleData(string axisId, string orderNumber, int? seriesId, IOrderNumbers orderNumbers, MotorModulePortfolioSelectionSettings portfolioSelectionSettings)
    {
        var axis =  Project.GetAxis(axisId);
        if (axis == null)
        {
            return null;
        }
        
        // This builder overload takes the caller's order numbers. The CombiInfo series comes from
        // the axis, while the MMData series id is the caller's, which may be null.
        var configInput = ConfigInputBuilderFactory.GetMotorModuleInputBuilder(axisId, orderNumbers, null, Globalization.GetCurrentCulture());
        var combiSeriesId = axis.GetCombiSeriesId();
        return new MMData(DbAdapterForDcLink, DbAdapterForMotorModules, Configurator, configInput, orderNumber, axis.GetCuGeneration(), PortfolioSelectionQueries, portfolioSelectionSettings, seriesId, Shared.Common.DomainModel.Commons.Enums.ControlMode.None, new CombiInfo(true, false, combiSeriesId));
    }

    public IMotorModuleData? GetMotorModuleData(string axisId, MotorModulePortfolioSelectionSettings portfolioSelectionSettings)
    {
        var axis =  Project.GetAxis(axisId);
        if (axis == null)
        {
            return null;
        }

        var motorModuleInfo = axis.GetMotorModule();
        // This is null when the axis has no motor module. The series id passed below comes from
        // the axis's GetSelectedFreqConvSeriesId rather than from the caller.
        var orderNumber = motorModuleInfo?.GetSelectedBaseTypeOrderNumber();
        var configInput = ConfigInputBuilderFactory.GetMotorModuleInputBuilder(axisId, null, Globalization.GetCurrentCulture());
        var combiSeriesId = axis.GetCombiSeriesId();

        return new MMData(DbAdapterForDcLink, DbAdapterForMotorModules, Configurator, configInput, 
            orderNumber, axis.GetCuGeneration(), PortfolioSelectionQueries, portfolioSelectionSettings, axis.GetSelectedFreqConvSeriesId(), Shared.Common.DomainModel.Commons.Enums.ControlMode.None, new CombiInfo(true, false, combiSeriesId));
    }
}
