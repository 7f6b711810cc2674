/*
 * Backs an editable grid of rigid-body objects and keeps their calculated values in step with the
 * user's entries. Each row is an ObjectDataViewModel, and the last row is always a blank entry row
 * that is left out of calculation. Adding, deleting, cutting or pasting a row, losing focus on a
 * non-geometry cell, or changing a row's geometry sends all rows except the last to the
 * calculation service synchronously. The results are written back into the rows, and the
 * center-of-mass angle, radius and total mass are shown. Per-column unit ids, set through
 * LoadUnitIds, feed the tooltip infos, which are rebuilt after every calculation.
 * InitObjectDataCollection must run before the grid is edited, because it appends the entry row
 * that the key and row logic rely on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Desktop.Common.UI.Controls.SizerTable;
using Desktop.Common.UI.DataTypes;
using Desktop.Load.UI.Frontend.MechanicalSystems.Views;
using Desktop.Load.UI.Frontend.ToolTip;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tools;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateObjectData;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor;
using Siemens.Sizer.UnitHandling.Ids;
using Microsoft.Practices.Prism.Commands;
using Shared.Common.DomainModel.Commons;

namespace Desktop.Load.UI.Frontend.MechanicalSystems.ViewModels
{
    /// <summary>
    /// View model for the objects editor. Through ISizerFocusableComposition and
    /// ISizerCopyPasteableComposition, the grid reports focus, key and clipboard events here by row
    /// index.
    /// </summary>
    public class ObjectsEditorViewModel : ToolTipViewModelBase, Desktop.Common.UI.Frontend.IViewModel, ISizerFocusableComposition, ISizerCopyPasteableComposition
    {
        private readonly ISS_CalculateObjectData _calculateObjectDataService;
        private readonly ISizerGlobalization _sizerGlobalization;

        public string CurrentImageResource
        {
            // Backing value for the image shown for the focused geometry and calculation method,
            // recomputed whenever either of them is set.
            get { return _currentImageResource; }
            set { SetProperty(ref _currentImageResource, value); }
        }

        public ObjectType CurrentGeometry
        {
            get { return _currentGeometry; }
            set
            {
                SetProperty(ref _currentGeometry, value);
                // The image is looked up again on every set, even when the value did not change,
                // so it always matches the current geometry and method pair.
                CurrentImageResource = ObjectImageXamlResourceFinder.FindResource(CurrentGeometry, CurrentMethod);
            }
        }
        public InertiaCalculationMethod CurrentMethod
        {
            get { return _currentMethod; }
            set
            {
                SetProperty(ref _currentMethod, value);
                CurrentImageResource = ObjectImageXamlResourceFinder.FindResource(CurrentGeometry, CurrentMethod);
            }
        }
        public UnitId OwnInertiaUnitId
        {
            get => _ownInertiaUnitId;
            set
            {
                // OnUnitChanged is only called when SetProperty reports a real change, so setting
                // the same unit again does nothing.
                if (SetProperty(ref _ownInertiaUnitId, value))
                {
                    // The key names the row property that carries this column;
                    // UpdateToolTips(string) finds that property by this exact name through
                    // reflection.
                    OnUnitChanged("OwnInertia", value);
                }
            }
        }

        public UnitId ParallelInertiaUnitId
        {
            get => _parallelInertiaUnitId;
            set
            {
                if (SetProperty(ref _parallelInertiaUnitId, value))
                {
                    // The spelling matches the ObjectDataViewModel property ParalellInertia, which
                    // the reflection lookup in UpdateToolTips(string) requires.
                    OnUnitChanged("ParalellInertia", value);
                }
            }
        }

        public UnitId SumInertiaUnitId
        {
            get => _sumInertiaUnitId;
            set
            {
                if (SetProperty(ref _sumInertiaUnitId, value))
                {
                    OnUnitChanged("SumInertia", value);
                }
            }
        }

        public UnitId RadiusUnitId
        {
            get => _radiusUnitId;
            set
            {
                if (SetProperty(ref _radiusUnitId, value))
                {
                    OnUnitChanged("Radius", value);
                }
            }
        }

        public UnitId AngleUnitId
        {
            get => _angleUnitId;
            set
            {
                if (SetProperty(ref _angleUnitId, value))
                {
                    OnUnitChanged("Angle", value);
                }
            }
        }

        public UnitId DensityUnitId
        {
            get => _densityUnitId;
            set
            {
                if (SetProperty(ref _densityUnitId, value))
                {
                    OnUnitChanged("Density", value);
                }
            }
        }

        public UnitId MassUnitId
        {
            get => _massUnitId;
            set
            {
                if (SetProperty(ref _massUnitId, value))
                {
                    OnUnitChanged("Mass", value);
                }
            }
        }

        public UnitId OuterRadiusUnitId
        {
            get => _outerRadiusUnitId;
            set
            {
                if (SetProperty(ref _outerRadiusUnitId, value))
                {
                    OnUnitChanged("OuterRadius", value);
                }
            }
        }

        public UnitId InnerRadiusUnitId
        {
            get => _innerRadiusUnitId;
            set
            {
                if (SetProperty(ref _innerRadiusUnitId, value))
                {
                    OnUnitChanged("InnerRadius", value);
                }
            }
        }

        public UnitId LengthUnitId
        {
            get => _lengthUnitId;
            set
            {
                if (SetProperty(ref _lengthUnitId, value))
                {
                    OnUnitChanged("Length", value);
                }
            }
        }

        public UnitId WidthUnitId
        {
            get => _widthUnitId;
            set
            {
                if (SetProperty(ref _widthUnitId, value))
                {
                    OnUnitChanged("Width", value);
                }
            }
        }

        public UnitId HeightUnitId
        {
            get => _heightUnitId;
            set
            {
                if (SetProperty(ref _heightUnitId, value))
                {
                    OnUnitChanged("Height", value);
                }
            }
        }

        public UnitId MassMissingUnitId
        {
            get => _massMissingUnitId;
            set
            {
                if (SetProperty(ref _massMissingUnitId, value))
                {
                    // The key is MassOfMissing, the row property name, not the name of this unit
                    // property.
                    OnUnitChanged("MassOfMissing", value);
                }
            }
        }

        ObjectType _currentGeometry;
        InertiaCalculationMethod _currentMethod;
        UnitId _ownInertiaUnitId;
        UnitId _parallelInertiaUnitId;
        UnitId _sumInertiaUnitId;
        UnitId _radiusUnitId;
        UnitId _angleUnitId;
        UnitId _densityUnitId;
        UnitId _massUnitId;
        UnitId _outerRadiusUnitId;
        UnitId _innerRadiusUnitId;
        UnitId _lengthUnitId;
        UnitId _widthUnitId;
        UnitId _heightUnitId;
        UnitId _massMissingUnitId;

        string _currentImageResource;

        public ObservableCollection<ObjectDataViewModel> ObjectDataCollection
        {
            get => _objectDataCollection;
            set
            {
                // A new CopyPasteHelper is built only when a different collection is assigned, so
                // the helper always works on the collection that is currently bound.
                if (SetProperty(ref _objectDataCollection, value))
                {
                    _copyPasteHelper = new CopyPasteHelper<ObjectDataViewModel>(value);
                }
            }
        }

        /// <summary>
        /// Density presets offered to the user, built once in the constructor.
        /// </summary>
        public ObservableCollection<UnitModifyingPossibleValueVm> DensityCollection { get; }

        public double? ComAngle
        {
            // Center-of-mass angle from the last calculation; null until the service has returned
            // a value.
            get => _comAngle;
            set => SetProperty(ref _comAngle, value);
        }

        public double? ComRadius
        {
            get => _comRadius;
            set => SetProperty(ref _comRadius, value);
        }

        public double? ComMass
        {
            get => _comMass;
            set => SetProperty(ref _comMass, value);
        }

        public ICommand DeleteRowCommand { get; }

        public ICommand AddRowCommand { get; }

        public List<SerializableKeyValuePair<object, string>> ObjectTypeList { get; set; }

        public List<SerializableKeyValuePair<object, string>> InertiaCalculationMethods { get; set; }

        /// <summary>
        /// Reference units. Each tooltip info pairs one of these with the column's current unit id.
        /// </summary>
        public ObjectEditorUnits DefaultUnits { get; }

        public ObjectsEditorViewModel(
            ISS_CalculateObjectData calculateObjectDataService,
            ISizerGlobalization sizerGlobalization)
        {
            // Field assignments come first because ci, used further down, needs
            // _sizerGlobalization.
            _calculateObjectDataService = calculateObjectDataService;
            _sizerGlobalization = sizerGlobalization;
            DefaultUnits = new ObjectEditorUnits();

            AddRowCommand = new DelegateCommand<object>(OnAddRowExecute);
            DeleteRowCommand = new DelegateCommand<object>(OnDeleteRowExecute);

            // Assigning through the property also creates the copy/paste helper for this
            // collection.
            ObjectDataCollection = new ObservableCollection<ObjectDataViewModel>();

            CurrentImageResource = ObjectImageXamlResourceFinder.FindResource(CurrentGeometry, CurrentMethod);

            // Display list for the geometry picker: one entry per ObjectType value, labeled by the
            // text id "ID_ObjectType_" plus the enum name. ObjectTypesWithName turns it into the
            // lookup each new row receives, so it must be set before any row is inserted.
            ObjectTypeList = Enum.GetValues(typeof(ObjectType))
                .OfType<ObjectType>()
                .Select(o => new SerializableKeyValuePair<object, string>(o, ci($"ID_ObjectType_{o.ToString()}")))
                .ToList();

            // Calculation methods use the text id "ID_" plus the enum name, with no type prefix.
            InertiaCalculationMethods = Enum.GetValues(typeof(InertiaCalculationMethod))
                .OfType<InertiaCalculationMethod>()
                .Select(o => new SerializableKeyValuePair<object, string>(o, ci($"ID_{o.ToString()}")))
                .ToList();

            var unitGlobalization = Desktop.Common.Infrastructure.Globalization.UnitGlobalizationFactory.MakeUnitGlobalization();
            
            // A preset with no value becomes 0 through GetValueOrDefault, so every entry carries a
            // number.
            DensityCollection = new ObservableCollection<UnitModifyingPossibleValueVm>(DensityValueSource.GetDensityValues(string.Empty).Select(
                x => new UnitModifyingPossibleValueVm(unitGlobalization, x.DescriptionId, x.Value.GetValueOrDefault(), x.SigDigit,
                    x.UnitId)));
        }

        public void Initialize()
        {
        }

        public void Deinitialize()
        {
            // Only the geometry handler is detached here.
            ObjectDataCollection.ForEach(ob => ob.PropertyChanged -= OnGeometryChanged);
        }

        public IList<ObjectData> GetValidObjectData()
        {
            // The last row is the blank entry row, so it is skipped. Example: with 4 rows, Take(3)
            // sends rows 0 to 2. On an empty collection Take(-1) yields nothing.
            return ObjectDataCollection
                .Take(ObjectDataCollection.Count - 1)
                .Select(o => o.ToDomainObject())
                .ToList();
        }

        public void OnKeyPress(Tuple<int, bool> item, KeyEventArgs e)
        {
            // Only typing keys (letters, digits, minus, comma, period, decimal) count. Navigation
            // and other keys never grow the table, and a null row tuple is ignored.
            if (CheckPressedKey(e) == false || item == null)
            {
                return;
            }

            var lastItem = ObjectDataCollection.Last();

            // Typing into the blank last row adds a new blank row after it, so the user always has
            // a free entry row. No calculation runs here; it runs later when focus is lost.
            if (item.Item1 == lastItem.Index)
            {
                InsertObjectData(item.Item1 + 1);
            }
        }

        public void OnFocusLost(Tuple<int, string> item)
        {
            // A null tuple makes the lifted comparison false, so nothing happens. The geometry
            // column is skipped because OnGeometryChanged already starts a calculation for that
            // edit.
            if (item?.Item1 >= 0 && item.Item2 != nameof(ObjectDataViewModel.Geometry))
            {
                TriggerServiceCall();
            }
        }

        public void OnGetFocus(Tuple<int, string> item)
        {
            // Indices outside the collection are ignored, so focus on a header or a stale index
            // leaves the image as it is.
            if (item.Item1 > -1 && item.Item1 < ObjectDataCollection.Count)
            {
                var selectedItem = ObjectDataCollection[item.Item1];
                CurrentGeometry = selectedItem.Geometry;
                CurrentMethod = selectedItem.CalculationMethod;
            }
        }
        public void OnDragDropExecuted(int columnIndex)
        {
            // Do nothing
        }

        private void OnAddRowExecute(object obj)
        {
            // The command parameter must be a boxed int row index; any other parameter is ignored
            // silently.
            if (obj is int index)
            {
                InsertObjectData(index);
                TriggerServiceCall();
            }
        }

        private void OnDeleteRowExecute(object obj)
        {
            if (obj is int index)
            {
                RemoveObjectData(index);
                TriggerServiceCall();
            }
        }

        private void InsertObjectData(int index, ObjectData dataToAdd = null)
        {
            // With no data given, the new row starts from a default ObjectData.
            var dataToInsert = dataToAdd ?? new ObjectData();
            var model = new ObjectDataViewModel(index, dataToInsert, ObjectTypesWithName());
            // Both handlers are attached before insertion, so changes the row raises once it is in
            // the collection update the image and, for geometry, start a calculation.
            model.PropertyChanged += OnGeometryChanged;
            model.PropertyChanged += OnMethodChanged;
            ObjectDataCollection.Insert(index, model);
            // Renumbers every row after the insert. Example: inserting at 1 into rows 0..2 gives 4
            // rows indexed 0..3, and only index 3 is marked last.
            ReIndex();
        }

        private void OnGeometryChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Reacts only to the Geometry property, so other cell edits wait for focus loss before
            // a calculation runs.
            if (sender is ObjectDataViewModel vm && e.PropertyName == nameof(ObjectDataViewModel.Geometry))
            {
                CurrentGeometry = vm.Geometry;
                TriggerServiceCall();
            }
        }

        private void OnMethodChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A method change only updates the image and starts no calculation.
            if (sender is ObjectDataViewModel vm && e.PropertyName == nameof(ObjectDataViewModel.CalculationMethod))
            {
                CurrentMethod = vm.CalculationMethod;
            }
        }

        private ReadOnlyDictionary<ObjectType, string> ObjectTypesWithName()
        {
            // Keys in ObjectTypeList are stored as object, so each key is cast back to ObjectType
            // for the lookup every row receives.
            return new ReadOnlyDictionary<ObjectType, string>(ObjectTypeList.ToDictionary(kvp => (ObjectType)kvp.Key, kvp => kvp.Value));
        }

        private void RemoveObjectData(int index)
        {
            // Handlers are detached before removal, so a removed row that is still referenced
            // elsewhere cannot start calculations.
            ObjectDataCollection[index].PropertyChanged -= OnGeometryChanged;
            ObjectDataCollection[index].PropertyChanged -= OnMethodChanged;
            ObjectDataCollection.RemoveAt(index);
            ReIndex();
        }

        private void ReIndex()
        {
            // Starts at -1 so the pre-increment gives the first row index 0. IsLastItem is set on
            // exactly one row, the final one, which the grid treats as the entry row.
            var index = -1;
            foreach (var vm in ObjectDataCollection)
            {
                vm.Index = ++index;
                vm.IsLastItem = index == (ObjectDataCollection.Count - 1);
            }
        }

        private bool CheckPressedKey(KeyEventArgs e)
        {
            // Minus, comma, period and decimal are accepted along with letters and digits, so
            // starting a negative or decimal number in the entry row also adds a new row.
            if (IsCharOrDigitKey(e) || e.Key == Key.OemMinus || e.Key == Key.Subtract || e.Key == Key.OemComma || e.Key == Key.OemPeriod || e.Key == Key.Decimal)
            {
                return true;
            }
            return false;
        }

        private static bool IsCharOrDigitKey(KeyEventArgs e)
        {
            // Covers letters A to Z, the top-row digits and the numeric keypad digits. Function
            // keys, arrows and modifiers fall outside these ranges.
            return (e.Key >= Key.A && e.Key <= Key.Z) || (e.Key >= Key.D0 && e.Key <= Key.D9) || e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9;
        }

        public void TriggerServiceCall()
        {
            // Synchronous call: the UI waits until the service returns, and the input holds every
            // row except the blank last one.
            var result = _calculateObjectDataService.RequestSync(new CalculateObjectDataInput
            {
                Objects = GetValidObjectData()
            });
            // Results are written back before AcceptChanges, so the recalculated values become the
            // accepted state of each row.
            UpdateObjectsData(result.ResultObjects);
            AcceptChanges();
            ComAngle = result.CenterOfMassAngle;
            ComRadius = result.CenterOfMassRadius;
            ComMass = result.TotalMass;
            // Tooltips are rebuilt because UpdateObjectsData replaces the value objects on each
            // row, and the new objects carry no tooltip yet.
            UpdateToolTips();
        }

        private void UpdateObjectsData(IList<ObjectData> calculatedObjectDataList)
        {
            // Rows are matched to results by position, which assumes the service returns objects
            // in the order they were sent. The blank last row has no result and is left as it is.
            for (int i = 0; i < calculatedObjectDataList.Count; i++)
            {
                ObjectDataViewModel row = ObjectDataCollection[i];
                // A null name from the service is shown as an empty string.
                row.Name = string.IsNullOrEmpty(calculatedObjectDataList[i].Name) ? "" : calculatedObjectDataList[i].Name;
                // Angle and Radius are not rewritten here, so they keep the values the user
                // entered. Every other numeric cell is replaced with a new wrapper around the
                // calculated value.
                row.OwnInertia = new Desktop.Common.UI.Frontend.ViewModels.NullablePinableDoubleViewModel(calculatedObjectDataList[i].OwnInertia);
                row.ParalellInertia = new Desktop.Common.UI.Frontend.ViewModels.NullablePinableDoubleViewModel(calculatedObjectDataList[i].ParalellInertia);
                row.SumInertia = new Desktop.Common.UI.Frontend.ViewModels.NullablePinableDoubleViewModel(calculatedObjectDataList[i].SumInertia);
                row.Density = new Desktop.Common.UI.Frontend.ViewModels.NullablePinableDoubleViewModel(calculatedObjectDataList[i].Density);
                // The significance is set after SumInertia is replaced, because a new wrapper
                // would not keep a value set earlier.
                row.SumInertia.Significance = 3;
                row.OuterRadius = new Desktop.Common.UI.Frontend.ViewModels.NullablePinableDoubleViewModel(calculatedObjectDataList[i].OuterRadius);
                row.InnerRadius = new Desktop.Common.UI.Frontend.ViewModels.NullablePinableDoubleViewModel(calculatedObjectDataList[i].InnerRadius);
                row.Length = new Desktop.Common.UI.Frontend.ViewModels.NullablePinableDoubleViewModel(calculatedObjectDataList[i].Length);
                row.Width = new Desktop.Common.UI.Frontend.ViewModels.NullablePinableDoubleViewModel(calculatedObjectDataList[i].Width);
                row.Height = new Desktop.Common.UI.Frontend.ViewModels.NullablePinableDoubleViewModel(calculatedObjectDataList[i].Height);
                row.MassOfMissing = new Desktop.Common.UI.Frontend.ViewModels.NullablePinableDoubleViewModel(calculatedObjectDataList[i].MassOfMissing);
                row.Mass = new Desktop.Common.UI.Frontend.ViewModels.NullablePinableDoubleViewModel(calculatedObjectDataList[i].Mass);
            }
        }

        public void InitObjectDataCollection(IList<ObjectData> objectsData)
        {
            // A null input keeps the current collection, and only the entry row and a calculation
            // are added.
            if (objectsData != null)
            {
                // Rows get indices 0..n-1 in input order. Assigning the property also rebuilds the
                // copy/paste helper for the new collection.
                ObjectDataCollection = new ObservableCollection<ObjectDataViewModel>(
                    objectsData.Select((o, i) => new ObjectDataViewModel(i, o, ObjectTypesWithName())));
                ObjectDataCollection.ForEach(ob => ob.PropertyChanged += OnGeometryChanged);
                ObjectDataCollection.ForEach(ob => ob.PropertyChanged += OnMethodChanged);
            }
            // With no stored objects, the first row comes from CreateTableObject and is then
            // followed by calculation. A blank entry row is appended after it, so the default row
            // is included in the calculation.
            if (ObjectDataCollection.Count == 0) //Creation Default Table
            {
                // Insert order matters: the default row goes to index 0 first, and the blank entry
                // row then goes to Count, which is 1, after it.
                var tableObject = CreateTableObject();
                InsertObjectData(0, tableObject);
                InsertObjectData(ObjectDataCollection.Count);
                TriggerServiceCall();
                UpdateToolTips();
                // The image starts with the default row's geometry, MassPoint.
                CurrentGeometry = ObjectDataCollection[0].Geometry;
            }
            else
            {
                // Existing data only gets the blank entry row appended before the recalculation.
                InsertObjectData(ObjectDataCollection.Count);
                TriggerServiceCall();
            }

        }

        private ObjectData CreateTableObject()
        {
            // The default row is named with the translated "ID_ObjectsEditor_Table" text. It is a
            // MassPoint calculated ByMass, with angle and radius set to 0 and the second
            // constructor argument true. Every other value starts empty.
            return new ObjectData()
            {
                Name = _sizerGlobalization.GetTranslatedText("ID_ObjectsEditor_Table", _sizerGlobalization.GetCurrentCulture()),
                Angle = new Shared.Common.DomainModel.Commons.NullablePinnableDouble(0, true),
                Radius = new Shared.Common.DomainModel.Commons.NullablePinnableDouble(0, true),
                Density = new Shared.Common.DomainModel.Commons.NullablePinnableDouble(),
                Mass = new Shared.Common.DomainModel.Commons.NullablePinnableDouble(),
                OwnInertia = new Shared.Common.DomainModel.Commons.NullablePinnableDouble(),
                ParalellInertia = new Shared.Common.DomainModel.Commons.NullablePinnableDouble(),
                Geometry = ObjectType.MassPoint,
                CalculationMethod = InertiaCalculationMethod.ByMass,
                OuterRadius = new Shared.Common.DomainModel.Commons.NullablePinnableDouble(),
                InnerRadius = new Shared.Common.DomainModel.Commons.NullablePinnableDouble(),
                Length = new Shared.Common.DomainModel.Commons.NullablePinnableDouble(),
                Width = new Shared.Common.DomainModel.Commons.NullablePinnableDouble(),
                Height = new Shared.Common.DomainModel.Commons.NullablePinnableDouble(),
                MassOfMissing = new Shared.Common.DomainModel.Commons.NullablePinnableDouble(),
                SumInertia = new Shared.Common.DomainModel.Commons.NullablePinnableDouble()
            };
        }

        private void AcceptChanges()
        {
            // Marks each row's current values as accepted; called right after calculated results
            // are written in.
            ObjectDataCollection.ForEach(o => o.AcceptChanges());
        }

        public ObjectEditorUnits GetUnits()
        {
            // Returns a snapshot of the current column units, for example to store with the
            // project and pass back later to LoadUnitIds.
            return new ObjectEditorUnits()
            {
                AngleUnitId = _angleUnitId,
                RadiusUnitId = _radiusUnitId,
                ParallelInertiaUnitId = _parallelInertiaUnitId,
                MassUnitId = _massUnitId,
                SumInertiaUnitId = _sumInertiaUnitId,
                OwnInertiaUnitId = _ownInertiaUnitId,
                OuterRadiusUnitId = _outerRadiusUnitId,
                InnerRadiusUnitId = _innerRadiusUnitId,
                LengthUnitId = _lengthUnitId,
                WidthUnitId = _widthUnitId,
                HeightUnitId = _heightUnitId,
                DensityUnitId = _densityUnitId,
                MassMissingUnitId = _massMissingUnitId
            };
        }

        public void LoadUnitIds(ObjectEditorUnits currentUnits)
        {
            // The fields are written directly, bypassing the setters, so loading raises neither
            // PropertyChanged nor OnUnitChanged for each unit.
            _ownInertiaUnitId = currentUnits.OwnInertiaUnitId;
            _parallelInertiaUnitId = currentUnits.ParallelInertiaUnitId;
            _sumInertiaUnitId = currentUnits.SumInertiaUnitId;
            _radiusUnitId = currentUnits.RadiusUnitId;
            _angleUnitId = currentUnits.AngleUnitId;
            _densityUnitId = currentUnits.DensityUnitId;
            _massUnitId = currentUnits.MassUnitId;
            _outerRadiusUnitId = currentUnits.OuterRadiusUnitId;
            _innerRadiusUnitId = currentUnits.InnerRadiusUnitId;
            _lengthUnitId = currentUnits.LengthUnitId;
            _widthUnitId = currentUnits.WidthUnitId;
            _heightUnitId = currentUnits.HeightUnitId;
            _massMissingUnitId = currentUnits.MassMissingUnitId;
            // The tooltip infos are built only after all unit ids are loaded, because each entry
            // reads the current unit properties.
            InitToolTip();
            UpdateToolTips();
        }
        #region ToolTip

        protected override void InitToolTip()
        {
            // Each key matches a row property name used by both UpdateToolTips overloads. The
            // entry pairs the default unit with the current unit and a text id.
            ToolTipInfos.Add("Radius", new ToolTipInfo(DefaultUnits.RadiusUnitId, RadiusUnitId, "ID_ObjectsEditor_PolarDistance"));
            ToolTipInfos.Add("Angle", new ToolTipInfo(DefaultUnits.AngleUnitId, AngleUnitId, "ID_ObjectsEditor_PolarAngle"));
            ToolTipInfos.Add("Mass", new ToolTipInfo(DefaultUnits.MassUnitId, MassUnitId, "ID_ObjectsEditor_Mass"));
            ToolTipInfos.Add("Density", new ToolTipInfo(DefaultUnits.DensityUnitId, DensityUnitId, "ID_ObjectsEditor_Density"));
            ToolTipInfos.Add("OwnInertia", new ToolTipInfo(DefaultUnits.OwnInertiaUnitId, OwnInertiaUnitId, "ID_ObjectsEditor_InertiaOwn"));
            ToolTipInfos.Add("Length", new ToolTipInfo(DefaultUnits.LengthUnitId, LengthUnitId, "ID_ObjectsEditor_Length"));
            ToolTipInfos.Add("Width", new ToolTipInfo(DefaultUnits.WidthUnitId, WidthUnitId, "ID_ObjectsEditor_Width"));
            ToolTipInfos.Add("Height", new ToolTipInfo(DefaultUnits.HeightUnitId, HeightUnitId, "ID_Height"));
            ToolTipInfos.Add("InnerRadius", new ToolTipInfo(DefaultUnits.InnerRadiusUnitId, InnerRadiusUnitId, "ID_ObjectsEditor_Innerradius"));
            ToolTipInfos.Add("OuterRadius", new ToolTipInfo(DefaultUnits.OuterRadiusUnitId, OuterRadiusUnitId, "ID_ObjectsEditor_Outerradius"));
            ToolTipInfos.Add("MassOfMissing", new ToolTipInfo(DefaultUnits.MassMissingUnitId, MassMissingUnitId, "ID_ObjectsEditor_mhole"));
            ToolTipInfos.Add("SumInertia", new ToolTipInfo(DefaultUnits.SumInertiaUnitId, SumInertiaUnitId, "ID_ObjectsEditor_J_Inertia"));
        }


        protected override void UpdateToolTips()
        {
            // The culture is read once and used for every cell of every row.
            var culture = _sizerGlobalization.GetCurrentCulture();
            foreach (ObjectDataViewModel row in ObjectDataCollection)
            {
                // Every row is rebuilt, including the blank entry row, for all twelve unit-bearing
                // columns.
                row.Radius.BuildToolTip(_sizerGlobalization, culture, GetToolTipInfo("Radius"));
                row.Angle.BuildToolTip(_sizerGlobalization, culture, GetToolTipInfo("Angle"));
                row.Density.BuildToolTip(_sizerGlobalization, culture, GetToolTipInfo("Density"));
                row.Mass.BuildToolTip(_sizerGlobalization, culture, GetToolTipInfo("Mass"));
                row.OwnInertia.BuildToolTip(_sizerGlobalization, culture, GetToolTipInfo("OwnInertia"));
                row.Length.BuildToolTip(_sizerGlobalization, culture, GetToolTipInfo("Length"));
                row.Width.BuildToolTip(_sizerGlobalization, culture, GetToolTipInfo("Width"));
                row.Height.BuildToolTip(_sizerGlobalization, culture, GetToolTipInfo("Height"));
                row.OuterRadius.BuildToolTip(_sizerGlobalization, culture, GetToolTipInfo("OuterRadius"));
                row.InnerRadius.BuildToolTip(_sizerGlobalization, culture, GetToolTipInfo("InnerRadius"));
                row.MassOfMissing.BuildToolTip(_sizerGlobalization, culture, GetToolTipInfo("MassOfMissing"));
                row.SumInertia.BuildToolTip(_sizerGlobalization, culture, GetToolTipInfo("SumInertia"));
            }
        }

        protected override void UpdateToolTips(string key)
        {
            foreach (ObjectDataViewModel row in ObjectDataCollection)
            {
                // The key is resolved as a property name on the row's runtime type. A missing
                // property or a value of another type skips the row silently.
                System.Reflection.PropertyInfo rowProperty = row.GetType().GetProperty(key);
                if (rowProperty?.GetValue(row) is Shared.Common.DomainModel.Commons.NullablePinnableDouble cast)
                {
                    cast.BuildToolTip(_sizerGlobalization, _sizerGlobalization.GetCurrentCulture(), GetToolTipInfo(key));
                }
            }
        }

        #endregion
        /// <summary>
        /// Empty override: units are not saved here; GetUnits exposes them to callers instead.
        /// </summary>
        protected override void SaveUnits()
        {
        }

        public void Copy(int sourceIndex)
        {
            // Only records the source row; nothing changes until Paste.
            _copyPasteHelper.SetSource(sourceIndex);
        }

        public void Cut(int sourceIndex)
        {
            // The cut row's handlers are detached first, so edits to it no longer reach this view
            // model.
            ObjectDataCollection[sourceIndex].PropertyChanged -= OnGeometryChanged;
            ObjectDataCollection[sourceIndex].PropertyChanged -= OnMethodChanged;
            _copyPasteHelper.SetSourceForCut(sourceIndex);
            // Reindexing and recalculating follow the helper's work so indices, IsLastItem and the
            // totals reflect the changed table.
            ReIndex();
            TriggerServiceCall();
        }

        public void Paste(int targetIndex, bool wasCut)
        {
            // If the helper has nothing to paste at this index, nothing changes and no calculation
            // runs.
            if (!_copyPasteHelper.TryPasteInto(targetIndex, out var newObjectData))
            {
                return;
            }
            // The pasted row is a separate view model, so it needs its own handlers before the
            // reindex and recalculation.
            newObjectData.PropertyChanged += OnGeometryChanged;
            newObjectData.PropertyChanged += OnMethodChanged;
            ReIndex();
            TriggerServiceCall();
        }

        public bool CanPaste(int targetIndex)
        {
            // The answer depends only on whether the helper holds a source; the target index is
            // not checked.
            return _copyPasteHelper.HasValue;
        }

        public string CreateClipboardText(int sourceIndex)
        {
            // The clipboard text is the row view model's own string form.
            return ObjectDataCollection[sourceIndex].ToString();
        }
        /// <summary>
        /// Translates a text id with the current culture; used to label the geometry and method
        /// lists.
        /// </summary>
        private string ci(string s) =>
            _sizerGlobalization.GetTranslatedText(s, _sizerGlobalization.GetCurrentCulture());

        private ObservableCollection<ObjectDataViewModel> _objectDataCollection;
        /// <summary>
        /// Replaced whenever ObjectDataCollection is assigned a different collection.
        /// </summary>
        private CopyPasteHelper<ObjectDataViewModel> _copyPasteHelper;
        /// <summary>
        /// The three center-of-mass fields hold the latest service results and are overwritten on
        /// every calculation.
        /// </summary>
        private double? _comAngle;
        private double? _comRadius;
        private double? _comMass;
    }
}
