/*
 * Represents one DC UPS configuration: a main module article with its battery sub-articles as
 * children, a specification type, buffer and recharge times held in seconds, and optional capacity
 * data. From rebuilds such an item from a device. It finds the device's main module, wraps its
 * battery sub-articles, and reads the configuration type and configured times from device
 * properties. When those properties are absent it falls back to Standard and to null-valued second
 * quantities. NameId turns the specification into a text id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core;

public class DcUpsConfigurationItem : IConfigurationItem
{
    /// <summary>
    /// Text ids returned by NameId; the standard id also covers any specification value not listed
    /// in ParseFrom.
    /// </summary>
    private const string TextIdDcUpsSpecStandard = "DcUsvConfigurator.Specification.Standard";
    private const string TextIdDcUpsSpecLongLife = "DcUsvConfigurator.Specification.LongLifetime";
    private const string TextIdDcUpsSpecExtremeTemp = "DcUsvConfigurator.Specification.ExtremeTemperature";

    internal DcUpsConfigurationItem(ArticleItem dcUpsMainModule, ConfigurationType specification, ValueWithUnit? bufferTime = null, ValueWithUnit? rechargeTime = null, IEnumerable<Calculation.ParameterCapacityMapping>? batteryCapacities = null, ValueWithUnit? requiredCapacities = null)
    {
        MainModule = dcUpsMainModule;
        // Children holds only the main module; the batteries are reached through the main module's
        // own children, as Batteries does.
        Children = dcUpsMainModule.Yield();
        Specification = specification;
        // Times are converted to seconds, and a missing value becomes a null-valued second
        // quantity rather than null, so the two time properties are never null.
        BufferTimeInSeconds = (bufferTime?.AsUnit(Unit.Second)) ?? ValueWithUnit.CreateNull(Unit.Second);
        RechargeTimeInSeconds = (rechargeTime?.AsUnit(Unit.Second)) ?? ValueWithUnit.CreateNull(Unit.Second);
        BatteryCapacities = batteryCapacities;
        RequiredCapacities = requiredCapacities;
    }

    public string NameId => ParseFrom(Specification);

    public ValueWithUnit? RequiredCapacities { get; set; }
    
    public ArticleItem MainModule { get; }
    /// <summary>
    /// First article child of the main module, which ExtractMainModule fills with battery modules;
    /// null when the main module has none.
    /// </summary>
    public ArticleItem? Batteries => MainModule.Children.OfType<ArticleItem>().FirstOrDefault();
    public IEnumerable<IConfigurationItem> Children { get; }
    
    public ConfigurationType Specification { get; }
    
    public ValueWithUnit BufferTimeInSeconds { get; }
    
    public ValueWithUnit RechargeTimeInSeconds { get; }
    
    public IEnumerable<Calculation.ParameterCapacityMapping>? BatteryCapacities { get; }
    
    /// <summary>
    /// Returns null when the device has no unplugged article in the calculation group; otherwise
    /// the capacity arguments stay unset.
    /// </summary>
    public static DcUpsConfigurationItem? From(Device device, IProductService productService, ISolutionGraph solutionGraph)
    {
        var mainModule = ExtractMainModule(device, productService, solutionGraph);
        if (mainModule == null)
        {
            return null;
        }

        // Parsing ignores case, and a missing or unparsable property falls back to Standard.
        var configurationType = Enum.TryParse<ConfigurationType>(device.GetProperty("UpsProperties.ConfigurationType")?.ToString(), true, out var parsedType) ? parsedType : ConfigurationType.Standard;        
        // Integer key values are taken as seconds, so a stored 300 becomes 300 s; an absent key
        // yields a null-valued second quantity.
        var currentConfiguredBufferTimeKeyValue = device.GetKeyValueAsInt("UpsProperties.ConfiguredBufferTime");
        var currentConfiguredRechargeTimeKeyValue = device.GetKeyValueAsInt("UpsProperties.ConfiguredRechargeTime");
        var currentConfiguredBufferTime = currentConfiguredBufferTimeKeyValue == null ? ValueWithUnit.CreateNull(Unit.Second) : ValueWithUnit.Create(currentConfiguredBufferTimeKeyValue.Value, Unit.Second);
        var currentConfiguredRechargeTime = currentConfiguredRechargeTimeKeyValue == null ? ValueWithUnit.CreateNull(Unit.Second) : ValueWithUnit.Create(currentConfiguredRechargeTimeKeyValue.Value, Unit.Second);
        
        return new DcUpsConfigurationItem(mainModule, configurationType, currentConfiguredBufferTime, currentConfiguredRechargeTime);
    }

    private static ArticleItem? ExtractMainModule(Device device, IProductService productService, ISolutionGraph solutionGraph)
    {
        // SingleOrDefault returns null when no unplugged article belongs to the group and throws
        // when more than one does.
        var mainModule = device.GetArticlesUnplugged<Article>(solutionGraph).SingleOrDefault(a => productService.IsMemberOfArticleGroup(a.Mlfb, "DcUpsCalculation"));

        if (mainModule == null)
        {
            return null;
        }

        // Battery sub-articles are wrapped as leaf items with no children of their own.
        var backupArticles = mainModule
            .GetSubArticles<Article>(solutionGraph)
            .Where(a => productService.IsMemberOfArticleGroup(a.Mlfb, "BatteryModule"))
            .Select(a => new ArticleItem(a, Enumerable.Empty<IConfigurationItem>()));

        return new ArticleItem(mainModule, backupArticles);
    }

    private static string ParseFrom(ConfigurationType specification)
    {
        return specification switch
        {
            ConfigurationType.Standard => TextIdDcUpsSpecStandard,
            ConfigurationType.LongLifetime => TextIdDcUpsSpecLongLife,
            ConfigurationType.ExtremeTemperature => TextIdDcUpsSpecExtremeTemp,
            _ => TextIdDcUpsSpecStandard
        };
    }
}
