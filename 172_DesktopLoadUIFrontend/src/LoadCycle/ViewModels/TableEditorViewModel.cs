/*
 * Backs an editable grid of load-cycle sections, keeping a BindingList of SectionViewModel rows in
 * step with the controller's load cycle. LoadCycleDataChange and LoadSections rebuild the rows
 * from the controller's segments and keep a trailing row open for new input. Edits arriving
 * through ListChanged go back through the controller's calculate service. Unit, limit and
 * significance values are packed into controller objects and saved from the property setters.
 * Around bulk updates the DataChanged handler is detached and reattached, so rebuilding,
 * renumbering or pushing limits does not itself start a recalculation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Desktop.Common.UI.Mvvm;
using Desktop.Load.UI.Backend.LoadCycle;
using Microsoft.Practices.Prism.Commands;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Common.Infrastructure.Globalization;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Load.UI.Frontend.LoadCycle.ViewModels
{
    /// <summary>
    /// The ITableUnits members are the ten unit properties below. Validation runs through
    /// ValidatableBase, whose CustomValidation attributes send MaxSpeed, MaxAcceleration and
    /// AdditionalInertiaMotorSide to ValidateLimit.
    /// </summary>
    public class TableEditorViewModel : ValidatableBase, ITableUnits
    {
        /// <summary>
        /// Holds the load cycle, table units, editor limits and significance that this view model
        /// reads and writes back; nearly every setter saves through it.
        /// </summary>
        private readonly ILoadCycleController _controller;

        public TableEditorViewModel(ILoadCycleController controller,
            ISizerGlobalization globalization)
        {
            // The provider is given this view model as its ITableUnits and is handed to every
            // SectionViewModel created here, so the table-level fields and all rows validate
            // limits through one shared provider.
            LimitProvider = new LimitProvider(globalization, this);

            _controller = controller;
            // Starts empty; LoadSections fills it once the controller has a load cycle.
            LoadCycLoadData = new BindingList<SectionViewModel>();
            // Both commands take the row argument as a 1-based section number boxed as object,
            // which CanDelete, CanInsert and the execute methods cast back to int.
            DeleteRowCommand = new DelegateCommand<object>(OnDeleteRowExecute, CanDelete);
            InsertRowBeforeCommand = new DelegateCommand<object>(OnInsertRowBefore, CanInsert);
        }

        public LimitProvider LimitProvider { get; }

        /// <summary>
        /// Must be public static with this (value, ValidationContext) signature for
        /// CustomValidationAttribute to call it. A null limit context means the property has no
        /// limit and passes. Otherwise the required check runs first, and the limit check runs only
        /// if that one succeeds: a required field left null returns the required failure, and its
        /// limit is never checked.
        /// </summary>
        public static ValidationResult ValidateLimit(double? doubleValue, ValidationContext context)
        {
            // The cast holds because the attribute naming this method is placed only on properties
            // of this class.
            TableEditorViewModel instance = (TableEditorViewModel)context.ObjectInstance;
            LimitValidationContext limitValidationContext =
                instance.LimitProvider?.GetLimitValidationContext(context, doubleValue);
            ValidationResult result = ValidationResult.Success;
            if (limitValidationContext != null)
            {
                result = limitValidationContext.IsRequired
                    ? instance.LimitProvider.ValidateRequired(doubleValue, context)
                    : ValidationResult.Success;
                if (result == ValidationResult.Success)
                {
                    result = instance.LimitProvider.ValidateLimit(limitValidationContext);
                }
            }

            return result;
        }

        /// <summary>
        /// Without a load cycle there is nothing to mirror, so the rows are left as they are.
        /// </summary>
        internal void LoadCycleDataChange()
        {
            if (_controller.LoadCycle == null)
            {
                return;
            }

            // Detached so that rebuilding rows and refreshing validation below do not look like
            // user edits and trigger a recalculation; it is reattached at the end.
            LoadCycLoadData.ListChanged -= DataChanged;
            LoadSections();
            // Backing fields are written directly to bypass the setters, which would otherwise
            // save straight back to the controller what was just read from it.
            _frictionInBreak = Convert.ToBoolean(_controller.LoadCycle.Load.FrictionInBreak);
            _additionalInertiaSignificance = _controller.TableSignificance.AdditionalInertiaSignificance;
            _accelerationLimitSignificance = _controller.TableSignificance.AccelerationLimitSignificance;
            _speedLimitSignificance = _controller.TableSignificance.SpeedLimitSignificance;
            _additionalInertiaMotorSide = _controller.LoadCycle.Load.AdditionalInertiaMotorSide;
            // Notifications are raised by hand because the backing-field writes above raised none.
            OnPropertyChanged(() => FrictionInBreak);
            OnPropertyChanged(() => AdditionalInertiaMotorSide);
            // The table-level fields are validated first, then each row, so error state matches
            // the freshly loaded data.
            Validate();
            foreach (SectionViewModel section in LoadCycLoadData)
            {
                section.Validate();
            }

            LoadCycLoadData.ListChanged += DataChanged;
        }

        /// <summary>
        /// Builds one section per load segment, numbered from 1. Segment i gets significance only
        /// if the controller's list has an entry at i: with 3 segments and 2 entries, section 3
        /// keeps its default significance.
        /// </summary>
        internal void LoadSections()
        {
            List<SectionViewModel> loadSectionList =
                new List<SectionViewModel>(_controller.LoadCycle.Load.LoadSegments.Count);
            int sectionNumber = 1;
            for (int i = 0; i < _controller.LoadCycle.Load.LoadSegments.Count; i++)
            {
                SectionViewModel section =
                    new SectionViewModel(_controller.LoadCycle.Load.LoadSegments[i], sectionNumber, true) {LimitProvider = LimitProvider};

                if (_controller.TableSignificance.SectionSignificance.Count > i)
                {
                    section.SetSignificance(_controller.TableSignificance.SectionSignificance[i]);
                }

                loadSectionList.Add(section);
                sectionNumber++;
            }

            // Rows are replaced only when they differ from the rebuilt list, so an unchanged table
            // keeps its existing row instances.
            if (!Helpers.AreEqual(LoadCycLoadData, loadSectionList))
            {
                // The focus is moved to (0,0) while the rows are swapped and then restored, so the
                // grid ends on the cell it had before.
                Point foucsHolder = FocusPoint;
                LoadCycLoadData.Clear();

                foreach (SectionViewModel section in loadSectionList)
                {
                    LoadCycLoadData.Add(section);
                }

                FocusPoint = new Point(0, 0);
                AddNewRow();
                FocusPoint = foucsHolder;
            }
            else
            {
                // The list is unchanged, so only a trailing row may be added; AddNewRow adds one
                // only when the current last row is valid.
                AddNewRow();
            }

            // The row count or row validity may have changed, so the commands' enabled state is
            // requeried.
            DeleteRowCommand.RaiseCanExecuteChanged();
            InsertRowBeforeCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Keeps an open row at the end of the table. An empty list gets section 1. Otherwise a row
        /// is added only when the last row is valid, numbered Count + 1 and starting at the
        /// previous row's end speed to keep speeds continuous: with 2 rows and row 2 ending at
        /// 1500, section 3 is added with StartSpeed 1500. New rows start with both acceleration
        /// fields disabled.
        /// </summary>
        internal void AddNewRow()
        {
            int lastsectionnumber = LoadCycLoadData.Count - 1;
            if (lastsectionnumber == -1)
            {
                SectionViewModel firstSection =
                    new SectionViewModel(LoadCycLoadData.Count + 1)
                    {
                        StartAccelDisable = true,
                        EndAccelDisable = true,
                        LimitProvider = this.LimitProvider
                    };
                LoadCycLoadData.Add(firstSection);
                return;
            }

            if (LoadCycLoadData[lastsectionnumber].IsValid)
            {
                SectionViewModel section =
                    new SectionViewModel(LoadCycLoadData.Count + 1)
                    {
                        StartAccelDisable = true,
                        EndAccelDisable = true,
                        StartSpeed = LoadCycLoadData[lastsectionnumber].EndSpeed,
                        LimitProvider = this.LimitProvider
                    };
                LoadCycLoadData.Add(section);
            }
        }

        /// <summary>
        /// Handles BindingList notifications; an async void event handler, so its awaits do not
        /// block the raiser. Events without a PropertyDescriptor (adds, removes, resets) and events
        /// with a negative index are ignored.
        /// </summary>
        internal async void DataChanged(object sender, ListChangedEventArgs e)
        {
            bool calculate = true;
            if (e.PropertyDescriptor == null)
            {
                return;
            }

            if (e.NewIndex < 0)
            {
                return;
            }

            if (e.ListChangedType == ListChangedType.ItemChanged && e.PropertyDescriptor != null)
            {
                // Changes to error state or to the limit properties are outputs of validation or
                // of limit propagation, not user edits, so they must not start a recalculation.
                if (e.PropertyDescriptor.Name == "Error"
                    || e.PropertyDescriptor.Name == "HasErrors"
                    || e.PropertyDescriptor.Name == "HasDurationError"
                    || e.PropertyDescriptor.Name == "MaxAcceleration"
                    || e.PropertyDescriptor.Name == "MaxSpeed"
                    )
                {
                    calculate = false;
                }

                if (e.PropertyDescriptor.Name == "AccelerateProgress")
                {
                    LoadCycLoadData.ListChanged -= DataChanged;
                    LoadCycLoadData.ListChanged += DataChanged;
                }
            }

            if (calculate)
            {
                // Detached before the 50 ms pause so that property changes made by the calculation
                // and the writes below do not re-enter this handler.
                LoadCycLoadData.ListChanged -= DataChanged;
                await Task.Delay(50);
                // Significance is packed before the call and read back after it, so the per-row
                // values the controller keeps line up with the rows sent to the service.
                _controller.TableSignificance = PackSignificance();
                _controller.CallCalculateLoadService(Helpers.Transform(this));
                UnPackSignificance();
                SetHolderBrake(_controller.LoadCycle.Load.LoadSegments);
            }

            // Runs on both paths, because an edit can change whether a row is valid and so whether
            // Insert is allowed.
            DeleteRowCommand.RaiseCanExecuteChanged();
            InsertRowBeforeCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Copies MaxSpeed into each valid row and revalidates it; invalid rows are skipped. The
        /// handler is detached so these writes do not count as edits, and ToList iterates a
        /// snapshot of the rows.
        /// </summary>
        private void UpdateSectionMaxSpeeds()
        {
            LoadCycLoadData.ListChanged -= DataChanged;
            foreach (SectionViewModel section in LoadCycLoadData.ToList())
            {
                if (section.IsValid)
                {
                    section.SpeedLimit = _maxSpeed;
                    section.Validate();
                }
            }

            LoadCycLoadData.ListChanged += DataChanged;
        }

        /// <summary>
        /// Same as UpdateSectionMaxSpeeds, but copies MaxAcceleration into each valid row's
        /// AccelerationLimit.
        /// </summary>
        private void UpdateSectionMaxAccelerations()
        {
            LoadCycLoadData.ListChanged -= DataChanged;
            foreach (SectionViewModel section in LoadCycLoadData.ToList())
            {
                if (section.IsValid)
                {
                    section.AccelerationLimit = _maxAcceleration;
                    section.Validate();
                }
            }

            LoadCycLoadData.ListChanged += DataChanged;
        }

        /// <summary>
        /// A row gets the holder brake only when its segment is at standstill at both ends:
        /// StartSpeed 0 and EndSpeed 0 gives true, 0 to 300 gives false. Segments and rows are
        /// matched by index.
        /// </summary>
        internal void SetHolderBrake(List<LoadSegment> segments)
        {
            for (int i = 0; i < segments.Count; i++)
            {
                LoadCycLoadData[i].HolderBreakEnabled = (segments[i].StartSpeed == 0 && segments[i].EndSpeed == 0);
            }
        }

        /// <summary>
        /// Null limits clear both maxima. The backing fields are written directly, so nothing is
        /// saved back to the controller; the values are pushed to the valid rows and then
        /// announced.
        /// </summary>
        internal void LoadMaxLimits(LoadCycleEditorMaxLimits limits)
        {
            if (limits == null)
            {
                _maxSpeed = null;
                _maxAcceleration = null;
            }
            else
            {
                _maxSpeed = limits.SpeedLimit;
                _maxAcceleration = limits.AccelerationLimit;
            }

            UpdateSectionMaxSpeeds();
            UpdateSectionMaxAccelerations();
            OnPropertyChanged(() => MaxSpeed);
            OnPropertyChanged(() => MaxAcceleration);
        }

        /// <summary>
        /// A null argument resets all ten units to default(UnitId). The fields are assigned
        /// directly so the setters' save runs only once per user change, not on load. The
        /// notifications refresh bindings, and the rows are revalidated afterwards because their
        /// input was re-expressed in new units.
        /// </summary>
        internal void LoadUnits(LoadCycleEditorTableUnits tableUnits)
        {
            if (tableUnits == null)
            {
                _durationUnit = default(UnitId);
                _endSpeedUnit = default(UnitId);
                _startTorqueUnit = default(UnitId);
                _endTorqueUnit = default(UnitId);
                _startAccelerationUnit = default(UnitId);
                _endAccelerationUnit = default(UnitId);
                _massInertiaUnit = default(UnitId);
                _additionalInertiaUnit = default(UnitId);
                _accelerationLimitUnit = default(UnitId);
                _speedLimitUnit = default(UnitId);
            }
            else
            {
                _durationUnit = tableUnits.DurationUnit;
                _endSpeedUnit = tableUnits.EndSpeedUnit;
                _startTorqueUnit = tableUnits.StartTorqueUnit;
                _endTorqueUnit = tableUnits.EndTorqueUnit;
                _startAccelerationUnit = tableUnits.StartAccelerationUnit;
                _endAccelerationUnit = tableUnits.EndAccelerationUnit;
                _massInertiaUnit = tableUnits.MassInertiaUnit;
                _additionalInertiaUnit = tableUnits.AdditionalInertiaUnit;
                _accelerationLimitUnit = tableUnits.AccelerationLimitUnit;
                _speedLimitUnit = tableUnits.SpeedLimitUnit;
            }

            OnPropertyChanged(() => DurationUnit);
            OnPropertyChanged(() => EndSpeedUnit);
            OnPropertyChanged(() => StartTorqueUnit);
            OnPropertyChanged(() => EndTorqueUnit);
            OnPropertyChanged(() => StartAccelerationUnit);
            OnPropertyChanged(() => EndAccelerationUnit);
            OnPropertyChanged(() => MassInertiaUnit);
            OnPropertyChanged(() => AdditionalInertiaUnit);
            OnPropertyChanged(() => AccelerationLimitUnit);
            OnPropertyChanged(() => SpeedLimitUnit);
            RevalidateSections();
        }

        private void RevalidateSections()
        {
            foreach (SectionViewModel section in LoadCycLoadData)
            {
                section.Validate();
            }
        }

        /// <summary>
        /// Takes a snapshot of the ten current units. Each unit setter calls it so the controller
        /// always receives the complete set.
        /// </summary>
        internal LoadCycleEditorTableUnits PackUnits()
        {
            return new LoadCycleEditorTableUnits
            {
                DurationUnit = DurationUnit,
                EndSpeedUnit = EndSpeedUnit,
                StartTorqueUnit = StartTorqueUnit,
                EndTorqueUnit = EndTorqueUnit,
                StartAccelerationUnit = StartAccelerationUnit,
                EndAccelerationUnit = EndAccelerationUnit,
                MassInertiaUnit = MassInertiaUnit,
                AdditionalInertiaUnit = AdditionalInertiaUnit,
                AccelerationLimitUnit = AccelerationLimitUnit,
                SpeedLimitUnit = SpeedLimitUnit
            };
        }

        /// <summary>
        /// Copies the per-section significance from the controller back onto the rows, matching
        /// entry i to row i. The table-level significance values are not touched here.
        /// </summary>
        private void UnPackSignificance()
        {
            for (int i = 0; i < _controller.TableSignificance.SectionSignificance.Count; i++)
            {
                LoadCycleEditorSegmentSignificance significance = _controller.TableSignificance.SectionSignificance[i];
                SectionViewModel section = LoadCycLoadData[i];
                if (section != null)
                {
                    section.StartTorqueSignificance = significance.StartTorqueSignificance;
                    section.EndTorqueSignificance = significance.EndTorqueSignificance;
                    section.MassInertiaSignificance = significance.MassInertiaSignificance;
                    section.EndAccelerationSignificance = significance.EndAccelerationSignificance;
                    section.StartAccelerationSignificance = significance.StartAccelerationSignificance;
                    section.DurationSignificance = significance.DurationSignificance;
                    section.EndSpeedSignificance = significance.EndSpeedSignificance;
                }
            }
        }

        /// <summary>
        /// Bundles the three table-level significances with one entry per row in row order,
        /// including the open trailing row.
        /// </summary>
        private LoadCycleEditorSignificance PackSignificance()
        {
            return new LoadCycleEditorSignificance
            {
                AccelerationLimitSignificance = AccelerationLimitSignificance,
                SpeedLimitSignificance = SpeedLimitSignificance,
                AdditionalInertiaSignificance = AdditionalInertiaSignificance,
                SectionSignificance = PackSectionSignificance()
            };
        }

        private List<LoadCycleEditorSegmentSignificance> PackSectionSignificance()
        {
            List<LoadCycleEditorSegmentSignificance> sectionSignificances =
                new List<LoadCycleEditorSegmentSignificance>(LoadCycLoadData.Count);
            foreach (SectionViewModel section in LoadCycLoadData)
            {
                sectionSignificances.Add(new LoadCycleEditorSegmentSignificance
                {
                    DurationSignificance = section.DurationSignificance,
                    EndAccelerationSignificance = section.EndAccelerationSignificance,
                    EndSpeedSignificance = section.EndSpeedSignificance,
                    EndTorqueSignificance = section.EndTorqueSignificance,
                    MassInertiaSignificance = section.MassInertiaSignificance,
                    StartAccelerationSignificance = section.StartAccelerationSignificance,
                    StartTorqueSignificance = section.StartTorqueSignificance,
                });
            }

            return sectionSignificances;
        }

        private UnitId _durationUnit;

        /// <summary>
        /// Each unit setter has the same pattern: store the value, push the full unit set to the
        /// controller, save. One change therefore persists all ten units.
        /// </summary>
        public UnitId DurationUnit
        {
            get { return _durationUnit; }
            set
            {
                SetProperty(ref _durationUnit, value);
                _controller.TableUnits = PackUnits();
                _controller.SaveTableUnits();
            }
        }

        private UnitId _endSpeedUnit;

        public UnitId EndSpeedUnit
        {
            get { return _endSpeedUnit; }
            set
            {
                SetProperty(ref _endSpeedUnit, value);
                _controller.TableUnits = PackUnits();
                _controller.SaveTableUnits();
            }
        }

        private UnitId _startTorqueUnit;

        public UnitId StartTorqueUnit
        {
            get { return _startTorqueUnit; }
            set
            {
                SetProperty(ref _startTorqueUnit, value);
                _controller.TableUnits = PackUnits();
                _controller.SaveTableUnits();
            }
        }

        private UnitId _endTorqueUnit;

        public UnitId EndTorqueUnit
        {
            get { return _endTorqueUnit; }
            set
            {
                SetProperty(ref _endTorqueUnit, value);
                _controller.TableUnits = PackUnits();
                _controller.SaveTableUnits();
            }
        }

        private UnitId _startAccelerationUnit;

        public UnitId StartAccelerationUnit
        {
            get { return _startAccelerationUnit; }
            set
            {
                SetProperty(ref _startAccelerationUnit, value);
                _controller.TableUnits = PackUnits();
                _controller.SaveTableUnits();
            }
        }

        private UnitId _endAccelerationUnit;

        public UnitId EndAccelerationUnit
        {
            get { return _endAccelerationUnit; }
            set
            {
                SetProperty(ref _endAccelerationUnit, value);
                _controller.TableUnits = PackUnits();
                _controller.SaveTableUnits();
            }
        }

        private UnitId _massInertiaUnit;

        public UnitId MassInertiaUnit
        {
            get { return _massInertiaUnit; }
            set
            {
                SetProperty(ref _massInertiaUnit, value);
                _controller.TableUnits = PackUnits();
                _controller.SaveTableUnits();
            }
        }

        private UnitId _additionalInertiaUnit;

        public UnitId AdditionalInertiaUnit
        {
            get { return _additionalInertiaUnit; }
            set
            {
                SetProperty(ref _additionalInertiaUnit, value);
                _controller.TableUnits = PackUnits();
                _controller.SaveTableUnits();
            }
        }

        private UnitId _accelerationLimitUnit;

        /// <summary>
        /// Besides saving, this setter pushes MaxAcceleration to the rows again so they pick up the
        /// newly selected unit.
        /// </summary>
        public UnitId AccelerationLimitUnit
        {
            get { return _accelerationLimitUnit; }
            set
            {
                SetProperty(ref _accelerationLimitUnit, value);
                _controller.TableUnits = PackUnits();
                _controller.SaveTableUnits();
                UpdateSectionMaxAccelerations();
            }
        }

        private UnitId _speedLimitUnit;

        /// <summary>
        /// Like AccelerationLimitUnit, this setter pushes MaxSpeed to the rows again after saving.
        /// </summary>
        public UnitId SpeedLimitUnit
        {
            get { return _speedLimitUnit; }
            set
            {
                SetProperty(ref _speedLimitUnit, value);
                _controller.TableUnits = PackUnits();
                _controller.SaveTableUnits();
                UpdateSectionMaxSpeeds();
            }
        }

        /// <summary>
        /// Significance values are carried with the data but do not trigger saves. They reach the
        /// controller through PackSignificance when a limit, the inertia, a delete or an insert is
        /// saved.
        /// </summary>
        private byte _additionalInertiaSignificance;

        public byte AdditionalInertiaSignificance
        {
            get { return _additionalInertiaSignificance; }
            set { SetProperty(ref _additionalInertiaSignificance, value); }
        }

        private byte _accelerationLimitSignificance;

        public byte AccelerationLimitSignificance
        {
            get { return _accelerationLimitSignificance; }
            set { SetProperty(ref _accelerationLimitSignificance, value); }
        }

        private byte _speedLimitSignificance;

        public byte SpeedLimitSignificance
        {
            get { return _speedLimitSignificance; }
            set { SetProperty(ref _speedLimitSignificance, value); }
        }

        private double? _maxSpeed;

        /// <summary>
        /// Validated through ValidateLimit. The equality guard returns early so that setting the
        /// same value does not resave. A new value goes to every valid row, then both limits and
        /// the current significance are stored and saved.
        /// </summary>
        [Display(Name = "ID_LoadCycle_MaxSpeed")]
        [CustomValidation(typeof(TableEditorViewModel), "ValidateLimit")]
        public double? MaxSpeed
        {
            get { return _maxSpeed; }
            set
            {
                if (_maxSpeed.Equals(value))
                {
                    return;
                }

                SetProperty(ref _maxSpeed, value);
                UpdateSectionMaxSpeeds();
                _controller.EditorMaxLimits = new LoadCycleEditorMaxLimits {AccelerationLimit = MaxAcceleration, SpeedLimit = MaxSpeed};
                _controller.TableSignificance = PackSignificance();
                _controller.SaveMechanicsEditorLimits();
            }
        }

        private double? _maxAcceleration;

        /// <summary>
        /// Same flow as MaxSpeed; the controller always receives both limits together.
        /// </summary>
        [Display(Name = "ID_LoadCycle_MaxAcceleration")]
        [CustomValidation(typeof(TableEditorViewModel), "ValidateLimit")]
        public double? MaxAcceleration
        {
            get { return _maxAcceleration; }
            set
            {
                if (_maxAcceleration.Equals(value))
                {
                    return;
                }

                SetProperty(ref _maxAcceleration, value);
                UpdateSectionMaxAccelerations();
                _controller.EditorMaxLimits = new LoadCycleEditorMaxLimits {AccelerationLimit = MaxAcceleration, SpeedLimit = MaxSpeed};
                _controller.TableSignificance = PackSignificance();
                _controller.SaveMechanicsEditorLimits();
            }
        }

        private double? _additionalInertiaMotorSide;

        /// <summary>
        /// The change is applied by rebuilding the whole load cycle from this view model with
        /// Helpers.Transform before saving the mechanical system, so any unsaved row edits go with
        /// it.
        /// </summary>
        [Display(Name = "ID_Additional_Inertia_Relation_Motor")]
        [CustomValidation(typeof(TableEditorViewModel), "ValidateLimit")]
        public double? AdditionalInertiaMotorSide
        {
            get { return _additionalInertiaMotorSide; }
            set
            {
                if (_additionalInertiaMotorSide.Equals(value))
                {
                    return;
                }

                SetProperty(ref _additionalInertiaMotorSide, value);
                _controller.LoadCycle = Helpers.Transform(this);
                _controller.TableSignificance = PackSignificance();
                _controller.SaveMechanicalSystem();
            }
        }

        private bool _frictionInBreak;

        /// <summary>
        /// Like AdditionalInertiaMotorSide, this rebuilds and saves the load cycle, but does not
        /// repack significance.
        /// </summary>
        public bool FrictionInBreak
        {
            get { return _frictionInBreak; }
            set
            {
                if (_frictionInBreak.Equals(value))
                {
                    return;
                }

                SetProperty(ref _frictionInBreak, value);
                _controller.LoadCycle = Helpers.Transform(this);
                _controller.SaveMechanicalSystem();
            }
        }

        private Point _focusPoint;

        /// <summary>
        /// Raises a notification on every set, even for an equal value, so assigning the same point
        /// still reaches the view. Insert sets it to (2, index of the inserted row).
        /// </summary>
        public Point FocusPoint
        {
            get { return _focusPoint; }
            set
            {
                _focusPoint = value;
                OnPropertyChanged(() => FocusPoint);
            }
        }
        public DelegateCommand<object> DeleteRowCommand { get; }

        public DelegateCommand<object> InsertRowBeforeCommand { get; }


        /// <summary>
        /// Looks the row up by section number. The last row, the open input row, can never be
        /// deleted: with rows 1 to 4, argument 4 gives false and argument 2 gives true.
        /// </summary>
        private bool CanDelete(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            SectionViewModel selectedSection = LoadCycLoadData.FirstOrDefault(x => x.SectionNumber == (int) obj);

            if (selectedSection == null)
            {
                return false;
            }

            return selectedSection != LoadCycLoadData.Last();
        }

        /// <summary>
        /// Turns the 1-based number into an index, rejects numbers outside the list, and allows
        /// insertion only before a valid row.
        /// </summary>
        private bool CanInsert(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            int selectedRow = (int) obj;
            selectedRow--;
            if (selectedRow < 0 || selectedRow >= LoadCycLoadData.Count)
            {
                return false;
            }

            SectionViewModel selectedSection = LoadCycLoadData[selectedRow];

            return selectedSection.IsValid;
        }

        /// <summary>
        /// The 1-based number becomes an index. The last row is kept when it has errors. The row is
        /// removed and the rest renumbered with the handler detached, so a deletion does not start
        /// recalculations itself. The calculation is then run once explicitly. Deleting 2 from rows
        /// 1 to 4 leaves rows numbered 1 to 3.
        /// </summary>
        internal void OnDeleteRowExecute(object obj)
        {
            FocusPoint = new Point(0, 0);
            int target = (int) obj;
            target--;
            if (target < 0)
            {
                return;
            }

            SectionViewModel selectedSection = LoadCycLoadData[target];

            if (selectedSection == null)
            {
                return;
            }

            if (selectedSection.HasErrors && selectedSection.SectionNumber == LoadCycLoadData.Last().SectionNumber)
            {
                return;
            }

            LoadCycLoadData.ListChanged -= DataChanged;

            LoadCycLoadData.Remove(selectedSection);
            // Packing before renumbering is fine because significance is collected in row order,
            // not by section number.
            _controller.TableSignificance = PackSignificance();
            for (int i = 0; i < LoadCycLoadData.Count; i++)
            {
                LoadCycLoadData[i].SectionNumber = i + 1;
            }

            LoadCycLoadData.ListChanged += DataChanged;

            _controller.CallCalculateLoadService(Helpers.Transform(this));
            SetHolderBrake(_controller.LoadCycle.Load.LoadSegments);
        }

        /// <summary>
        /// Inserts a new row before the selected one. For row 1 the start speed is taken from the
        /// last row's end speed. Otherwise it is the end speed of the row at the target index,
        /// which is the selected row. Selecting row 3: index 2 is used, the row there supplies the
        /// end speed, the new row goes in at index 2, all rows are renumbered and focus moves to
        /// (2, 2). Unlike delete, no recalculation is run here.
        /// </summary>
        internal void OnInsertRowBefore(object obj)
        {
            LoadCycLoadData.ListChanged -= DataChanged;

            int selectedRow = (int) obj;
            selectedRow--;
            if (selectedRow < 0)
            {
                return;
            }

            SectionViewModel newSectionAbove = new SectionViewModel(selectedRow);
            double? newStartSpeed = selectedRow == 0
                ? LoadCycLoadData.Last().EndSpeed
                : LoadCycLoadData[selectedRow].EndSpeed;
            newSectionAbove.StartSpeed = newStartSpeed;
            newSectionAbove.Validate();
            LoadCycLoadData.Insert(selectedRow, newSectionAbove);


            for (int i = 0; i < LoadCycLoadData.Count; i++)
            {
                LoadCycLoadData[i].SectionNumber = i + 1;
            }

            FocusPoint = new Point(2, selectedRow);

            _controller.TableSignificance = PackSignificance();

            LoadCycLoadData.ListChanged += DataChanged;
        }

        /// <summary>
        /// BindingList raises ItemChanged with a PropertyDescriptor when a row raises
        /// PropertyChanged, which is what DataChanged filters on by property name.
        /// </summary>
        public BindingList<SectionViewModel> LoadCycLoadData { get; internal set; }
    }
}
