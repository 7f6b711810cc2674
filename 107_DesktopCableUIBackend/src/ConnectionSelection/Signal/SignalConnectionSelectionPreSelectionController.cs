using Shared.Cable.DomainModel;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal.SettingsProvider;
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.ApplicationServices.SS_GetPossibleDmsEncoderTypes;
using Shared.Cable.ApplicationServices.SS_GetPossibleSignalConnectionVariants;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Globalization;
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.UI.Backend.Helpers;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Significance;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Signal
{
    /// <summary>
    /// Controller for <see cref="ISignalConnectionPreSelectionDialog"/> to pre-select signal connection possibilities.
    /// </summary>
    public class SignalConnectionSelectionPreSelectionController : ISignalConnectionSelectionPreSelectionController, IDialogUpdateController
    {
        #region Constructor
        public SignalConnectionSelectionPreSelectionController(
            ISS_GetPossibleDmsEncoderTypes getPossibleDmsEncoderTypes,
            ISS_GetPossibleSignalConnectionVariants getPossibleSignalConnections,
            ISS_GetImageId getImageId,
            ISelectedMotorInfoFactory selectedMotorInfoFactory,
            ISelectedConverterInfoFactory selectedConverterInfoFactory,
            IEncoderEvaluationInterfaceProvider encoderEvalInterfaceProvider,
            IReadOnlyAxis axis,
            CableConnectionType cableConnectionType,
            ISignalConnectionSettingsProvider settingsProvider,
            ISizerGlobalization globalization)
        {
            GetPossibleDmsEncoderTypes = getPossibleDmsEncoderTypes;
            GetPossibleSignalConnections = getPossibleSignalConnections;
            GetImageId = getImageId;
            SelectedMotorInfoFactory = selectedMotorInfoFactory;
            SelectedConverterInfoFactory = selectedConverterInfoFactory;
            EncoderEvalInterfaceProvider = encoderEvalInterfaceProvider;
            Axis = axis;
            CableConnectionType = cableConnectionType;
            SettingsProvider = settingsProvider;
            Globalization = globalization;
            // Image ids are resolved only once here. UpdateContent does not refresh them, so a
            // device change after construction keeps the old images.
            this.UpdateDeviceImageIds();
        }

        #endregion


        #region Services & services related   
        /// <summary>
        /// Request for determination of possible encoder possibilities for DMS.
        /// </summary>
        private ISS_GetPossibleDmsEncoderTypes GetPossibleDmsEncoderTypes { get; }

        /// <summary>
        /// Request for determination of possible signal connection possibilities.
        /// </summary>
        private ISS_GetPossibleSignalConnectionVariants GetPossibleSignalConnections { get; }

        /// <summary>
        /// Request to get image ids.
        /// </summary>
        private ISS_GetImageId GetImageId { get; }

        /// <summary>
        /// Factory used to provide info about selected motor of the selected axis.
        /// </summary>
        public ISelectedMotorInfoFactory SelectedMotorInfoFactory { get; }

        /// <summary>
        /// Factory used to provide info about selected converter of the selected axis.
        /// </summary>
        public ISelectedConverterInfoFactory SelectedConverterInfoFactory { get; }

        /// <summary>
        /// Provides an evaluation interface for the motor encoder of the axis.
        /// </summary>
        public IEncoderEvaluationInterfaceProvider EncoderEvalInterfaceProvider { get; }

        #endregion

        #region General

        /// <summary>
        /// Axis in the context of current instance.
        /// </summary>
        private IReadOnlyAxis Axis { get; }

        /// <summary>
        /// Noted type of the connection between controlling and controlled devices
        /// as <see cref="CableConnectionType.DirectMeasurementSystem1"/> or
        /// <see cref="CableConnectionType.DirectMeasurementSystem2"/>.
        /// </summary>
        private CableConnectionType CableConnectionType { get; }

        /// <summary>
        /// Model (view model as interface) which backups all settings and provides properties for UI databinding.
        /// </summary>
        public ISignalConnectionSettingsProvider SettingsProvider { get; }

        /// <summary>
        /// Sizer globalization.
        /// </summary>
        public ISizerGlobalization Globalization { get; }

        #endregion


        #region Private state
        /// <summary>
        /// List of all selectable signal connections, including matching SM connections.
        /// </summary>
        private List<SignalConnectionVariantInfo> SelectableSignalConnections { get; set; } = new List<SignalConnectionVariantInfo>(); 

        /// <summary>
        /// The image id for the motor device.
        /// Caching it reduce service calls (decreases loading time of the dialog).
        /// </summary>
        private string MotorDeviceImageId { get; set; } = "ID_UnknownDevice";

        /// <summary>
        /// The image id for the static converter device.
        /// Caching it reduce service calls (decreases loading time of the dialog).
        /// </summary>
        private string ConverterDeviceImageId { get; set; } = "ID_UnknownDevice";
        #endregion

        #region Init & Update

        /// <see cref="IDialogUpdateController.UpdateContent"/>
        public void UpdateContent()
        {
            // Order matters here. The encoder type is settled first because the variant service
            // reads it through GetSelectedEncoderType. The variant list must exist before a
            // variant can be validated against it. The slot flag and the preview articles depend
            // on the variant that was finally selected.
            UpdateSelectedEncoderType();
            UpdateSelectableSignalConnectionVariants();
            UpdateSelectedConnectionVariant();
            UpdateUseSecondSmxSlot();
            UpdateSignalConnectionTypeArticles(this.SettingsProvider.GetSelectedSignalConnectionType());
        }

        /// <summary>
        /// Update selected encoder type.
        /// </summary>
        private void UpdateSelectedEncoderType()
        {
            // Cache available selectable encoder types
            List<EncoderType> selectableEncoderTypes = this.GetAvailableEncoderTypes().ToList();
            // An empty list means no encoder can be chosen, so any earlier choice is cleared
            // rather than kept.
            if (!selectableEncoderTypes.Any())
            {
                // No encoder setting possible, hence remove all pre-selections
                this.SettingsProvider.SetSelectedEncoderType(EncoderType.Unknown);
                return;
            }
            // Get the persisted selection in provider
            EncoderType selectedEncoderType = this.SettingsProvider.GetSelectedEncoderType();
            // UNDEFINED counts as "nothing chosen", so the first offered type becomes the default.
            if (selectedEncoderType == EncoderType.Unknown)
            {
                // no type previously selected
                this.SettingsProvider.SetSelectedEncoderType(selectableEncoderTypes.First());
                return;
            }
            // Ensure that a valid type is selected, in a previous check later invalid types may not be used for cable
            if (selectableEncoderTypes.Contains(selectedEncoderType))
            {
                // A stored type is kept only while it is still offered. Otherwise it is replaced
                // below by the first offered type.
                return;
            }
            // Use first (default) encoder selection
            this.SettingsProvider.SetSelectedEncoderType(selectableEncoderTypes.First());
        }

        /// <summary>
        /// Update selected connection variant.
        /// </summary>
        private void UpdateSelectedConnectionVariant()
        {
            // Cache available variants
            if (!SelectableSignalConnections.Any())
            {
                // No variant is available
                this.SettingsProvider.SetSelectedSignalConnectionType(SignalConnectionType.UNKNOWN);
                return;
            }
            // Cache previously selected variant type 
            SignalConnectionType selectedConnectionType = this.SettingsProvider.GetSelectedSignalConnectionType();
            // 1. Use previously selected variant type
            if (SelectableSignalConnections.Any(x => x.SignalConnectionType == selectedConnectionType))
            {
                return;
            }
            // 2. Use free running encoder used as default
            if (SelectableSignalConnections.Any(x => x.SignalConnectionType == SignalConnectionType.SIG_INT_TERMINALS))
            {
                this.SettingsProvider.SetSelectedSignalConnectionType(SignalConnectionType.SIG_INT_TERMINALS);
                return;
            }
            // 3. Use first available if no other option has been applied
            this.SettingsProvider.SetSelectedSignalConnectionType(SelectableSignalConnections[0].SignalConnectionType);
        }

        /// <summary>
        /// Update images for motor and converter.
        /// </summary>
        private void UpdateDeviceImageIds()
        {
            // The converter image uses the product type reported by the axis, while the motor
            // image always uses ProductType.Motor.
            MotorDeviceImageId = ArticleImageProvider.GetDeviceImageId(ProductType.Motor, Axis, GetImageId);
            ConverterDeviceImageId = ArticleImageProvider.GetDeviceImageId(
                productType: Axis.GetConverterProductType(),
                axis: Axis,
                getImageId: GetImageId);
        }

        #endregion


        #region Services & services calling

        /// <summary>
        /// Refactoring step. Accessing service - calling it and processing result in an appropriate format for UI.
        /// </summary>
        /// <returns></returns>
        private List<SignalConnectionVariantInfo> CallServiceGetPossibleSignalConnections()
        {
            var input = GetPossibleSignalConnectionsInputData();
            // This is a blocking service call. ToList gives a List so that Find and FindAll can be
            // used on the result afterwards.
            var serviceResult = GetPossibleSignalConnections.RequestSync(input).ConnectionVariantInfos.ToList();
            return serviceResult;
        }

        /// <summary>
        /// Refactoring step. Constructing input data required by the service.
        /// </summary>
        /// <returns></returns>
        private GetPossibleSignalConnectionVariantsInput GetPossibleSignalConnectionsInputData()
        {
            // The encoder type comes from GetSelectedEncoderType, so for a direct measuring system
            // this input depends on UpdateSelectedEncoderType having run first.
            return new GetPossibleSignalConnectionVariantsInput(
                connectionType: CableConnectionType,
                dmsEncoderType: GetSelectedEncoderType(),
                selectedProductInfo: new SelectedProductInfoAtCableEnds(
                    selectionInfoMotor: SelectedMotorInfoFactory.GetSelectedMotorInfo(Axis.Id),
                    selectionInfoConverter: SelectedConverterInfoFactory.GetSelectedConverterInfo(Axis.Id)),
                encoderEvaluation: EncoderEvalInterfaceProvider.CreateEncoderEvaluation(Axis.Id, Globalization.GetCurrentCulture()));
        }

        /// <summary>
        /// Refactoring step. Accessing service - calling it and processing result in an appropriate format for UI.
        /// </summary>
        /// <returns></returns>
        private IEnumerable<EncoderType> CallServiceGetPossibleDmsEncoderTypes()
        {
            var input = GetPossibleDmsEncoderTypesInputData();
            var serviceResult = GetPossibleDmsEncoderTypes.RequestSync(input).EncoderTypes;
            return serviceResult;
        }

        /// <summary>
        /// Refactoring step. Constructing input data required by the service.
        /// </summary>

        /// <returns></returns>
        private GetPossibleDmsEncoderTypesInput GetPossibleDmsEncoderTypesInputData()
        {
            // A new encoder evaluation is created for each call, using the current UI culture.
            return new GetPossibleDmsEncoderTypesInput(
                SelectedConverterInfoFactory.GetSelectedConverterInfo(Axis.Id),
                EncoderEvalInterfaceProvider.CreateEncoderEvaluation(Axis.Id, Globalization.GetCurrentCulture()));
        }
        #endregion

        #region Update on signal connection variant changed

        /// <summary>
        /// Update signal connection variant (available possibilities).
        /// </summary>
        private void UpdateSelectableSignalConnectionVariants()
        {
            // Fetch helper data from services (calculation / data)
            List<SignalConnectionVariantInfo> variantInfos = CallServiceGetPossibleSignalConnections();
            // Transmit received connection variant list from service to provider instance in order to backup options.
            // Required in order to provide available option names via IDialogSelectionVariantsProvider.GetDisplayTextForAvailableSignalConnectionVariant
            this.SettingsProvider.SetSignalConnectionVariantInfos(variantInfos);

            // Display options which are similar to SM (Connection variant) merged with connections which are displayed at SM (e.g. DMO)
            SelectableSignalConnections.Clear();
            foreach (var signalConnection in variantInfos)
            {
                // The motor measuring system entry is skipped here and added back separately at
                // the top of the list after sorting.
                if (signalConnection.SignalConnectionType == SignalConnectionType.SIG_DQ)
                {
                    // exclude this type -> not displayed in UI
                    continue;
                }
                // Keeps only the first variant the service returns for each connection type, so
                // each type appears once in the dialog.
                if (SelectableSignalConnections.Find(x => x.SignalConnectionType == signalConnection.SignalConnectionType) == null)
                {
                    // No matching entry in list found, hence add the new entry
                    SelectableSignalConnections.Add(signalConnection);
                }
            }

            // Sort by category.
            SelectableSignalConnections.Sort(Sorter4SignalConnections);

            // Add "same as SM"-option (category two - due to category position addition after sorting)
            var smConnectionInfo = variantInfos.Find(x => x.SignalConnectionType == SignalConnectionType.SIG_DQ);
            if (smConnectionInfo is not null)
            {
                // Inserted after sorting, so the "same as SM" entry always stays at index 0, ahead
                // of the cabinet options, whatever the sorter does.
                SelectableSignalConnections.Insert(0, smConnectionInfo);
            }


            // Handle changes to the connection variants dependent on different scenarios
            SelectableSignalConnections = HandleSme12XDependencies(
                signalConnectionVariants: SelectableSignalConnections,
                axis: Axis,
                cableConnectionType: CableConnectionType,
                signalConnectionType: this.SettingsProvider.GetSelectedSignalConnectionType(),
                persistedSignalConnectionType: this.SettingsProvider.GetPersistedSignalConnectionType());
        }

        /// <summary>
        /// Sorter for <see cref="SignalConnectionVariantInfo"/>.
        /// Sort criteria:
        /// 1. Category (cabinet connection options first).
        /// 2. Significance of the signal connection type.
        /// </summary>
        internal static int Sorter4SignalConnections(SignalConnectionVariantInfo x, SignalConnectionVariantInfo y)
        {
            // Cabinet options sort before all others. Within one category, types are ordered by
            // enum CompareTo, which follows the underlying enum values, so reordering the enum
            // members changes the display order.
            if (x.SignalConnectionType.IsCabinetOption() && y.SignalConnectionType.IsCabinetOption())
            {
                // general significance within same category
                return x.SignalConnectionType.CompareTo(y.SignalConnectionType);
            }
            if (x.SignalConnectionType.IsCabinetOption())
            {
                return -1;
            }
            if (y.SignalConnectionType.IsCabinetOption())
            {
                return 1;
            }
            // general significance within same category
            return x.SignalConnectionType.CompareTo(y.SignalConnectionType);
        }

        /// <summary>
        /// Handle changes to the connection variants dependent on different scenarios.
        /// </summary>
        /// <param name="signalConnectionVariants">Variants to be handled.</param>
        /// <param name="axis">Controlled axis.</param>
        /// <param name="cableConnectionType">Type of cabel connection.</param>
        /// <param name="signalConnectionType">Type of signal connection.</param>
        /// <param name="persistedSignalConnectionType">Persisted signal connection.</param>
        /// <returns>Handled variants.</returns>
        private static List<SignalConnectionVariantInfo> HandleSme12XDependencies(
            List<SignalConnectionVariantInfo> signalConnectionVariants,
            IReadOnlyAxis axis, 
            CableConnectionType cableConnectionType,
            SignalConnectionType signalConnectionType,
            SignalConnectionType persistedSignalConnectionType)
        {
            var selectableConnectionVariants = signalConnectionVariants;
            // Each step receives the output of the previous one. Steps that apply return a new
            // filtered list, and steps that do not apply hand the same list through unchanged.
            selectableConnectionVariants = HandleTemperatureSme12XDependencies(axis, cableConnectionType, signalConnectionType, selectableConnectionVariants);
            selectableConnectionVariants = HandleDms1Sme12XDependencies(axis, cableConnectionType, signalConnectionType, selectableConnectionVariants);
            selectableConnectionVariants = HandleDms2Sme12XDependencies(cableConnectionType, selectableConnectionVariants);
            // This runs last and narrows the list to the persisted SME12X type only. If that type
            // was already filtered out by an earlier step, or the service no longer offers it, the
            // list ends up empty and the selection falls back to NotConnected.
            selectableConnectionVariants = AvoidSwitchingBetweenSme12X(persistedSignalConnectionType, selectableConnectionVariants);
            return selectableConnectionVariants;
        }

        /// <summary>
        /// Handle temperature specific changes to the connection variants dependent on SME12X aspects.
        /// </summary>
        /// <param name="axis">Controlled axis.</param>
        /// <param name="cableConnectionType">Type of cabel connection.</param>
        /// <param name="signalConnectionType">Type of signal connection.</param>
        /// <param name="selectableConnectionVariants">Selectable variants.</param>
        /// <returns>Handled variants.</returns>
        private static List<SignalConnectionVariantInfo> HandleTemperatureSme12XDependencies(
            IReadOnlyAxis axis,
            CableConnectionType cableConnectionType,
            SignalConnectionType signalConnectionType,
            List<SignalConnectionVariantInfo> selectableConnectionVariants)
        {
            // Restrict to not SME12X connection variants if temp and SME12X type is selected.
            // Filtering of available connection variants should be done tough the connection selector service later on!
            // But the ConnectionSelector service does not know about restrictions of the other slot!
            if (cableConnectionType == CableConnectionType.Temperature
                && !signalConnectionType.IsSme12X()
                && axis.GetCable().IsDms1ConnectionSelectionStored())
            {
                // This applies only when the temperature slot is being edited, the current
                // selection is not SME12X, and a DMS1 selection is already stored on the cable.
                // The selection used here is the one from before this update pass re-validates it.
                selectableConnectionVariants = selectableConnectionVariants.FindAll(x => !x.SignalConnectionType.IsSme12X());
            }
            return selectableConnectionVariants;
        }

        /// <summary>
        /// Handle direct measuring system 1 specific changes to the connection variants dependent on SME12X aspects.
        /// </summary>
        /// <param name="axis">Controlled axis.</param>
        /// <param name="cableConnectionType">Type of cabel connection.</param>
        /// <param name="signalConnectionType">Type of signal connection.</param>
        /// <param name="selectableConnectionVariants">Selectable variants.</param>
        /// <returns>Handled variants.</returns>
        private static List<SignalConnectionVariantInfo> HandleDms1Sme12XDependencies(
            IReadOnlyAxis axis,
            CableConnectionType cableConnectionType,
            SignalConnectionType signalConnectionType,
            List<SignalConnectionVariantInfo> selectableConnectionVariants)
        {
            // Restrict to not SME12X connection variants if dms1 and SME12X type is selected.
            // Filtering of available connection variants should be done tough the connection selector service later on!
            // But the ConnectionSelector service does not know about restrictions of the other slot!
            if (cableConnectionType == CableConnectionType.DirectMeasurementSystem1
                && !signalConnectionType.IsSme12X()
                && axis.GetCable().IsTemperatureConnectionSelectionStored())
            {
                // This mirrors the temperature rule: when DMS1 is edited, a stored temperature
                // selection blocks SME12X variants, unless SME12X is already the current
                // selection.
                selectableConnectionVariants = selectableConnectionVariants.FindAll(x => !x.SignalConnectionType.IsSme12X());
            }
            return selectableConnectionVariants;
        }

        /// <summary>
        /// Handle direct measuring system 2 specific changes to the connection variants dependent on SME12X aspects.
        /// </summary>
        /// <param name="cableConnectionType">Type of cabel connection.</param>
        /// <param name="selectableConnectionVariants">Selectable variants.</param>
        /// <returns>Handled variants.</returns>
        private static List<SignalConnectionVariantInfo> HandleDms2Sme12XDependencies(
            CableConnectionType cableConnectionType,
            List<SignalConnectionVariantInfo> selectableConnectionVariants)
        {
            // Restrict to not SME12X connection variants if dms2 type is selected.
            if (cableConnectionType == CableConnectionType.DirectMeasurementSystem2)
            {
                // DMS2 never offers SME12X variants, whatever else is stored.
                selectableConnectionVariants = selectableConnectionVariants.FindAll(x => !x.SignalConnectionType.IsSme12X());
            }
            return selectableConnectionVariants;
        }

        /// <summary>
        /// Avoid switching from one SME12X configuration to another SME12X configuration.
        /// </summary>
        /// <param name="persistedSignalConnectionType">Persisted signal connection.</param>
        /// <param name="selectableConnectionVariants">Selectable connection variants.</param>
        /// <returns></returns>
        private static List<SignalConnectionVariantInfo> AvoidSwitchingBetweenSme12X(
            SignalConnectionType persistedSignalConnectionType,
            List<SignalConnectionVariantInfo> selectableConnectionVariants)
        {
            // Avoid switching to a different SME12X-Configuration changing the association to the sme 12x. 
            // This is not the best solution. A configuration may change its sme12x change from sockel a to sockel b.
            if (persistedSignalConnectionType.IsSme12X())
            {
                selectableConnectionVariants = selectableConnectionVariants.FindAll(x => x.SignalConnectionType == persistedSignalConnectionType);
            }
            return selectableConnectionVariants;
        }

        #endregion

        #region Values for UI elements

        /// <see cref="ISignalConnectionSelectionPreSelectionController"/>
        public SignalConnectionType GetSelectedSignalConnectionType()
        {
            return this.SettingsProvider.GetSelectedSignalConnectionType();
        }

        /// <see cref="ISignalConnectionSelectionPreSelectionController"/>
        public void SetSelectedSignalConnectionType(SignalConnectionType value)
        {
            // This reads the value from before the change and must stay ahead of the Set call
            // below. The later rules can override the earlier ones: for the temperature connection
            // with a fixed second slot, the flag ends up true even if it was cleared above.
            var persistedSignalConnectionType = this.SettingsProvider.GetSelectedSignalConnectionType();
            // Check if this setting results in automated changes
            if (value.HasOneSlotOnly())
            {
                // This signal connection type has no second smx slot, hence set flag false
                this.SettingsProvider.SetUseSecondSmxSlot(false);
            }
            // The flag is cleared only when leaving a fixed-second-slot type for one without it.
            // Switching between two such types keeps the current flag.
            if (persistedSignalConnectionType.DmsUsesFixTheSecondSlot()
                && !value.DmsUsesFixTheSecondSlot())
            {
                // This signal connection type has no second smx slot, hence set flag false
                this.SettingsProvider.SetUseSecondSmxSlot(false);
            }
            // For the temperature connection, a variant that fixes the second slot always forces
            // the flag on.
            if (this.CableConnectionType == CableConnectionType.Temperature
                && value.DmsUsesFixTheSecondSlot())
            {
                // This variant uses always the second slot, hence set flag true
                this.SettingsProvider.SetUseSecondSmxSlot(true);
            }
            // Apply the value
            this.SettingsProvider.SetSelectedSignalConnectionType(value);
            // Update cable articles for the pre-selection dialog and working components like SignalVM, CableBottomConFirstArticlesControlVM
            UpdateSignalConnectionTypeArticles(value);
            // Update UI content for the dialog
            this.SettingsProvider.HandleUserInput();
        }

        /// <see cref="ISignalConnectionSelectionPreSelectionController"/>
        public List<SignalConnectionVariantInfo> GetAvailableConnectionVariants()
        {
            // This returns the live list instance. Each update replaces it with a new list, so
            // callers should query again after UpdateContent instead of keeping the reference.
            return SelectableSignalConnections;
        }

        /// <see cref="ISignalConnectionSelectionPreSelectionController"/>
        public string GetMotorDeviceImageId()
        {
            return MotorDeviceImageId;
        }

        /// <see cref="ISignalConnectionSelectionPreSelectionController"/>
        public string GetConverterDeviceImageId()
        {
            return ConverterDeviceImageId;
        }

        /// <see cref="ISignalConnectionSelectionPreSelectionController"/>
        public void SetSelectedEncoderType(EncoderType value)
        {
            this.SettingsProvider.SetSelectedEncoderType(value);
            // Update UI content for the dialog
            this.SettingsProvider.HandleUserInput();
        }

        /// <see cref="ISignalConnectionSelectionPreSelectionController"/>
        public EncoderType GetSelectedEncoderType()
        {
            // Only direct measuring systems use the encoder type stored in the provider. Every
            // other connection type always follows the motor's own encoder, and the provider value
            // is ignored.
            if (CableConnectionType.IsDirectMeasuringSystem())
            {
                return this.SettingsProvider.GetSelectedEncoderType();
            }
            // Standard case
            return SelectedMotorInfoFactory.GetSelectedMotorInfo(Axis.Id).GetSelectedMotorEncoderType();
        }

        /// <see cref="ISignalConnectionSelectionPreSelectionController"/>
        public IEnumerable<EncoderType> GetAvailableEncoderTypes()
        {
            // Special case SME120 allow only AMO
            if (this.SettingsProvider.GetPersistedSignalConnectionType().IsSme12X())
            {
                // A persisted SME12X connection restricts the choice to this single encoder type.
                // This check comes before the DMS check, so it also overrides the service result
                // for direct measuring systems.
                return new List<EncoderType> { EncoderType.EnDat22_01 };
            }
            if (CableConnectionType.IsDirectMeasuringSystem())
            {
                // Only direct measuring systems ask the service. It can return an empty sequence,
                // in which case UpdateSelectedEncoderType resets the selection to UNDEFINED.
                return CallServiceGetPossibleDmsEncoderTypes();
            }
            // Standard case
            return new List<EncoderType> { SelectedMotorInfoFactory.GetSelectedMotorInfo(Axis.Id).GetSelectedMotorEncoderType() };
        }

        /// <see cref="ISignalConnectionSelectionPreSelectionController"/>
        public CableConnectionType GetCableConnectionType()
        {
            return CableConnectionType;
        }

        /// <see cref="ISignalConnectionSelectionPreSelectionController"/>
        public bool GetConnectorTypeSelectionAvailable()
        {
            // Connector choice is offered only for the motor measuring system connection.
            return GetSelectedSignalConnectionType() == SignalConnectionType.SIG_DQ;
        }

        /// <see cref="ISignalConnectionSelectionPreSelectionController"/>
        public void SetSelectedConnectorType(ConnectorType value)
        {
            // Apply the value
            this.SettingsProvider.SetSelectedConnectorType(value);
        }

        /// <see cref="ISignalConnectionSelectionPreSelectionController"/>
        public ConnectorType GetSelectedConnectorType()
        {
            // Return the value
            return this.SettingsProvider.GetSelectedConnectorType();
        }

        /// <see cref="ISignalConnectionSelectionPreSelectionController"/>
        public IEnumerable<ConnectorType> GetAvailableConnectorTypes()
        {
            // Setting DOC- TestSystems always as RJ45 for deficient 6SL5310-1B (Rev. 3) converters
            var availableOptions = new List<ConnectorType> { ConnectorType.Rj45Ip67, ConnectorType.M12Ip67, ConnectorType.M17Ip67 };
            List<ConnectorType> onlyAvailableOption = new List<ConnectorType> { ConnectorType.Rj45Ip67 };

            // Connector restrictions apply only to direct measuring systems. All other connection
            // types get every connector type.
            if ((CableConnectionType == CableConnectionType.DirectMeasurementSystem1)
                || (CableConnectionType == CableConnectionType.DirectMeasurementSystem2))
            {
                var selectedStaticConverterInfo = SelectedConverterInfoFactory.GetSelectedConverterInfo(Axis.Id);
                // A missing converter info, or one with no product selected, falls back to
                // offering all connector types.
                if (selectedStaticConverterInfo is null)
                {
                    return availableOptions;
                }

                if (!selectedStaticConverterInfo.IsProductSelected())
                {
                    // If we currently have no actual static converter product selected, we just use the default behaviour.
                    return availableOptions;
                }

                // If any selected converter product contains this string, only RJ45 is offered.
                if (selectedStaticConverterInfo.GetSelectedProducts().FirstOrDefault(x => x.Contains("6SL53101B")) != null)
                {
                    return onlyAvailableOption;
                }
            }

            return availableOptions;
        }

        /// <summary>
        /// See <see cref="ISizerCableStdPanelVM.UseSecondSmxSlot"/>.
        /// </summary>
        public int GetNumberSecondSmxSlotsAvailable()
        {
            // Default 0, special SME connection variants have one pre-used second smx position.
            if (GetSelectedSignalConnectionType() != SignalConnectionType.SIG_TEMPERATURE_SME120)
            {
                return 0;
            }

            // SME20/SME25 at converter
            return Axis.GetCable().GetProjectWideSmc40Info(Axis.Id, CableConnectionType).GetNumberFreeSlots2();
        }

        /// <summary>
        /// See <see cref="ISizerCableStdPanelVM.UseSecondSmxSlot"/>.
        /// </summary>
        public bool GetUseSecondSmxSlot()
        {
            return this.SettingsProvider.GetUseSecondSmxSlot();
        }

        /// <summary>
        /// See <see cref="ISizerCableStdPanelVM.UseSecondSmxSlot"/>.
        /// </summary>
        public void SetUseSecondSmxSlot(bool value)
        {
            this.SettingsProvider.SetUseSecondSmxSlot(value);
            // Update UI content for the dialog
            this.SettingsProvider.HandleUserInput();
        }

        /// <summary>
        /// Update use of additional smx option, depending on the selected signal connection type.
        /// </summary>
        private void UpdateUseSecondSmxSlot()
        {
            // This only clears the flag for single-slot types. It never sets the flag, so the
            // stored choice survives for types that have a second slot.
            if (this.SettingsProvider.GetSelectedSignalConnectionType().HasOneSlotOnly())
            {
                this.SettingsProvider.SetUseSecondSmxSlot(false);
            }
        }

        /// <summary>
        /// See <see cref="ISizerCableStdPanelVM.UseSecondSmxSlotMayBeChanged"/>.
        /// </summary>
        public bool GetUseSecondSmxSlotMayBeChanged()
        {
            return this.SettingsProvider.GetSelectedSignalConnectionType().UseSecondSmxSlotMayBeChanged();
        }

        /// <summary>
        /// See <see cref="ISizerCableStdPanelVM.UsableAsSingleSafetyEncoder"/>.
        /// </summary>
        public bool GetUsableAsSingleSafetyEncoder()
        {
            return this.SettingsProvider.GetUsableAsSingleSafetyEncoder();
        }

        /// <summary>
        /// See <see cref="ISizerCableStdPanelVM.UsableAsSingleSafetyEncoder"/>.
        /// </summary>
        public void SetUsableAsSingleSafetyEncoder(bool value)
        {
            this.SettingsProvider.SetUsableAsSingleSafetyEncoder(value);
            // Update UI content for the dialog
            this.SettingsProvider.HandleUserInput();
        }

        /// <summary>
        /// See <see cref="ISizerCableStdPanelVM.UsableAsDualEncoderSafety"/>.
        /// </summary>
        public bool GetUsableForDualEncoderSafety()
        {
            return this.SettingsProvider.GetUsableForDualEncoderSafety();
        }

        /// <summary>
        /// See <see cref="ISizerCableStdPanelVM.UsableAsDualEncoderSafety"/>.
        /// </summary>
        public void SetUsableForDualEncoderSafety(bool value)
        {
            this.SettingsProvider.SetUsableForDualEncoderSafety(value);
            // Update UI content for the dialog
            this.SettingsProvider.HandleUserInput();
        }

        #endregion

        #region Connection type articles

        /// <summary>
        /// Process the cable articles.
        /// </summary>
        private void UpdateSignalConnectionTypeArticles(SignalConnectionType signalConnectionType)
        {
            // Presentation model (view model for the pre-selection dialog) provides an observable collection and notification mechanism.
            this.SettingsProvider.SetPreSelectionArticles(GetConnectionTypeArticles(signalConnectionType));
        }

        /// <summary>
        /// Create cable positions.
        /// </summary>
        /// <returns>List of non empty cable articles.</returns>
        private List<CableArticleInformation> GetConnectionTypeArticles(SignalConnectionType signalConnectionType)
        {
            // NotConnected, an empty variant list, an unknown type, and a variant without an SMX
            // order number all yield an empty preview, never null.
            if (signalConnectionType == SignalConnectionType.UNKNOWN)
            {
                // Exclude the 'not connected' option
                return new List<CableArticleInformation>();
            }
            // Init some helpers
            if (!SelectableSignalConnections.Any())
            {
                return new List<CableArticleInformation>();
            }

            SignalConnectionVariantInfo? variantInfo = SelectableSignalConnections.FirstOrDefault(x => x.SignalConnectionType == signalConnectionType);
            if (variantInfo is null)
            {
                return new List<CableArticleInformation>();
            }

            // only add leitung/cable order number article as preview article if there exist one
            if (string.IsNullOrEmpty(variantInfo.SmxOrderNumber))
            {
                return new List<CableArticleInformation>();
            }

            // At most one preview article is produced: the SMX article of the chosen variant, with
            // its order number formatted by AddHyphens and its description used as the display
            // text.
            return new List<CableArticleInformation>
            {
                new CableArticleInformation(
                    articleAtConnectionType: ArticleAtConnectionType.SensorModule,
                    orderNumber: ArticleWithQuantity.AddHyphens(variantInfo.SmxOrderNumber),
                    manufacturerName: string.Empty,
                    isTrailable: false, //Not applicable in pre-selection
                    isCableDrum: false, // Not applicable in pre-selection
                    cableLength: new SZDouble(-1),
                    cableDescription: variantInfo.SmxDescription,
                    cableConnectorMotorSide: string.Empty,
                    cableConnectorConverterSide: string.Empty,
                    articleText: variantInfo.SmxDescription
                )
            };
        }

        #endregion
    }
}
