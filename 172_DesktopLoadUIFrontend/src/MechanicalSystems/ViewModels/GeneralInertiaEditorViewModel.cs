/*
 * View model for an editable grid of inertia rows, each a GeneralInertiaDataViewModel, followed by
 * a blank entry row that Save and GetValidGeneralInertiaData leave out. Initialize loads the saved
 * rows and column units from the controller. Adding, deleting, cutting or pasting a row, changing
 * a row's geometry, or leaving a non-geometry cell renumbers the rows where needed and calls
 * TriggerServiceCall. That call synchronously sends the data rows to the inertia service, stores
 * the total in SumInertia, writes the computed values back by row position, then accepts changes
 * and rebuilds tooltips. Rows are subscribed to OnGeometryChanged when added and unsubscribed when
 * removed or on Deinitialize.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Desktop.Common.UI.Controls.SizerTable;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Load.UI.Backend.MechanicalSystems;
using Desktop.Load.UI.Frontend.MechanicalSystems.Views;
using Desktop.Load.UI.Frontend.ToolTip;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tools;
using Shared.Common.Infrastructure.Globalization;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateGeneralInertia;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.GeneralInertiaEditor;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor;
using Siemens.Sizer.UnitHandling.Ids;

#endregion

namespace Desktop.Load.UI.Frontend.MechanicalSystems.ViewModels
{
    /// <summary>
    /// The grid drives it through callbacks for key presses, focus changes and copy, cut and paste,
    /// each of which keeps the row indices and the computed values current.
    /// </summary>
    public class GeneralInertiaEditorViewModel : ToolTipViewModelBase, IViewModel, ISizerFocusableComposition, ISizerCopyPasteableComposition
    {
        /// <summary>
        /// Supplies the saved rows and units on Initialize and receives the rows, units and total
        /// on Save.
        /// </summary>
        private readonly GeneralInertiaEditorContoller _controller;
        private readonly ISS_CalculateGeneralInertia _calculateGeneralInertiaService;
        private readonly ISizerGlobalization _sizerGlobalization;

        /// <summary>
        /// Current display unit per quantity column; the property setters raise OnUnitChanged,
        /// while LoadUnitIds writes these fields directly.
        /// </summary>
        private UnitId _ownInertiaUnitId;
        private UnitId _massUnitId;
        private UnitId _outerRadiusUnitId;
        private UnitId _innerRadiusUnitId;
        private UnitId _lengthUnitId;
        private UnitId _widthUnitId;
        private UnitId _massMissingUnitId;

        private InertiaObjectType _currentGeometry;
        private string _currentImageResource;
        private ObservableCollection<GeneralInertiaDataViewModel> _generalInertiaDataCollection;
        /// <summary>
        /// Bound to the current row collection and rebuilt by the GeneralInertiaDataCollection
        /// setter whenever the collection is replaced.
        /// </summary>
        private CopyPasteHelper<GeneralInertiaDataViewModel> _copyPasteHelper;

        public string CurrentImageResource
        {
            get => _currentImageResource;
            set => SetProperty(ref _currentImageResource, value);
        }

        public InertiaObjectType CurrentGeometry
        {
            get => _currentGeometry;
            set
            {
                // The image is re-resolved from the new geometry with the ByMass method, so the
                // picture follows the geometry of the focused or edited row.
                SetProperty(ref _currentGeometry, value);
                CurrentImageResource = ObjectImageXamlResourceFinder.FindResource(CurrentGeometry, InertiaCalculationMethod.ByMass);
            }
        }

        public UnitId OwnInertiaUnitId
        {
            get => _ownInertiaUnitId;

            set
            {
                // SetProperty returns true only when the value actually changes, so OnUnitChanged
                // runs once per real change, keyed by the row property name that InitToolTip also
                // uses as the tooltip key.
                if (SetProperty(ref _ownInertiaUnitId, value))
                    OnUnitChanged(nameof(GeneralInertiaDataViewModel.OwnInertia), value);
            }
        }

        public UnitId MassUnitId
        {
            get => _massUnitId;

            set
            {
                if (SetProperty(ref _massUnitId, value))
                    OnUnitChanged(nameof(GeneralInertiaDataViewModel.Mass), value);
            }
        }

        public UnitId OuterRadiusUnitId
        {
            get => _outerRadiusUnitId;

            set
            {
                if (SetProperty(ref _outerRadiusUnitId, value))
                    OnUnitChanged(nameof(GeneralInertiaDataViewModel.OuterRadius), value);
            }
        }

        public UnitId InnerRadiusUnitId
        {
            get => _innerRadiusUnitId;
            set
            {
                if (SetProperty(ref _innerRadiusUnitId, value))
                    OnUnitChanged(nameof(GeneralInertiaDataViewModel.InnerRadius), value);
            }
        }

        public UnitId LengthUnitId
        {
            get => _lengthUnitId;
            set
            {
                if (SetProperty(ref _lengthUnitId, value))
                    OnUnitChanged(nameof(GeneralInertiaDataViewModel.Length), value);
            }
        }

        public UnitId WidthUnitId
        {
            get => _widthUnitId;
            set
            {
                if (SetProperty(ref _widthUnitId, value))
                    OnUnitChanged(nameof(GeneralInertiaDataViewModel.Width), value);
            }
        }

        public UnitId MassMissingUnitId
        {
            get => _massMissingUnitId;
            set
            {
                if (SetProperty(ref _massMissingUnitId, value))
                    OnUnitChanged(nameof(GeneralInertiaDataViewModel.MassOfMissing), value);
            }
        }

        public ObservableCollection<GeneralInertiaDataViewModel> GeneralInertiaDataCollection
        {
            get => _generalInertiaDataCollection;
            set
            {
                // Rebuilding the helper here keeps copy and paste working on the collection the
                // grid currently shows.
                if (SetProperty(ref _generalInertiaDataCollection, value))
                    _copyPasteHelper = new CopyPasteHelper<GeneralInertiaDataViewModel>(value);
            }
        }

        public ICommand DeleteRowCommand { get; }

        public ICommand AddRowCommand { get; }

        public List<SerializableKeyValuePair<object, string>> InertiaObjectTypeList { get; set; }

        public GeneralInertiaEditorUnits DefaultUnits { get; }
        /// <summary>
        /// Written only by TriggerServiceCall from the service's total and stays null until the
        /// first call; Save stores it as the parameter value.
        /// </summary>
        public double? SumInertia { get; private set; }

        /// <summary>
        /// The combo list must be built here, before any row exists, because every row receives the
        /// name dictionary produced from it by ObjectTypesWithName.
        /// </summary>
        public GeneralInertiaEditorViewModel(GeneralInertiaEditorContoller controller, ISS_CalculateGeneralInertia calculateGeneralInertiaService, ISizerGlobalization sizerGlobalization)
        {
            _controller = controller;
            _calculateGeneralInertiaService = calculateGeneralInertiaService;
            _sizerGlobalization = sizerGlobalization;

            DefaultUnits = new GeneralInertiaEditorUnits();

            AddRowCommand = new DelegateCommand<object>(OnAddRowExecute);
            DeleteRowCommand = new DelegateCommand<object>(OnDeleteRowExecute);

            GeneralInertiaDataCollection = new ObservableCollection<GeneralInertiaDataViewModel>();

            // No row exists yet, so the image is resolved for the enum's default value.
            CurrentImageResource = ObjectImageXamlResourceFinder.FindResource(CurrentGeometry, InertiaCalculationMethod.ByMass);

            // Init list for combo box.
            InertiaObjectTypeList = Enum.GetValues(typeof(InertiaObjectType))
                .OfType<InertiaObjectType>()
                .Select(o => new SerializableKeyValuePair<object, string>(o, cb("ID_ObjectType_" + o)))
                .ToList();
        }

        /// <summary>
        /// Rows are loaded before units, and loading rows already runs a service call; LoadUnitIds
        /// then builds the tooltip infos and refreshes the tooltips.
        /// </summary>
        public void Initialize()
        {
            _controller.Initialize();
            InitGeneralInertiaDataCollection(_controller.GetGeneralInertiaData());
            LoadUnitIds(_controller.GetGeneralInertiaEditorUnits());
        }

        public void Deinitialize()
        {
            // Detaches the geometry handler from every remaining row so the rows no longer call
            // back into this view model.
            GeneralInertiaDataCollection.ForEach(ob => ob.PropertyChanged -= OnGeometryChanged);
            _controller.Deinitialize();
        }

        public void Save(string parameterName)
        {
            // Take(Count - 1) drops the trailing entry row: with rows 0 to 3, only rows 0 to 2 are
            // saved. The total is stored with three significant digits under the given parameter
            // name.
            var data = GeneralInertiaDataCollection.Take(GeneralInertiaDataCollection.Count - 1).Select(o => o.ToDomainObject()).ToList();
            _controller.Save(data, GetUnits(), new ParameterValue() { SigDigit = 3, IsReadOnly = false, IsValid = true, Name = parameterName, Value = SumInertia });
        }

        public IList<GeneralInertiaData> GetValidGeneralInertiaData()
        {
            // Same trailing-row rule as Save; this list is exactly what the inertia service
            // receives.
            return GeneralInertiaDataCollection.Take(GeneralInertiaDataCollection.Count - 1).Select(o => o.ToDomainObject()).ToList();
        }

        public void OnKeyPress(Tuple<int, bool> item, KeyEventArgs e)
        {
            // Only printable input counts: letters, digits, minus, comma, period and the numpad
            // decimal; navigation and control keys are ignored, as are null items.
            if (!CheckPressedKey(e) || item == null)
                return;

            var last = GeneralInertiaDataCollection.Last();

            // Typing into the last row adds a fresh row below it. With rows indexed 0 to 3, a key
            // in row 3 inserts at index 4. No service call is made here.
            if (item.Item1 == last.Index)
            {
                InsertGeneralInertiaData(item.Item1 + 1);
            }
        }

        public void OnFocusLost(Tuple<int, string> item)
        {
            // A null item makes the comparison false, so nothing runs. The Geometry column is
            // excluded because a geometry change already triggers the service through
            // OnGeometryChanged.
            if (item?.Item1 >= 0 && item.Item2 != "Geometry")
                TriggerServiceCall();
        }

        public void OnGetFocus(Tuple<int, string> item)
        {
            // Out-of-range indices, such as -1 for no row, leave the current geometry unchanged.
            if (item.Item1 > -1 && item.Item1 < GeneralInertiaDataCollection.Count)
                CurrentGeometry = GeneralInertiaDataCollection[item.Item1].Geometry;
        }

        public void OnDragDropExecuted(int columnIndex)
        {
        }

        public void Copy(int sourceIndex)
        {
            _copyPasteHelper.SetSource(sourceIndex);
        }

        public void Cut(int sourceIndex)
        {
            // The row's handler is detached before it goes to the helper; rows are then renumbered
            // and the totals recomputed.
            GeneralInertiaDataCollection[sourceIndex].PropertyChanged -= OnGeometryChanged;
            _copyPasteHelper.SetSourceForCut(sourceIndex);
            ReIndex();
            TriggerServiceCall();
        }

        public void Paste(int targetIndex, bool wasCut)
        {
            if (!_copyPasteHelper.TryPasteInto(targetIndex, out var copyData))
                return;

            // The pasted row gets the geometry handler so its later geometry edits are tracked
            // like any other row.
            copyData.PropertyChanged += OnGeometryChanged;
            ReIndex();
            TriggerServiceCall();
        }

        public bool CanPaste(int targetIndex)
        {
            // The target index is not checked; pasting is allowed wherever the helper holds
            // content.
            return _copyPasteHelper.HasValue;
        }

        public string CreateClipboardText(int sourceIndex)
        {
            return GeneralInertiaDataCollection[sourceIndex].ToString();
        }

        #region ToolTips

        protected override void InitToolTip()
        {
            // Each entry pairs the default unit with the currently selected unit and a translation
            // key, keyed by the row property name so UpdateToolTips(key) can find the matching
            // property by reflection.
            ToolTipInfos.Add(nameof(GeneralInertiaDataViewModel.Mass), new ToolTipInfo(DefaultUnits.MassUnitId, MassUnitId, "ID_ObjectsEditor_Mass"));
            ToolTipInfos.Add(nameof(GeneralInertiaDataViewModel.Length), new ToolTipInfo(DefaultUnits.LengthUnitId, LengthUnitId, "ID_ObjectsEditor_Length"));
            ToolTipInfos.Add(nameof(GeneralInertiaDataViewModel.Width), new ToolTipInfo(DefaultUnits.LengthUnitId, LengthUnitId, "ID_ObjectsEditor_Width"));
            ToolTipInfos.Add(nameof(GeneralInertiaDataViewModel.InnerRadius), new ToolTipInfo(DefaultUnits.InnerRadiusUnitId, InnerRadiusUnitId, "ID_ObjectsEditor_Innerradius"));
            ToolTipInfos.Add(nameof(GeneralInertiaDataViewModel.OuterRadius), new ToolTipInfo(DefaultUnits.OuterRadiusUnitId, OuterRadiusUnitId, "ID_ObjectsEditor_Outerradius"));
            ToolTipInfos.Add(nameof(GeneralInertiaDataViewModel.MassOfMissing), new ToolTipInfo(DefaultUnits.MassMissingUnitId, MassMissingUnitId, "ID_ObjectsEditor_mhole"));
            ToolTipInfos.Add(nameof(GeneralInertiaDataViewModel.OwnInertia), new ToolTipInfo(DefaultUnits.OwnInertiaUnitId, OwnInertiaUnitId, "ID_ObjectsEditor_InertiaOwn"));
        }

        /// <summary>
        /// Rebuilds the tooltips of all seven quantity columns on every row in the current culture;
        /// TriggerServiceCall and LoadUnitIds call this after values or units change.
        /// </summary>
        protected override void UpdateToolTips()
        {
            var currentCulture = _sizerGlobalization.GetCurrentCulture();

            foreach (var item in GeneralInertiaDataCollection)
            {
                item.Mass.BuildToolTip(_sizerGlobalization, currentCulture, GetToolTipInfo(nameof(GeneralInertiaDataViewModel.Mass)));
                item.Length.BuildToolTip(_sizerGlobalization, currentCulture, GetToolTipInfo(nameof(GeneralInertiaDataViewModel.Length)));
                item.Width.BuildToolTip(_sizerGlobalization, currentCulture, GetToolTipInfo(nameof(GeneralInertiaDataViewModel.Width)));
                item.OuterRadius.BuildToolTip(_sizerGlobalization, currentCulture, GetToolTipInfo(nameof(GeneralInertiaDataViewModel.OuterRadius)));
                item.InnerRadius.BuildToolTip(_sizerGlobalization, currentCulture, GetToolTipInfo(nameof(GeneralInertiaDataViewModel.InnerRadius)));
                item.MassOfMissing.BuildToolTip(_sizerGlobalization, currentCulture, GetToolTipInfo(nameof(GeneralInertiaDataViewModel.MassOfMissing)));
                item.OwnInertia.BuildToolTip(_sizerGlobalization, currentCulture, GetToolTipInfo(nameof(GeneralInertiaDataViewModel.OwnInertia)));
            }
        }

        protected override void UpdateToolTips(string key)
        {
            foreach (var item in GeneralInertiaDataCollection)
            {
                // Reads the property named by key through reflection; an unknown name or a value
                // that is not a NullablePinnableDouble skips that row.
                var nullablePinnableDouble = item.GetType().GetProperty(key)?.GetValue(item, null) as NullablePinnableDouble;

                if (nullablePinnableDouble != null)
                    nullablePinnableDouble.BuildToolTip(_sizerGlobalization, _sizerGlobalization.GetCurrentCulture(), GetToolTipInfo(key));
            }
        }

        /// <summary>
        /// Left empty; units reach the controller through Save, which passes GetUnits.
        /// </summary>
        protected override void SaveUnits()
        {
        }

        #endregion

        #region private functions

        private void OnAddRowExecute(object obj)
        {
            // The command parameter must be a boxed int row index; any other parameter does
            // nothing.
            if (obj is int index)
            {
                InsertGeneralInertiaData(index);
                TriggerServiceCall();
            }
        }

        private void OnDeleteRowExecute(object obj)
        {
            if (obj is int index)
            {
                RemoveGeneralInertiaData(index);
                TriggerServiceCall();
            }
        }

        private void InsertGeneralInertiaData(int index, GeneralInertiaData dataToAdd = null)
        {
            // Without supplied data, a new GeneralInertiaData is used, which gives the blank entry
            // row.
            var inertiaData = dataToAdd ?? new GeneralInertiaData();

            var viewModel = new GeneralInertiaDataViewModel(index, inertiaData, ObjectTypesWithName());
            viewModel.PropertyChanged += OnGeometryChanged;

            // After inserting, ReIndex renumbers every row so each Index and IsLastItem flag
            // matches its position again.
            GeneralInertiaDataCollection.Insert(index, viewModel);
            ReIndex();
        }

        private void OnGeometryChanged(object sender, PropertyChangedEventArgs e)
        {
            var data = sender as GeneralInertiaDataViewModel;

            // Only Geometry changes react here; other cell edits reach the service through
            // OnFocusLost.
            if (data != null && e.PropertyName == "Geometry")
            {
                CurrentGeometry = data.Geometry;
                CurrentImageResource = ObjectImageXamlResourceFinder.FindResource(CurrentGeometry, InertiaCalculationMethod.ByMass);

                TriggerServiceCall();
            }
        }

        private ReadOnlyDictionary<InertiaObjectType, string> ObjectTypesWithName()
        {
            // Turns the combo list back into an enum-keyed dictionary of translated names; a new
            // dictionary is built for each row created.
            return new ReadOnlyDictionary<InertiaObjectType, string>(InertiaObjectTypeList.ToDictionary(kvp => (InertiaObjectType)kvp.Key, kvp => kvp.Value));
        }

        private void RemoveGeneralInertiaData(int index)
        {
            // The handler is detached before removal so the removed row no longer calls back into
            // this view model.
            GeneralInertiaDataCollection[index].PropertyChanged -= OnGeometryChanged;
            GeneralInertiaDataCollection.RemoveAt(index);
            ReIndex();
        }

        private void ReIndex()
        {
            // Starting at -1 with pre-increment numbers the rows from 0. With three rows the
            // indices are 0, 1 and 2, and only row 2 has IsLastItem set.
            int i = -1;
            foreach (var element in GeneralInertiaDataCollection)
            {
                element.Index = ++i;
                element.IsLastItem = i == GeneralInertiaDataCollection.Count - 1;
            }
        }

        private bool CheckPressedKey(KeyEventArgs e)
        {
            if (IsCharOrDigitKey(e) ||
                e.Key == Key.OemMinus ||
                e.Key == Key.Subtract ||
                e.Key == Key.OemComma ||
                e.Key == Key.OemPeriod ||
                e.Key == Key.Decimal)
                return true;

            return false;
        }

        private static bool IsCharOrDigitKey(KeyEventArgs e)
        {
            // D0 through Z in the Key enum covers the top-row digits and the letters; NumPad0
            // through NumPad9 adds the keypad digits.
            return e.Key >= Key.D0 && e.Key <= Key.Z || e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9;
        }

        public void TriggerServiceCall()
        {
            // The request carries every row but the trailing entry row.
            var request = new CalculateGeneralInertiaInput { Objects = GetValidGeneralInertiaData() };

            // The call is synchronous, so the grid waits until the service returns.
            var response = _calculateGeneralInertiaService.RequestSync(request);

            SumInertia = response.TotalInertia;

            UpdateObjectsData(response.ResultObjects);

            // Changes are accepted only after the computed values have been written into the rows.
            AcceptChanges();
            UpdateToolTips();
        }

        private void UpdateObjectsData(IList<GeneralInertiaData> calculatedGeneralInertiaDataList)
        {
            // Results are matched to rows by position and the loop runs over the result count.
            // With a grid of three rows, two are sent, two come back, and rows 0 and 1 are
            // updated.
            for (int i = 0; i < calculatedGeneralInertiaDataList.Count; ++i)
            {
                var currentItem = GeneralInertiaDataCollection[i];

                // OwnInertia from domain
                currentItem.OwnInertia.Value = calculatedGeneralInertiaDataList[i].OwnInertia.Value;
                // OwnInertia is updated in place and shown with three significant digits, while
                // the dimension fields below are replaced with new view models built from the
                // service's values.
                currentItem.OwnInertia.Significance = 3;

                currentItem.OuterRadius = new NullablePinableDoubleViewModel(calculatedGeneralInertiaDataList[i].OuterRadius);
                currentItem.InnerRadius = new NullablePinableDoubleViewModel(calculatedGeneralInertiaDataList[i].InnerRadius);
                currentItem.Length = new NullablePinableDoubleViewModel(calculatedGeneralInertiaDataList[i].Length);
                currentItem.Width = new NullablePinableDoubleViewModel(calculatedGeneralInertiaDataList[i].Width);
                currentItem.MassOfMissing = new NullablePinableDoubleViewModel(calculatedGeneralInertiaDataList[i].MassOfMissing);
            }
        }

        /// <summary>
        /// Initializes the collection of general inertia data entries.
        /// </summary>
        public void InitGeneralInertiaDataCollection(IList<GeneralInertiaData> generalInertiaData)
        {
            if (generalInertiaData != null)
            {
                // Each row's index comes from its position in the saved list, and every row is
                // subscribed to geometry changes.
                GeneralInertiaDataCollection = new ObservableCollection<GeneralInertiaDataViewModel>(generalInertiaData.Select((o, i) => new GeneralInertiaDataViewModel(i, o, ObjectTypesWithName())));
                GeneralInertiaDataCollection.ForEach(ob => ob.PropertyChanged += OnGeometryChanged);
            }

            // With no saved rows, a single default Cylinder row is created and a blank entry row is
            // appended after it, so the default row is sent to the service.
            if (GeneralInertiaDataCollection.Count == 0)
            {
                // CreateTableObject gives a SolidCylinder row with every quantity empty.
                var tableObject = CreateTableObject();
                
                // Because we create this empty object, we force the service call, in order to recalculate the total inertia.
                InsertGeneralInertiaData(0, tableObject);
                InsertGeneralInertiaData(GeneralInertiaDataCollection.Count);
                TriggerServiceCall();
                UpdateToolTips();
                // Shows the image for the default row's geometry.
                CurrentGeometry = GeneralInertiaDataCollection[0].Geometry;
            }
            else if (GeneralInertiaDataCollection.Count > 0)
            {
                // Append an empty row at the end of the grid
                InsertGeneralInertiaData(GeneralInertiaDataCollection.Count);

                // Computes the totals and per-row values for the loaded rows right away, before
                // the user edits anything.
                TriggerServiceCall();
            }
        }

        private GeneralInertiaData CreateTableObject()
        {
            // All quantities start as NullablePinnableDouble with a null value; only the geometry
            // is preset.
            return new GeneralInertiaData
            {
                Mass = new NullablePinnableDouble(null, true, false),
                Geometry = InertiaObjectType.SolidCylinder,
                OuterRadius = new NullablePinnableDouble(null, true, false),
                InnerRadius = new NullablePinnableDouble(null, true, false),
                Length = new NullablePinnableDouble(null, true, false),
                Width = new NullablePinnableDouble(null, true, false),
                MassOfMissing = new NullablePinnableDouble(null, true, false),
            };
        }

        private void AcceptChanges()
        {
            // Runs after each service call, once the computed values have been written.
            GeneralInertiaDataCollection.ForEach(o => o.AcceptChanges());
        }

        public GeneralInertiaEditorUnits GetUnits()
        {
            // A snapshot of the current unit fields, passed to the controller on Save.
            return new GeneralInertiaEditorUnits
            {
                MassUnitId = _massUnitId,
                OwnInertiaUnitId = _ownInertiaUnitId,
                OuterRadiusUnitId = _outerRadiusUnitId,
                InnerRadiusUnitId = _innerRadiusUnitId,
                LengthUnitId = _lengthUnitId,
                WidthUnitId = _widthUnitId,
                MassMissingUnitId = _massMissingUnitId,
            };
        }

        public void LoadUnitIds(GeneralInertiaEditorUnits currentUnits)
        {
            // Fields are set directly, not through the setters, so no OnUnitChanged is raised
            // while the stored units are loaded.
            _ownInertiaUnitId = currentUnits.OwnInertiaUnitId;
            _massUnitId = currentUnits.MassUnitId;
            _outerRadiusUnitId = currentUnits.OuterRadiusUnitId;
            _innerRadiusUnitId = currentUnits.InnerRadiusUnitId;
            _lengthUnitId = currentUnits.LengthUnitId;
            _widthUnitId = currentUnits.WidthUnitId;
            _massMissingUnitId = currentUnits.MassMissingUnitId;

            // InitToolTip runs here, after the fields are set, so each tooltip info pairs the
            // default units with the loaded units before the tooltips are rebuilt.
            InitToolTip();
            UpdateToolTips();
        }

        private string cb(string s)
        {
            // Translates a resource key into the current culture's text; the constructor uses it
            // to name each geometry in the combo list.
            return _sizerGlobalization.GetTranslatedText(s, _sizerGlobalization.GetCurrentCulture(), true);
        }

        #endregion
    }
}
