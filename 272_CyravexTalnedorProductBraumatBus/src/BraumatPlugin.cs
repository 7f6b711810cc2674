// The plug-in entry class of the process-control configurator (missing from the first commit; after the safety
// evaluation's Plugin): the shell's PluginAssembliesLoader creates it, then calls Configure and OnConfigured, and
// takes its device types, catalog entries and program modules. It lives here, not in the adapter (271), because it
// creates the business classes and 272 already builds on 271.
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Braumat.Adapter;
using Cyravex.Talnedor.Product.Braumat.Business.Localization;
using Cyravex.Talnedor.Product.Braumat.Business.Modules;

namespace Cyravex.Talnedor.Product.Braumat.Business;

/// <summary>
/// Hands on the process-control device (with its catalog entry and configurator module) and the software device,
/// registers the software device's properties strategy with the host and, after each completed transaction, runs the
/// Engine on the configuration of every process-control device and stores the corrected configuration.
/// </summary>
public class BraumatPlugin : TstPlugin
{
   private IServiceContainer _services;
   private PluginDeviceType[] _deviceTypes = [];
   private PluginCatalogEntry _catalogEntry;

   public static Guid PluginGuid { get; } = new("B7A1E1C4-2F6D-4E0B-9C3A-5D8E7F1A2B64");

   public override Guid Id => PluginGuid;

   public Engine Engine { get; private set; }

   public ILocalizationService LocalizationService { get; private set; }

   public override IEnumerable<PluginDeviceType> GetDeviceTypes() => _deviceTypes;

   public override IEnumerable<PluginCatalogEntry> GetCatalogEntries() => _catalogEntry is null ? [] : [_catalogEntry];

   public override IEnumerable<PluginModule> GetProgramModules() => _deviceTypes.SelectMany(t => t.ProgramModules).OfType<PluginModule>();

   /// <summary>
   /// The host calls this overload first; its service container is what the adapter's IPC accessory catalog takes.
   /// </summary>
   [Obsolete("Use overload with platformServices")]
   public override void OnConfigured(IResolver resolver, IServiceContainer services)
   {
      _services = services;
   }

   public override void OnConfigured(IResolver resolver, IBackendServiceContainer backendServices, IPlatformServiceContainer platformServices)
   {
      new ArticleStrategyAdapter(resolver).Register();
      LocalizationService = new LocalizationService(backendServices.TranslatorFactory);
      Engine = new Engine(backendServices.StatusCalculationService, LocalizationService);
      backendServices.TransactionNotification.Register(OnTransactionCompleted);
      var softwareDeviceType = new SoftwareDeviceType(new SoftwareModule(_services, LocalizationService), LocalizationService);
      var braumatDeviceType = new BraumatDeviceType(new ConfiguratorModule(_services, LocalizationService, softwareDeviceType), LocalizationService);
      _deviceTypes = [braumatDeviceType, softwareDeviceType];
      _catalogEntry = new BraumatCatalogEntry(braumatDeviceType);
   }

   private void OnTransactionCompleted(IGraph graph, GraphChangeSet changes)
   {
      var braumatDeviceTypeId = BraumatDeviceTypeIds.BraumatDevice.ToString();
      foreach (var device in graph.GetDevices().Where(d => string.Equals(d.DeviceType?.DeviceTypeId, braumatDeviceTypeId, StringComparison.OrdinalIgnoreCase)).ToList())
      {
         var persistence = new Persistence(device);
         var model = persistence.Load();
         Engine.UpdateOnTransactionCompleted(model, device);
         // Written through the notification's graph, inside the host's transaction, and only when the corrections
         // changed the configuration.
         persistence.Save(graph, model);
      }
   }
}
