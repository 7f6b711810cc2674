/*
 * Hosts the active feeder configurator for one control devices group and keeps the services taken
 * from the args for derived classes. It listens to graph changes and reacts only to undo or redo.
 * If the undo or redo removed its own group it disposes itself; otherwise it calls Update, which
 * defers to the overridable SetActiveConfigurator. Disposal unregisters the listener and disposes
 * the active configurator.
 */
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.ViewModelArgs;
using Cyravex.Plugin;
using System.Globalization;
using System.Linq;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.ViewModels
{
  public class FeederContainerViewModel : ViewModelBase, IChangeTrackingListener
  {
    internal ICpdServiceContainer Services;
    internal ICpdAssistant CpdAssistant;
    internal ICpdStatistics Statistics;
    internal ICpdService CpdService;
    internal IPluginCommandFactory PluginCommandFactory;
    internal IReadOnlyExtensibleGroup ControlDevicesGroup;
    internal readonly IGraphHelper GraphHelper;

    private IFeederConfigureViewModel m_ActiveConfigurator;

    public CultureInfo CurrentCulture { get; set; }

    public IFeederConfigureViewModel ActiveConfigurator
    {
      get
      {
        return m_ActiveConfigurator;
      }
      // Only derived or same-assembly code can set it. Every set raises PropertyChanged, even for
      // the same instance.
      internal set
      {
        m_ActiveConfigurator = value;
        OnPropertyChanged(nameof(ActiveConfigurator));
      }
    }

    public FeederContainerViewModel(FeederCpdViewModelArgs cpdArgs, FeederCyravexViewModelArgs cyravexArgs)
    {
      ControlDevicesGroup = cyravexArgs.ControlDeviceGroup;
      Services = cyravexArgs.Services;
      CpdService = cpdArgs.Common.Service;
      PluginCommandFactory = cpdArgs.Common.PluginCommandFactory;
      Statistics = cpdArgs.Common.Statistics;
      CpdAssistant = cpdArgs.Common.Assistant;
      GraphHelper = new GraphHelper(Services);
      CurrentCulture = cyravexArgs?.Services?.Backend.CultureProvider.GetCurrentCulture();

      RegisterListners();
    }

    public void OnChange(GraphChangeSet changes)
    {
      // A null change set fails the assertion. After disposal, notifications are ignored even if
      // the tracker still delivers them.
      ArgumentValidator.AssertNotNull(() => changes);

      if (IsDisposed)
      {
        return;
      }

      if (GraphHelper.IsUndoOrRedo(changes))
      {
        // Only removal of this feeder's own group by undo or redo disposes the container. Any
        // other undo or redo just reselects the configurator.
        if (changes.RemovedGroups.Any(r => r.Group.Id == ControlDevicesGroup.Id))
        {
          //dispose only if undo was done on deleting this feeder
          Dispose();
          return;
        }
        Update();
      }
    }

    public void Update()
    {
      SetActiveConfigurator();
    }

    private void RegisterListners()
    {
      Services.Backend.ChangeTracker.RegisterListener(this);
    }

    private void UnregisterListners()
    {
      Services.Backend.ChangeTracker.UnregisterListener(this);
    }

    /// <summary>
    /// Empty by default, so the base container never sets a configurator itself.
    /// </summary>
    protected virtual void SetActiveConfigurator()
    {
    }

    protected override void Dispose(bool disposing)
    {
      // Once IsDisposed is true, further calls skip unregistering and configurator disposal.
      // Unlike the configure view model, cleanup here does not depend on the disposing flag.
      if (!IsDisposed)
      {
        base.Dispose(disposing);

        UnregisterListners();

        ActiveConfigurator?.Dispose();
      }
    }
  }
}
