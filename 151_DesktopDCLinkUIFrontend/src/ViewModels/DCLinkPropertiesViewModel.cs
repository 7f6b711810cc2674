/*
 * Presents a DC link's summary for its properties page as bindable values: the assigned axes, a
 * status icon, the supply system text, the DC link voltage, the line module type and the cooling
 * method. Every value is pulled from the injected controller. Initialize subscribes to the
 * controller's AssignmentChanged event and initializes the controller, and each event rebuilds the
 * axis list and refreshes every display string. Deinitialize unsubscribes and deinitializes the
 * controller. Numbers are rounded to three significant digits and formatted with invariant
 * culture, and enum-based texts are translated through the globalization service.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Desktop.Common.UI.DataTypes;
using Desktop.Common.UI.Frontend;
using Desktop.DCLink.UI.Backend;
using Desktop.DCLink.UI.Backend.EnumMappers;
using Desktop.DCLink.UI.Backend.Models;
using Desktop.Converter.Infrastructure.Globalization;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Converter.DomainModel.Common.Enums;
using Siemens.Sizer.Significance;

namespace Desktop.DCLink.UI.Frontend.ViewModels
{
    public sealed class DCLinkPropertiesViewModel : NavigatableViewModelBase
    {
        private readonly IDCLinkController _controller;
        private readonly ISizerGlobalization _sizerGlobalization;
        private readonly LineModuleEnumMapper _lineModuleEnumMapper;

        /// <summary>
        /// Holds one entry per connected axes group and is rebuilt from scratch on every assignment
        /// change.
        /// </summary>
        private BindingList<SelectableItemWithInfo> _checkedItems;
        public BindingList<SelectableItemWithInfo> CheckedItems
        {
            get => _checkedItems;
            set => SetProperty(ref _checkedItems, value);
        }

        private string _numberOfAssignedAxes;
        public string NumberOfAssignedAxes
        {
            get => _numberOfAssignedAxes;
            set => SetProperty(ref _numberOfAssignedAxes, value);
        }

        private IconType _dcLinkState;
        public IconType DCLinkState
        {
            get => _dcLinkState;
            set => SetProperty(ref _dcLinkState, value);
        }

        private string _supplySystem;
        public string SupplySystem
        {
            get => _supplySystem;
            set => SetProperty(ref _supplySystem, value);
        }

        private string _dcLinkVoltage;
        public string DcLinkVoltage
        {
            get => _dcLinkVoltage;
            set => SetProperty(ref _dcLinkVoltage, value);
        }

        private string _lineModuleType;
        public string LineModuleType
        {
            get => _lineModuleType;
            set => SetProperty(ref _lineModuleType, value);
        }

        private string _coolingMethod;
        public string CoolingMethod
        {
            get => _coolingMethod;
            set => SetProperty(ref _coolingMethod, value);
        }

        /// <summary>
        /// Null when the view model is created without a DC link.
        /// </summary>
        public string DeviceID { get; }

        public DCLinkPropertiesViewModel(
            IReadOnlyDCLink dcLink,
            IDCLinkController controller,
            ISizerNavigator sizerNavigator,
            ISizerGlobalization sizerGlobalization)
            : base(dcLink, sizerNavigator, SizerModule.DcLinkProperties)
        {
            _controller = controller;
            _checkedItems = new BindingList<SelectableItemWithInfo>();
            DeviceID = dcLink?.Id;
            _sizerGlobalization = sizerGlobalization;
            _lineModuleEnumMapper = new LineModuleEnumMapper();
        }

        /// <summary>
        /// Subscribing before _controller.Initialize means an AssignmentChanged raised during
        /// initialization is still handled. Only the icon and the supply system are refreshed here;
        /// the voltage, cooling method, line module type and axis list are filled on the first
        /// AssignmentChanged.
        /// </summary>
        public override void Initialize()
        {
            _controller.AssignmentChanged += OnAssignmentChanged;
            _controller.Initialize();
            MapValidationResultToIconType();
            UpdateSupplySystem(_controller.SupplySystem, GetRoundedValueAsString(_controller.CalculatedMinUndervoltage),
                               _controller.LineVoltage, _controller.FluctuationEnabled);
        }

        public override void Deinitialize()
        {
            _controller.AssignmentChanged -= OnAssignmentChanged;
            _controller.Deinitialize();
        }

        /// <summary>
        /// Clears and refills the list instead of comparing it, so every previous entry is
        /// replaced, and a null AssignedAxes leaves the list empty. Every added entry is marked as
        /// assigned.
        /// </summary>
        internal void OnAssignmentChanged(object sender, EventArgs e)
        {
            CheckedItems.Clear();
            if (_controller.AssignedAxes != null)
            {
                foreach (var element in _controller.AssignedAxes)
                {
                    CheckedItems.Add(MapGroupedAxisInformation(element, true));
                }
            }

            NumberOfAssignedAxes = _controller.GetNumberOfAssignedAxes().ToString();
            MapValidationResultToIconType();
            UpdateSupplySystem(_controller.SupplySystem, GetRoundedValueAsString(_controller.CalculatedMinUndervoltage),
                               _controller.LineVoltage, _controller.FluctuationEnabled);
            UpdateDcLinkVoltage(_controller.DcLinkVoltage);
            UpdateCoolingMethod(_controller.CoolingMethod);

            var lineModuleType = _lineModuleEnumMapper.GetUITextIdFromEnum(_controller.LineModuleType);
            LineModuleType = _sizerGlobalization.GetTranslatedText(lineModuleType, _sizerGlobalization.GetCurrentCulture());
        }

        /// <summary>
        /// Returns an empty string for null. Otherwise it rounds to three significant digits and
        /// formats with invariant culture, so the decimal separator is a period whatever the UI
        /// language.
        /// </summary>
        private string GetRoundedValueAsString(double? input)
        {
            if (input == null) return string.Empty;
            const byte minSigDigits = 3; //Significance is 3 everywhere in DCLink -> nothing to take from model
            return Significance.RoundToSigDigits(input.Value, minSigDigits).Item1.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// An UNKNOWN supply system blanks the text. Otherwise the text shows phases, voltage and
        /// frequency, and the voltage becomes a range only when fluctuation is enabled and a
        /// minimum undervoltage string is present. For example, with 3 phases, 50 Hz, line voltage
        /// 400 and minimum "340", it gives "3AC 340-400V 50Hz" with fluctuation and "3AC 400V 50Hz"
        /// without. A null line voltage interpolates as nothing, giving "3AC V 50Hz".
        /// </summary>
        private void UpdateSupplySystem(StandardSupplySystem supplySystem, string calculatedMinUndervoltage, double? lineVoltage, bool? fluctuationEnabled)
        {
            if (supplySystem == StandardSupplySystem.UNKNOWN)
            {
                SupplySystem = string.Empty;
                return;
            }

            var phases = supplySystem.GetPhasesFromStandardSupplySystemEnum();
            var frequency = supplySystem.GetFrequencyFromStandardSupplySystemEnum();

            var minVoltageWithFluctuation = string.Empty;
            if (fluctuationEnabled != null && fluctuationEnabled.Value && !string.IsNullOrEmpty(calculatedMinUndervoltage))
            {
                minVoltageWithFluctuation = calculatedMinUndervoltage + "-";
            }
            SupplySystem = $"{phases}AC {minVoltageWithFluctuation}{lineVoltage}V {frequency}Hz";
        }

        /// <summary>
        /// Null gives an empty string; any value is rounded to three significant digits and gets a
        /// " V" suffix.
        /// </summary>
        private void UpdateDcLinkVoltage(double? dcLinkVoltage)
        {
            DcLinkVoltage = dcLinkVoltage == null ? string.Empty : GetRoundedValueAsString(dcLinkVoltage) + " V";
        }

        /// <summary>
        /// UNKNOWN shows an empty string. Other values are translated from their text id with the
        /// overload that takes no culture.
        /// </summary>
        private void UpdateCoolingMethod(CoolingMethod coolingMethod)
        {
            var actualTextId = coolingMethod.GetTextId();
            CoolingMethod = coolingMethod == Shared.Converter.DomainModel.Common.Enums.CoolingMethod.UNKNOWN
                ? string.Empty
                : this._sizerGlobalization.GetTranslatedText(actualTextId);
        }

        /// <summary>
        /// Any result other than Warning, Error or Ok leaves DCLinkState at its previous value.
        /// </summary>
        private void MapValidationResultToIconType()
        {
            switch (_controller.ValidationResult)
            {
                case ValidationResult.Warning:
                    DCLinkState = IconType.Warning;
                    break;
                case ValidationResult.Error:
                    DCLinkState = IconType.Error;
                    break;
                case ValidationResult.Ok:
                    DCLinkState = IconType.Ok;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Builds one header item for a motor module, taking Id, Content, IsSelectable and
        /// MessageIds from its first axis, so an empty axis list gives null values and an item that
        /// can't be selected. Only a Double motor module is grouped and carries its axes as
        /// ContentGroup; other types show just the first axis. isSelectable is applied to each
        /// axis, and the header's selectability follows the first axis.
        /// </summary>
        private SelectableGroupedItemWithInfo MapGroupedAxisInformation(ConnectedAxesUI connectedAxesUi, bool isAssigned,
            bool isSelectable = true)
        {
            var axes = new List<SelectableItemWithInfo>();
            foreach (AxisInformationUI axesInformationUi in connectedAxesUi.AxesInformationUi)
            {
                axes.Add(MapAxisInformation(axesInformationUi, isAssigned, isSelectable));
            }

            return new SelectableGroupedItemWithInfo
            {
                Id = axes.FirstOrDefault()?.Id,
                Content = axes.FirstOrDefault()?.Content,
                IsChecked = isAssigned,
                IsSelectable = axes.FirstOrDefault()?.IsSelectable ?? false,
                ContentGroup = connectedAxesUi.MotorModuleType == MotorModuleType.Double
                    ? axes
                    : null,
                IsGrouped = connectedAxesUi.MotorModuleType == MotorModuleType.Double,
                DriveType = connectedAxesUi.DriveType,
                MessageIds = axes.FirstOrDefault()?.MessageIds,
                MotorModuleType = connectedAxesUi.MotorModuleType
            };
        }

        /// <summary>
        /// Copies the axis id, label and message ids into a list item with the given checked and
        /// selectable states.
        /// </summary>
        private SelectableItemWithInfo MapAxisInformation(AxisInformationUI axis, bool isAssigned, bool isSelectable = true)
        {
            var selectableItem = new SelectableItemWithInfo
            {
                Id = axis.Id,
                IsChecked = isAssigned,
                Content = axis.Label,
                IsSelectable = isSelectable,
                MessageIds = axis.MessageIds
            };
            return selectableItem;
        }
    }
}
