/*
 * Edits an axis's safety configuration: a safety integrity level, an actual value sensing mode and
 * a set of safety function checkboxes, all read from and written back through a SafetyController.
 * Initialize starts the controller, subscribes to its DataChanged event and calls Refresh. Refresh
 * loads the stored flags, level and sensing mode, then applies UpdateSafetyFunctions so that
 * options the sensing mode excludes are unchecked. Changing the level rebuilds the sensing list,
 * which reapplies those rules, and changing the sensing mode reapplies them directly. The save
 * command folds the checkboxes into one SafetyFunctions value and sends it with the chosen sensing
 * mode and level.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Desktop.Axis.UI.Backend.PortfolioControllers;
using Desktop.Axis.UI.Backend.PortfolioControllers.Helpers;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Axis.UI.Frontend.ViewModels.PortfolioSelectionSubViewModels;

public sealed class SafetyViewModel : BindableBase, IViewModel
{
    /// <summary>
    /// Created in the constructor from the injected axis, transform controller and observer.
    /// Initialize starts it and Deinitialize stops it.
    /// </summary>
    private readonly SafetyController _safetyController;
    #region FieldsSafetyFunctions

    /// <summary>
    /// Backing fields for the checkbox properties. SetSafetyFunctions writes them directly, so a
    /// stored value loads without one notification per box.
    /// </summary>
    private bool _sto;
    private bool _ss1t;
    private bool _ss1ar;
    private bool _sls;
    private bool _sdi;
    private bool _ssm;
    private bool _ss2;
    private bool _sos;
    private bool _sla;
    private bool _sp;
    private bool _slp;
    private bool _sca;
    private bool _sbc;
    private bool _sbt;
    private bool _smt;

    #endregion
    #region SafetyActualValueSensing

    /// <summary>
    /// Pairs each selectable level with its display text. A position in this list is the value of
    /// SelectedSafetyIntegrityLevelIndex, so index 0 means SIL2 and index 1 means SIL3.
    /// </summary>
    private readonly List<(SILLevel, string)> _safetyIntegrityLevelIdValueList =
    [
        (SILLevel.SIL2, "SafetyIntegrityLevel2"),
        (SILLevel.SIL3, "SafetyIntegrityLevel3")
    ];

    public SafetyViewModel(Shared.Axis.Infrastructure.Adapter.Interfaces.IAxis axis, IAxisTransformController transformController, IChangeObserver changeObserver)
    {
        _safetyController = new SafetyController(axis, transformController, changeObserver);

        SaveSafetySettings = new DelegateCommand(OnSaveSafetySettings);
        // Cancel is a command that does nothing.
        Cancel = new DelegateCommand(() => { });

        SafetyActualValueSensings = new ObservableCollection<string>();
        // Stays empty until Refresh fills it. UpdateSafetyFunctions and the save command index
        // into this list, so both depend on Refresh having run first.
        SafetyActualValueSensingsIdAndText = [];
        SafetyIntegrityLevelValueList = [];
        // Only the texts go to the bound list, so its positions stay aligned with
        // _safetyIntegrityLevelIdValueList.
        foreach ((_, var item) in _safetyIntegrityLevelIdValueList)
        {
            SafetyIntegrityLevelValueList.Add(item);
        }
    }

    public ICommand SaveSafetySettings { get; }
    public ICommand Cancel { get; }
    /// <summary>
    /// Finds the controller's stored level in the id list and writes its position straight to the
    /// backing field. This bypasses the setter, so the sensing list is not rebuilt from the old
    /// selection; Refresh rebuilds it afterwards. If the level is not in the list, the previous
    /// index stays, which is 0 (SIL2) at first.
    /// </summary>
    private void UpdateSelectedSafetyIntegrityLevel()
    {
        var safetyIntegrityLevel = _safetyController.SafetyIntegrityLevel;
        for (var i = 0; i < _safetyIntegrityLevelIdValueList.Count; i++)
        {
            if (safetyIntegrityLevel != _safetyIntegrityLevelIdValueList[i].Item1)
                continue;
            _selectedSafetyIntegrityLevelIndex = i;
        }
    }

    #region SafetyIntegrityLevelValueList

    private int _selectedSafetyIntegrityLevelIndex;

    public ObservableCollection<string> SafetyIntegrityLevelValueList { get; }

    public int SelectedSafetyIntegrityLevelIndex
    {
        get => _selectedSafetyIntegrityLevelIndex;
        set
        {
            // Rebuilds the sensing list only on a real change, and keeps the current sensing mode
            // if the new level still offers it.
            if (!SetProperty(ref _selectedSafetyIntegrityLevelIndex, value))
                return;
            UpdateSafetyActualValueSensings(false);
        }
    }

    #endregion

    #region SafetyActualValueSensing
    /// <summary>
    /// Rebuilds the sensing choices for the current level and then reselects a mode. With true it
    /// uses the controller's stored mode; otherwise it uses the mode selected in the old list, or
    /// None if nothing is selected. It then reapplies the option rules.
    /// </summary>
    private void UpdateSafetyActualValueSensings(bool useStoredSafetyActualValueSensing)
    {
        var safetyActualValueSensing = SafetyActualValueSensing.None;
        if (useStoredSafetyActualValueSensing)
        {
            safetyActualValueSensing = _safetyController.SafetyActualValueSensing;
        }
        else if (_selectedSafetyActualValueSensingIndex >= 0)
        {
            safetyActualValueSensing =
                SafetyActualValueSensingsIdAndText[_selectedSafetyActualValueSensingIndex].Item1;
        }


        SafetyActualValueSensings.Clear();
        // SIL2 uses PossibleSafetyActualValueSensings, and SIL3 replaces it with the SIL3 list.
        SafetyActualValueSensingsIdAndText = _safetyController.PossibleSafetyActualValueSensings;

        if (_safetyIntegrityLevelIdValueList[SelectedSafetyIntegrityLevelIndex].Item1 == SILLevel.SIL3)
        {
            SafetyActualValueSensingsIdAndText = _safetyController.PossibleSafetyActualValueSensingsSil3;
        }

        foreach ((_, var sensingText) in SafetyActualValueSensingsIdAndText)
        {
            SafetyActualValueSensings.Add(sensingText);
        }

        // Example: if the old selection was DoubleEncoderSystem and the new list has it at
        // position 2, the index becomes 2. If the mode is missing from the new list, the index
        // stays 0, the first entry.
        _selectedSafetyActualValueSensingIndex = 0; //Set to Min value if no value is found before
        for (var i = 0; i < SafetyActualValueSensingsIdAndText.Count; i++)
        {
            if (safetyActualValueSensing != SafetyActualValueSensingsIdAndText[i].Item1)
                continue;
            _selectedSafetyActualValueSensingIndex = i;
        }

        // The backing field was set directly to skip the setter, so the view is notified here.
        // UpdateSafetyFunctions then runs once, with the final index.
        OnPropertyChanged(nameof(SelectedSafetyActualValueSensingIndex));

        UpdateSafetyFunctions();
    }

    /// <summary>
    /// Id and text pairs behind SafetyActualValueSensings, in the same order, so a selected index
    /// maps to a SafetyActualValueSensing value.
    /// </summary>
    private List<(SafetyActualValueSensing, string)> SafetyActualValueSensingsIdAndText { get; set; }

    private int _selectedSafetyActualValueSensingIndex;

    public ObservableCollection<string> SafetyActualValueSensings { get; }

    public int SelectedSafetyActualValueSensingIndex
    {
        get => _selectedSafetyActualValueSensingIndex;
        set
        {
            // A negative index (no selection) is still stored. UpdateSafetyFunctions is skipped in
            // that case because it indexes the list with this value.
            if (!SetProperty(ref _selectedSafetyActualValueSensingIndex, value) || value < 0)
                return;
            UpdateSafetyFunctions();
        }
    }
    #endregion
    #endregion

    /// <summary>
    /// Clears every option the None mode does not allow. STO, SS1t, SBC and SMT are left as they
    /// are.
    /// </summary>
    private void UncheckAll()
    {
        SS1ar = false;
        SLS = false;
        SDI = false;
        SSM = false;
        SS2 = false;
        SOS = false;
        SLA = false;
        SP = false;
        SLP = false;
        SCA = false;
        SBT = false;
    }
    /// <summary>
    /// Clears the seven options outside the without-encoder set. STO, SS1t, SBC and SMT are not
    /// touched here either.
    /// </summary>
    private void UncheckL1L2()
    {
        SS2 = false;
        SOS = false;
        SLA = false;
        SP = false;
        SLP = false;
        SCA = false;
        SBT = false;
    }
    /// <summary>
    /// In the double encoder mode only SLA is cleared.
    /// </summary>
    private void UncheckL1L3()
    {
        SLA = false;
    }

    /// <summary>
    /// Enforces the option rules for the current level and sensing mode. SIL3 always clears SP;
    /// then the mode sets the four enable flags the view binds to and unchecks the options it
    /// excludes. Unchecking goes through the property setters, so each cleared box notifies the
    /// view.
    /// </summary>
    private void UpdateSafetyFunctions()
    {
        var sil3 = _safetyIntegrityLevelIdValueList[SelectedSafetyIntegrityLevelIndex].Item1 == SILLevel.SIL3;

        if (SP && sil3)
        {
            SP = false;
        }

        // The lookup uses the backing field, so callers need a valid, non-negative index at this
        // point.
        switch (SafetyActualValueSensingsIdAndText[_selectedSafetyActualValueSensingIndex].Item1)
        {
            case SafetyActualValueSensing.None:
                SafetyActualValueSensing1Enabled = false;
                SafetyActualValueSensing2Enabled = false;
                SafetyActualValueSensing2EnabledAndNotSil3 = false;
                SafetyActualValueSensing2EnabledAnd3Disabled = false;
                UncheckAll();
                break;
            case SafetyActualValueSensing.WithoutEncoder:
                SafetyActualValueSensing1Enabled = true;
                SafetyActualValueSensing2Enabled = false;
                SafetyActualValueSensing2EnabledAndNotSil3 = false;
                SafetyActualValueSensing2EnabledAnd3Disabled = false;
                // Without encoder (L1 alone) keeps SS1ar, SLS, SDI and SSM and clears the rest.
                UncheckL1L2();
                break;
            case SafetyActualValueSensing.SingleEncoderSystem:
                SafetyActualValueSensing1Enabled = true;
                SafetyActualValueSensing2Enabled = true;
                // Under SIL3 this flag is false even though the encoder is present.
                SafetyActualValueSensing2EnabledAndNotSil3 = !sil3;
                // A single encoder system (L1 and L2) unchecks nothing; every option stays available.
                SafetyActualValueSensing2EnabledAnd3Disabled = true;
                break;
            case SafetyActualValueSensing.DoubleEncoderSystem:
                SafetyActualValueSensing1Enabled = true;
                SafetyActualValueSensing2Enabled = true;
                SafetyActualValueSensing2EnabledAndNotSil3 = !sil3;
                SafetyActualValueSensing2EnabledAnd3Disabled = false;
                // A double encoder system (L1 and L3) allows everything except SLA.
                UncheckL1L3();
                break;
            // Any other mode leaves the enable flags and the checkboxes unchanged.
            default:
                break;
        }
    }

    #region SafetyActualValueSensings

    /// <summary>
    /// Set only by UpdateSafetyFunctions from the sensing mode and level. For example,
    /// DoubleEncoderSystem under SIL2 gives true, true, true and false for these four fields in
    /// order.
    /// </summary>
    private bool _safetyActualValueSensing1Enabled;
    private bool _safetyActualValueSensing2Enabled;
    private bool _safetyActualValueSensing2EnabledAndNotSil3;
    private bool _safetyActualValueSensing2EnabledAnd3Disabled;

    public bool SafetyActualValueSensing1Enabled
    {
        get => _safetyActualValueSensing1Enabled;
        set => SetProperty(ref _safetyActualValueSensing1Enabled, value);
    }


    public bool SafetyActualValueSensing2Enabled
    {
        get => _safetyActualValueSensing2Enabled;
        set => SetProperty(ref _safetyActualValueSensing2Enabled, value);
    }

    public bool SafetyActualValueSensing2EnabledAndNotSil3
    {
        get => _safetyActualValueSensing2EnabledAndNotSil3;
        set => SetProperty(ref _safetyActualValueSensing2EnabledAndNotSil3, value);
    }

    public bool SafetyActualValueSensing2EnabledAnd3Disabled
    {
        get => _safetyActualValueSensing2EnabledAnd3Disabled;
        set => SetProperty(ref _safetyActualValueSensing2EnabledAnd3Disabled, value);
    }

    #endregion

    #region Safety functions

    #region checkboxes

    /// <summary>
    /// Each checkbox property only stores its value and notifies. The rules that tie options to the
    /// sensing mode run in UpdateSafetyFunctions, not here.
    /// </summary>
    public bool STO
    {
        get => _sto;
        set => SetProperty(ref _sto, value);
    }

    public bool SS1t
    {
        get => _ss1t;
        set => SetProperty(ref _ss1t, value);
    }

    public bool SS1ar
    {
        get => _ss1ar;
        set => SetProperty(ref _ss1ar, value);
    }

    public bool SLS
    {
        get => _sls;
        set => SetProperty(ref _sls, value);
    }

    public bool SDI
    {
        get => _sdi;
        set => SetProperty(ref _sdi, value);
    }

    public bool SSM
    {
        get => _ssm;
        set => SetProperty(ref _ssm, value);
    }

    public bool SS2
    {
        get => _ss2;
        set => SetProperty(ref _ss2, value);
    }

    public bool SOS
    {
        get => _sos;
        set => SetProperty(ref _sos, value);
    }

    public bool SLA
    {
        get => _sla;
        set => SetProperty(ref _sla, value);
    }

    public bool SP
    {
        get => _sp;
        set => SetProperty(ref _sp, value);
    }

    public bool SLP
    {
        get => _slp;
        set => SetProperty(ref _slp, value);
    }

    public bool SCA
    {
        get => _sca;
        set => SetProperty(ref _sca, value);
    }

    public bool SBC
    {
        get => _sbc;
        set => SetProperty(ref _sbc, value);
    }

    public bool SBT
    {
        get => _sbt;
        set => SetProperty(ref _sbt, value);
    }

    public bool SMT
    {
        get => _smt;
        set => SetProperty(ref _smt, value);
    }

    #endregion

    /// <summary>
    /// Starts the controller before subscribing, then calls Refresh directly, so the view model is
    /// filled even if the controller raises no event.
    /// </summary>
    public void Initialize()
    {
        _safetyController.Initialize();
        _safetyController.DataChanged += _safetyController_DataChanged;
        Refresh();
    }

    private void _safetyController_DataChanged(object sender, EventArgs e)
    {
        Refresh();
    }

    /// <summary>
    /// Order matters here. The flags are loaded first so that UpdateSafetyFunctions can clear the
    /// ones the stored mode or level excludes, and the level index is set before the sensing list
    /// is chosen from it. The empty-name notification refreshes every binding, including the level
    /// index, which was written without one.
    /// </summary>
    public void Refresh()
    {
        SetSafetyFunctions(_safetyController.SafetyFunctions);
        UpdateSelectedSafetyIntegrityLevel();
        UpdateSafetyActualValueSensings(true);
        OnPropertyChanged(string.Empty);
    }

    /// <summary>
    /// Unsubscribes before stopping the controller, the reverse of Initialize.
    /// </summary>
    public void Deinitialize()
    {
        _safetyController.DataChanged -= _safetyController_DataChanged;
        _safetyController.Deinitialize();
    }

    /// <summary>
    /// Combines the checked boxes into one flags value. For example, STO and SLS checked give STO |
    /// SLS, and no boxes checked give SafetyFunctions.None.
    /// </summary>
    private SafetyFunctions GetSafetyFunction()
    {
        var safetyFunction = SafetyFunctions.None;

        if (STO)
        {
            safetyFunction |= SafetyFunctions.STO;
        }

        if (SS1t)
        {
            safetyFunction |= SafetyFunctions.SS1t;
        }

        if (SS1ar)
        {
            safetyFunction |= SafetyFunctions.SS1ar;
        }

        if (SLS)
        {
            safetyFunction |= SafetyFunctions.SLS;
        }

        if (SDI)
        {
            safetyFunction |= SafetyFunctions.SDI;
        }

        if (SSM)
        {
            safetyFunction |= SafetyFunctions.SSM;
        }

        if (SS2)
        {
            safetyFunction |= SafetyFunctions.SS2;
        }

        if (SOS)
        {
            safetyFunction |= SafetyFunctions.SOS;
        }

        if (SLA)
        {
            safetyFunction |= SafetyFunctions.SLA;
        }

        if (SP)
        {
            safetyFunction |= SafetyFunctions.SP;
        }

        if (SLP)
        {
            safetyFunction |= SafetyFunctions.SLP;
        }

        if (SCA)
        {
            safetyFunction |= SafetyFunctions.SCA;
        }

        if (SBC)
        {
            safetyFunction |= SafetyFunctions.SBC;
        }

        if (SBT)
        {
            safetyFunction |= SafetyFunctions.SBT;
        }

        if (SMT)
        {
            safetyFunction |= SafetyFunctions.SMT;
        }

        return safetyFunction;
    }

    /// <summary>
    /// Loads each box from its flag without applying the sensing rules, and raises one notification
    /// for all properties. Refresh applies the rules afterwards.
    /// </summary>
    public void SetSafetyFunctions(SafetyFunctions safetyFunctions)
    {
        _sto = safetyFunctions.HasFlag(SafetyFunctions.STO);
        _ss1t = safetyFunctions.HasFlag(SafetyFunctions.SS1t);
        _ss1ar = safetyFunctions.HasFlag(SafetyFunctions.SS1ar);
        _sos = safetyFunctions.HasFlag(SafetyFunctions.SOS);
        _sls = safetyFunctions.HasFlag(SafetyFunctions.SLS);
        _sdi = safetyFunctions.HasFlag(SafetyFunctions.SDI);
        _ssm = safetyFunctions.HasFlag(SafetyFunctions.SSM);
        _ss2 = safetyFunctions.HasFlag(SafetyFunctions.SS2);
        _sla = safetyFunctions.HasFlag(SafetyFunctions.SLA);
        _sp = safetyFunctions.HasFlag(SafetyFunctions.SP);
        _slp = safetyFunctions.HasFlag(SafetyFunctions.SLP);
        _sca = safetyFunctions.HasFlag(SafetyFunctions.SCA);
        _sbc = safetyFunctions.HasFlag(SafetyFunctions.SBC);
        _sbt = safetyFunctions.HasFlag(SafetyFunctions.SBT);
        _smt = safetyFunctions.HasFlag(SafetyFunctions.SMT);
        OnPropertyChanged(string.Empty);
    }

    #endregion
    #region save

    /// <summary>
    /// Sends the combined flags, the sensing mode at the selected index and the selected level to
    /// the controller in one call. The view model's own state is not changed here.
    /// </summary>
    private void OnSaveSafetySettings()
    {
        _safetyController.SetSafetyFunctions(GetSafetyFunction(), SafetyActualValueSensingsIdAndText[_selectedSafetyActualValueSensingIndex].Item1, _safetyIntegrityLevelIdValueList[_selectedSafetyIntegrityLevelIndex].Item1);
    }

    #endregion
}
