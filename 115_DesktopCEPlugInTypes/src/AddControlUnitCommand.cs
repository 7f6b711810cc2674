using Microsoft.Practices.Prism.Commands;
using System.Windows;
using System.Windows.Input;
using Cyravex.Base.Ui.Controls;
using Cyravex.Plugin;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.CE.PlugIn.Types;

/// <summary>
/// Project tree command that creates a control unit under the selected node and then navigates to
/// it.
/// </summary>
public class AddControlUnitCommand : IProjectTreeCommand
{
    private readonly Shared.Project.Infrastructure.Adapter.Interfaces.IProject _project;

    private readonly INavigationService _navigationService;

    public ICommand Command { get; }

    /// <summary>
    /// Casting int.MaxValue sets every flag bit, so the command is offered at every location the
    /// enum defines.
    /// </summary>
    public CommandLocations Locations { get; } = (CommandLocations)int.MaxValue;

    public object? Icon
    {
        get
        {
            IconResource? icon = null;
            // The lookup can throw a XamlParseException in a WPF/Prism edge case; the icon then
            // stays null and a presenter without an image is still returned.
            try
            {
                icon = Application.Current.TryFindResource("PlusDarkIcon") as IconResource;
            }
            catch (System.Windows.Markup.XamlParseException e)
            {
                // Ignore wpf and prism edge case error ([INFO] System.Windows.Markup.XamlParseException: 'Cannot set Name attribute value '%PlusDarkIcon' on element 'IconResource'. '%PlusDarkIcon' is under the scope of element 'Organisation', which already had a name registered when it was defined in another scope.')
            }
            
            // A new presenter is built on every read, so callers never share one visual element.
            return new IconPresenter
            {
                Icon = icon,
                Size = IconSize.Small
            };
        }
    }

    public object? LargeIcon
    {
        get
        {
            IconResource? icon = null;
            try
            {
                icon = Application.Current.TryFindResource("PlusDarkIcon") as IconResource;
            }
            catch (System.Windows.Markup.XamlParseException e)
            {
                // Ignore wpf and prism edge case error ([INFO] System.Windows.Markup.XamlParseException: 'Cannot set Name attribute value '%PlusDarkIcon' on element 'IconResource'. '%PlusDarkIcon' is under the scope of element 'Organisation', which already had a name registered when it was defined in another scope.')
            }
            
            return new IconPresenter
            {
                Icon = icon,
                Size = IconSize.Large
            };
        }
    }

    public string TextId => "ID_AddControlUnit";

    public AddControlUnitCommand(Shared.Project.Infrastructure.Adapter.Interfaces.IProject project, INavigationService navigationService)
    {
        Command = new DelegateCommand<object>(AddControlUnit);
        _project = project;
        _navigationService = navigationService;
    }

    private void AddControlUnit(object? obj)
    {
        // Only tree nodes that expose an accessor carry the id needed as the parent; any other
        // parameter leaves the project unchanged.
        if (obj is not IReadOnlyAccessor accessor)
        {
            return;
        }

        var controlUnitId = _project.ControlElectronics.CreateControlUnit(accessor.Id);
        _navigationService.Navigate(controlUnitId);
    }

    /// <summary>
    /// The command is shown for every group, whatever its content.
    /// </summary>
    public bool IsVisible(IReadOnlyExtensibleGroup group)
    {
        return true;
    }
}
