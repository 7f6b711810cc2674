/*
 * View model for a table of up to 20 additional load points, each row holding base load and
 * overload power and torque plus load speed. Rows sit in an observable collection. Typing, insert,
 * delete, cut and paste keep each row's Index equal to its position through ReindexLoadPoints,
 * refresh the per-row Deletable and IsNewpointAddable flags, and raise LoadPointsDataChanged.
 * Initialize must run first so the per-column tooltip entries exist for UpdateToolTips to look up
 * by property name. Data enters through UpdateLoadPoints or RefreshLoadCharacteristicData and
 * leaves as detached copies through GetLoadPointData.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Desktop.Common.UI.Controls;
using Desktop.Common.UI.Controls.SizerTable;
using Desktop.Common.UI.Extensions;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Load.Infrastructure.MechanicalSystems;
using Desktop.Load.UI.Frontend.ToolTip;
using Microsoft.Practices.Prism.Commands;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.DomainModel.Commons;
using Shared.Load.DomainModel.LoadCharacteristic.DomainObjects;
using Siemens.Sizer.UnitHandling.Ids;
using Desktop.Load.UI.Frontend.LoadCharacteristic.ViewModels.Models;

namespace 
    Desktop.Load.UI.Frontend.Common.Models;

public class LoadPointTableModel : ToolTipViewModelBase, ISizerFocusableComposition, ISizerCopyPasteableComposition
{
    private readonly ISizerGlobalization _sizerGlobalization;
    /// <summary>
    /// Created in the constructor over the collection instance LoadPoints holds at that moment, so
    /// copy, cut and paste act on that instance.
    /// </summary>
    private readonly CopyPasteHelper<AdditionalLoadPointsModel> _copyPasteHelper;

    protected ObservableCollection<AdditionalLoadPointsModel> _loadPoints;
    private UnitId _baseLoadPowerUnit;
    private UnitId _baseLoadTorqueUnit;
    private UnitId _overloadPowerUnit;
    private UnitId _overloadTorqueUnit;
    private UnitId _loadSpeedUnit;
    
    public ICommand AddLoadPointCommand { get;  set; }
    public ICommand DeleteLoadPointCommand { get; set; }
    
    public event EventHandler? LoadPointsDataChanged;
    public event EventHandler? LoadPointsUnitChanged;
    public DefaultUnits4Mechanics DefaultUnits { get; }
    
    /// <summary>
    /// Row cap: key presses append rows only below it, Paste gives the helper one less than it as
    /// the target limit, and IsNewpointAddable turns false once the count reaches it.
    /// </summary>
    private readonly int _maxFurtherLoadPoints = 20;

    #region Constructor

    public LoadPointTableModel(ISizerGlobalization sizerGlobalization)
    {
        // Starts with one empty row so the table has a row to type into; this must come before the
        // helper is created, because the helper receives this collection.
        LoadPoints = [new()];
        _copyPasteHelper = new CopyPasteHelper<AdditionalLoadPointsModel>(LoadPoints);
        DefaultUnits = new DefaultUnits4Mechanics(true);

        AddLoadPointCommand = new DelegateCommand<object>(AddFurtherLoadPoint);
        // Delete is only enabled when the command argument parses as an integer row index.
        DeleteLoadPointCommand = new DelegateCommand<object>(DeleteLoadPoint, DeleteLoadPointCanExecute);
        _sizerGlobalization = sizerGlobalization;
    }

    #endregion

    #region Properties

    public ObservableCollection<AdditionalLoadPointsModel> LoadPoints
    {
        get => _loadPoints;
        set => SetProperty(ref _loadPoints, value);
    }

    public UnitId BaseLoadPowerUnit
    {
        get => _baseLoadPowerUnit;
        set
        {
            SetProperty(ref _baseLoadPowerUnit, value);
            // The key is the row property name, the same key used by ToolTipInfos and
            // UpdateToolTips(string), so a unit change reaches only the matching column.
            OnUnitChanged(nameof(AdditionalLoadPointsModel.BaseLoadPower), value);
        }
    }

    public UnitId BaseLoadTorqueUnit
    {
        get => _baseLoadTorqueUnit;
        set
        {
            SetProperty(ref _baseLoadTorqueUnit, value);
            OnUnitChanged(nameof(AdditionalLoadPointsModel.BaseLoadTorque), value);
        }
    }

    public UnitId OverloadPowerUnit
    {
        get => _overloadPowerUnit;
        set
        {
            SetProperty(ref _overloadPowerUnit, value);
            OnUnitChanged(nameof(AdditionalLoadPointsModel.OverloadPower), value);
        }
    }

    public UnitId OverloadTorqueUnit
    {
        get => _overloadTorqueUnit;
        set
        {
            SetProperty(ref _overloadTorqueUnit, value);
            OnUnitChanged(nameof(AdditionalLoadPointsModel.OverloadTorque), value);
        }
    }

    public UnitId LoadSpeedUnit
    {
        get => _loadSpeedUnit;
        set
        {
            SetProperty(ref _loadSpeedUnit, value);
            OnUnitChanged(nameof(AdditionalLoadPointsModel.LoadSpeed), value);
        }
    }

    #endregion

    #region ToolTip

    /// <summary>
    /// Registers one entry per column, keyed by row property name, holding the default unit, the
    /// current display unit and a text resource id; base and overload power and torque share a text
    /// id per pair.
    /// </summary>
    protected override void InitToolTip()
    {
        ToolTipInfos.Add(nameof(AdditionalLoadPointsModel.BaseLoadTorque), new ToolTipInfo(DefaultUnits.DefaultTorqueUnit, BaseLoadTorqueUnit, "ID_LoadCharacteristic_FurtherLoadPoints_BaseLoad"));
        ToolTipInfos.Add(nameof(AdditionalLoadPointsModel.BaseLoadPower), new ToolTipInfo(DefaultUnits.DefaultPowerUnit, BaseLoadPowerUnit, "ID_LoadCharacteristic_FurtherLoadPoints_BaseLoad"));
        ToolTipInfos.Add(nameof(AdditionalLoadPointsModel.OverloadPower), new ToolTipInfo(DefaultUnits.DefaultPowerUnit, OverloadPowerUnit, "ID_LoadCharacteristic_FurtherLoadPoints_Overload"));
        ToolTipInfos.Add(nameof(AdditionalLoadPointsModel.OverloadTorque), new ToolTipInfo(DefaultUnits.DefaultTorqueUnit, OverloadTorqueUnit, "ID_LoadCharacteristic_FurtherLoadPoints_Overload"));
        ToolTipInfos.Add(nameof(AdditionalLoadPointsModel.LoadSpeed), new ToolTipInfo(DefaultUnits.DefaultLoadSpeedUnit, LoadSpeedUnit, "ID_LoadCharacteristic_FurtherLoadPoints_LoadSpeed"));
    }

    protected override void UpdateToolTips()
    {
        foreach (var item in LoadPoints)
        {
            // The null-conditional calls skip cells that hold no value object; the current culture
            // is read again for each cell.
            item.BaseLoadTorque?.BuildToolTip(_sizerGlobalization, _sizerGlobalization.GetCurrentCulture(), GetToolTipInfo(nameof(AdditionalLoadPointsModel.BaseLoadTorque)));
            item.BaseLoadPower?.BuildToolTip(_sizerGlobalization, _sizerGlobalization.GetCurrentCulture(), GetToolTipInfo(nameof(AdditionalLoadPointsModel.BaseLoadPower)));
            item.OverloadPower?.BuildToolTip(_sizerGlobalization, _sizerGlobalization.GetCurrentCulture(), GetToolTipInfo(nameof(AdditionalLoadPointsModel.OverloadPower)));
            item.OverloadTorque?.BuildToolTip(_sizerGlobalization, _sizerGlobalization.GetCurrentCulture(), GetToolTipInfo(nameof(AdditionalLoadPointsModel.OverloadTorque)));
            item.LoadSpeed?.BuildToolTip(_sizerGlobalization, _sizerGlobalization.GetCurrentCulture(), GetToolTipInfo(nameof(AdditionalLoadPointsModel.LoadSpeed)));
        }
    }

    protected override void UpdateToolTips(string key)
    {
        foreach (var item in LoadPoints)
        {
            // Reflection lookup: if key names no property, prop is null and the row is skipped;
            // the property must hold a NullablePinnableDouble, or the cast throws.
            var prop = item.GetType().GetProperty(key);
            var value = (NullablePinnableDouble?)prop?.GetValue(item);
            value?.BuildToolTip(_sizerGlobalization, _sizerGlobalization.GetCurrentCulture(), GetToolTipInfo(key));
        }
    }

    /// <summary>
    /// Unit saving here only raises LoadPointsUnitChanged for listeners.
    /// </summary>
    protected override void SaveUnits()
    {
        NotifyUnitChange();
    }

    #endregion

    /// <summary>
    /// Blank cell text raises no data change; the row number in Item1 is not used.
    /// </summary>
    public void OnFocusLost(Tuple<int, string> item)
    {
        if (string.IsNullOrWhiteSpace(item.Item2))
        {
            //nothing to do
            return;
        }

        NotifyDataChange();
    }

    /// <summary>
    /// Appends a row when a number-entry key is pressed in the last row of the table named
    /// "LoadPointsTable" while below the cap. The new Index is the highest Index plus one, e.g.
    /// rows 0..2 while editing row 2 gives row 3. Deletable compares Index to Count - 1, so the
    /// last row stays non-deletable.
    /// </summary>
    public void OnKeyPress(Tuple<int, bool> item, KeyEventArgs e)
    {
        if (!CheckPressedKey(e))
        {
            return;
        }

        if (item != null)
        {
            if (e.OriginalSource is CellTextBox cell && cell.FindVisualParent<SizerTable>()?.Name == "LoadPointsTable" && item.Item1 == LoadPoints.Count - 1 && LoadPoints.Count < _maxFurtherLoadPoints)
            {
                var newRow = new AdditionalLoadPointsModel(new AdditionalLoadPoint
                {
                    Index = LoadPoints.Count > 0 ? LoadPoints.Max(x => x.Index) + 1 : 0
                });
                LoadPoints.Add(newRow);
            }

            foreach (var loadPoint in LoadPoints)
            {
                loadPoint.Deletable = loadPoint.Index < LoadPoints.Count - 1;
                loadPoint.IsNewpointAddable = LoadPoints.Count < _maxFurtherLoadPoints;
            }

        }
    }

    private bool CheckPressedKey(KeyEventArgs e)

    {
        // In the WPF Key enum, the first range covers D0–D9 and A–Z, and the second covers
        // NumPad0–NumPad9; minus, comma, period and decimal keys are added separately.
        if ((e.Key > Key.Help && e.Key < Key.LWin) || (e.Key > Key.Sleep && e.Key < Key.Multiply) || e.Key == Key.OemMinus || e.Key == Key.Subtract || e.Key == Key.OemComma || e.Key == Key.OemPeriod || e.Key == Key.Decimal)
        {
            return true;
        }

        return false;
    }

    public void OnDragDropExecuted(int columnIndex)
    {
        NotifyDataChange();
    }

    public void OnGetFocus(Tuple<int, string> item)
    {
    }

    #region Bahaviors of LoadPoint table
    #region CopyPaste

    public void Copy(int sourceIndex)
    {
        _copyPasteHelper.SetSource(sourceIndex);
    }

    public void Cut(int sourceIndex)
    {
        _copyPasteHelper.SetSourceForCut(sourceIndex);
        // Renumbers rows from the cut position onward; ReindexLoadPoints raises the data event
        // itself, so the following call raises it a second time.
        ReindexLoadPoints(sourceIndex);
        NotifyDataChange();
    }

    public void Paste(int targetIndex, bool wasCut)
    {
        // On failure nothing changes; on success the flags, every row's Index, listeners and
        // tooltips are all refreshed so the pasted row gets them too.
        if (!_copyPasteHelper.TryPasteInto(targetIndex, out var newEntry, _maxFurtherLoadPoints - 1))
        {
            return;
        }

        SetDeletableLoadPoints();
        ReindexLoadPoints(0);
        NotifyDataChange();
        UpdateToolTips();
    }

    /// <summary>
    /// Paste stays enabled at exactly 20 rows; the limit passed to TryPasteInto decides whether the
    /// paste actually fits.
    /// </summary>
    public bool CanPaste(int targetIndex)
    {
        //LoadPoints.Count <= _maxFurtherLoadPoints: Deactivate past, if the loadPoints count bigger than the maxFurtherLoadPoints
        return _copyPasteHelper.HasValue && !(LoadPoints.Count > _maxFurtherLoadPoints);
    }

    /// <summary>
    /// The text holds three CRLF-separated values (base power, base torque, speed) without the
    /// overload values; an index outside the collection throws.
    /// </summary>
    public string CreateClipboardText(int sourceIndex)
    {
        return LoadPoints[sourceIndex] is { } entry
            ? $"{entry.BaseLoadPower}\r\n{entry.BaseLoadTorque}\r\n{entry.LoadSpeed}"
            : string.Empty;
    }
    #endregion
    #region DeleteLoadPoint

    /// <summary>
    /// A null argument yields a null string, so TryParse fails and delete is disabled.
    /// </summary>
    private bool DeleteLoadPointCanExecute(object arg) => int.TryParse(arg?.ToString(), out _) && LoadPoints.Count > 0 && arg != null;

    /// <summary>
    /// Finds the row by its Index value, not its position; if none matches, Remove(null) returns
    /// false and nothing changes. Example: Indexes 0,1,2,3, delete 1 leaves 0,2,3, which
    /// renumbering from position 1 turns into 0,1,2.
    /// </summary>
    private void DeleteLoadPoint(object obj)
    {
        int index = int.Parse(obj.ToString());
        if (LoadPoints.Remove(LoadPoints.FirstOrDefault(x => x.Index == index)))
        {
            ReindexLoadPoints(index);
            SetDeletableLoadPoints();
        }
    }
    #endregion

    #region AddNewLoadPoint

    /// <summary>
    /// Inserts at the given position, which must not exceed Count or Insert throws. Example:
    /// inserting at 1 into 0,1,2 gives 0,new,1,2; renumbering from position 2 yields 0,1,2,3.
    /// </summary>
    private void AddFurtherLoadPoint(object obj)
    {
        var loadPointIndex = int.Parse(obj.ToString());
        var addedLoadPoint = new AdditionalLoadPointsModel(new AdditionalLoadPoint());
        addedLoadPoint.Index = loadPointIndex;

        LoadPoints.Insert(loadPointIndex, addedLoadPoint);
        ReindexLoadPoints(loadPointIndex + 1);
        SetDeletableLoadPoints();
    }

    #endregion

    /// <summary>
    /// Works by position: every row except the last is deletable, and all rows share one addable
    /// flag that is true while below the cap.
    /// </summary>
    private void SetDeletableLoadPoints()
    {
        for (var index = 0; index < LoadPoints.Count; index++)
        {
            var loadPoint = LoadPoints[index];
            loadPoint.Deletable = index < LoadPoints.Count - 1;
            loadPoint.IsNewpointAddable = LoadPoints.Count < _maxFurtherLoadPoints;
        }
    }

    /// <summary>
    /// Rows before the given position are assumed to be numbered already; the data event fires even
    /// when the loop does nothing.
    /// </summary>
    private void ReindexLoadPoints(int index)
    {
        for (var l = index; l < LoadPoints.Count; l++)
        {
            LoadPoints[l].ReIndex(l);
        }
        NotifyDataChange();
    }
    
    #endregion

    #region Unit/Significance changed
    
    /// <summary>
    /// Power and torque are editable exclusively, chosen by the input mode; load speed is left
    /// untouched. Each of the four values must be non-null.
    /// </summary>
    public void UpdateAllIsEditable(bool inputAsPower)
    {
        foreach (var l in LoadPoints)
        {
            l.BaseLoadPower.IsEditable = inputAsPower;
            l.BaseLoadTorque.IsEditable = !inputAsPower;
            l.OverloadPower.IsEditable = inputAsPower;
            l.OverloadTorque.IsEditable = !inputAsPower;
        }
    }
    #endregion

    #region Update Data

    /// <summary>
    /// Updates the displayed load points
    /// </summary>
    /// <param name="loadPoints">The new values to display</param>
    public void UpdateLoadPoints(AdditionalLoadPointList loadPoints)
    {
        // A deferred query over LoadPoints keeping rows whose Index appears in the incoming list;
        // ToList below evaluates it fully before any removal, so removing while looping is
        // allowed.
        var columns = LoadPoints.Select(f => new { f, index = loadPoints.Select(x => x.Index) }).Where(f => f.index.Contains(f.f.Index)).Select(f => f.f);

        //Remove old points
        foreach (var item in LoadPoints.Where(item => !columns.Contains(item)).ToList())
        {
            LoadPoints.Remove(item);
        }

        foreach (var pm in loadPoints)
        {
            // Rows are matched by Index, and an unmatched one is appended. The slot at position
            // pm.Index is then always replaced by a fresh model, so incoming indexes must be
            // positions that exist after the append. Example: three rows and incoming 0..3 appends
            // Index 3, then position 3 is replaced.
            var item = LoadPoints.FirstOrDefault(x => x.Index == pm.Index);
            if (item is null)
            {
                //new column
                item = new AdditionalLoadPointsModel(pm);
            }

            if (!LoadPoints.Contains(item))
            {
                LoadPoints.Add(item);
            }
            LoadPoints[pm.Index] = new AdditionalLoadPointsModel(pm);
        }
        // Maximal 20 Additional Load Points
        SetDeletableLoadPoints();
    }

    /// <summary>
    /// Returns copies rather than the bound objects: each of the five values is rebuilt with its
    /// full editing and validation state. All five must be non-null, since they are read without
    /// checks.
    /// </summary>
    public AdditionalLoadPointList GetLoadPointData()
    {
        AdditionalLoadPointList data = new AdditionalLoadPointList();

        foreach (var point in LoadPoints)
        {
            var item = new AdditionalLoadPoint();
            item.BaseLoadTorque = new NullablePinnableDouble(point.BaseLoadTorque.Value, point.BaseLoadTorque.IsEditable, point.BaseLoadTorque.IsPinVisible, point.BaseLoadTorque.IsValid, point.BaseLoadTorque.IsEdited, point.BaseLoadTorque.Significance, point.BaseLoadTorque.ValidationProperty, point.BaseLoadTorque.MinValue, point.BaseLoadTorque.MaxValue);
            item.BaseLoadPower = new NullablePinnableDouble(point.BaseLoadPower.Value, point.BaseLoadPower.IsEditable, point.BaseLoadPower.IsPinVisible, point.BaseLoadPower.IsValid, point.BaseLoadPower.IsEdited, point.BaseLoadPower.Significance, point.BaseLoadPower.ValidationProperty, point.BaseLoadPower.MinValue, point.BaseLoadPower.MaxValue);
            item.OverloadTorque = new NullablePinnableDouble(point.OverloadTorque.Value, point.OverloadTorque.IsEditable, point.OverloadTorque.IsPinVisible, point.OverloadTorque.IsValid, point.OverloadTorque.IsEdited, point.OverloadTorque.Significance, point.OverloadTorque.ValidationProperty, point.OverloadTorque.MinValue, point.OverloadTorque.MaxValue);
            item.OverloadPower = new NullablePinnableDouble(point.OverloadPower.Value, point.OverloadPower.IsEditable, point.OverloadPower.IsPinVisible, point.OverloadPower.IsValid, point.OverloadPower.IsEdited, point.OverloadPower.Significance, point.OverloadPower.ValidationProperty, point.OverloadPower.MinValue, point.OverloadPower.MaxValue);
            item.LoadSpeed = new NullablePinnableDouble(point.LoadSpeed.Value, point.LoadSpeed.IsEditable, point.LoadSpeed.IsPinVisible, point.LoadSpeed.IsValid, point.LoadSpeed.IsEdited, point.LoadSpeed.Significance, point.LoadSpeed.ValidationProperty, point.LoadSpeed.MinValue, point.LoadSpeed.MaxValue);
            item.Index = point.Index;
            item.IsValid = point.IsValid;
            data.Add(item);
        }

        return data;
    }

    #endregion

    #region Private helpers

    private void NotifyDataChange()
        => LoadPointsDataChanged?.Invoke(this, EventArgs.Empty);

    private void NotifyUnitChange()
       => LoadPointsUnitChanged?.Invoke(this, EventArgs.Empty);
    #endregion

    #region Configuration methods

    /// <summary>
    /// Writes the backing fields directly, bypassing the setters, so OnUnitChanged and SetProperty
    /// are not triggered while the target units are applied column by column.
    /// </summary>
    public void LoadUnits(UnitId baseLoadPowerUnit, UnitId baseLoadTorqueUnit, UnitId overloadPowerUnit, UnitId overloadTorqueUnit, UnitId loadSpeedUnit)
    {
        _baseLoadPowerUnit = baseLoadPowerUnit;
        UpdateTargetUnit(nameof(AdditionalLoadPointsModel.BaseLoadPower), _baseLoadPowerUnit);
        _baseLoadTorqueUnit = baseLoadTorqueUnit;
        UpdateTargetUnit(nameof(AdditionalLoadPointsModel.BaseLoadTorque), _baseLoadTorqueUnit);
        _overloadPowerUnit = overloadPowerUnit;
        UpdateTargetUnit(nameof(AdditionalLoadPointsModel.OverloadPower), _overloadPowerUnit);
        _overloadTorqueUnit = overloadTorqueUnit;
        UpdateTargetUnit(nameof(AdditionalLoadPointsModel.OverloadTorque), _overloadTorqueUnit);
        _loadSpeedUnit = loadSpeedUnit;
        UpdateTargetUnit(nameof(AdditionalLoadPointsModel.LoadSpeed), _loadSpeedUnit);
        //Needed to refresh Textboxes after targetunit was changed
        OnPropertyChanged(() => BaseLoadTorqueUnit);
        OnPropertyChanged(() => BaseLoadPowerUnit);
        OnPropertyChanged(() => OverloadPowerUnit);
        OnPropertyChanged(() => OverloadTorqueUnit);
        OnPropertyChanged(() => LoadSpeedUnit);
    }

    /// <summary>
    /// The tooltips must be rebuilt because UpdateLoadPoints replaces each row with a new model
    /// instance.
    /// </summary>
    public void RefreshLoadCharacteristicData(AdditionalLoadPointList loadPoints)
    {
        UpdateLoadPoints(loadPoints);
        UpdateToolTips();
    }

    #endregion

    /// <summary>
    /// Must run before tooltips are built, because GetToolTipInfo relies on the entries registered
    /// by InitToolTip.
    /// </summary>
    public void Initialize()
    {
        InitToolTip();
    }
}
