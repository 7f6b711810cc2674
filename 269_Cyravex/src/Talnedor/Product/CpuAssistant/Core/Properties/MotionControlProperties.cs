/*
 * Builds the motion control section of the CPU assistant property grid, starting from the base
 * property list. It then updates enabled states, axis counts, the axis total, header visibility
 * and print formats, and finally attaches warnings from a technology requirements calculator to
 * the affected items. Axis counts come from two sources: the numbers entered in numeric motion
 * items, and the axes that each accessor provider reports as connected for that item's setting.
 * The connected counts are first written into each item's AdditionalValue, which the printing
 * format step later reads, so the update steps must run in their fixed order. All changes are made
 * in place on the items of one list.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.PropertyGrid;
using Cyravex.Text;
using Cyravex.Talnedor.Product.CpuAssistant.Base.ViewModels;
using Cyravex.Talnedor.Product.CpuAssistant.Core.ValueObjects;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation;
namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Properties;

public sealed class MotionControlProperties : BaseProperties
{
    private readonly IMotionControlAccessorProvider _accessorProvider;
    private readonly ITextProvider<string> _textProvider;
    private readonly TechnologyRequirementsCalculator _requirementsCalculator;
    /// <summary>
    /// Setting names enabled for every device, before the standard and extended technology types
    /// are handled.
    /// </summary>
    private readonly IEnumerable<string> _motionControlProperties = new List<string> { "MotionTakt", "CommunicationLoad", "ObMainCycleRuntime" };

    public MotionControlProperties(Device device, ICpuAssistantPropertyServiceWrapper core)
        : base("MotionControl", device, core)
    {
        _textProvider = core.ProgramTextProvider;
        _accessorProvider = core.MotionControlAccessorProvider;
        // The requirements calculator is created once here for this device and reused by all
        // warning checks; it receives the device and the service, not the grid items.
        var motionControlService = new MotionControlService(_accessorProvider);
        _requirementsCalculator = new TechnologyRequirementsCalculator(device, motionControlService);
    }

    private bool CanHaveExtendedMotionControl(IMotionControlDeviceAnalyzer motionControlDeviceAnalyzer)
    {
        // True when at least one article of the device type is extended capable; an empty article
        // list gives false, since Any on an empty sequence is false.
        return Core.ProductService.GetArticlesForDeviceType(Device.DeviceTypeId).Any(mlfb => motionControlDeviceAnalyzer.IsArticleExtendedCapable(Core.ProductService, mlfb));
    }

    /// <summary>
    /// Adds entered counts to connected counts, and values that do not parse as int add nothing.
    /// Example: motion items with values "3" and "x", and providers reporting 2 connected axes in
    /// total, give 3 + 0 + 2 = 5.
    /// </summary>
    private int GetAxisSum(ICollection<IPropertyItem> properties)
    {
        var sum = 0;
        foreach (var item in GetMotionPropertyItems(properties))
        {
            int axesFromValue;
            if (int.TryParse(item.PropertyInternal.CurrentValue, out axesFromValue))
            {
                sum += axesFromValue;
            }
        }

        var axesFromAccessors = GetConnectionAccessorAxisSum(properties);
        return sum + axesFromAccessors;
    }

    private int GetConnectionAccessorAxisSum(IEnumerable<IPropertyItem> properties)
    {
        // For each motion item, asks every provider for the axes connected under that item's
        // setting name and adds all answers; with no motion items or no providers the result is 0.
        return GetMotionPropertyItems(properties)
            .Select(item => item.PropertyInternal.SettingName)
            .Select(deviceProperty => _accessorProvider.Providers
                .Sum(provider => provider.GetConnectedAxesCount(Device, deviceProperty)))
            .Sum();
    }

    private static IEnumerable<IPropertyItem> GetMotionPropertyItems(IEnumerable<IPropertyItem> properties)
    {
        // Motion items are those in the motion control topic that are shown as numeric up-down
        // text; every sum and format step works only on this subset.
        return properties.Where(it => it.PropertyInternal.Topic == "CpuAssistant.Loads.TableOfContents.MotionControl" && it.PropertyInternal.ValueType == "NumericUpDownText");
    }

    public override IEnumerable<IPropertyItem> GetProperties()
    {
        var allProperties = base.GetProperties().ToList();

        UpdateConnectedAxesProperties(allProperties);
        TryAddWarning(allProperties);

        return allProperties;
    }

    private void SetConnectionAccessorAxisSum(IEnumerable<IPropertyItem> property)
    {
        foreach (var propertyItem in GetMotionPropertyItems(property))
        {
            var deviceProperty = propertyItem.PropertyInternal.SettingName;
            var sum = _accessorProvider.Providers.Sum(provider =>
            {
                var count = provider.GetConnectedAxesCount(Device, deviceProperty);
                return count;
            });

            // Stores the connected count per item as text; SetPrintingFormats parses it later, so
            // a stored 0 leads to no printing format.
            propertyItem.PropertyInternal.AdditionalValue = sum.ToString();
        }
    }

    private void SetEnabledMotionControlProperties(ICollection<IPropertyItem> properties)
    {
        var motionControlDeviceAnalyzer = new MotionControlDeviceAnalyzer();
        foreach (var motionControlProperty in _motionControlProperties)
        {
            Enable(properties, motionControlProperty);
        }
        
        foreach (var mcTechType in MotionControlTechnologyTypes.StandardMcTechnologyTypes)
        {
            Enable(properties, mcTechType);
        }

        // When no article of the device type is extended capable, synchronization is disabled and
        // the method returns before the extended technology types are touched, so they keep the
        // state the base list gave them.
        if (!CanHaveExtendedMotionControl(motionControlDeviceAnalyzer))
        {
            Disable(properties, "SynchronizationFunctionality");
            return;
        }

        // The synchronization selector is enabled only when it offers a real choice, meaning more
        // than one possible value.
        if (HasMoreThanOneSynchronizationOption(properties))
        {
            Enable(properties, "SynchronizationFunctionality");
        }
        else
        {
            Disable(properties, "SynchronizationFunctionality");
        }

        var extendedMcTechnologyTypes = MotionControlTechnologyTypes.ExtendedMcTechnologyTypes;
        // The extended types follow the device's extended motion setting and are enabled or
        // disabled as a group.
        if (motionControlDeviceAnalyzer.IsExtendedMotionEnabled(Device))
        {
            foreach (var extMcTechType in extendedMcTechnologyTypes)
            {
                Enable(properties, extMcTechType);
            }
        }
        else
        {
            foreach (var extMcTechType in extendedMcTechnologyTypes)
            {
                Disable(properties, extMcTechType);
            }
        }
    }

    private static bool HasMoreThanOneSynchronizationOption(ICollection<IPropertyItem> properties)
    {
        // A missing item, an item that is not a combo box, or null possible values all count as 0,
        // which gives false.
        return ((properties.FirstOrDefault(prop => prop.PropertyInternal.SettingName == "SynchronizationFunctionality")?.PropertyInternal as PropertyGridComboBoxItem)?.PossibleValues?.Count() ?? 0) > 1;
    }

    private void SetMotionControlAdditionalHeaderVisibility(ICollection<IPropertyItem> properties)
    {
        if (!(properties.FirstOrDefault(d => d.PropertyInternal.SettingName == "Motion.AmountsForCpu")?.PropertyInternal is PropertyGridHeader multiValueItem))
        {
            return;
        }

        // Hides the first additional header only when no axes are connected; this method never
        // makes it visible.
        if (GetConnectionAccessorAxisSum(properties) <= 0)
        {
            multiValueItem.IsAdditionalHeader1Visible = false;
        }
    }

    private static void SetPrintingFormats(IEnumerable<IPropertyItem> properties)
    {
        foreach (var propertyItem in GetMotionPropertyItems(properties))
        {
            // Only a positive parsed count selects the connected drives format; "0", empty or
            // non-numeric values set the format id to null.
            if (int.TryParse(propertyItem.PropertyInternal.AdditionalValue, out var additionalValue) && additionalValue > 0)
            {
                propertyItem.PropertyInternal.PrintingStringFormatTextId = "Motion.ConnectedDrivesPrintingStringFormat";
                continue;
            }

            propertyItem.PropertyInternal.PrintingStringFormatTextId = null;
        }
    }

    private void SetSumItemValue(ICollection<IPropertyItem> propertyGridItems)
    {
        var sum = GetAxisSum(propertyGridItems);
        var sumItem = propertyGridItems.FirstOrDefault(it => it.PropertyInternal.Topic == "CpuAssistant.Loads.TableOfContents.MotionControl" && it.PropertyInternal.SettingName == "Motion.ConnectedCUs");
        if (null != sumItem)
        {
            // The total is written to both the default and the current value of the connected
            // units item; if that item is missing, nothing is written.
            sumItem.PropertyInternal.DefaultValue = sumItem.PropertyInternal.CurrentValue = sum.ToString();
        }
    }

    private void UpdateConnectedAxesProperties(ICollection<IPropertyItem> properties)
    {
        SetEnabledMotionControlProperties(properties);
        SetConnectionAccessorAxisSum(properties);
        SetSumItemValue(properties);
        SetMotionControlAdditionalHeaderVisibility(properties);
        SetPrintingFormats(properties);
    }

    private void TryAddWarning(List<IPropertyItem> properties)
    {
        TryAddWarningForBasicAxesForComplexObjects(properties);
        TryAddWarningForMissingMultiCarrierObjects(properties);
        TryAddWarningByMotionInterpreterCountInformation(properties);
    }

    private void TryAddWarningForBasicAxesForComplexObjects(ICollection<IPropertyItem> properties)
    {
        if (_requirementsCalculator.HasEnoughAxesForConfiguredTechnologies())
        {
            return;
        }

        // The flags are read only when the calculator reports too few axes, and an empty flag set
        // adds no warning.
        var underproductionDetailed = _requirementsCalculator.UnmatchedAxisRequirements();
        if (underproductionDetailed == AxisTechnologyRequirements.None)
        {
            return;
        }

        // Items are chosen by whether the Kinematics flag is set at all, but the text below
        // matches the whole flag value. Example: Kinematics together with SuperTrakShuttles marks
        // the positioning and synchronous axis items and falls to the default arm.
        var affectedItems = underproductionDetailed.HasFlag(AxisTechnologyRequirements.Kinematics)
            ? properties.Where(prop => MotionControlTechnologyTypes.PosAndSyncAxisTechnologyTypes.Contains(prop.PropertyInternal.SettingName))
            : properties.Where(prop => prop.PropertyInternal.SettingName == "SynchronizationAxisNumber");
        var requiredAxes = _requirementsCalculator.RequiredAxisCountTotal();
        // A single flag selects its own text, filled with the required axis total. A combination
        // uses the mixed text, which also takes the required synchronization axis count, when
        // Mixed() is true, and an empty text otherwise.
        var warningText = underproductionDetailed switch
        {
            AxisTechnologyRequirements.Kinematics => string.Format(_textProvider.GetText("Kinematic.WarningByKinematicCount.Text"), requiredAxes),
            AxisTechnologyRequirements.SuperTrakShuttles => string.Format(_textProvider.GetText("SuperTrakShuttle.WarningBySuperTrakShuttleCount.Text"), requiredAxes),
            AxisTechnologyRequirements.MultiCarrierSystemCarriers => string.Format(_textProvider.GetText("MultiCarrierCarrier.WarningByMultiCarrierCarrierCount.Text"), requiredAxes),
            AxisTechnologyRequirements.MixedFlexibleConveyanceSolutions => string.Format(_textProvider.GetText("MixedFcs.WarningByMixedFcsCount.Text"), requiredAxes),
            _ => underproductionDetailed.Mixed()
                ? string.Format(_textProvider.GetText("Mixed.WarningByMixedTechnologiesCount.Text"), requiredAxes, _requirementsCalculator.RequiredSynchronizationAxisCount())
                : string.Empty,
        };

        foreach (var item in affectedItems)
        {
            item.PropertyState = PropertyStates.Warning;
            item.WarningText = warningText;
        }
    }

    private void TryAddWarningForMissingMultiCarrierObjects(List<IPropertyItem> properties)
    {
        string MissingText() => string.Empty;
        // Each flexible conveyance type lacking components gets a warning on its own item. Types
        // without a matching item are skipped, and types other than carriers and segments get the
        // empty text from the local function.
        foreach (var fcsTechType in MotionControlTechnologyTypes.FlexibleConveyanceTechnologyTypes)
        {
            if (_requirementsCalculator.HasEnoughMultiCarrierSystemComponents(fcsTechType))
            {
                continue;
            }

            var warningItem = properties.FirstOrDefault(prop=> prop.PropertyInternal.SettingName == fcsTechType);

            if (warningItem != null)
            {
                warningItem.PropertyState = PropertyStates.Warning;

                warningItem.WarningText = fcsTechType switch
                {
                    "MultiCarrierSystemCarriersNumber" => _textProvider.GetText("MultiCarrierSystem.WarningByMissingCarrier.Text"),
                    "MultiCarrierSystemSegmentsNumber" => _textProvider.GetText("MultiCarrierSystem.WarningByMissingSegment.Text"),
                    _ => MissingText(),
                };
            }
        }
    }

    private void TryAddWarningByMotionInterpreterCountInformation(IEnumerable<IPropertyItem> properties)
    {
        // When enough kinematics exist, no kinematic item is touched; otherwise every kinematic
        // item gets the same warning, filled with the required kinematic total.
        if (_requirementsCalculator.HasEnoughKinematicsForConfiguredTechnologies())
        {
            return;
        }

        var kinematicPropertyItems = properties.Where(prop => MotionControlTechnologyTypes.AllKinematicTypes.Contains(prop.PropertyInternal.SettingName));
        foreach (var kinematicPropertyItem in kinematicPropertyItems)
        {
            kinematicPropertyItem.PropertyState = PropertyStates.Warning;
            kinematicPropertyItem.WarningText = string.Format(_textProvider.GetText("MotionInterpreter.WarningByMotionInterpreterCount.Text"), _requirementsCalculator.RequiredKinematicCountTotal());
        }
    }
}
