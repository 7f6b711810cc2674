/*
 * View model for configuring a UL soft-starter load: it wraps an ElectricalLoadUlModel and a
 * SoftStarterLoadSimulation whose configuration pages report property changes back through
 * OnPagePropertyChanged. The constructor may replace the load's StsAppContainer, then creates the
 * simulation, hooks its pages through SetCpdInterface and builds the cable view model. Edits are
 * saved through the injected save command, but Save does nothing while m_SavingDisabler is not
 * enabled. External load-type changes use this: they adjust the load inside a disable scope and
 * then save once against the supplied graph. Update re-hooks the pages and refreshes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Desktop.Plugin.SoftStarterSimulation.Models;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadUl.ViewModels;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ViewModels;
using Siemens.Dalrilin.CPD.SoftStarterSimulation.Common;
using Siemens.Dalrilin.Sts.AppContainer;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.SoftStarterLoad.ViewModels
{
   public class SoftStarterLoadUlConfigureViewModel : LoadConfigViewModelBase<ElectricalLoadUlModel>
   {
      private readonly IInfeedUlHelper m_InfeedHelper;
      private readonly ILoadDataProviderUl m_LoadDataProvider;
      private readonly ICpdService m_CpdService;
      private readonly IParamterizedCpdPluginCommand m_SaveCommand;
      private bool m_ShowSideConfigurator;
      private readonly DelegateCommand m_NavigateToAssociatedFeederCommand;
      private readonly ICpdServiceContainer m_Service;
      public ConfigPageViewModel SideConfigurator { get; set; }
      public SoftStarterLoadSimulation SoftStarterLoadSimulation { get; set; }

      public string OnPeriodDisplayText
      {
         // Read from the simulation's additional-functions configurator, so it is only meaningful
         // after the constructor has created SoftStarterLoadSimulation.
         get { return StsConfigHelper.GetOnPeriodDisplayText(SoftStarterLoadSimulation.AdditionalFunctionsConfiguration.AdditionalFunctionsConfigurator); }
      }

      /// <summary>
      /// Always false, marking this view model as the non-IEC variant to bindings.
      /// </summary>
      public bool IsElectricalLoadIec => false;

      public bool ShowSideConfigurator
      {
         get { return m_ShowSideConfigurator; }
         set
         {
            m_ShowSideConfigurator = value;
            OnPropertyChanged();
         }
      }

      /// <summary>
      /// A new command is built on every get; running it flips the side panel's visibility and
      /// clears OpenAdditionalFunctionsClicked to an empty string.
      /// </summary>
      public ICommand ChangeSideConfiguratorVisibility
      {
         get
         {
            return new DelegateCommand(
               () =>
                  {
                     ShowSideConfigurator = !ShowSideConfigurator;
                     SoftStarterLoadSimulation.AdditionalFunctionsConfiguration.AdditionalFunctionsConfigurator.OpenAdditionalFunctionsClicked = string.Empty;
                  });
         }
      }

      public bool ExpandAdditionalFunctions
      {
         // Kept as a session key per LoadDevice and defaulting to false when unset; the setter
         // raises no change notification.
         get { return GetBooleanSessionKey(Constants.ExpandAdditionalConfiguration, false, LoadDevice); }
         set { SetBooleanSessionKey(Constants.ExpandAdditionalConfiguration, value, LoadDevice); }
      }

      /// <summary>
      /// Only one choice is offered, so a location picker bound to this list can only show
      /// OutsideCabinet.
      /// </summary>
      public static IEnumerable<LoadLocation> AvailableLocation => new[] { LoadLocation.OutsideCabinet };

      public LoadLocation SelectedLocation => ElectricalLoad.LoadLocation;

      public bool IntegrateInConcurrencyGroup
      {
         // Any group other than None counts as integrated.
         get { return ElectricalLoad.ConcurrencyGroup != ConcurrencyGroup.None; }
         set
         {
            // Turning integration on always assigns Default, so setting true replaces whatever
            // non-None group was there; Save then still respects the saving disabler.
            ElectricalLoad.ConcurrencyGroup = value ? ConcurrencyGroup.Default : ConcurrencyGroup.None;
            OnPropertyChanged();
            Save();
         }
      }

      public CableCharacteristicsOutsideUlViewModel CableCharacteristics { get; }

      public SoftStarterLoadUlConfigureViewModel(ICpdServiceContainer services,
                                                 ElectricalLoadUlModel electricalLoad,
                                                 IParamterizedCpdPluginCommand saveCommand,
                                                 IReadOnlyDevice loadDevice,
                                                 IInfeedUlHelper infeedHelper,
                                                 ILoadDataProviderUl loadDataProvider,
                                                 ICpdService cpdService,
                                                 ICommand navigateToAssociatedFeederCommand)
         : base(electricalLoad, loadDevice, services, cpdService?.DisclaimerService, cpdService?.FeatureService)
      {
         m_Service = services;
         m_InfeedHelper = infeedHelper;
         m_LoadDataProvider = loadDataProvider;
         m_CpdService = cpdService;
         m_SaveCommand = saveCommand;
         // Only a DelegateCommand is kept; any other ICommand leaves the field null, and the later
         // RaiseCanExecuteChanged call is skipped.
         m_NavigateToAssociatedFeederCommand = navigateToAssociatedFeederCommand as DelegateCommand;

         if (StsConfigHelper.IsNewStsAppContainerRequired(ElectricalLoad, CurrentCulture))
         {
            // The new container takes the current culture's name and the IEC metric-system name,
            // and the thread then blocks for 100 ms before continuing.
            ElectricalLoad.StsAppContainer = new StsAppContainer(CurrentCulture.Name, STS_3RW.Model.MetricSystem.IEC.ToString());
            System.Threading.Thread.Sleep(100);
         }

         // Creates the simulation only if none is set yet; it must exist before SetCpdInterface
         // below, which dereferences it.
         SoftStarterLoadSimulation ??= new SoftStarterLoadSimulation(ElectricalLoad, m_SaveCommand, m_CpdService, null);
         SetCpdInterface(loadDevice, services);

         // The side panel shows the additional-functions page and starts hidden.
         SideConfigurator = SoftStarterLoadSimulation.AdditionalFunctionsConfiguration;
         ShowSideConfigurator = false;

         // Receives Save as its callback, so cable edits follow the same saving gate.
         CableCharacteristics = new CableCharacteristicsOutsideUlViewModel(ElectricalLoad, Save, loadDevice, services);
      }

      /// <summary>
      /// Save issues a command only while IsEnabled is true; the handlers below wrap work in
      /// DisableScope to suppress saves that property setters and Refresh would otherwise trigger.
      /// </summary>
      private readonly Disabler m_SavingDisabler = new Disabler();

      protected override void OnDifferentElectricalLoadTypeSelected(CpdElectricalLoadType oldLoadType, CpdElectricalLoadType newLoadType)
      {
         ElectricalLoad.LoadType = newLoadType;
         // Load type, STS status removal, controls-group reset and the change event all run in one
         // new plugin command on its graph.
         m_SaveCommand.ExecuteAsNewPluginCommand(ElectricalLoad, graph =>
                                                                    {
                                                                       m_CpdService.CpdDataProvider.RemoveStsSimulationInvalidStatus(LoadFeederGroup, graph);
                                                                       AddOrResetControlsGroup(graph);
                                                                       RaiseLoadTypeChanged(oldLoadType, newLoadType, graph);
                                                                    });
      }

      public override void OnElectricalLoadTypeWasChangedExternal(CpdElectricalLoadType oldLoadType, CpdElectricalLoadType newLoadType, IGraph graph)
      {
         // Saves triggered while adjusting and refreshing are suppressed here, so the load is
         // written only once below with the caller's graph.
         using (m_SavingDisabler.DisableScope())
         {
            m_LoadDataProvider.AdjustLoadPropertiesToLoadType(ElectricalLoad, oldLoadType, newLoadType);
            AddOrResetControlsGroup(graph);
            SoftStarterLoadSimulation.MotorConfiguration.OnLoadTypeChangedExternalToSoftStarter(graph);
            Refresh();
         }

         // Runs after the scope has ended, directly on the command rather than through Save.
         m_SaveCommand.Execute(graph, ElectricalLoad);
      }

      public override void Update()
      {
         // Re-hooks the pages before refreshing so changes from the simulation's pages keep
         // reaching this view model.
         SetCpdInterface(LoadDevice, m_Service);
         Refresh();
      }

      private void AddOrResetControlsGroup(IGraph graph)
      {
         // Does nothing when no infeed helper was supplied.
         m_InfeedHelper?.AddOrResetControlsGroupToLoadFeeder(LoadFeederGroup, graph);
      }

      private void SetCpdInterface(IReadOnlyDevice device, ICpdServiceContainer service)
      {
         // Unhooking first means repeated calls from the constructor and Update leave each page
         // subscribed once; null pages are skipped.
         UnRegisterOnPagePropertyChanged(SoftStarterLoadSimulation.MotorConfiguration);
         UnRegisterOnPagePropertyChanged(SoftStarterLoadSimulation.MechanicalLoadConfiguration);
         UnRegisterOnPagePropertyChanged(SoftStarterLoadSimulation.ApplicationParameterConfiguration);
         UnRegisterOnPagePropertyChanged(SoftStarterLoadSimulation.AdditionalFunctionsConfiguration);

         // Placed between unhook and re-hook so the pages subscribed afterwards are the ones
         // present after the simulation's own SetCpdInterface.
         SoftStarterLoadSimulation.SetCpdInterface(device, service);

         RegisterOnPagePropertyChanged(SoftStarterLoadSimulation.MotorConfiguration);
         RegisterOnPagePropertyChanged(SoftStarterLoadSimulation.MechanicalLoadConfiguration);
         RegisterOnPagePropertyChanged(SoftStarterLoadSimulation.ApplicationParameterConfiguration);
         RegisterOnPagePropertyChanged(SoftStarterLoadSimulation.AdditionalFunctionsConfiguration);
      }

      private void UnRegisterOnPagePropertyChanged(INotifyPropertyChanged configuration)
      {
         if (configuration != null)
         {
            configuration.PropertyChanged -= OnPagePropertyChanged;
         }
      }

      private void RegisterOnPagePropertyChanged(INotifyPropertyChanged configuration)
      {
         if (configuration != null)
         {
            configuration.PropertyChanged += OnPagePropertyChanged;
         }
      }

      /// <summary>
      /// Hides the base handler; the pages are subscribed with this method, so this version
      /// receives their events.
      /// </summary>
      protected new void OnPagePropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         // The feeder command's state and the base handling run later on the dispatcher of the
         // calling thread, not during the raising property setter. A change raised while saving
         // is disabled is handled with saving disabled as well.
         var savingEnabled = m_SavingDisabler.IsEnabled;
         System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(
            () =>
            {
               m_NavigateToAssociatedFeederCommand?.RaiseCanExecuteChanged();
               if (savingEnabled)
               {
                  base.OnPagePropertyChanged(sender, e);
               }
               else
               {
                  using (m_SavingDisabler.DisableScope())
                  {
                     base.OnPagePropertyChanged(sender, e);
                  }
               }
            });
      }

      /// <summary>
      /// Saves without a graph callback, as its own new plugin command, and only while saving is
      /// enabled.
      /// </summary>
      public override void Save()
      {
         if (m_SavingDisabler.IsEnabled)
         {
            m_SaveCommand.ExecuteAsNewPluginCommand(ElectricalLoad);
         }
      }
   }
}
