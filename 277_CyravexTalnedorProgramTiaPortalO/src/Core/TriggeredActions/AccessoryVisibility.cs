/*
 * Runs on the import configurator trigger and sets which accessory sections, and whether the
 * accessory page itself, are visible. For each page connection from the factory, it skips device
 * types that will not be imported or are absent from the local solution graph. It records device
 * types for which product properties can be found. It then lets each connector's inspector set its
 * option's visibility and sets the section flag to whether any option ended up visible.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.SelectionTool.Platform.HwConfig.Import;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Program.TiaPortalOpenness.Core.TriggeredActions.AccessoryDisplayInspectors;
using Cyravex.Windows.Controls.PropertyGrid;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core.TriggeredActions;

internal class AccessoryVisibility : TriggeredAction
{
    private readonly ConnectionFactory _factory;
    private readonly ServiceWrapper _serviceWrapper;

    public AccessoryVisibility(ServiceWrapper serviceWrapper, ConnectionFactory factory)
        : base(serviceWrapper)
    {
        _serviceWrapper = serviceWrapper;
        _factory = factory;
    }

    /// <summary>
    /// Re-evaluated on every access, so each use gets newly built connections from the factory.
    /// </summary>
    private IEnumerable<AccessoryPageConnection> Bindings => _factory.GetConnections();

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "ImportConfigurator";
        }
    }

    /// <summary>
    /// Visits every connector without stopping early, because each option's Visible flag must be
    /// written, including setting it to false. The list holds the same option objects, so the final
    /// check sees the updated flags.
    /// </summary>
    private bool AnyAccessoryToDisplay(IGraph model, AccessoryPageConnection binding)
    {
        var optionNotices = new List<UserSelectionConfiguratorBusinessObject>();

        foreach (var accessory in binding.Accessories)
        {
            var option = accessory.Inspector.GetOption(model, accessory.AccessoryOptionName);
            optionNotices.Add(option);
            option.Visible = accessory.Inspector.ShouldBeDisplayed(binding.DeviceType);
        }

        return optionNotices.Any(p => p.Visible);
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var devicesNotToBeImported = ConflictPageHelper.GetDevicesNotToBeImported(model, ServiceWrapper
                .LocalSolutionGraph,
            ServiceWrapper.SolutionGraph).ToList();

        // Dictionary.Add throws on a repeated key. The factory's connections use distinct
        // identifiers, so each device type is added at most once per run.
        IDictionary<string, object> unknownDevicesDict = new Dictionary<string, object>();
        var causesForDisplay = new List<UserSelectionConfiguratorOptionalBool>();

        foreach (var binding in Bindings)
        {
            // no accessory page needed for conflict devices
            if (devicesNotToBeImported.Any(p => p.Equals(binding.DeviceType)))
            {
                continue;
            }

            // check if the binding deviceType is part of the parent solution
            if (!ServiceWrapper.LocalSolutionGraph.GetIdentifiables<Business.SelectionTool.Model.Device>()
                    .Where(p => p.DeviceTypeId == binding.DeviceType).Any())
            {
                continue;
            }

            PropertyGridKeyValueContainerNotificationObject deviceDictionary = default;
            // A device type whose properties are found keeps the accessory page visible on its
            // own, even if none of its accessory options is shown.
            if (HwConfigImportHelper.TryGetPropertiesForDeviceType(binding.DeviceType, _serviceWrapper.ProductService, out deviceDictionary))
            {
                unknownDevicesDict.Add(binding.DeviceType, deviceDictionary.KeyValueContainer);
            }

            // The section flag is written on every run, so a section shown earlier is hidden again
            // when no option remains visible.
            var cause = StructureHelper.GetOptionalBool(model, binding.SectionName);
            var sectionVisible = AnyAccessoryToDisplay(model, binding);
            cause.Value = sectionVisible;
            if (sectionVisible)
            {
                causesForDisplay.Add(cause);
            }
        }

        // only display option page if its needed
        StructureHelper.GetAccessoryPage(model).Visible =
            causesForDisplay.Any(p => p.Value) || unknownDevicesDict.Any();
    }
}

/// <summary>
/// Pairs an option's name in the model with the inspector that fetches that option and decides its
/// visibility. Instances are built in ConnectionFactory.
/// </summary>
internal class AccessoryVisibilityInspectorConnector
{
    public AccessoryVisibilityInspectorConnector(string accessoryOptionName, VisibilityInspector inspector)
    {
        AccessoryOptionName = accessoryOptionName;
        Inspector = inspector;
    }

    public string AccessoryOptionName { get; }
    public VisibilityInspector Inspector { get; }
}
