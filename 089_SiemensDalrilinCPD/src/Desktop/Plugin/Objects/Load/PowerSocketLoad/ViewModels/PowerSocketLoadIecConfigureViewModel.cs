/*
 * Backs the IEC power-socket load configuration panel and validates its load type. Initialize
 * refreshes the symbol, then restores the socket stored in the inherited ElectricalLoadIecModel.
 * Choosing a socket writes its properties and load current into the model and saves. It then
 * replaces the socket device in the graph through two plugin commands. A user load-type change
 * clears the socket inside the save command. An external change recreates the socket while
 * m_SavingDisabler suppresses saves, then saves once on the given graph.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Attributes;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.SLD.SLD.FactoryClasses;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Product.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ViewModels;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.ElectricalLoadBase;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.PowerSocketLoad.ViewModels
{
    public static class PowerSocketLoadIecConfigureViewModelValidator
    {
        /// <summary>
        /// Returns Success only when the load type is PowerSocket and the nominal voltage supports
        /// it. PowerSocket on an unsupported voltage fails with the text key
        /// NotSupportedInfeedVoltageForPowerSocket. Any other load type also fails, with a null
        /// message. Each failure is attached to SelectedLoadType.
        /// </summary>
        public static ValidationResult ValidateSelectedTypeOfLoad(object obj, ValidationContext context)
        {
            ArgumentValidator.AssertNotNull(() => context);

            // The attribute is declared on PowerSocketLoadIecConfigureViewModel, so the validated
            // instance is cast to that type.
            var viewModel = (PowerSocketLoadIecConfigureViewModel)context.ObjectInstance;

            var validationIsSuccess = false;
            string? errorText = null;
            if (viewModel.SelectedLoadType.Equals(CpdElectricalLoadType.PowerSocket) && viewModel.IsPowerSocketSupported)
            {
                validationIsSuccess = true;
            }

            if (viewModel.SelectedLoadType.Equals(CpdElectricalLoadType.PowerSocket) && !viewModel.IsPowerSocketSupported)
            {
                validationIsSuccess = false;
                errorText = "NotSupportedInfeedVoltageForPowerSocket";
            }

            if (!validationIsSuccess)
            {
                // Naming SelectedLoadType as the member ties the error to that field in the UI.
                return new ValidationResult(errorText, new[] { nameof(viewModel.SelectedLoadType) });
            }

            return ValidationResult.Success!;
        }
    }

    public class PowerSocketLoadIecConfigureViewModel : LoadConfigViewModelBase<ElectricalLoadIecModel>
    {
        /// <summary>
        /// Save runs the save command only while this is enabled.
        /// OnElectricalLoadTypeWasChangedExternal disables it for a scope so that intermediate
        /// changes do not save one by one.
        /// </summary>
        protected readonly Siemens.Dalrilin.CPD.Common.Helpers.Disabler m_SavingDisabler = new ();
        private readonly IParamterizedCpdPluginCommand m_SaveCommand;
        private readonly IPluginCommandFactory m_PluginCommandFactory;
        private readonly IInfeedIecHelper? m_InfeedHelper;

        private SldConfigViewModel? m_LoadTypeViewModel;
        private readonly ICpdServiceContainer? m_Services;
        private readonly ICpdService? m_CpdService;
        private readonly ILoadDataProviderIec? m_LoadDataProvider;


        public SldConfigViewModel? LoadTypeSymbol
        {
            get => m_LoadTypeViewModel;
            set => SetAndNotify(ref m_LoadTypeViewModel, value);
        }

        /// <summary>
        /// Only InsideCabinet is offered, and each read builds a new array.
        /// </summary>
        public static IEnumerable<LoadLocation> AvailableLocation =>
            new LoadLocation[] { LoadLocation.InsideCabinet };



        public static IEnumerable<Phase> AvailablePhase =>
            new[] { Phase.Automatic, Phase.Single, Phase.Three };



        /// <summary>
        /// Kept as a per-device session key that defaults to true, so LoadDevice must be set before
        /// this is bound.
        /// </summary>
        public bool ExpandPowerSocket
        {
            get => GetBooleanSessionKey(Constants.ExpandPowerSocket, true, LoadDevice!);
            set => SetBooleanSessionKey(Constants.ExpandPowerSocket, value, LoadDevice!);
        }

        /// <summary>
        /// Recomputed on every read from the load network's nominal voltage. Initialize raises a
        /// change for it, because nothing else notifies.
        /// </summary>
        public bool IsPowerSocketSupported
        {
            get => LoadIecHelpers.IsPowerSocketSupported(ElectricalLoad.ElectricalNet.NominalVoltage);
        }

        /// <summary>
        /// The candidate sockets are the DeviceData5SU catalogue entries.
        /// </summary>
        public IEnumerable<PowerSocketProperties> AvailableResults => DeviceData5SU.PowerSockets;

        private PowerSocketProperties? m_SelectedPowerSocket;
        public PowerSocketProperties? SelectedResult
        {
            get => m_SelectedPowerSocket;
            // A null value is ignored, with no model change and no notification. Otherwise the
            // model is updated and saved before the graph device is recreated, and listeners are
            // told last.
            set
            {
                if (value != null)
                {
                    m_SelectedPowerSocket = value;
                    SetSelectedPowerSocketProperties(value);

                    Save();

                    OnDifferentPowerSocketSelected(value);

                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// A null args object passes null to the base for every argument.
        /// </summary>
        public PowerSocketLoadIecConfigureViewModel(ElectricalLoadIecViewModelArgs? args) : base(args?.ElectricalLoad!, args?.LoadDevice!, args?.Services!, args?.CpdService?.DisclaimerService!, args?.FeatureService!)
        {
            m_Services = args?.Services;
            m_CpdService = args?.CpdService;
            m_LoadDataProvider = args?.LoadDataProvider;
            m_SaveCommand = args?.SaveCommand!;
            m_PluginCommandFactory = args?.PluginCommandFactory!;
            m_InfeedHelper = args?.InfeedHelper;
        }

        /// <summary>
        /// Unlike the SelectedResult setter, this only writes the model and notifies. It neither
        /// saves nor touches the socket device.
        /// </summary>
        private void SetInitialSelectedPowerSocket()
        {
            m_SelectedPowerSocket = GetSelectedResult();
            SetSelectedPowerSocketProperties(m_SelectedPowerSocket);
            OnPropertyChanged(nameof(SelectedResult));
        }

        /// <summary>
        /// Returns null on an unsupported voltage. Otherwise it starts from the stored properties,
        /// or from the first catalogue entry. It returns the catalogue instance with the same Mlfb,
        /// so the value matches an item in AvailableResults. If the stored Mlfb is not in the
        /// catalogue, the result is null.
        /// </summary>
        private PowerSocketProperties? GetSelectedResult()
        {
            if (IsPowerSocketSupported)
            {
                var selectedValue = ElectricalLoad.PowerSocket.SelectedPowerSocketProperties ?? AvailableResults.FirstOrDefault();

                if (selectedValue != null)
                {
                    if(selectedValue.Mlfb != null)
                    {
                        var selectedResult = AvailableResults.FirstOrDefault(x => x.Mlfb!.Equals(selectedValue.Mlfb));
                        return selectedResult;
                    }
                    else
                    {
                        // Stored properties without an Mlfb map to the first catalogue entry that
                        // also has none.
                        var selectedResult = AvailableResults.FirstOrDefault(x => x.Mlfb == null);
                        return selectedResult;
                    }
                    
                }
            }

            return null;
        }

        [ShouldTriggerSaveAttribute]
        public Phase SelectedPhase
        {
            // Reads and writes the model's phase directly, with no backing field.
            get => ElectricalLoad.Phase;
            set
            {
                ElectricalLoad.Phase = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The properties are stored before PowerSocketHelper.SetLoadCurrent runs, so the load
        /// current is derived from the new socket. A null argument stores null. The symbol is
        /// refreshed even when there is no model.
        /// </summary>
        private void SetSelectedPowerSocketProperties(PowerSocketProperties? powerSocketProperties)
        {
            if (ElectricalLoad != null)
            {
                ElectricalLoad.Phase = SelectedPhase;
                ElectricalLoad.PowerSocket.SelectedPowerSocketProperties = powerSocketProperties!;
                PowerSocketHelper.SetLoadCurrent(ElectricalLoad);
            }
            SetLoadTypeSymbol();
        }

        /// <summary>
        /// Deletion runs first, as its own RemoveDevice command, and the creation command follows.
        /// A socket with a null Mlfb therefore leaves the group with no socket device.
        /// </summary>
        private void CreatePowerSocketDevice(PowerSocketProperties? powerSocketProperties)
        {
            DeletePowerSocketDevice();

            // The delegate command is created and executed at once with a null parameter. The
            // graph it receives is the one passed to the lambda.
            m_PluginCommandFactory!.CreateDelegateCommand((graph, param) =>
            {
                if (powerSocketProperties?.Mlfb != null)
                {
                    m_LoadDataProvider?.CreatePowerSocket(graph, m_Services!.Backend.NameService, m_Services.Backend.DeviceFactory, ElectricalLoad.Device?.GetGroup()!, powerSocketProperties.Mlfb);
                }
            }, "CpdDevicesCreated").Execute(null);
        }

        private void DeletePowerSocketDevice()
        {
            m_PluginCommandFactory!.CreateDelegateCommand((graph, param) =>
            {
                // Operates on the group of the load's device. With no LoadDataProvider, nothing is
                // deleted.
                m_LoadDataProvider?.DeletePowerSocket(graph, ElectricalLoad.Device?.GetGroup()!);
            }, "RemoveDevice").Execute(null);
        }

        private void OnDifferentPowerSocketSelected(PowerSocketProperties? selectedPowerSocket)
        {
            CreatePowerSocketDevice(selectedPowerSocket);
        }

        /// <summary>
        /// Runs ValidateSelectedTypeOfLoad whenever this property is validated.
        /// </summary>
        [CustomValidation(typeof(PowerSocketLoadIecConfigureViewModelValidator), nameof(PowerSocketLoadIecConfigureViewModelValidator.ValidateSelectedTypeOfLoad))]
        public override CpdElectricalLoadType SelectedLoadType
        {
            get => base.SelectedLoadType;
            set
            {
                base.SelectedLoadType = value;
            }
        }

        public LoadLocation SelectedLocation => ElectricalLoad!.LoadLocation;

        #region Concurrency Group

        [ShouldTriggerSave]
        public bool IntegrateInConcurrencyGroup
        {
            // Any group other than None reads as true. Setting true always maps to
            // HighestConcurrency, and false maps to None.
            get => ElectricalLoad.ConcurrencyGroup != ConcurrencyGroup.None;
            set
            {
                ElectricalLoad.ConcurrencyGroup = value ? ConcurrencyGroup.HighestConcurrency : ConcurrencyGroup.None;
                OnPropertyChanged();
            }
        }
        #endregion

        #region overrides
        public override void Initialize()
        {
            // The base initializes before Refresh builds the symbol. The initial socket is
            // restored afterwards.
            base.Initialize();
            Refresh();
            SetInitialSelectedPowerSocket();
            OnPropertyChanged(nameof(IsPowerSocketSupported));
        }

        /// <inheritdoc />
        public override void Save()
        {
            // ValidateDevice runs on every call, even while saving is disabled. Only the save
            // command is suppressed.
            ValidateDevice();
            if (m_SavingDisabler.IsEnabled)
            {
                m_SaveCommand?.ExecuteAsNewPluginCommand(ElectricalLoad);
            }
        }

        protected override void OnDifferentElectricalLoadTypeSelected(CpdElectricalLoadType oldLoadType, CpdElectricalLoadType newLoadType)
        {
            // LoadType is set before the save command runs, so the saved model already carries the
            // new type.
            ElectricalLoad.LoadType = newLoadType;
            m_SaveCommand.ExecuteAsNewPluginCommand(ElectricalLoad, (graph) =>
            {
                // Inside the save command's graph callback, the socket device is removed and the
                // stored properties are cleared. The controls group is reset. RaiseLoadTypeChanged
                // receives the same graph, so listeners act within this one command.
                m_LoadDataProvider?.DeletePowerSocket(graph, ElectricalLoad.Device?.GetGroup()!);
                ElectricalLoad.PowerSocket.SelectedPowerSocketProperties = null;
                AddOrResetControlsGroup(graph);
                RaiseLoadTypeChanged(oldLoadType, newLoadType, graph);
            });
        }

        public override void OnElectricalLoadTypeWasChangedExternal(CpdElectricalLoadType oldLoadType, CpdElectricalLoadType newLoadType, IGraph graph)
        {
            // Inside this scope, the Save calls triggered by property changes are skipped.
            using (m_SavingDisabler.DisableScope())
            {
                m_LoadDataProvider?.AdjustLoadPropertiesToLoadType(ElectricalLoad, oldLoadType, newLoadType); 
                // The socket is recreated from the current SelectedResult. A null selection passes
                // a null Mlfb.
                m_LoadDataProvider?.CreatePowerSocket(graph, m_Services!.Backend.NameService, m_Services.Backend.DeviceFactory, ElectricalLoad.Device?.GetGroup()!, SelectedResult?.Mlfb);
                AddOrResetControlsGroup(graph);
                Refresh();
            }
            // Saves once, on the caller's graph, rather than as a new plugin command.
            m_SaveCommand.Execute(graph, ElectricalLoad);
        }

        public override void Refresh()
        {
            base.Refresh();

            SetLoadTypeSymbol();
        }

        private void SetLoadTypeSymbol()
        {
            // The symbol is derived from the current model through LoadFactory, so it follows
            // every socket or type change.
            LoadTypeSymbol = new LoadFactory(m_CpdService!).GetLoadTypeSymbol(ElectricalLoad!);
        }

        private void AddOrResetControlsGroup(IGraph graph)
        {
            // With no infeed helper, the controls group is left unchanged.
            m_InfeedHelper?.AddOrResetControlsGroupToLoadFeeder(LoadFeederGroup, graph);
        }
        #endregion overrides
    }
}
