// The software device and its module (missing from the first commit), written from SoftwarePersistence, the software
// catalog, its selection and SoftwareResult, and the software texts in BraumatProgramTexts.DeviceType.SoftwareDeviceType:
// the device that the configurator's result creates to order the software, whose articles the user edits in a catalog.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Braumat.Adapter;
using Cyravex.Talnedor.Product.Braumat.Business.Data.Software;
using Cyravex.Talnedor.Product.Braumat.Business.Localization;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Software;
using SoftwareTexts = Cyravex.Talnedor.Product.Braumat.Business.BraumatProgramTexts.DeviceType.SoftwareDeviceType;

namespace Cyravex.Talnedor.Product.Braumat.Business.Modules;

internal class SoftwareDeviceType : PluginDeviceType
{
   private readonly ProgramModule _module;
   private readonly ILocalizationService _localizationService;

   public SoftwareDeviceType(ProgramModule module, ILocalizationService localizationService)
   {
      _module = module;
      _localizationService = localizationService;
   }

   protected override Guid PluginDeviceTypeId => BraumatDeviceTypeIds.SoftwareDevice;

   public override IEnumerable<ProgramModule> ProgramModules
   {
      get { yield return _module; }
   }

   public override string GetText(CultureInfo culture) => _localizationService.GetProgramText(SoftwareTexts.Text).Text;

   public override string GetShortText(CultureInfo culture) => _localizationService.GetProgramText(SoftwareTexts.ShortText).Text;

   public override string GetDescription(CultureInfo culture) => _localizationService.GetProgramText(SoftwareTexts.Description).Text;
}

internal class SoftwareModule : PluginDeviceModule
{
   private readonly IServiceContainer _services;
   private readonly ILocalizationService _localizationService;

   public SoftwareModule(IServiceContainer services, ILocalizationService localizationService)
   {
      _services = services;
      _localizationService = localizationService;
   }

   public override string GetTitle(CultureInfo culture) => _localizationService.GetProgramText(SoftwareTexts.Title).Text;

   public override bool IsVisible(IReadOnlyDevice device) => true;

   public override INotifyPropertyChanged OnShow(IReadOnlyDevice device) => new SoftwareViewModel(device, _services.PopupService, _localizationService);

   public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes) => ((SoftwareViewModel)viewModel).Load();

   // Each edit is stored as it is made (SoftwareViewModel.Save), so leaving the module stores nothing.
   public override void OnHide(INotifyPropertyChanged viewModel)
   {
   }
}

/// <summary>
/// The software articles of a software device with their quantities.
/// </summary>
public class SoftwareViewModel : NotificationObject
{
   private readonly IReadOnlyDevice _device;
   private readonly IPluginPopupService _popupService;
   private readonly ILocalizationService _localizationService;

   internal SoftwareViewModel(IReadOnlyDevice device, IPluginPopupService popupService, ILocalizationService localizationService)
   {
      _device = device;
      _popupService = popupService;
      _localizationService = localizationService;
      Load();
   }

   public SoftwareDeviceModel Model { get; private set; }

   public void Load()
   {
      Model = new SoftwarePersistence(_device).Load();
      OnPropertyChanged(nameof(Model));
   }

   public void Save() => new SoftwarePersistence(_device).Save(Model);

   /// <summary>
   /// Adds the article chosen in the software catalog (on disc, then for download), or its count to the entry of that
   /// article; a given entry is folded into the entry of the chosen article (SoftwareResult).
   /// </summary>
   public void SelectSoftware(DeviceSoftware software = null)
   {
      var result = _popupService.ShowCatalog(new CatalogPopupDefinition
      {
         Root = new SoftwareCatalog(BraumatDeviceTypeIds.SoftwareDevice.ToString(), _localizationService),
         Selection = software is null ? null : new SoftwareCatalogSelection(software),
         HeaderId = SoftwareTexts.Header
      });
      if (result.Selections.Any())
      {
         new SoftwareResult(result, Model).Execute(software);
         Save();
      }
   }
}
