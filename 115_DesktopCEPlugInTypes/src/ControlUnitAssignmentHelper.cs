/*
 * Writes the control unit articles of a device into its "ControlUnit" article container, and picks
 * which control unit a group gets next. Both article methods follow the same path. They build
 * configuration context parameters from the project's control unit, its first line module and its
 * axes. They run the configurator and turn the resulting configuration into article changes stored
 * on the device. NX modules then get one extra primary article. GetNextAvailableControlUnitData
 * counts the control unit types already in the group to derive an order index for the database
 * lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.Article;
using Cyravex.Plugin;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.Article;
using Shared.Converter.DomainModel.FrequencyConverter;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Shared.CE.DomainServices.Interfaces.Database;

namespace Desktop.CE.PlugIn.Types;

public class ControlUnitAssignmentHelper : IControlUnitAssignmentHelper
{
    private readonly IDBAdapterForControlElectronics _dbAdapter;
    private readonly IConfigurator _configurator;
    private readonly ISizerGlobalization _sizerGlobalization;
    private readonly IControlUnitConfigFactory _controlUnitConfigFactory;
    private readonly Shared.Project.Infrastructure.Adapter.Interfaces.IReadOnlyProject _project;

    public ControlUnitAssignmentHelper(IDBAdapterForControlElectronics dbAdapter, IConfigurator configurator, ISizerGlobalization sizerGlobalization, IControlUnitConfigFactory controlUnitConfigFactory, Shared.Project.Infrastructure.Adapter.Interfaces.IReadOnlyProject project)
    {
        _dbAdapter = dbAdapter;
        _configurator = configurator;
        _sizerGlobalization = sizerGlobalization;
        _controlUnitConfigFactory = controlUnitConfigFactory;
        _project = project;
    }

    /// <summary>
    /// Starts a fresh configuration from order numbers built out of the CPU order number and the
    /// control unit data's order number. The container is cleared only for a CU3x0 without config
    /// or for any NX module; in other cases the stored container is restored and changed instead.
    /// </summary>
    public void CreateArticleInOrderList(IDevice device, ControlUnitData controlUnitData, string cpuOrderNumber, string cpuCncSoftware)
    {
        // && binds tighter than ||, so this reads as (CU3x0 without config) or (any NX module).
        if (controlUnitData.ControlUnitType == ControlUnitType.CU3x0 && !controlUnitData.HasConfig || controlUnitData.ControlUnitType.IsNxModule())
        {
            // Forcierte Konfiguration NX10/NX15 als Modul, es gibt darüber hinaus keine sog. "PrimaryOrderNumber"
            RemoveArticleInOrderList(device);
        }

        if (controlUnitData.HasConfig)
        {
            var relatedControlUnit = _project.ControlElectronics.GetControlUnitByDevice(device);
            // Only the line module flagged as first on the control unit feeds the context; this is
            // null when there is no such module or no control unit.
            var activeLineModPropContainer = relatedControlUnit?.GetLineModulePropertyContainers().FirstOrDefault(x => x.IsFirstLineModuleOnCu);
            // relatedControlUnit may be null here, in which case a null id is passed on.
            var firstOrderNumber = _controlUnitConfigFactory.CreateOrderNumbers(relatedControlUnit?.Id, cpuOrderNumber, controlUnitData.OrderNumber);
            var axisPropertyContainers = relatedControlUnit?.GetAxisPropertyContainers();

            var parameters = _controlUnitConfigFactory.GetConfigContextParameters(
                controlUnitId: controlUnitData.ControlUnitId,
                cpuOrderNumber: cpuOrderNumber,
                cncSoftware: cpuCncSoftware,
                lineModulePropertyContainer: activeLineModPropContainer,
                axisPropertyContainer: axisPropertyContainers);
            
            var configuration = _configurator.StartConfiguration(
                orderNumbers: firstOrderNumber,
                configContext: parameters,
                cultureInfo: _sizerGlobalization.GetCurrentCulture(),
                cancellationToken: CancellationToken.None);
            // This return also skips the NX article step below, so an NX module, whose container
            // was cleared above, ends up with no ControlUnit articles.
            if (configuration == null ||
                configuration.OrderNumbers?.PrimaryOrderNumber == null)
            {
                return;
            }

            // The last argument is true for every type except CU3x0.
            var articles = ArticleSerializationHelper.CreateArticleConfig(configuration, "ControlUnit",
                controlUnitData.ControlUnitType != ControlUnitType.CU3x0);
            ArticleConfigBase articleConfig = new ArticleConfig("ControlUnit");
            // These three calls run in this order on the same ArticleConfig: read the device's
            // container, apply the new articles, then write the result back.
            articleConfig.Restore(device);
            articleConfig.CreateChanges(articles);
            articleConfig.StoreChanges(device);
        }

        // This runs after the configurator step, so for an NX module with config this store comes
        // last.
        if (controlUnitData.ControlUnitType.IsNxModule())
        {
            var nxArticleWithQuantity = new ArticleWithQuantity(controlUnitData.OrderNumber, ArticleType.PrimaryProduct);
            ArticleSerializationHelper.StoreArticlesInArticleContainer(device, "ControlUnit", [nxArticleWithQuantity]);
        }
    }
    
    /// <summary>
    /// Rebuilds articles from an update-article result instead of starting a new configuration; the
    /// configurator only resolves the order numbers taken from that result. Any null argument makes
    /// it return without changes, and otherwise the container is always cleared first.
    /// </summary>
    public void CreateArticleInOrderListFromUpdateArticleResult(IDevice device, ControlUnitData controlUnitData, UpdatedDeviceArticles updatedDeviceArticles, string cpuOrderNumber, string cpuCncSoftware)
    {
        if (device == null || controlUnitData == null || updatedDeviceArticles == null)
        {
            return;
        }

        RemoveArticleInOrderList(device);
        
        if (controlUnitData.HasConfig)
        {
            // The control unit is looked up by the device id here, whereas
            // CreateArticleInOrderList looks it up by the device.
            var relatedControlUnit = _project.ControlElectronics.GetControlUnit(device.Id);
            
            var activeLineModPropContainer = relatedControlUnit.GetLineModulePropertyContainers().FirstOrDefault(x => x.IsFirstLineModuleOnCu);
            var axisPropertyContainers = relatedControlUnit?.GetAxisPropertyContainers();

            var parameters = _controlUnitConfigFactory.GetConfigContextParameters(
                controlUnitId: controlUnitData.ControlUnitId,
                cpuOrderNumber: cpuOrderNumber,
                cncSoftware: cpuCncSoftware,
                lineModulePropertyContainer: activeLineModPropContainer,
                axisPropertyContainer: axisPropertyContainers);

            var firstOrderNumbers = CreateOrderNumbersFromUpdateArticleResult(updatedDeviceArticles);
            // Returning here, or at the configuration check below, leaves the device with its
            // container already cleared.
            if (firstOrderNumbers is null)
            {
                return;
            }

            var configuration = _configurator.GetConfiguration(
                orderNumbers: firstOrderNumbers,
                configContext: parameters,
                cultureInfo: _sizerGlobalization.GetCurrentCulture(),
                cancellationToken: CancellationToken.None);
            if (configuration == null ||
                configuration.OrderNumbers?.PrimaryOrderNumber == null)
            {
                return;
            }

            var articles = ArticleSerializationHelper.CreateArticleConfig(configuration, "ControlUnit",
                controlUnitData.ControlUnitType != ControlUnitType.CU3x0);
            ArticleConfigBase articleConfig = new ArticleConfig("ControlUnit");
            articleConfig.Restore(device);
            articleConfig.CreateChanges(articles);
            articleConfig.StoreChanges(device);
        }

        if (controlUnitData.ControlUnitType.IsNxModule())
        {
            var nxArticleWithQuantity = new ArticleWithQuantity(controlUnitData.OrderNumber, ArticleType.PrimaryProduct);
            ArticleSerializationHelper.StoreArticlesInArticleContainer(device, "ControlUnit", [nxArticleWithQuantity]);
        }
    }

    /// <summary>
    /// Flattens every list in MergedNewOrderNumbers and keeps only AdditionalProduct entries as sub
    /// order numbers; primary and other types are dropped. The primary comes from the first merged
    /// primary article, and a null, empty or blank order number yields null.
    /// </summary>
    private IOrderNumbers? CreateOrderNumbersFromUpdateArticleResult(UpdatedDeviceArticles updatedDeviceArticles)
    {
        var subOrderNumbers = new List<IOrderNumberWithQuantity>();
        foreach (var resultWithQuantity in updatedDeviceArticles.MergedNewOrderNumbers.SelectMany(x => x.Value))
        {
            switch (resultWithQuantity.Type)
            {
                case ArticleType.PrimaryProduct:
                    break;
                case ArticleType.AdditionalProduct:
                    subOrderNumbers.Add(new OrderNumberWithQuantity(null, resultWithQuantity.ManufacturerName, resultWithQuantity.OrderNumber, resultWithQuantity.Quantity));
                    break;
                default:
                    break;
            }
        }

        var primaryOrderNumber = updatedDeviceArticles.MergedNewPrimaryArticles.FirstOrDefault().OrderNumber;
        if (string.IsNullOrWhiteSpace(primaryOrderNumber))
        {
            return null;
        }
        
        // The primary order number fills both the first and the third argument.
        return new OrderNumbers(primaryOrderNumber, subOrderNumbers, primaryOrderNumber);
    }

    private void RemoveArticleInOrderList(IDevice device)
    {
        ArticleConfigBase articleConfig = new ArticleConfig("ControlUnit");
        articleConfig.Delete(device);
    }

    /// <summary>
    /// A cpuSeriesId of 0 short-circuits to the database default. Otherwise the add order computed
    /// from the group selects the entry for that CPU series, falling back to the default when the
    /// lookup returns default.
    /// </summary>
    public ControlUnitData GetNextAvailableControlUnitData(IGroup group, int cpuSeriesId, int maxCU3x0, int maxNxModules, int maxNx15Modules, int maxNx10Modules)
    {
        var defaultControlUnitData = _dbAdapter.GetDefaultControlUnit();

        if (cpuSeriesId == 0)
        {
            return defaultControlUnitData;
        }

        var order = GetAddOrder(group, maxCU3x0, maxNxModules, maxNx15Modules, maxNx10Modules);
        var controlUnitData = _dbAdapter.GetControlUnitDataByCpu(cpuSeriesId, order);

        if (controlUnitData == default)
        {
            return defaultControlUnitData;
        }

        return controlUnitData;
    }

    /// <summary>
    /// Starts at 0 and rises by one per condition, so it reaches at most 4; a CU3x0 counts only
    /// when exactly one is present. Example: maxCU3x0 1, maxNxModules 4, maxNx15 2, maxNx10 2, and
    /// a group with one CU3x0 and two NX15. The CU3x0 adds 1 and NX15 (2 &gt;= 2) adds 1. NX10 (0
    /// &lt; 2) and the NX total (2 &lt; 4) add nothing, so the order is 2. With maxCU3x0 0 the last
    /// two checks never add.
    /// </summary>
    private int GetAddOrder(IGroup group, int maxCU3x0, int maxNxModules, int maxNx15Modules, int maxNx10Modules)
    {
        var addOrder = 0;
        var hasCU3x0 = GetControlUnitCountFromType(group, ControlUnitType.CU3x0) == 1;
        var nx10ModuleCount = GetControlUnitCountFromType(group, ControlUnitType.NX10);
        var nx15ModuleCount = GetControlUnitCountFromType(group, ControlUnitType.NX15);
        var nxModulesCount = nx10ModuleCount + nx15ModuleCount;

        if (hasCU3x0)
            addOrder++;
        if (nx15ModuleCount >= maxNx15Modules || nxModulesCount >= maxNxModules)
            addOrder++;
        if (nx10ModuleCount >= maxNx10Modules || nxModulesCount >= maxNxModules)
        {
            if (maxCU3x0 != 0)
                addOrder++;
        }
        if (nxModulesCount >= maxNxModules && maxCU3x0 != 0)
            addOrder++;
        return addOrder;
    }

    /// <summary>
    /// Reads each device's stored "ControlUnitType" enum and counts exact matches.
    /// </summary>
    private int GetControlUnitCountFromType(IGroup group, ControlUnitType controlUnitType)
    {
        var counter = 0;
        foreach (var item in group.GetDevices())
        {
            var conType = item.RestoreEnum<ControlUnitType>("ControlUnitType");
            if (conType == controlUnitType)
            {
                counter++;
            }
        }
        return counter;
    }
}
