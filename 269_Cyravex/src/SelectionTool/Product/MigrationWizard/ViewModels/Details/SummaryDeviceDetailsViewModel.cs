/*
 * Device details panel of the migration summary. For each device it takes the unplugged, ordered
 * articles from the migrated solution graph and lists the racks first, sorted by position,
 * followed by the other articles except OrderDelta entries. Each article is wrapped in a
 * SummaryDeviceDetailsItemViewModel that builds its own subtree. The constructor only sets the
 * title and enables the panel, so SummaryItems stays null until Refresh runs or Devices is
 * assigned.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Product.MigrationWizard.Core;

namespace Cyravex.SelectionTool.Product.MigrationWizard.ViewModels.Details;

public class SummaryDeviceDetailsViewModel : SummaryDetailsViewModelBase
{
  private readonly ISolutionGraph _migratedDeviceSolutionGraph;
  private IEnumerable<Device> _devices;
  private ObservableCollection<SummaryDeviceDetailsItemViewModel> _summaryItems;

  public SummaryDeviceDetailsViewModel(MigrationWizardModel      migrationWizardModel,
                                       ISolutionGraph            migratedDeviceSolutionGraph,
                                       IEnumerable<Device> devices) : base(migrationWizardModel)
  {
    _migratedDeviceSolutionGraph = migratedDeviceSolutionGraph;
    _devices = devices;
    Init();
  }

  public IEnumerable<Device> Devices
  {
    get => _devices;
    set
    {
      _devices = value;
      // Refresh runs before the Devices notice, so listeners that react to it already see the
      // rebuilt SummaryItems.
      Refresh();
      RaisePropertyChanged(nameof(Devices));
    }
  }

  public ObservableCollection<SummaryDeviceDetailsItemViewModel> SummaryItems
  {
    get => _summaryItems;
    set
    {
      if (Equals(value, _summaryItems))
      {
        return;
      }

      _summaryItems = value;
      RaisePropertyChanged(nameof(SummaryItems));
    }
  }

  private void Init()
  {
    ModuleName = MigrationWizardModel.TextAppComponent.GetText("Migration.Result.DeviceDetails");
    IsEnabled  = true;
  }

  public override void Refresh()
  {
    base.Refresh();
    // A new collection instance is assigned each time, so the setter always raises its change
    // notice.
    SummaryItems = new(RefreshSummaryItems());
  }

  private IEnumerable<SummaryDeviceDetailsItemViewModel> RefreshSummaryItems()
  {
    List<SummaryDeviceDetailsItemViewModel> summaryDeviceDetailsItemViewModels = [];

    // Requires _devices to be non-null; an empty sequence yields an empty list.
    foreach (Device device in _devices)
    {
      // Materialized once because the list is filtered twice below; this avoids querying the graph
      // a second time.
      List<Article> deviceArticles = device.GetArticlesUnpluggedWithOrderOnly<Article>(_migratedDeviceSolutionGraph, true).ToList();
      // Racks are ordered by their position in the graph. For example, racks at positions 2 and 0
      // plus one module are listed as rack 0, rack 2, then the module.
      summaryDeviceDetailsItemViewModels.AddRange(deviceArticles.Where(article => article is Rack)
                                                                .OrderBy(rack => ((Rack)rack).GetPosition(_migratedDeviceSolutionGraph))
                                                                .Select(rack => new SummaryDeviceDetailsItemViewModel(rack, _migratedDeviceSolutionGraph, MigrationWizardModel))
                                                                .ToList());
      // Non-rack articles keep the query's order, and OrderDelta entries are left out entirely.
      summaryDeviceDetailsItemViewModels.AddRange(deviceArticles.Where(article => article is not Rack and not OrderDelta)
                                                                .Select(article => new SummaryDeviceDetailsItemViewModel(article, _migratedDeviceSolutionGraph, MigrationWizardModel)));
    }

    return summaryDeviceDetailsItemViewModels;
  }
}
