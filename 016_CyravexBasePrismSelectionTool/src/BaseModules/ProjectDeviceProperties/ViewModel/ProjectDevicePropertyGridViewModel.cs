/*
 * Shows a property grid for the model's SummaryItem and cancels edits that the device's strategy
 * rejects. Refresh resets, builds the grid container from the meta infos' filter delegate, and
 * then attaches to the change tracking manager. From then on, every tracked change rebuilds the
 * container through ObserverSubjectUpdated. Reset clears focus, detaches from the manager and
 * drops the container. PropertyGridVisibility follows whether a non-empty item list was available.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.ValueObjects;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.DesignPatterns;
using Cyravex.PropertyGrid;
using Cyravex.Windows.Controls.PropertyGrid;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.ViewModel;

[Hosting(HostingScope.LocalObject)]
internal class ProjectDevicePropertyGridViewModel : ViewModelBase, IPropertiesPresenter, IObserver
{
    private readonly PropertiesPresenterMetaInfos _metaInfos;
    private readonly IKeyboardService _keyboardService;
    private readonly ProjectDevicePropertiesModel _projectDevicePropertiesModel;
    private PropertyGridKeyValueContainerNotificationObject _currentPropertyGridKeyValueContainer;

    private Visibility _propertyGridVisibility;

    public ProjectDevicePropertyGridViewModel(ProjectDevicePropertiesModel projectDevicePropertiesModel, PropertiesPresenterMetaInfos metaInfos, IKeyboardService keyboardService)
    {
        _projectDevicePropertiesModel = projectDevicePropertiesModel;
        _metaInfos = metaInfos;
        _keyboardService = keyboardService;
        PreviewChangePropertiesCommand = new DelegateCommand<PreviewPropertyChangedEventArgs>(OnPreviewChange);
    }

    public PropertyGridKeyValueContainerNotificationObject CurrentPropertyGridKeyValueContainer
    {
        get { return _currentPropertyGridKeyValueContainer; }
        set
        {
            // The setter also drives visibility. A non-null value shows the grid and raises a
            // notification for this property, while null only collapses the grid.
            _currentPropertyGridKeyValueContainer = value;
            if (value != null)
            {
                PropertyGridVisibility = Visibility.Visible;
                OnPropertyChanged("CurrentPropertyGridKeyValueContainer");
            }
            else
            {
                PropertyGridVisibility = Visibility.Collapsed;
            }
        }
    }

    public ICommand PreviewChangePropertiesCommand { get; }

    public Visibility PropertyGridVisibility
    {
        get { return _propertyGridVisibility; }
        set
        {
            _propertyGridVisibility = value;
            OnPropertyChanged("PropertyGridVisibility");
        }
    }

    private void OnPreviewChange(PreviewPropertyChangedEventArgs args)
    {
        // Only devices are checked; edits on a project or any other summary item are never
        // cancelled here.
        if (_projectDevicePropertiesModel.SummaryItem is not Device device)
        {
            return;
        }

        // The repository picks the strategy for this device. If that strategy refuses the key and
        // new value, setting Cancel stops the grid from applying the edit.
        var policy = _projectDevicePropertiesModel.DevicePropertiesStrategyRepository.For(device);
        if (!policy.CanChangeProperty(device, args.PropertyKey, args.NewValue))
        {
            args.Cancel = true;
        }
    }

    private void SetCurrentPropertyGridKeyValueContainer()
    {
        // With no filter delegate there is nothing to show, so the grid is collapsed and the
        // current container is left as it is.
        if (_metaInfos.GetFilteredPropertyItems == null)
        {
            PropertyGridVisibility = Visibility.Collapsed;
            return;
        }

        IList<PropertyGridItem> propertyGridItems = _metaInfos.GetFilteredPropertyItems();
        // The property pattern matches only a non-null list with at least one item; a null or
        // empty list collapses the grid.
        if (propertyGridItems is { Count: > 0 })
        {
            // Select is lazy, so the grid item wrappers are created when the grid enumerates
            // PropertyGridItems, not here.
            CurrentPropertyGridKeyValueContainer = new PropertyGridKeyValueContainerNotificationObject
            {
                PropertyGridItems = propertyGridItems.Select(PropertyGridItemNotificationObjectFactory.CreatePropertyGridItem),
                KeyValueContainer = _projectDevicePropertiesModel.SummaryItem
            };
            PropertyGridVisibility = Visibility.Visible;
        }
        else
        {
            PropertyGridVisibility = Visibility.Collapsed;
        }
    }

    /// <summary>
    /// Because the class lists IObserver itself, this method, which hides the base member through
    /// new, is the one the change tracking manager calls. It rebuilds the container from current
    /// data.
    /// </summary>
    public new void ObserverSubjectUpdated(object sender, object arg)
    {
        SetCurrentPropertyGridKeyValueContainer();
    }

    public override void Refresh()
    {
        Reset();
        SetCurrentPropertyGridKeyValueContainer();

        // Attaching happens last, after the first build. Reset at the start of Refresh detaches
        // first, so each Refresh pairs one Detach with one Attach.
        _projectDevicePropertiesModel.ChangeTracking.Manager.Attach(this);
    }

    public override void Reset()
    {
        _keyboardService?.ResetFocus();
        _projectDevicePropertiesModel.ChangeTracking.Manager.Detach(this);
        // Going through the setter collapses the grid as well as dropping the container.
        CurrentPropertyGridKeyValueContainer = null;
    }
}
