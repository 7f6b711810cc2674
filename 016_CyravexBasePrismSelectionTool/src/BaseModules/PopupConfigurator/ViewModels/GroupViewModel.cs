/*
 * View model for a group configuration item: it passes the item, factory and information helper to
 * its base class, and holds two optional view models for either side of the header, each setter
 * raising a change notification.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator.ViewModels;

public class GroupViewModel : ConfigurationItemViewModel
{
    private ViewModelBase? _contentLeftOfHeader;
    private ViewModelBase? _contentRightOfHeader;

    public GroupViewModel(IConfigurationItem groupItem, IConfigurationItemViewModelFactory vmFactory,
        InformationHelper infoHelper)
        : base(groupItem, vmFactory, infoHelper)
    {
    }

    /// <summary>
    /// The body is empty, so asking a group to show information does nothing.
    /// </summary>
    public override void ShowInformation()
    {
    }

    public ViewModelBase? ContentLeftOfHeader
    {
        get => _contentLeftOfHeader;
        set
        {
            // The notification fires on every assignment, even when the new value equals the old
            // one.
            _contentLeftOfHeader = value;
            OnPropertyChanged(nameof(ContentLeftOfHeader));
        }
    }

    public ViewModelBase? ContentRightOfHeader
    {
        get => _contentRightOfHeader;
        set
        {
            _contentRightOfHeader = value;
            OnPropertyChanged(nameof(ContentRightOfHeader));
        }
    }
}
