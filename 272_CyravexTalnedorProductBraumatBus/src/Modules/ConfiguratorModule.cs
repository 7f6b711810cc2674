// The process-control device, its catalog entry and its configurator module (missing from the first commit; after the
// application wizard's plug-in, 270): the module's view model joins the configurator's pages and areas (Structure), the
// catalogs of servers, clients and controller bundles (Data) and the device creators of the adapter (271). The views
// that show it are not in the tree.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Braumat.Adapter;
using Cyravex.Talnedor.Product.Braumat.Business.Data;
using Cyravex.Talnedor.Product.Braumat.Business.Data.Bundles;
using Cyravex.Talnedor.Product.Braumat.Business.Data.Clients;
using Cyravex.Talnedor.Product.Braumat.Business.Data.Servers;
using Cyravex.Talnedor.Product.Braumat.Business.Localization;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Software;
using Cyravex.Talnedor.Product.Braumat.Business.Structure;
using Cyravex.Talnedor.Product.Braumat.Business.Structure.Components;
using Cyravex.Talnedor.Product.Braumat.Business.Structure.Options;

namespace Cyravex.Talnedor.Product.Braumat.Business.Modules;

/// <summary>
/// The process-control device: its configuration is stored on it (Persistence), and the configurator is its module.
/// </summary>
internal class BraumatDeviceType : PluginDeviceType
{
   private readonly ProgramModule _configurator;
   private readonly ILocalizationService _localizationService;

   public BraumatDeviceType(ProgramModule configurator, ILocalizationService localizationService)
   {
      _configurator = configurator;
      _localizationService = localizationService;
   }

   protected override Guid PluginDeviceTypeId => BraumatDeviceTypeIds.BraumatDevice;

   public override IEnumerable<ProgramModule> ProgramModules
   {
      get { yield return _configurator; }
   }

   public override string GetText(CultureInfo culture) => _localizationService.GetProgramText("Braumat.DeviceType.Text").Text;
}

/// <summary>
/// Adds a new process-control device to the group it is selected in.
/// </summary>
internal class BraumatCatalogEntry : PluginCatalogEntry
{
   private readonly PluginDeviceType _deviceType;

   public BraumatCatalogEntry(PluginDeviceType deviceType) : base(PlantConfigurations, 210)
   {
      _deviceType = deviceType;
   }

   // No icon of the configurator is in the tree.
   public override object Graphic => null;

   public override object Thumbnail => null;

   public override string GetText(CultureInfo culture) => _deviceType.GetText(culture);

   public override void OnSelected(IReadOnlyGroup group) => new PluginDelegateCommand(Create).Execute(group);

   private void Create(IGraph graph, object group)
   {
      graph.GetWriter((IReadOnlyGroup)group).CreateDevice(_deviceType, _deviceType.GetText(CultureInfo.CurrentCulture));
   }
}

/// <summary>
/// Shows the configurator of a process-control device; each graph change shows the stored (corrected) configuration.
/// </summary>
internal class ConfiguratorModule : PluginDeviceModule
{
   private readonly IServiceContainer _services;
   private readonly ILocalizationService _localizationService;
   private readonly PluginDeviceType _softwareDeviceType;

   public ConfiguratorModule(IServiceContainer services, ILocalizationService localizationService, PluginDeviceType softwareDeviceType)
   {
      _services = services;
      _localizationService = localizationService;
      _softwareDeviceType = softwareDeviceType;
   }

   public override string GetTitle(CultureInfo culture) => _localizationService.GetProgramText("Braumat.Configurator").Text;

   public override bool IsVisible(IReadOnlyDevice device) => true;

   public override INotifyPropertyChanged OnShow(IReadOnlyDevice device)
      => new ConfiguratorViewModel(device, _services, _localizationService, _softwareDeviceType);

   public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes) => ((ConfiguratorViewModel)viewModel).Load();

   // What was edited last is stored when the configurator is left (the host hands over no content after a failed show).
   public override void OnHide(INotifyPropertyChanged viewModel) => (viewModel as ConfiguratorViewModel)?.Save();
}

/// <summary>
/// The configurator of one process-control device: the model stored on the device, its pages (areas, then result) and
/// one view model per area. Edits change the model; Save stores it, the plug-in corrects it when the transaction
/// completes, and Load shows the corrected configuration.
/// </summary>
public class ConfiguratorViewModel : NotificationObject
{
   private readonly IReadOnlyDevice _device;
   private readonly IServiceContainer _services;
   private readonly ILocalizationService _localizationService;
   private readonly PluginDeviceType _softwareDeviceType;

   internal ConfiguratorViewModel(IReadOnlyDevice device, IServiceContainer services, ILocalizationService localizationService, PluginDeviceType softwareDeviceType)
   {
      _device = device;
      _services = services;
      _localizationService = localizationService;
      _softwareDeviceType = softwareDeviceType;
      Load();
   }

   public BraumatModel Model { get; private set; }

   public IReadOnlyList<Page> Pages { get; private set; }

   public IReadOnlyList<AreaViewModel> Areas { get; private set; }

   public void Load()
   {
      Model = new Persistence(_device).Load();
      Pages = PageFactory.Create(Model, _localizationService).ToList();
      Areas = Model.Areas.Select(CreateAreaViewModel).ToList();
      OnPropertyChanged(string.Empty);
   }

   public void Save() => new Persistence(_device).Save(Model);

   /// <summary>
   /// A new area with the default name, while the area page allows one; null otherwise.
   /// </summary>
   public AreaViewModel CreateArea()
   {
      if (!Pages.OfType<AreaPage>().Single().CanCreateArea())
      {
         return null;
      }

      var area = new AreaModel { Name = _localizationService.GetProgramText(BraumatProgramTexts.Configure.AreaPage.AreaPopup.DefaultName).Text };
      Model.Areas.Add(area);
      Areas = Areas.Append(CreateAreaViewModel(area)).ToList();
      OnPropertyChanged(nameof(Areas));
      return Areas[^1];
   }

   public void DeleteArea(AreaViewModel area)
   {
      Model.Areas.Remove(area.Model);
      Areas = Areas.Where(a => a != area).ToList();
      OnPropertyChanged(nameof(Areas));
   }

   /// <summary>
   /// The result page's last step: beside the configurator device, the hardware of every area that uses hardware (its
   /// servers and clients as IPCs with their accessories, its controller units and all-in-one bundles as the devices of
   /// their bundle definitions) and one software device that orders the software of all areas.
   /// </summary>
   public void CreateDevices() => new PluginDelegateCommand(CreateDevices).Execute(_device.GetGroup());

   private void CreateDevices(IGraph graph, object group)
   {
      var target = graph.GetWriter((IReadOnlyGroup)group);
      var ipcCreator = new IpcCreator(_services.Resolver, _services.CultureProvider);
      foreach (var area in Model.Areas.Where(a => a.HardwareModel.HardwareMode == HardwareMode.Yes))
      {
         foreach (var (articles, kindTextId) in new[] { (area.HardwareModel.Servers, BraumatProgramTexts.ResultCreation.ServerDeviceNamePart), (area.HardwareModel.Clients, BraumatProgramTexts.ResultCreation.ClientDeviceNamePart) })
         {
            foreach (var article in articles.SelectMany(a => Enumerable.Repeat(a, a.Count)))
            {
               ipcCreator.Create(graph, target, article.Mlfb, article.Accessories.SelectMany(a => Enumerable.Repeat(a.Mlfb, a.Count)), _localizationService.GetProgramText(kindTextId).Text);
            }
         }

         var bundles = new Configurator(_localizationService, area, 0);
         foreach (var bundle in area.HardwareModel.Pcus.Concat(area.HardwareModel.AllInOneBundles))
         {
            bundles.FindCreator(bundle.Mlfb, _services.Resolver)?.Create(graph, target, bundle.Count);
         }
      }

      // The software of the plant (global) is ordered once, that of each area as often as the area needs it.
      var software = new SoftwareDeviceModel();
      software.SoftwareList.AddRange(Model.Areas
         .SelectMany(a => new MandatorySoftwareOption(a, Model, _localizationService).Values
            .Concat(new OptionalSoftwareOption(a, Model, _localizationService).Values.Where(s => s.IsSelected && !s.IsGlobal)))
         .Concat(Model.SoftwareModel.SelectedOptionalMlfbs.Select(m => new Software(m, 1)))
         .GroupBy(s => s.Mlfb)
         .Select(g => new DeviceSoftware { Mlfb = g.Key, Quantity = g.Sum(s => s.Count) }));
      var softwareDevice = target.CreateDevice(_softwareDeviceType, _softwareDeviceType.GetText(CultureInfo.CurrentCulture));
      new SoftwarePersistence(softwareDevice).Save(graph, software);
   }

   private AreaViewModel CreateAreaViewModel(AreaModel area) => new(area, Model, _services, _localizationService);
}

/// <summary>
/// One area as its popup edits it: name and infrastructure, hardware, mandatory and optional software. Servers, clients
/// and controller units are chosen in the catalogs of the area's configurators; a given entry is replaced.
/// </summary>
public class AreaViewModel
{
   private readonly IServiceContainer _services;
   private readonly ILocalizationService _localizationService;

   internal AreaViewModel(AreaModel model, BraumatModel braumatModel, IServiceContainer services, ILocalizationService localizationService)
   {
      _services = services;
      _localizationService = localizationService;
      Model = model;
      Area = AreaFactory.Create(model, localizationService);
      Hardware = new HardwareComponent(model, localizationService);
      MandatorySoftware = new MandatorySoftwareOption(model, braumatModel, localizationService);
      OptionalSoftware = new OptionalSoftwareOption(model, braumatModel, localizationService);
   }

   public AreaModel Model { get; }

   public Area Area { get; }

   public HardwareComponent Hardware { get; }

   public MandatorySoftwareOption MandatorySoftware { get; }

   public OptionalSoftwareOption OptionalSoftware { get; }

   public void SelectPcu(Hardware replaced = null)
   {
      var article = Select(new Configurator(_localizationService, Model, replaced?.Count ?? 0),
         replaced is null ? null : new BundlesSelectionRestorer(replaced), BraumatProgramTexts.Configure.AreaPage.Pcu.Header);
      if (article is not null)
      {
         Hardware.ReplacePcu(article, replaced);
      }
   }

   public void SelectServer(Hardware replaced = null)
   {
      var configurator = new ServersConfigurator(_localizationService, new IpcProduct(_services.Resolver), new ServersValuesCalculator(Model),
         new IpcAccessoryLoader(_services), replaced?.Count ?? 0, Model.InfrastructureModel.ServerKind);
      var article = Select(configurator, replaced is null ? null : new SelectionRestore(replaced), BraumatProgramTexts.Configure.AreaPage.Server.Header);
      if (article is not null)
      {
         Hardware.ReplaceServer(article, replaced);
      }
   }

   public void SelectClient(Hardware replaced = null)
   {
      var configurator = new ClientsConfigurator(_localizationService, new IpcProduct(_services.Resolver), new ClientsValuesCalculator(Model),
         new IpcAccessoryLoader(_services), replaced?.Count ?? 0);
      var article = Select(configurator, replaced is null ? null : new SelectionRestore(replaced), BraumatProgramTexts.Configure.AreaPage.Client.Header);
      if (article is null)
      {
         return;
      }

      if (replaced is null)
      {
         Hardware.AddClient(article);
      }
      else
      {
         Hardware.ReplaceClient(replaced, article);
      }
   }

   /// <summary>
   /// The article or bundle chosen with a count, with the counts of its chosen accessories; null when the catalog is left
   /// without one.
   /// </summary>
   private ArticleModel Select<TRestorer>(Catalog root, TRestorer restorer, string headerId) where TRestorer : class, ICatalogSelection, ICatalogValueSetter
   {
      var definition = new CatalogPopupDefinition { Root = root, Selection = restorer, ValueSetter = restorer, HeaderId = headerId };
      var selections = _services.PopupService.ShowCatalog(definition).Selections.Where(s => s.Count > 0).ToList();
      var chosen = selections.FirstOrDefault(s => s.Item is ConfiguratorArticle or Bundle);
      if (chosen is null)
      {
         return null;
      }

      return new ArticleModel
      {
         Mlfb = chosen.Item is Bundle bundle ? bundle.BundleMlfb : ((ConfiguratorArticle)chosen.Item).Mlfb,
         Count = chosen.Count,
         Accessories = selections.Where(s => s.Item is ConfiguratorAccessoryArticle)
            .Select(s => new AccessoryModel { Mlfb = ((ConfiguratorAccessoryArticle)s.Item).Mlfb, Count = s.Count }).ToList()
      };
   }
}
