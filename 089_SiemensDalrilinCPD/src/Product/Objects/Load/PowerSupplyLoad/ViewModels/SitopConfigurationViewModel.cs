/*
 * Backs a configuration page where a power-supply load picks a Sitop option and the phase
 * connection that option supports. Candidate supplies are those that fit the infeed's voltage and
 * altitude, and a synthetic create-new entry sits in front of them. The constructor calls
 * ReadData, which loads candidates while saving is disabled, restores the supply whose id is
 * stored on the load device, and derives the phase connections, assigning fields directly so
 * nothing is saved. Changing SelectedSitop rewrites the supply data on ElectricalLoad, resets the
 * phase connection and stores the association on the load device through SaveCommand. Changing the
 * phase or the phase connection writes into ElectricalLoad and calls Save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Cyravex.Plugin;
using Cyravex.Plugin.Product;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.ElectricalLoadBase;
using Strings = Siemens.Dalrilin.CPD.Common.Resources.Localization.Strings;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.PowerSupplyLoad.ViewModels
{
    public class SitopConfigurationViewModel : ConfigPageViewModel
    {
        private readonly ICpdServiceContainer m_Services;
        private readonly ITextProvider m_TextProvider;
        private ISitopOption m_SelectedSitop;
        private Poles m_SelectedPhaseConnection;

        /// <summary>
        /// Save runs the save command only while this is enabled; GetAllAvailableValidSitops holds
        /// a disable scope so that loading the candidate list cannot trigger a save.
        /// </summary>
        protected readonly Disabler m_SavingDisabler = new Disabler();
        /// <summary>
        /// Source of the phase connections a given article Mlfb offers, used by
        /// GetAvailablePhaseConnection.
        /// </summary>
        protected readonly DeviceDataSitop m_DeviceData = new DeviceDataSitop();
        private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironment;
        private readonly InfeedIecModel m_Infeed;
        private readonly IPluginCommandFactory m_PluginCommandFactory;
        private readonly PowerSupplyLoadIecConfigViewModel m_ParentViewModel;

        public IParamterizedCpdPluginCommand SaveCommand { get; }
        public ElectricalLoadIecModel ElectricalLoad { get; }
        public IReadOnlyDevice LoadDevice { get; }

        public IEnumerable<ISitopOption> AvailableSitop
        {
            get;
            set;
        }

        public IList<Poles> AvailablePhaseConnectionForSelectedSitop
        {
            get;
            set;
        }

        public bool IsSitopSelected => SelectedSitop != null;

        /// <summary>
        /// True only when the list has a non-null first entry and the selection is not the
        /// create-new entry. After construction the create-new entry is first, so this mainly
        /// reflects whether an existing supply is selected.
        /// </summary>
        public bool IsSitopsAvailable
        {
            get
            {
                return AvailableSitop?.Count() > 0 && AvailableSitop?.FirstOrDefault() is { } &&
                       SelectedSitop is not CreateNewSitopOption;
            }
        }

        /// <summary>
        /// Returns null while a supply is selected, which hides the hint; otherwise it uses the
        /// localized request and falls back to an empty string if the provider returns null.
        /// </summary>
        public string SelectSitopHint
        {
            get
            {
                if (IsSitopsAvailable)
                {
                    return null;
                }

                return m_TextProvider.GetText(nameof(Strings.SelectSitopToConfigureRequest)) ?? "";
            }
        }

        /// <summary>
        /// Kept in session storage per LoadDevice and defaults to expanded.
        /// </summary>
        public bool ExpandSitopConfiguration
        {
            get { return GetBooleanSessionKey(Constants.ExpandSitopConfiguration, true, LoadDevice); }
            set
            {
                SetBooleanSessionKey(
                    Constants.ExpandSitopConfiguration,
                    value,
                    LoadDevice,
                    nameof(ExpandSitopConfiguration)
                );
            }
        }


        /// <summary>
        /// Assigning null is ignored, so a binding cannot clear the selection. The supply data is
        /// rebuilt first because GetAvailablePhaseConnection and the phase logic depend on it.
        /// Setting SelectedPhaseConnection may itself save when the value changes, and
        /// OnSelectedPhaseConnectionChanged is then called again so the phase and supply data are
        /// refreshed even when the connection stayed the same.
        /// </summary>
        [CustomValidation(typeof(PowerSupplyLoadIecConfigureViewModelValidator), nameof(PowerSupplyLoadIecConfigureViewModelValidator.ValidateSelectedSitop))]
        public ISitopOption SelectedSitop
        {
            get => m_SelectedSitop;
            set
            {
                if (value == null)
                {
                    return;
                }

                if (SetAndNotify(ref m_SelectedSitop, value, nameof(SelectedSitop)))
                {
                    m_SelectedSitop = value;

                    SetSelectedSitopProperties();

                    AvailablePhaseConnectionForSelectedSitop = GetAvailablePhaseConnection();
                    SelectedPhaseConnection = AvailablePhaseConnectionForSelectedSitop.FirstOrDefault();

                    OnPropertyChanged(nameof(AvailableSitop));
                    OnPropertyChanged(nameof(AvailablePhaseConnectionForSelectedSitop));
                    OnSelectedPhaseConnectionChanged();

                    ((IParamterizedCpdPluginCommand<object>)SaveCommand)?.ExecuteAsNewPluginCommand(
                        ElectricalLoad,
                        graph =>
                        {
                            // The association key is always removed first and written back only
                            // when the chosen option has a backing device, so the create-new entry
                            // leaves the load with no associated supply.
                            var group = graph.GetWriter(LoadDevice.GetGroup());
                            group.GetDevices().First(x => x.Id == LoadDevice.Id)
                                .RemoveProperty(Constants.AssociatedSitopIdKey);
                            if (m_SelectedSitop.Device != null)
                            {
                                group.GetDevices().First(x => x.Id == LoadDevice.Id).SetProperty(
                                    Constants.AssociatedSitopIdKey,
                                    m_SelectedSitop.Device.Id
                                );
                            }
                        }
                    );

                    OnPropertyChanged(nameof(SelectedSitop));
                    OnPropertyChanged(nameof(SelectedPhaseConnection));
                    OnPropertyChanged(nameof(ArticleNumber));
                    OnPropertyChanged(nameof(MainCircuitCurrent));
                    // Lets the owning page re-evaluate the values that depend on the selected
                    // supply.
                    m_ParentViewModel?.Refresh();
                }
            }
        }

        /// <summary>
        /// The pole is written into ElectricalLoad before the change handler runs, so the
        /// single-phase check and the least-used-phase choice see the new connection before Save
        /// persists it.
        /// </summary>
        public Poles SelectedPhaseConnection
        {
            get => m_SelectedPhaseConnection;
            set
            {
                if (SetAndNotify(ref m_SelectedPhaseConnection, value, nameof(SelectedPhaseConnection)))
                {
                    m_SelectedPhaseConnection = value;
                    ElectricalLoad.Pole = value;
                    OnSelectedPhaseConnectionChanged();

                    OnPropertyChanged(nameof(SelectedPhaseConnection));
                    OnPropertyChanged(nameof(AvailablePhaseConnectionForSelectedSitop));
                    OnPropertyChanged(nameof(SelectedPhase));
                    Save();
                }
            }
        }


        /// <summary>
        /// Fixed choice list for the line a single-phase load is attached to.
        /// </summary>
        public static IEnumerable<Phase> AvailablePhase
        {
            get => new[] { Phase.L1, Phase.L2, Phase.L3, };
        }

        /// <summary>
        /// There is no equality check, so every assignment saves, even with the same phase.
        /// </summary>
        public Phase SelectedPhase
        {
            get => ElectricalLoad.Phase;
            set
            {
                ElectricalLoad.Phase = value;
                OnPropertyChanged(nameof(SelectedPhase));
                Save();
            }
        }

        /// <summary>
        /// The line selector is shown only for single-phase loads and collapsed otherwise.
        /// </summary>
        public Visibility LineVisibility
        {
            get
            {
                if (LoadHelpers.IsSinglePhaseLoad(ElectricalLoad))
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Reads the maximum installation altitude from the infeed settings and yields 0 when no
        /// infeed was passed in.
        /// </summary>
        public int Altitude
        {
            get
            {
                var altitude = 0;
                if (m_Infeed != null)
                {
                    altitude = m_Infeed.InfeedSettings.MaximumInstallationAltitude.AsInt();
                }

                return altitude;
            }
        }

        /// <summary>
        /// These read from SelectedSitopDevice, which SetSelectedSitopProperties replaces with an
        /// empty SitopProperties when no concrete Sitop is chosen.
        /// </summary>
        public double? MainCircuitCurrent => ElectricalLoad.PowerSupply.SelectedSitopDevice?.MainCircuitCurrent;
        public string ArticleNumber => ElectricalLoad.PowerSupply.SelectedSitopDevice?.ArticleNumber;
        public string PowerSupplyDeviceType => ElectricalLoad.PowerSupply.SelectedSitopDevice?.PowerSupplyDeviceType;
        public string ArticleInfo => BuildArticleNumberAndModel();
        public string InputVoltage => ElectricalLoad.PowerSupply.SelectedSitopDevice?.InputVoltage;
        public ConnectionType ConnectionType => ElectricalLoad.PowerSupply.SelectedSitopDevice.ConnectionType;

        /// <summary>
        /// Null, zero or negative currents count as invalid; for example 0.0 gives false and 5.0
        /// gives true.
        /// </summary>
        public bool IsMainCircuitCurrentValid => MainCircuitCurrent is > 0;

        /// <summary>
        /// Every argument is read null-conditionally, and ReadData runs last so that all the
        /// services it uses are already assigned.
        /// </summary>
        public SitopConfigurationViewModel(ElectricalLoadIecViewModelArgs args, PowerSupplyLoadIecConfigViewModel parentViewModel)
            : base(args?.Services?.Backend.CultureProvider.GetCurrentCulture(), args?.Services?.Backend.SessionStorage)
        {
            m_Services = args?.Services;
            ElectricalLoad = args?.ElectricalLoad;
            SaveCommand = args?.SaveCommand;
            LoadDevice = args?.LoadDevice;
            m_TextProvider = args?.CpdService?.TextProvider;
            m_MainCircuitEnvironment = args?.MainCircuitEnvironmentIec;
            m_Infeed = args?.Infeed;
            m_PluginCommandFactory = args?.PluginCommandFactory;
            m_ParentViewModel = parentViewModel;
            ReadData();
        }

        /// <summary>
        /// Each read returns a new command wrapping the same handler.
        /// </summary>
        public ICommand NavigateToSelectedPowerSupply =>
            new DelegateCommand(NavigateToSelectedSitopCommand);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_SavingDisabler.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// A single-phase connection moves the load onto the infeed's least-used phase; multi-phase
        /// connections keep the stored phase.
        /// </summary>
        private void OnSelectedPhaseConnectionChanged()
        {
            if (LoadHelpers.IsSinglePhaseLoad(SelectedPhaseConnection))
            {
                ElectricalLoad.Phase = LoadHelpers.GetLeastUsedPhase(m_Infeed, ElectricalLoad);
            }

            SetSelectedSitopProperties();
        }

        /// <summary>
        /// An option backed by a device is opened directly, the create-new entry first creates a
        /// device, and any other option does nothing.
        /// </summary>
        private void NavigateToSelectedSitopCommand()
        {
            if (SelectedSitop?.Device != null)
            {
                NavigateToPowerSupply();
                return;
            }

            if (SelectedSitop is CreateNewSitopOption)
            {
                CreateSitopDevice();
            }
        }

        /// <summary>
        /// ET200SP devices open by id in the "Configurator" view; Sitop and generic power-supply
        /// device types open the device itself, and other types are ignored.
        /// </summary>
        private void NavigateToPowerSupply()
        {
            if (SelectedSitop?.Device == null)
            {
                return;
            }

            var deviceTypeId = SelectedSitop.Device.DeviceType.DeviceTypeId;
            if (deviceTypeId == Constants.ET200SPDeviceTypeId)
            {
                m_Services?.Platform.NavigationService?.Navigate(SelectedSitop.Device.Id, "Configurator");
                return;
            }

            if (SitopHelpers.SitopDeviceTypeId.Contains(deviceTypeId) || (SitopHelpers.PowerSupplyDeviceTypeId == deviceTypeId))
            {
                m_Services?.Platform.NavigationService?.Navigate(SelectedSitop.Device);
            }
        }

        /// <summary>
        /// The fields are reset directly rather than through the setters, so no save or association
        /// write happens while loading; the notifications are raised together at the end.
        /// </summary>
        private void ReadData()
        {
            m_SelectedSitop = null;
            m_SelectedPhaseConnection = Poles.None;
            GetAllAvailableValidSitops();
            SetInitialSelectedSitop();

            AvailablePhaseConnectionForSelectedSitop = GetAvailablePhaseConnection();
            SetInitialSelectedPhaseConnection();

            OnPropertyChanged(nameof(IsSitopsAvailable));
            OnPropertyChanged(nameof(SelectedSitop));
            OnPropertyChanged(nameof(AvailableSitop));
            OnPropertyChanged(nameof(AvailablePhaseConnectionForSelectedSitop));
            OnPropertyChanged(nameof(SelectedPhaseConnection));
        }

        /// <summary>
        /// The create-new entry is prepended so it is always listed first and is the default
        /// selection. The stored supply replaces it only if its id is non-empty and the helper
        /// reports it as available, and that supply is then appended to the end of the list.
        /// </summary>
        private void SetInitialSelectedSitop()
        {
            var createSitopString = m_TextProvider?.GetText(nameof(Strings.PowerSupplySelection_CreateNewPowerSupply));
            AvailableSitop = new[] {new CreateNewSitopOption(createSitopString, null, null, true)}.Concat(AvailableSitop);

            m_SelectedSitop = AvailableSitop.OfType<CreateNewSitopOption>().FirstOrDefault();
            var associatedSitopId = LoadDevice.GetProperty(Constants.AssociatedSitopIdKey);
            if (!string.IsNullOrEmpty(associatedSitopId) && SitopHelpers.IsSelectedSitopAvailable(m_Services, associatedSitopId))
            {
                m_SelectedSitop = SitopGetHelpers.GetSelectedSitop(m_Services.Backend.Graph, LoadDevice);
                AvailableSitop = AvailableSitop.Concat(new[] { m_SelectedSitop });
            }

            SetSelectedSitopProperties();
        }

        /// <summary>
        /// The create-new entry, a missing selection or a generic power-supply device type clear
        /// the supply name and install blank properties; any other option initializes the load's
        /// power-supply model from the selected article.
        /// </summary>
        private void SetSelectedSitopProperties()
        {
            if ((SelectedSitop == null) || (m_SelectedSitop is CreateNewSitopOption) ||
                SelectedSitop.Device?.DeviceType.DeviceTypeId == SitopHelpers.PowerSupplyDeviceTypeId)
            {
                ElectricalLoad.PowerSupply.Name = string.Empty;
                ElectricalLoad.PowerSupply.SelectedSitopDevice = new SitopProperties();
                return;
            }

            SitopInitHelpers.InitPowerSupplyModel(
                m_Services,
                m_SelectedSitop.Article,
                ElectricalLoad
            );
        }

        /// <summary>
        /// Defaults to a single None entry. It is replaced by the article's own connections only
        /// for Sitop or ET200SP device types, so other options yield [None].
        /// </summary>
        private IList<Poles> GetAvailablePhaseConnection()
        {
            IList<Poles> availablePhaseConnectionForSelectedSitop = new List<Poles> { Poles.None };
            if (SelectedSitop == null)
            {
                return availablePhaseConnectionForSelectedSitop;
            }
            var deviceTypeId = SelectedSitop.Device?.DeviceType.DeviceTypeId;

            if (SitopHelpers.SitopDeviceTypeId.Contains(deviceTypeId) || deviceTypeId == Constants.ET200SPDeviceTypeId)
            {
                availablePhaseConnectionForSelectedSitop =
                    m_DeviceData.GetPhaseConnectionsForSitop(SelectedSitop?.Article.Mlfb);
            }

            return availablePhaseConnectionForSelectedSitop;
        }

        /// <summary>
        /// The net voltage is the infeed's minimum nominal voltage in volts. The altitude stays 0
        /// unless the infeed implements IInfeedIec.
        /// </summary>
        private void GetAllAvailableValidSitops()
        {
            using (m_SavingDisabler?.DisableScope())
            {
                var netVoltage = new IecNetVoltage(m_Infeed.InfeedSettings.ElectricalNet.NominalVoltage.Minimum.GetInt(Unit.Volt));
                var altitude = 0;
                if (m_Infeed is IInfeedIec iecInfeed)
                {
                    altitude = iecInfeed.MaximumInstallationAltitude.AsInt();
                }
                AvailableSitop =
                    SitopGetHelpers.GetAllAvailableAndFittingPowerSupplies(m_Services, m_MainCircuitEnvironment, netVoltage,
                        altitude);
            }
        }

        /// <summary>
        /// The stored pole is replaced by the first offered connection when nothing is selected and
        /// None is offered, or when the stored pole is not among the offered connections. For
        /// example, with [None] offered and a three-phase pole stored, the pole becomes None. The
        /// field is then synced without going through the setter, so nothing is saved.
        /// </summary>
        private void SetInitialSelectedPhaseConnection()
        {
            if ((AvailablePhaseConnectionForSelectedSitop.Contains(Poles.None) && SelectedSitop == null) ||
                !AvailablePhaseConnectionForSelectedSitop.Contains(ElectricalLoad.Pole))
            {
                ElectricalLoad.Pole = AvailablePhaseConnectionForSelectedSitop.FirstOrDefault();
            }

            m_SelectedPhaseConnection = ElectricalLoad.Pole;
        }

        /// <summary>
        /// The device is created inside a plugin command named "CpdDevicesCreated". It is placed in
        /// the grandparent group of the infeed's first load-feeder group and receives a name
        /// generated by the name service.
        /// </summary>
        private void CreateSitopDevice()
        {
            IDevice sitopDevice = null;
            m_PluginCommandFactory.CreateDelegateCommand(
                (graph, param) =>
                {
                    var group = graph.GetWriter(m_Infeed?.LoadFeederGroups?.FirstOrDefault()?.Group.GetParent().GetParent());
                    var deviceName =
                        m_Services.Backend.NameService.CreateName(group, Strings.PowerSupplyDeviceType);
                    sitopDevice = m_Services.Backend.DeviceFactory.CreateDevice(DeviceType.SitopPowerSupply, deviceName, group);
                },
                "CpdDevicesCreated"
            ).Execute(null);

            // Assigning through the setter stores the association and rebuilds the supply data
            // using the device's first article.
            SelectedSitop = new SitopDevice(sitopDevice, sitopDevice?.GetArticles()
                .First(), true);
            // The setter has already raised its list notification before the new option is
            // appended, so the list change is raised again here.
            AvailableSitop = AvailableSitop.Concat(new[] { m_SelectedSitop });
            OnPropertyChanged(nameof(AvailableSitop));
            OnPropertyChanged(nameof(SelectedSitop));
            NavigateToPowerSupply();
        }

        /// <summary>
        /// For example, an article number A with device type T gives "A (T)", A alone gives "A",
        /// and no article number gives null.
        /// </summary>
        private string BuildArticleNumberAndModel()
        {
            if (!string.IsNullOrEmpty(ArticleNumber))
            {
                if (!string.IsNullOrEmpty(PowerSupplyDeviceType))
                {
                    return $"{ArticleNumber} ({PowerSupplyDeviceType})";
                }
                return ArticleNumber;
            }

            return null;
        }

        /// <summary>
        /// Refresh always runs, even while saving is disabled; the save command is skipped during
        /// loading.
        /// </summary>
        public override void Save()
        {
            Refresh();
            if (m_SavingDisabler.IsEnabled)
            {
                ((IParamterizedCpdPluginCommand<object>)SaveCommand)?.ExecuteAsNewPluginCommand(ElectricalLoad);
            }
        }
    }
}
