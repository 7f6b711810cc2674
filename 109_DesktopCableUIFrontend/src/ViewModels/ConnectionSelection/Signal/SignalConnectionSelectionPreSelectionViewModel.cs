/*
 * Holds the state of the pre-selection part of a signal connection dialog: the evaluation
 * variants, the encoder type and connector type lists, the single and dual encoder safety checks
 * and the second SMX slot option. RefreshContent sets RefreshContentIsRunning, pulls everything
 * from the controller through UpdateView and then clears the flag. While the flag is set, the
 * index and slot setters do not write back to the controller, so only user changes reach it. The
 * two safety setters write back on every change. The index setters turn a combo box position into
 * the key of the matching list entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;
using Desktop.Cable.UI.Common.ConnectionSelection.Signal;
using Desktop.Common.Infrastructure.Globalization.EnumTexts;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Common.UI.WpfDesignerHelper;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection.Signal;

public class SignalConnectionSelectionPreSelectionViewModel : BindableBase, IDialogUpdateViewModel
{
    private bool _showEncoderTypeSelection;
    private string _headerText4Evaluation;
    private int _selectedEncoderTypeIndex;
    private ObservableCollection<KeyValuePair<EncoderType, string>> _encoderTypeList = new();
    private int _selectedConnectorTypeIndex;
    private ObservableCollection<KeyValuePair<ConnectorType, string>> _connectorTypeList = new();
    private bool _connectorTypeSelectionVisible;
    private bool _usableAsSingleEncoderSafety;
    private bool _singleEncoderSafetyCheckVisible;
    private bool _singleEncoderSafetyCheckEnabled;
    private bool _UsableForDualEncoderSafety;
    private bool _dualEncoderSafetyCheckVisible;
    private bool _dualEncoderSafetyCheckEnabled;

    /// <summary>
    /// Replaced on each UpdateView with the controller's variants minus UNKNOWN. Its positions are
    /// the positions of AvailableEncoderEvaluationViewModels and of SelectedEncoderEvaluationIndex.
    /// </summary>
    public List<SignalConnectionVariantInfo> AvailableEncoderEvaluations { get; private set; } = [];
    private List<EncoderEvaluationBaseViewModel> _availableEncoderEvaluationViewModels = [];
    /// <summary>
    /// -1 means no evaluation is selected. It stays -1 until the
    /// AvailableEncoderEvaluationViewModels setter finds the selected type in the list.
    /// </summary>
    private int _selectedEncoderEvaluationIndex = -1;

    private bool _enableEncoderEvaluationComboBox;

    private bool _useSecondSmxSlotVisible;
    private string _useSecondSmxSlotText = string.Empty;

    private bool _useSecondSmxSlot;

    /// <summary>
    /// Image IDs and the cable connection type are read from the controller once here and stay
    /// fixed. All other state is loaded only by UpdateView, and the header stays empty until the
    /// first update with a cable pre-selection.
    /// </summary>
    public SignalConnectionSelectionPreSelectionViewModel(ISignalConnectionSelectionPreSelectionController controller, ISizerGlobalization globalization)
    {
        Controller = controller;
        Globalization = globalization;

        MotorDeviceImageId = Controller.GetMotorDeviceImageId();
        ConverterDeviceImageId = Controller.GetConverterDeviceImageId();
        CableConnectionType = Controller.GetCableConnectionType();

        _headerText4Evaluation = string.Empty;
    }

    public ISignalConnectionSelectionPreSelectionController Controller { get; }
    public ISizerGlobalization Globalization { get; }
    private CableConnectionType CableConnectionType { get; }

    /// <summary>
    /// SelectedSignalConnectionType must be set before the view model list is built, because the
    /// list setter looks it up to pick the selected index. Without a cable pre-selection only the
    /// variant list and the selected type are refreshed; the view models, lists and checks keep
    /// their earlier values.
    /// </summary>
    private void UpdateView()
    {
        AvailableEncoderEvaluations = Controller.GetAvailableConnectionVariants()
            .Where(variant => variant.SignalConnectionType != SignalConnectionType.UNKNOWN)
            .ToList();
        SelectedSignalConnectionType = Controller.GetSelectedSignalConnectionType();

        if (CableConnectionType.HasCablePreSelection())
        {
            UpdateEncoderTypeSelection();
            UpdateAvailableEncoderEvaluationsViewModels();
            UpdateConnectorTypeSelection();
            UpdateSafetyEncoderChecks();
        }
    }

    private void UpdateAvailableEncoderEvaluationsViewModels()
    {
        // Read before the list is built, because CreateEncoderEvaluationBaseViewModel uses it to
        // choose the slot 1 or slot 2 view model for SIG_SMC40. When this runs inside
        // RefreshContent, the setter does not send the value back to the controller.
        UseSecondSmxSlot = Controller.GetUseSecondSmxSlot();

        var viewModels = new List<EncoderEvaluationBaseViewModel>();
        foreach (var preSelectionVariant in AvailableEncoderEvaluations)
        {
            var viewModelEvaluation = CreateEncoderEvaluationBaseViewModel(preSelectionVariant.SignalConnectionType);
            // Undefined variants are already removed from AvailableEncoderEvaluations in UpdateView,
            // so the view model list stays index-aligned with it.
            if (viewModelEvaluation != null)
            {
                viewModels.Add(viewModelEvaluation);
            }
        }

        AvailableEncoderEvaluationViewModels = viewModels;

        // The combo box is enabled only with two or more evaluations. With one or none it is
        // disabled.
        EnableEncoderEvaluationComboBox = viewModels.Count > 1;

        var numberSecondSmxSlotsAvailable = Controller.GetNumberSecondSmxSlotsAvailable();
        var useSecondSmxSlotMayBeChanged = Controller.GetUseSecondSmxSlotMayBeChanged();

        // Shown only when the controller allows changes and either a second slot is free or one is
        // already in use. Example: 0 free slots, UseSecondSmxSlot true and changes allowed gives
        // visible. 2 free slots with changes not allowed gives hidden.
        UseSecondSmxSlotVisible = (numberSecondSmxSlotsAvailable > 0 || UseSecondSmxSlot) && useSecondSmxSlotMayBeChanged;

        // With no globalization the template is empty, and so is the formatted text. Otherwise the
        // free slot count, e.g. 2, fills the template's {0} format item.
        var templateText = Globalization?.GetTranslatedText("ID_UseSecondSmxSlot", true) ?? string.Empty;
        UseSecondSmxSlotText = string.Format(templateText, numberSecondSmxSlotsAvailable);
    }

    /// <summary>
    /// Maps a connection type to its evaluation view model. UNKNOWN yields null, and any type not
    /// listed below throws InvalidEnumArgumentException. Each view model gets the direct measuring
    /// system flag and the device image IDs; the SMx variants also get the module name from
    /// GetSmxName.
    /// </summary>
    private EncoderEvaluationBaseViewModel CreateEncoderEvaluationBaseViewModel(SignalConnectionType signalConnectionType)
    {
        if (SignalConnectionType.UNKNOWN == signalConnectionType)
        {
            return null;
        }

        var directMeasuringSystemIsAvailable = CableConnectionType.IsDirectMeasuringSystem();

        // SIG_SMC40 picks the slot 2 or the slot 1 view model from UseSecondSmxSlot. The SME12x
        // types pick the temperature view model when the cable connection is Temperature, and the
        // encoder one otherwise.
        return signalConnectionType switch
        {
            SignalConnectionType.SIG_INT_M12HTL or SignalConnectionType.SIG_INT_M12SSI or SignalConnectionType.SIG_INT_M12HTL_M12SSI
                => new EncoderEvaluationIntegratedDistributedViewModel(signalConnectionType, directMeasuringSystemIsAvailable, MotorDeviceImageId, ConverterDeviceImageId),
            SignalConnectionType.SIG_INT_TERMINALS or SignalConnectionType.SIG_INT_SUBD or SignalConnectionType.SIG_INT_TERMINALS_SUBD or SignalConnectionType.SIG_TEMPERATURE
                or SignalConnectionType.SIG_DQ or SignalConnectionType.DRIVE_CLIQ
                => new EncoderEvaluationIntegratedViewModel(signalConnectionType, directMeasuringSystemIsAvailable, MotorDeviceImageId, ConverterDeviceImageId),
            SignalConnectionType.SIG_SMC10 or SignalConnectionType.SIG_SMC20 or SignalConnectionType.SIG_SMC30_TERMINALS or SignalConnectionType.SIG_SMC30_SUBD or SignalConnectionType.SIG_SMC30_TERMINALS_SUBD
                or SignalConnectionType.SIG_INT_SMC10 or SignalConnectionType.SIG_INT_SMC20 or SignalConnectionType.SIG_INT_SMC30_TERMINALS or SignalConnectionType.SIG_INT_SMC30_SUBD or SignalConnectionType.SIG_INT_SMC30_TERMINALS_SUBD
                or SignalConnectionType.SIG_SME20 or SignalConnectionType.SIG_SME25 or SignalConnectionType.SIG_TEMPERATURE_TM120
                => new EncoderEvaluationViaSmcViewModel(signalConnectionType, directMeasuringSystemIsAvailable, MotorDeviceImageId, signalConnectionType.GetSmxName(), ConverterDeviceImageId),
            SignalConnectionType.SIG_SMC40 => UseSecondSmxSlot
                ? new EncoderEvaluationViaSmc40Slot2ViewModel(signalConnectionType, directMeasuringSystemIsAvailable, MotorDeviceImageId, signalConnectionType.GetSmxName(), ConverterDeviceImageId)
                : new EncoderEvaluationViaSmc40Slot1ViewModel(signalConnectionType, directMeasuringSystemIsAvailable, MotorDeviceImageId, signalConnectionType.GetSmxName(), ConverterDeviceImageId),
            SignalConnectionType.SIG_SME120 or SignalConnectionType.SIG_SME125 or SignalConnectionType.SIG_TEMPERATURE_SME120 or SignalConnectionType.SIG_TEMPERATURE_SME125
                => CableConnectionType == CableConnectionType.Temperature
                ? new EncoderEvaluationViaSme12xSlotTemperatureViewModel(signalConnectionType, directMeasuringSystemIsAvailable, MotorDeviceImageId, signalConnectionType.GetSmxName(), ConverterDeviceImageId)
                : new EncoderEvaluationViaSme12xSlotEncoderViewModel(signalConnectionType, directMeasuringSystemIsAvailable, MotorDeviceImageId, signalConnectionType.GetSmxName(), ConverterDeviceImageId),
            _ => throw new System.ComponentModel.InvalidEnumArgumentException($"signalConnectionType: {signalConnectionType}")
        };
    }

    public bool ShowEncoderTypeSelection
    {
        get => _showEncoderTypeSelection;
        set => SetProperty(ref _showEncoderTypeSelection, value);
    }

    public string HeaderText4Evaluation
    {
        get => _headerText4Evaluation;
        set => SetProperty(ref _headerText4Evaluation, value);
    }

    /// <summary>
    /// Temperature connections hide the encoder type list and use the temperature header. The
    /// header holds a text ID, not translated text. A direct measuring system gets the full list of
    /// encoder types; any other connection gets only the current type.
    /// </summary>
    protected virtual void UpdateEncoderTypeSelection()
    {
        ShowEncoderTypeSelection = CableConnectionType != CableConnectionType.Temperature;

        HeaderText4Evaluation = CableConnectionType == CableConnectionType.Temperature ? "ID_TempSensorEvaluation" : "ID_EncoderEvaluation";

        if (CableConnectionType.IsDirectMeasuringSystem())
        {
            UpdateEncoderTypeSelectionForDms();
        }
        else
        {
            UpdateEncoderTypeSelectionForMotorEncoder();
        }
    }

    /// <summary>
    /// The list holds just the current type, so the computed index is always 0. Within
    /// RefreshContent the index setter does not send it back.
    /// </summary>
    protected virtual void UpdateEncoderTypeSelectionForMotorEncoder()
    {
        var selectedEncoderType = Controller.GetSelectedEncoderType();
        EncoderTypeList.Clear();
        EncoderTypeList.Add(new KeyValuePair<EncoderType, string>(selectedEncoderType, selectedEncoderType.GetTextId()));
        SelectedEncoderTypeIndex = GetSelectedEncoderTypeIndex(selectedEncoderType, EncoderTypeList);
    }

    /// <summary>
    /// A linear search that returns the first position whose key equals the given type. It returns
    /// -1 when no entry matches, which includes an empty list.
    /// </summary>
    private static int GetSelectedEncoderTypeIndex(EncoderType selectedEncoderType, ObservableCollection<KeyValuePair<EncoderType, string>> encoderTypeList)
    {
        for (var index = 0; index < encoderTypeList.Count; index++)
        {
            if (selectedEncoderType == encoderTypeList[index].Key)
            {
                return index;
            }
        }

        return -1;
    }

    /// <summary>
    /// If the controller's selected type is not among the available ones, the index becomes -1, and
    /// the index setter forwards nothing for -1.
    /// </summary>
    protected virtual void UpdateEncoderTypeSelectionForDms()
    {
        EncoderTypeList.Clear();

        foreach (var availableEncoderType in Controller.GetAvailableEncoderTypes())
        {
            EncoderTypeList.Add(new KeyValuePair<EncoderType, string>(availableEncoderType, availableEncoderType.GetTextId()));
        }

        var selectedEncoderType = Controller.GetSelectedEncoderType();
        SelectedEncoderTypeIndex = GetSelectedEncoderTypeIndex(selectedEncoderType, EncoderTypeList);
    }

    /// <summary>
    /// Only a direct measuring system refreshes the connector types. For other connections the
    /// list, its index and its visibility keep whatever they held before.
    /// </summary>
    protected virtual void UpdateConnectorTypeSelection()
    {
        if (CableConnectionType.IsDirectMeasuringSystem())
        {
            UpdateConnectorTypeSelectionForDms();
        }
    }

    /// <summary>
    /// The same search as GetSelectedEncoderTypeIndex, over connector types: the first match, or
    /// -1.
    /// </summary>
    private static int GetSelectedConnectorTypeIndex(ConnectorType selectedConnectorType, ObservableCollection<KeyValuePair<ConnectorType, string>> connectorTypeList)
    {
        for (var index = 0; index < connectorTypeList.Count; index++)
        {
            if (selectedConnectorType == connectorTypeList[index].Key)
            {
                return index;
            }
        }

        return -1;
    }

    /// <summary>
    /// Visibility comes from the controller independently of the list. The list is rebuilt before
    /// the index is computed, so the index matches the new entries.
    /// </summary>
    protected virtual void UpdateConnectorTypeSelectionForDms()
    {
        ConnectorTypeSelectionVisible = Controller.GetConnectorTypeSelectionAvailable();
        ConnectorTypeList.Clear();
        foreach (var availableConnectorType in Controller.GetAvailableConnectorTypes())
        {
            ConnectorTypeList.Add(new KeyValuePair<ConnectorType, string>(availableConnectorType, availableConnectorType.GetTextId()));
        }

        var selectedConnectorType = Controller.GetSelectedConnectorType();
        SelectedConnectorTypeIndex = GetSelectedConnectorTypeIndex(selectedConnectorType, ConnectorTypeList);
    }

    /// <summary>
    /// Both safety checks are shown only for a direct measuring system. They are unavailable for
    /// absolute encoders with incremental tracks (SSI with HTL/TTL or sin/cos) and for variants that do not allow them.
    /// </summary>
    protected void UpdateSafetyEncoderChecks()
    {
        var selectedEncoderType = Controller.GetSelectedEncoderType();

        var selectedConnectionType = Controller.GetSelectedSignalConnectionType();

        SingleEncoderSafetyCheckVisible = CableConnectionType.IsDirectMeasuringSystem();
        SingleEncoderSafetyCheckEnabled = selectedEncoderType is not (EncoderType.SSI_with_HTL_TTL or EncoderType.SSI_with_SinCos_1Vpp) && selectedConnectionType.CanBeUsedForSingleEncoderSafety();
        // The check is ticked only when it is shown, enabled and set in the controller. Because
        // the setter writes to the controller on every change, a change to false made here is also
        // written to the controller.
        UsableAsSingleEncoderSafety = SingleEncoderSafetyCheckVisible && SingleEncoderSafetyCheckEnabled && Controller.GetUsableAsSingleSafetyEncoder();

        DualEncoderSafetyCheckVisible = CableConnectionType.IsDirectMeasuringSystem();
        DualEncoderSafetyCheckEnabled = selectedEncoderType is not (EncoderType.SSI_with_HTL_TTL or EncoderType.SSI_with_SinCos_1Vpp) && selectedConnectionType.CanBeUsedForDualEncoderSafety();
        // A ticked single safety check forces the dual check on whenever the dual check is shown
        // and enabled. Example: a direct measuring system, an encoder type allowed for both, and
        // the controller's single flag true gives single true and dual true.
        UsableForDualEncoderSafety = DualEncoderSafetyCheckVisible && DualEncoderSafetyCheckEnabled && (UsableAsSingleEncoderSafety || Controller.GetUsableForDualEncoderSafety());
        // Reduced only after UsableForDualEncoderSafety has used the unreduced flag. As a result,
        // a forced dual check is shown ticked but cannot be unticked while the single check is
        // ticked.
        DualEncoderSafetyCheckEnabled = DualEncoderSafetyCheckEnabled && !UsableAsSingleEncoderSafety;
    }

    public ObservableCollection<KeyValuePair<EncoderType, string>> EncoderTypeList
    {
        get => _encoderTypeList;
        set => SetProperty(ref _encoderTypeList, value);
    }

    /// <summary>
    /// SetProperty returns false for an unchanged value, so selecting the same index again sends
    /// nothing. Outside RefreshContent, a non-negative index sends the encoder type at that
    /// position to the controller.
    /// </summary>
    public int SelectedEncoderTypeIndex
    {
        get => _selectedEncoderTypeIndex;
        set
        {
            if (SetProperty(ref _selectedEncoderTypeIndex, value))
            {
                if (!RefreshContentIsRunning && value > -1)
                {
                    Controller.SetSelectedEncoderType(_encoderTypeList[value].Key);
                }
            }
        }
    }

    public ObservableCollection<KeyValuePair<ConnectorType, string>> ConnectorTypeList
    {
        get => _connectorTypeList;
        set => SetProperty(ref _connectorTypeList, value);
    }

    /// <summary>
    /// Follows the same rule as SelectedEncoderTypeIndex, for the connector type list.
    /// </summary>
    public int SelectedConnectorTypeIndex
    {
        get => _selectedConnectorTypeIndex;
        set
        {
            if (SetProperty(ref _selectedConnectorTypeIndex, value))
            {
                if (!RefreshContentIsRunning && value > -1)
                {
                    Controller.SetSelectedConnectorType(_connectorTypeList[value].Key);
                }
            }
        }
    }

    public bool ConnectorTypeSelectionVisible
    {
        get => _connectorTypeSelectionVisible;
        set => SetProperty(ref _connectorTypeSelectionVisible, value);
    }


    /// <summary>
    /// Unlike the index setters, this writes to the controller on every change, also during
    /// RefreshContent.
    /// </summary>
    public bool UsableAsSingleEncoderSafety
    {
        get => _usableAsSingleEncoderSafety;
        set
        {
            if (SetProperty(ref _usableAsSingleEncoderSafety, value))
            {
                Controller.SetUsableAsSingleSafetyEncoder(_usableAsSingleEncoderSafety);
            }
        }
    }

    public bool SingleEncoderSafetyCheckVisible
    {
        get => _singleEncoderSafetyCheckVisible;
        set => SetProperty(ref _singleEncoderSafetyCheckVisible, value);
    }

    public bool SingleEncoderSafetyCheckEnabled
    {
        get => _singleEncoderSafetyCheckEnabled;
        set => SetProperty(ref _singleEncoderSafetyCheckEnabled, value);
    }

    /// <summary>
    /// Like UsableAsSingleEncoderSafety, this writes to the controller on every change, also during
    /// RefreshContent.
    /// </summary>
    public bool UsableForDualEncoderSafety
    {
        get => _UsableForDualEncoderSafety;
        set
        {
            if (SetProperty(ref _UsableForDualEncoderSafety, value))
            {
                Controller.SetUsableForDualEncoderSafety(_UsableForDualEncoderSafety);
            }
        }
    }

    public bool DualEncoderSafetyCheckVisible
    {
        get => _dualEncoderSafetyCheckVisible;
        set => SetProperty(ref _dualEncoderSafetyCheckVisible, value);
    }

    public bool DualEncoderSafetyCheckEnabled
    {
        get => _dualEncoderSafetyCheckEnabled;
        set => SetProperty(ref _dualEncoderSafetyCheckEnabled, value);
    }


    /// <summary>
    /// Cached by UpdateView for use by the list setter. It is not written back to the controller.
    /// </summary>
    private SignalConnectionType SelectedSignalConnectionType { get; set; }

    public string MotorDeviceImageId { get; }
    public string ConverterDeviceImageId { get; }

    public List<EncoderEvaluationBaseViewModel> AvailableEncoderEvaluationViewModels
    {
        get => _availableEncoderEvaluationViewModels;
        private set
        {
            // Runs only when a new list is set, the list is not empty and a known type is
            // selected. It looks for that type in AvailableEncoderEvaluations, at the same
            // positions as the view models, and selects the first match; when nothing matches, the
            // old index stays. Example: variants [SIG_DQ, SIG_SMC20] with SIG_SMC20 selected give
            // index 1.
            if (SetProperty(ref _availableEncoderEvaluationViewModels, value) && value.Any() && SelectedSignalConnectionType != SignalConnectionType.UNKNOWN)
            {
                for (var index = 0; index < value.Count; index++)
                {
                    if (AvailableEncoderEvaluations[index].SignalConnectionType == SelectedSignalConnectionType)
                    {
                        SelectedEncoderEvaluationIndex = index;
                        return;
                    }
                }
            }
        }
    }

    public bool EnableEncoderEvaluationComboBox
    {
        get => _enableEncoderEvaluationComboBox;
        set => SetProperty(ref _enableEncoderEvaluationComboBox, value);
    }

    public int SelectedEncoderEvaluationIndex
    {
        get => _selectedEncoderEvaluationIndex;
        set
        {
            if (SetProperty(ref _selectedEncoderEvaluationIndex, value))
            {
                // The index refers to AvailableEncoderEvaluations, which holds no undefined
                // variants and so matches the combo box entries.
                if (!RefreshContentIsRunning && value > -1)
                {
                    Controller.SetSelectedSignalConnectionType(AvailableEncoderEvaluations[value].SignalConnectionType);
                }
            }
        }
    }

    public bool UseSecondSmxSlotVisible
    {
        get => _useSecondSmxSlotVisible;
        set => SetProperty(ref _useSecondSmxSlotVisible, value);
    }

    public string UseSecondSmxSlotText
    {
        get => _useSecondSmxSlotText;
        set => SetProperty(ref _useSecondSmxSlotText, value);
    }

    /// <summary>
    /// Changing this value alone does not rebuild the SIG_SMC40 view model. The slot shown follows
    /// the new value only after the next RefreshContent.
    /// </summary>
    public bool UseSecondSmxSlot
    {
        get => _useSecondSmxSlot;
        set
        {
            if (SetProperty(ref _useSecondSmxSlot, value))
            {
                if (!RefreshContentIsRunning)
                {
                    Controller.SetUseSecondSmxSlot(value);
                }
            }
        }
    }

    /// <summary>
    /// The flag brackets UpdateView so that values read from the controller are not written back as
    /// if the user had chosen them.
    /// </summary>
    public void RefreshContent()
    {
        RefreshContentIsRunning = true;
        UpdateView();
        RefreshContentIsRunning = false;
    }

    /// <summary>
    /// Public and settable, so callers can also suppress write-back from the index and slot
    /// setters.
    /// </summary>
    public bool RefreshContentIsRunning { get; set; }


    /// <summary>
    /// Calling this from code fails to compile because of the error-level Obsolete attribute. It
    /// registers a design-mode assembly resolver and then runs UpdateView.
    /// </summary>
    [Obsolete("use only for design mode", error: true)]
    public SignalConnectionSelectionPreSelectionViewModel()
    {
        BindableBaseThatMakeWpfDesignerHappy.AddAssemblyResolverOnlyForDesignMode(nameof(SignalConnectionSelectionCableViewModel));
        UpdateView();
    }
}
