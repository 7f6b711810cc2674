/*
 * Provides shared state and behaviour for view models that draw a single-line diagram: display
 * flags, scaling, navigation, export commands and reaction to model changes. Either constructor
 * copies the visibility flags, sets defaults, starts display scaling and registers the instance
 * with the change tracker; Dispose removes that registration and the display-settings
 * subscription. When the change tracker reports a change, OnChange filters it and calls UpdateSld.
 * UpdateSld refreshes the flags, runs InitLoadFeederStatus, empties the component and connection
 * collections and calls CreateSldComponents to rebuild them. The base versions of these hooks do
 * nothing, so derived classes supply the actual diagram.
 */
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Microsoft.Win32;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CalculationReport;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.Interfaces;
using Siemens.Dalrilin.CPD.SLD.SLD.ViewModels;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    public class SingleLineDiagramBaseViewModel : SldConfigViewModel, ISldViewModel, IChangeTrackingListener
    {
        #region Members

        /// <summary>
        /// Both start as NotCalculated; nothing in this class changes them.
        /// </summary>
        protected CalculationStatus m_OutsideCalculationStatus = CalculationStatus.NotCalculated;
        protected CalculationStatus m_InsideCalculationStatus = CalculationStatus.NotCalculated;

        protected readonly ICpdService m_CpdService;
        protected bool m_ShowProperties;
        protected bool m_ShowInsideOutsideText;
        protected readonly bool m_IsFromMainCircuitView;
        protected readonly bool m_IsFromReport;
        protected readonly string m_LoadFeederName;
        /// <summary>
        /// Kept as the inverse of m_ShowProperties by both constructors, when they receive flags,
        /// and by UpdateSld.
        /// </summary>
        protected bool m_RequiresReconfiguration;
        protected bool m_ShowCableProperties;
        protected ICpdAssistant m_CpdAssistant;

        /// <summary>
        /// m_CbLeft and m_CbTop are set to 50 and 20 by both constructors and are not read in this
        /// class.
        /// </summary>
        protected double m_CbLeft;
        protected double m_CbTop;
        private UIElement m_LoadFeederView;
        private double m_ScaleValue;
        protected ViewModelBase m_Content;
        protected ISldComponentStrategy m_SldComponentStrategy;
        #endregion Members

        /// <summary>
        /// Event handler if load feeder changes
        /// </summary>
        protected event EventHandler LoadFeederChanged;

        /// <summary>
        /// Infeed component must have a reference to Header. This will be initialized in <see cref="InfeedBaseViewModel.CreateSldComponents"/>
        /// </summary>
        internal InfeedBaseViewModel ParentInfeedViewModel { get; set; }

        /// <inheritdoc/>
        internal IReadOnlyGroup LoadFeederGroup;

        /// <inheritdoc/>
        public virtual ICpdFeeder Feeder { get; }

        /// <inheritdoc/>
        public virtual IExtensibleGroupPermission GroupPermission => (LoadFeederGroup as IReadOnlyExtensibleGroup)?.GetProjectTreePermission();

        /// <summary>
        /// Each read yields a new command bound to NavigateCommandAction, which is empty here and
        /// does nothing unless a derived class overrides it.
        /// </summary>
        public ICommand NavigateCommand => new DelegateCommand(NavigateCommandAction);

        private protected virtual void NavigateCommandAction()
        {
        }

        private protected void Navigate(INavigable navigable)
        {
            m_CpdService?.Navigator?.Navigate(navigable);
        }

        /// <summary>
        /// The initial electrical standard of diagram
        /// </summary>
        public ElectricalStandard ElectricalStandard { get; init; }

        /// <summary>
        /// Whether the diagram is drawn in the main circuit view (set by the infeed creators).
        /// </summary>
        public bool FromCircuitView
        {
            get => m_IsFromMainCircuitView;
            // The init accessor may assign the readonly field, so an object initializer can
            // replace the constructor's value; the scale already computed from the old value is
            // not recomputed.
            init => m_IsFromMainCircuitView = value;
        }

        /// <summary>
        /// Determines whether sld is updated or just the properties.
        /// </summary>
        private protected bool CanUpdateSld(GraphChangeSet changes, IReadOnlyAccessor controlsDeviceGroup)
        {
            // && binds tighter than ||, so a group change counts when its id equals the non-null
            // controls device group id, or when it equals LoadFeederGroup's id. If LoadFeederGroup
            // is null, a change whose group or id is null also matches.
            return changes.GroupChanges.Any(
                c => c.Group?.Id != null && c.Group?.Id == controlsDeviceGroup?.Id
                     || c.Group?.Id == LoadFeederGroup?.Id);
        }

        /// <inheritdoc cref="ISldViewModel"/>
        public double ScaleValue
        {
            get => m_ScaleValue;
            set
            {
                m_ScaleValue = value;
                OnPropertyChanged();
            }
        }

        /// <inheritdoc cref="ISldViewModel"/>
        public double SeparatorPositionTop { get; set; }

        public string ElectricalLoadDisplayName => m_CpdService?.TextProvider?.GetText("GoToElectricalLoad");

        public string ControlDevicesDisplayName => m_CpdService?.TextProvider?.GetText("GoToControlsDevices");

        private string m_NavigateHeader;

        public string NavigateHeader
        {
            get => m_NavigateHeader;
            set
            {
                m_NavigateHeader = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Possible to get the reference from the left side or the right sides of LV sld
        /// SeparationViewModel initialized in <see cref="InfeedBaseViewModel.CreateSldComponents"/> method
        /// </summary>
        internal SeparationViewModel SeparationViewModel { get; set; }

        /// <summary>
        /// Is information on mouse hover to display inside and outside text visible
        /// </summary>
        public bool InformationBoxVisibility => m_ShowCableProperties && !m_IsFromReport;

        /// <summary>
        /// Flag for whether the Copy and Save buttons are visible.
        /// </summary>
        public virtual bool CopyAndSaveButtonVisibility => !m_IsFromMainCircuitView && !m_IsFromReport;

        /// <summary>
        /// Plain auto-property: setting it raises no change notification.
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// Initialized in <see cref="CreateSldComponents"/> method
        /// </summary>
        public UIElement LoadFeederView
        {
            get => m_LoadFeederView;
            set
            {
                m_LoadFeederView = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Starts as NotConfigured; only this class and derived classes can set it.
        /// </summary>
        public LoadStatus LoadStatus { get; protected set; } = LoadStatus.NotConfigured;

        #region ExportCommands

        /// <summary>
        /// These static members create a new command or icon on every read, so each binding gets
        /// its own icon element; this matters because a WPF element can have only one visual
        /// parent.
        /// </summary>
        public static ICommand ExportSld => new DelegateCommand<Control>(ImageHelper.SaveAsImage);

        public static ICommand CopySldToClipboard => new DelegateCommand<Control>(ImageHelper.CopyToClipboard);

        public static UIElement SaveAsImageIcon => new SaveAsImageIcon();

        public static UIElement CopyAsImageIcon => new CopyAsImageIcon();

        /// <summary>
        /// Runs the virtual OnInfoButtonClick, so derived classes can replace the popup.
        /// </summary>
        public ICommand InfoButtonClick => new DelegateCommand(OnInfoButtonClick);

        #endregion ExportCommands

        #region LSDP_Export - Siemens.Dalrilin.CPD.SLD.Generation.cs

        private double m_Opacity;

        /// <summary>
        /// Opacity for load feeders that do not satisfy start/end criteria
        /// </summary>
        public double Opacity
        {
            get => m_Opacity;
            set
            {
                m_Opacity = value;
                OnPropertyChanged();
            }
        }

        #endregion LSDP_Export - Siemens.Dalrilin.CPD.SLD.Generation.cs

        #region Constructors

        /// <summary>
        /// Creates a new instance of the <see cref="Siemens.Dalrilin.CPD.SLD.ViewModels.SingleLineDiagramBaseViewModel"/> class and initializes its properties.
        /// </summary>
        /// <param name="cpdService"></param>
        /// <param name="sldVisibilityInputs">The sld visibility inputs.</param>
        public SingleLineDiagramBaseViewModel(ICpdService cpdService, ISldVisibilityInputs sldVisibilityInputs, ICpdAssistant cpdAssistant)
        {
            // When sldVisibilityInputs is null every flag stays false, ElectricalStandard keeps
            // its default and m_RequiresReconfiguration stays false. In the second constructor, by
            // contrast, hidden properties make it true.
            m_CpdService = cpdService;
            if (sldVisibilityInputs != null)
            {
                ElectricalStandard = sldVisibilityInputs.ElectricalStandard;
                m_ShowProperties = sldVisibilityInputs.ShowProperties;
                m_ShowInsideOutsideText = sldVisibilityInputs.ShowInsideOutsideText;
                m_IsFromReport = sldVisibilityInputs.FromReport;
                m_IsFromMainCircuitView = sldVisibilityInputs.FromCircuitView;
                m_LoadFeederName = sldVisibilityInputs.LoadFeederName;
                m_RequiresReconfiguration = !m_ShowProperties;
            }

            IsSelected = false;
            Opacity = 1.0;

            m_CbLeft = 50;
            m_CbTop = 20;
            // Defaults the header to the controls devices text; the header is null when there is
            // no service or text provider.
            NavigateHeader = ControlDevicesDisplayName;
            m_CpdAssistant = cpdAssistant;
            // ScaleValue is set before the instance is registered for change notifications.
            InitializeDisplay();
            // The change tracker keeps this registration until Dispose(true) unregisters it.
            m_CpdService?.ChangeTracker?.RegisterListener(this);
        }

        public SingleLineDiagramBaseViewModel(ICpdService cpdService, bool showProperties, bool showInsideOutsideText, string loadFeederName, bool isFromReport, ICpdAssistant cpdAssistant, ElectricalStandard electricalStandard = ElectricalStandard.None)
        {
            m_CpdService = cpdService;
            ElectricalStandard = electricalStandard;
            m_ShowProperties = showProperties;
            m_ShowInsideOutsideText = showInsideOutsideText;
            m_RequiresReconfiguration = !m_ShowProperties;
            m_IsFromReport = isFromReport;
            // Here the circuit-view flag comes from whether a load feeder name is given, including
            // an empty one, rather than from a separate input.
            m_IsFromMainCircuitView = loadFeederName != null;
            m_LoadFeederName = loadFeederName;
            IsSelected = false;
            Opacity = 1.0;

            m_CbLeft = 50;
            m_CbTop = 20;
            NavigateHeader = ControlDevicesDisplayName;
            m_CpdAssistant = cpdAssistant;
            InitializeDisplay();
            m_CpdService?.ChangeTracker?.RegisterListener(this);
        }

        private void InitializeDisplay()
        {
            // Report rendering uses a fixed scale of 1 and never subscribes to display changes.
            if (m_IsFromReport)
            {
                ScaleValue = 1;
                return;
            }

            // The static SystemEvents event keeps a reference to this instance until Dispose
            // removes the handler.
            SystemEvents.DisplaySettingsChanged += SystemEvents_DisplaySettingsChanged;
            SetScaleTransform(SystemParameters.PrimaryScreenHeight);
        }

        #endregion Constructors

        #region Methods

        protected virtual void CreateSldComponents() { }

        protected virtual void InitLoadFeederStatus()
        {
        }

        /// <inheritdoc />
        public virtual void OnChange(GraphChangeSet changes)
        {
            // Changes with reason None are ignored. A null change set passes both checks and
            // reaches CanUpdateSld(null), which the base version answers with false.
            if (changes?.ChangeReason is GraphChangeReason.None)
                return;

            // Restored changes never trigger a rebuild here.
            if (changes?.ChangeReason != GraphChangeReason.Restored
                && CanUpdateSld(changes))
            {
                UpdateSld();
            }
        }

        /// <summary>
        /// Determines whether LV sld should updated
        /// </summary>
        /// <returns></returns>
        protected virtual bool CanUpdateSld(GraphChangeSet changes)
        {
            // The base never asks for a rebuild; derived classes override this to decide which
            // changes matter.
            return false;
        }

        /// <summary>
        /// Called with no argument it always rebuilds with the current flags; called with a value
        /// equal to the current show-properties flag it returns without doing anything.
        /// </summary>
        internal virtual void UpdateSld(bool? showProperties = null)
        {
            // No need to refresh when showing properties is not changed.
            if (showProperties.HasValue && showProperties == m_ShowProperties)
            {
                return;
            }

            if (showProperties.HasValue)
            {
                m_ShowProperties = showProperties.Value;
                // Cable properties and reconfiguration follow the new flag: showing properties
                // also shows cable properties and clears the reconfiguration requirement.
                m_ShowCableProperties = m_ShowProperties;
                m_RequiresReconfiguration = !m_ShowProperties;
            }

            // Recomputed on every rebuild; without a separation view model it becomes false.
            m_ShowInsideOutsideText = SeparationViewModel?.ShowSeperationText == Visibility.Visible;

            // Order: the load feeder status is initialised first, then both collections are
            // emptied, then CreateSldComponents refills them from scratch.
            InitLoadFeederStatus();
            ComponentCollection.Clear();
            ConnectionCollection.Clear();

            CreateSldComponents();
        }

        protected void OnLoadFeederChanged(object sender)
        {
            LoadFeederChanged?.Invoke(sender, EventArgs.Empty);
        }

        protected void SetScaleTransform(double resolutionHeight)
        {
            ScaleValue = 1;
            // The scale stays 1 in the main circuit view and for heights of 850 or more. Otherwise
            // the units, tens and hundreds digits of the shortfall below 850 are split out.
            if (m_IsFromMainCircuitView || !(resolutionHeight < 850)) return;

            var fontSizeAddition = 850 - resolutionHeight;
            //The screen resolution is increased by multiplying each default font size by 2.
            //So to equalize the rate of increase in each font size, the screen resolution must be divided by 2.
            // Besides font size does not eqaully propogate due to not multiplying the font values by 10.
            // According to new screen resolution used the value 1000 is changed to 850.
            var decimal1 = (int)(fontSizeAddition % 10);
            var decimal10 = (int)(fontSizeAddition / 10 % 10) * 10;
            var decimal100 = (int)(fontSizeAddition / 100 % 10) * 100;

            // Worked cases: height 768 gives a shortfall of 82, and 80 + 2 > 50, so (50 + 0) * 2 /
            // 1000 = 0.1 and ScaleValue is 0.8. Height 720 gives 130, and 30 + 0 ≤ 50, so 100 * 2
            // / 1000 = 0.2 and ScaleValue is 0.7. Height 849 gives 1 and ScaleValue 0.9.
            double newDecimal =
                decimal10 + decimal1 > 50
                    ? Math.Round((50 + decimal100) * 2 / 1000.0, 1)
                    : Math.Round(decimal100 * 2 / 1000.0, 1);
            // The extra 0.1 means any height below 850 shrinks the diagram to at most 0.9.
            ScaleValue = 1 - (newDecimal + 0.1);
        }

        protected virtual void OnInfoButtonClick()
        {
            // The popup shows m_Content, which this class never assigns itself; the close command
            // is created with a null action.
            var popupDefinition = new PopupDefinition
            {
                TitleTextId = "Information",
                Content = m_Content,
                HeaderButtons = PopupHeaderButtons.Close,
                DefaultButton = PopupFooterButton.Close,
                CloseCommand = new DelegateCommand((Action)null),
                Position = PopupPosition.Center
            };

            // Nothing is shown when there is no service or no popup service.
            m_CpdService?.PopupService?.Show(popupDefinition);
        }

        /// <summary>
        /// Create an sld visibility object options
        /// </summary>
        /// <param name="standard"></param>
        /// <param name="isFromLoadGroup"></param>
        /// <returns></returns>
        private protected ISldVisibilityInputs GetSldVisibilityInputs(ElectricalStandard standard, bool isFromLoadGroup = false)
        {
            // Copies the current flags into a new object for child diagrams; the standard and the
            // load-group flag come from the caller rather than from this instance.
            return new SldVisibilityInputs
            {
                ShowProperties = m_ShowProperties,
                ShowInsideOutsideText = m_ShowInsideOutsideText,
                FromCircuitView = m_IsFromMainCircuitView,
                FromReport = m_IsFromReport,
                FromLoadGroup = isFromLoadGroup,
                LoadFeederName = m_LoadFeederName,
                ElectricalStandard = standard,
            };
        }

        /// <summary>
        /// Recomputes the scale from the new primary screen height whenever display settings
        /// change.
        /// </summary>
        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            SetScaleTransform(SystemParameters.PrimaryScreenHeight);
        }

        protected override void Dispose(bool disposing)
        {
            // The static handler is removed whatever the disposing flag is, so no display event
            // reaches a disposed instance; the change tracker registration is removed only when
            // disposing is true.
            SystemEvents.DisplaySettingsChanged -= SystemEvents_DisplaySettingsChanged;
            base.Dispose(disposing);
            if (disposing)
            {
                m_CpdService?.ChangeTracker?.UnregisterListener(this);
            }
        }
        #endregion Methods
    }
}
