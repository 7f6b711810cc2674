/*
 * A project tree command that adds one line module device to a group, records a statistics event
 * and navigates to the new module's properties. Prism's DelegateCommand calls Action, which wraps
 * InnerAction and CanExecute in a SizerDelegateCommand under this command's TextId. The created
 * device is passed back out through a captured local. The statistics event and navigation run only
 * when a device was actually created. A group may hold at most one line module, and both IsVisible
 * and CanExecute check this.
 */
using System.Windows;
using System.Windows.Input;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Backend;
using Desktop.Converter.PlugIn.Types.LineModule;
using Cyravex.Base.Ui.Controls;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Common.PlugIn;
using Microsoft.Practices.Prism.Commands;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;

namespace Desktop.DCLink.PlugIn.Types.Commands;

public class AddLineModuleCommand : IProjectTreeCommand, ITreeCommand
{
    private readonly INameService _nameService;
    private readonly INavigationService _navigationService;
    private readonly ISizerModuleNameResolver _moduleNameResolver;
    private readonly IDcLinkArrangementAdapter _dcLinkArrangementAdapter;
    private readonly IStatisticService _statisticService;

    public AddLineModuleCommand(
        INameService nameService,
        INavigationService navigationService,
        ISizerModuleNameResolver moduleNameResolver, 
        IStatisticService statisticService,
        IDcLinkArrangementAdapter dcLinkArrangementAdapter)
    {
        // The Prism command is created before the injected services are assigned, which works
        // because Action only reads them later, at execution time.
        Command = new DelegateCommand<object?>(Action);
        _nameService = nameService;
        _navigationService = navigationService;
        _moduleNameResolver = moduleNameResolver;
        _dcLinkArrangementAdapter = dcLinkArrangementAdapter;
        _statisticService = statisticService;
    }
        
    public ICommand Command { get; }
        
    public CommandLocations Locations => CommandLocations.All;
    public object Icon
    {
        get
        {
            // A XamlParseException raised while looking up the resource is swallowed. The
            // presenter is then built with a null icon rather than failing.
            IconResource? iconResource = null;
                
            try
            {
                iconResource = Application.Current.TryFindResource("PlusDarkIcon") as IconResource;
            }
            catch (System.Windows.Markup.XamlParseException)
            {
            }
                
            return new IconPresenter { Icon = iconResource, Size = IconSize.Medium };
        }
    }
    /// <summary>
    /// Uses the same resource lookup as Icon, differing only in that the icon size is Large.
    /// </summary>
    public object LargeIcon
    {
        get
        {
            IconResource? iconResource = null;
                
            try
            {
                iconResource = Application.Current.TryFindResource("PlusDarkIcon") as IconResource;
            }
            catch (System.Windows.Markup.XamlParseException)
            {
            }
                
            return new IconPresenter { Icon = iconResource, Size = IconSize.Large };
        }
    }
    public string TextId => "ID_AddLineModule";

    /// <summary>
    /// Hides the command once the group already contains a device whose type id string equals the
    /// line module's sizer device type id.
    /// </summary>
    public bool IsVisible(IReadOnlyExtensibleGroup group)
    {
        var deviceOfType = group.GetDevices().FirstOrDefault(x => x.DeviceType.DeviceTypeId.Equals(LineModuleDeviceType.SizerDeviceTypeId.ToString()));
        return deviceOfType is null;
    }

    /// <summary>
    /// createdDevice stays null when the inner action returns early or is not run. In that case
    /// neither the statistics event nor the navigation happens.
    /// </summary>
    private void Action(object? param)
    {
        IReadOnlyDevice? createdDevice = null;
        new SizerDelegateCommand(TextId, (g, a) =>
            {
                createdDevice = InnerAction(g, a);
            },
            (g, a) => CanExecute(g, a)).Execute(param);

        if (createdDevice != null)
        {
            _statisticService.Record(StatisticEventId.ObjectCreationViaProjectTree, new Dictionary<string, string>
            {
                {"Object Type", "Line module"}
            });

            _navigationService.Navigate(createdDevice, _moduleNameResolver.ResolveFullName(SizerModule.LineModuleProperties));
        }
    }

    /// <summary>
    /// Returns null without creating anything unless the parameter is an IReadOnlyAccessor whose id
    /// names the target group.
    /// </summary>
    private IReadOnlyDevice? InnerAction(IGraph graphAccessor, object? parameter)
    {
        if (parameter is not IReadOnlyAccessor featureAccessor)
            return null;

        var groupId = featureAccessor.Id;
        if (!CanExecute(graphAccessor, groupId))
            return null;

        var group = graphAccessor.GetExtensibleGroup(groupId);
        // Write version info is read from the graph and handed to the factory, so the new device
        // carries it.
        var versionInfo = Shared.Common.PlugIn.SizerVersionControl.TstVersionInfoProvider.GetWriteVersionInfo(graphAccessor);
        var device = new LineModuleDeviceFactory(_nameService, versionWriter:versionInfo).CreateDevice(group, "ID_LineModule");
        // A null result from the factory is turned into an exception here, so callers never
        // receive a null from a failed creation.
        if (device is null)
        {
            throw new NullReferenceException("Error while creating LineModule device");
        }

        // Registers the new device's id in the group's DC link arrangement ordering, passing null
        // as the last argument.
        _dcLinkArrangementAdapter.AddArrangementOrderInformation(group, device.Id, null);
        return device;
    }

    /// <summary>
    /// Any parameter that is not an IReadOnlyAccessor counts as executable. An accessor is
    /// executable only while its group has no line module device.
    /// </summary>
    private bool CanExecute(IReadOnlyGraph graphAccessor, object? parameter)
    {
        if (parameter is not IReadOnlyAccessor featureAccessor)
            return true;
            
        var groupId = featureAccessor.Id;
        return DcLinkGroupType.GetDeviceOfTypeInGroup(graphAccessor, groupId, LineModuleDeviceType.SizerDeviceTypeId) is null;
    }
}
