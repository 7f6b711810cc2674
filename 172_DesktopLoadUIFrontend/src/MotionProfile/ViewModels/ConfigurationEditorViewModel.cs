/*
 * Edits a motion profile as a grid of UiMovement rows, with one unit selection per column and a
 * set of checkable additional inputs. Data comes in from MotionProfileEditorController through
 * RefreshProfile, RefreshProfileUnits and RefreshProfileAdditionalInputs, which run during
 * Initialize and again whenever the controller raises its change events. Edits go back out through
 * SaveProfile, SaveUnits and SaveProfileAdditionalInputs, each of which calls a Store method on
 * the controller. The State property is the shared gate: the refresh methods hold it at Loading
 * while they load, and SaveProfile returns without storing in that state. Row edits arrive from
 * the view as focus-lost, key-press, add/delete, drag-drop and copy/cut/paste calls; these end by
 * renumbering the rows and saving the profile. Initialize must run before any editing, and
 * Deinitialize removes the event subscriptions that Initialize added.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Desktop.Load.UI.Backend.MotionProfile;
using Desktop.Load.Infrastructure.MechanicalSystems;
using Desktop.Common.UI.DataTypes;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Microsoft.Practices.Prism.Commands;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tools;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using UnitId = Siemens.Sizer.UnitHandling.Ids.UnitId;

namespace Desktop.Load.UI.Frontend.MotionProfile.ViewModels
{
    using Desktop.Common.UI.Controls.SizerPluginPopUpService;
    using Desktop.Common.UI.Controls.SizerTable;
    using Desktop.Load.UI.Frontend.ToolTip;
    using Microsoft.Practices.Prism.Mvvm;
    using Shared.Common.DomainModel.Commons;
    using Shared.Load.DomainModel.MotionProfile;
    using MotionProfile = Shared.Load.DomainModel.MotionProfile.MotionProfile;

    /// <summary>
    /// Bridges the controller's stored profile and the editable grid, and decides when grid changes
    /// are written back.
    /// </summary>
    public class ConfigurationEditorViewModel : ToolTipViewModelBase, IViewModel, IViewModelState, ISizerFocusableComposition, ISizerCopyPasteableComposition
    {
        #region Fields

        /// <summary>
        /// Backing list of grid rows. LoadMovementData updates it in place by adding, replacing and
        /// removing items rather than assigning a new collection, so the clipboard helper built
        /// from it in the constructor works on the same instance.
        /// </summary>
        private ObservableCollection<UiMovement> _movements;
        /// <summary>
        /// Quick-edit flag. OnSaveProfile toggles it. It gates the direction flip and the
        /// attained-value acceptance in OnFocusLost, and the confirmation popup in Deinitialize.
        /// </summary>
        private bool _isQuickEditButtonPushed;

        /// <summary>
        /// Column unit selections. LoadUnits writes these fields directly, so a restore does not go
        /// through the setters and does not call SaveUnits or OnUnitChanged.
        /// </summary>
        private UnitId _distanceUnit;
        private UnitId _durationUnit;
        private UnitId _maxVelocityUnit;

        private UnitId _accelerationUnit;

        private UnitId _decelerationUnit;

        private UnitId _pauseTimeUnit;

        private UnitId _positionUnit;

        private UnitId _accelerationTimeUnit;
        private UnitId _constantTimeUnit;

        private UnitId _decelerationTimeUnit;

        private UnitId _cumulatedTimeUnit;

        private UnitId _additionalMassUnit;
        private UnitId _additionalTorqueUnit;
        private UnitId _polarDistanceUnit;
        private UnitId _polarAngleUnit;

        /// <summary>
        /// Copied into every stored profile as IsDecelerationVisible, both by SaveProfile and by
        /// OnSetAllPauseTypesCommand.
        /// </summary>
        private bool _decelerationVisibility;
        /// <summary>
        /// Last profile read from the controller. SaveProfile and OnSetAllPauseTypesCommand read
        /// its ModelType, so it must be set by RefreshProfile before any save gets past
        /// SaveProfile's guards.
        /// </summary>
        private MotionProfile _motionProfile;

        /// <summary>
        /// Used only by Deinitialize, for the group-id check and the device-existence check.
        /// </summary>
        private readonly Shared.Project.Infrastructure.Adapter.Interfaces.IReadOnlyProject _project;
        private readonly ISizerGlobalization _globalizationContext;
        private ObservableCollection<SelectableItem> _additionalInputs;

        /// <summary>
        /// Copy/cut/paste helper constructed over the Movements collection. Copy, Cut and Paste
        /// delegate to it by row index.
        /// </summary>
        private readonly CopyPasteHelper<UiMovement> _clipboard;
        private readonly ISizerPluginPopUpService _pluginPopupService;

        /// <summary>
        /// Column visibility flags. Each setter stores the whole profile when the value actually
        /// changes.
        /// </summary>
        private bool _otherTypesVisibility;
        private bool _jerkVisible;
        private bool _tRoundingVisible;
        private UnitId _additionalMomentOfInertiaUnit;

        private UnitId _additionalForceUnit;

        private UnitId _jerkUnit;

        private UnitId _additionalAngleUnit;
        private UnitId _tRoundingUnit;

        /// <summary>
        /// Choices for the rounding-type column: every RoundingType value paired with its
        /// translated label.
        /// </summary>
        public List<SerializableKeyValuePair<object, string>> OtherTypeList { get; set; }

        /// <summary>
        /// Choices for the pause-type column and for SetAllPauseTypesCommand. The constructor
        /// removes the first enum value from this list.
        /// </summary>
        public List<SerializableKeyValuePair<object, string>> PauseTypeList { get; set; }

        /// <summary>
        /// Takes one entry of PauseTypeList and applies that pause type to every row.
        /// </summary>
        public ICommand SetAllPauseTypesCommand { get; set; }

        #endregion Fields

        #region Properties

        public ObservableCollection<UiMovement> Movements
        {
            get => _movements;
            set => SetProperty(ref _movements, value);
        }

        /// <summary>
        /// Raises PropertyChanged on every assignment, even when the value is unchanged.
        /// </summary>
        public bool IsQuickEditButtonPushed
        {
            get => _isQuickEditButtonPushed;
            set
            {
                _isQuickEditButtonPushed = value;
                OnPropertyChanged("IsQuickEditButtonPushed");
            }
        }

        /// <summary>
        /// The profile is stored only when SetProperty reports a real change. Passing -1 to
        /// SaveProfile gets past its range guard on any non-empty table, because -1 is never
        /// greater than Count - 1.
        /// </summary>
        public bool DecelerationVisibility
        {
            get => _decelerationVisibility;
            set
            {
                if (SetProperty(ref _decelerationVisibility, value))
                {
                    SaveProfile(-1); // 随动参数
                }
            }
        }

        /// <summary>
        /// Hiding the other-types columns is refused while the jerk or rounding-time column is
        /// visible. In that case the assignment returns early: the field keeps its value and no
        /// notification is raised.
        /// </summary>
        public bool OtherTypesVisibility
        {
            get => _otherTypesVisibility;
            set
            {
                if (JerkVisible || TRoundingVisible)
                {
                    if (value == false)
                    {
                        // 当表格中存在跳动或者过渡圆弧时不允许同时隐藏这两列
                        return;
                    }
                }

                if (SetProperty(ref _otherTypesVisibility, value))
                {
                    SaveProfile(-1); // 随动参数
                }
            }
        }

        public bool JerkVisible
        {
            get => _jerkVisible;
            set
            {
                if (SetProperty(ref _jerkVisible, value))
                {
                    SaveProfile(-1); // 随动参数
                }
            }
        }

        /// <summary>
        /// Set once in Initialize; it is false only when the mechanics model is LinearModel.
        /// </summary>
        public bool AdditionalInputsVisibility { get; private set; }

        public bool TRoundingVisible
        {
            get => _tRoundingVisible;
            set
            {
                if (SetProperty(ref _tRoundingVisible, value))
                {
                    SaveProfile(-1); // 随动参数
                }
            }
        }

        /// <summary>
        /// Set in Initialize from the mechanics model type. It is passed to each UiMovement built
        /// in LoadMovementData and decides the family of DefaultUnits.
        /// </summary>
        public bool IsRotary { get; private set; }

        /// <summary>
        /// OnUnitChanged runs even when SetProperty finds the value unchanged. Its key string
        /// matches the key registered for this column in InitToolTip.
        /// </summary>
        public UnitId DistanceUnit
        {
            get => _distanceUnit;
            set
            {
                SetProperty(ref _distanceUnit, value);
                OnUnitChanged("Distance", value);
            }
        }

        public UnitId DurationUnit
        {
            get => _durationUnit;
            set
            {
                SetProperty(ref _durationUnit, value);
                OnUnitChanged("Duration", value);
            }
        }

        public UnitId MaxVelocityUnit
        {
            get => _maxVelocityUnit;
            set
            {
                SetProperty(ref _maxVelocityUnit, value);
                OnUnitChanged("MaxVelocity", value);
            }
        }

        public UnitId AccelerationUnit
        {
            get => _accelerationUnit;
            set
            {
                SetProperty(ref _accelerationUnit, value);
                OnUnitChanged("Acceleration", value);
            }
        }

        public UnitId JerkUnit
        {
            get => _jerkUnit;
            set
            {
                SetProperty(ref _jerkUnit, value);
                OnUnitChanged("Jerk", value);
            }
        }

        public UnitId DecelerationUnit
        {
            get => _decelerationUnit;
            set
            {
                SetProperty(ref _decelerationUnit, value);
                OnUnitChanged("Deceleration", value);
            }
        }

        public UnitId PauseTimeUnit
        {
            get => _pauseTimeUnit;
            set
            {
                SetProperty(ref _pauseTimeUnit, value);
                OnUnitChanged("PauseTime", value);
            }
        }

        /// <summary>
        /// This setter and the following time-, position- and polar-unit setters call SaveUnits
        /// directly rather than OnUnitChanged. SaveUnits stores the full set of units packed by
        /// PackUnits.
        /// </summary>
        public UnitId PositionUnit
        {
            get => _positionUnit;
            set
            {
                SetProperty(ref _positionUnit, value);
                SaveUnits();
            }
        }

        public UnitId AccelerationTimeUnit
        {
            get => _accelerationTimeUnit;
            set
            {
                SetProperty(ref _accelerationTimeUnit, value);
                SaveUnits();
            }
        }

        public UnitId ConstantTimeUnit
        {
            get => _constantTimeUnit;
            set
            {
                SetProperty(ref _constantTimeUnit, value);
                SaveUnits();
            }
        }

        public UnitId DecelerationTimeUnit
        {
            get => _decelerationTimeUnit;
            set
            {
                SetProperty(ref _decelerationTimeUnit, value);
                SaveUnits();
            }
        }

        public UnitId CumulatedTimeUnit
        {
            get => _cumulatedTimeUnit;
            set
            {
                SetProperty(ref _cumulatedTimeUnit, value);
                SaveUnits();
            }
        }

        public UnitId PolarDistanceUnit
        {
            get => _polarDistanceUnit;
            set
            {
                SetProperty(ref _polarDistanceUnit, value);
                SaveUnits();
            }
        }

        public UnitId PolarAngleUnit
        {
            get => _polarAngleUnit;
            set
            {
                SetProperty(ref _polarAngleUnit, value);
                SaveUnits();
            }
        }

        public UnitId AdditionalMassUnit
        {
            get => _additionalMassUnit;
            set
            {
                SetProperty(ref _additionalMassUnit, value);
                OnUnitChanged("AdditionalMass", value);
            }
        }

        public UnitId AdditionalTorqueUnit
        {
            get => _additionalTorqueUnit;
            set
            {
                SetProperty(ref _additionalTorqueUnit, value);
                OnUnitChanged("AdditionalTorque", value);
            }
        }

        public UnitId AdditionalMomentOfInertiaUnit
        {
            get => _additionalMomentOfInertiaUnit;
            set
            {
                SetProperty(ref _additionalMomentOfInertiaUnit, value);
                // The key "AdditionalInertia" matches both the tooltip entry and the UiMovement
                // property name that UpdateToolTips(string) looks up by reflection.
                OnUnitChanged("AdditionalInertia", value);
            }
        }

        public UnitId AdditionalForceUnit
        {
            get => _additionalForceUnit;
            set
            {
                SetProperty(ref _additionalForceUnit, value);
                OnUnitChanged("AdditionalForce", value);
            }
        }

        public UnitId AdditionalAngleUnit
        {
            get => _additionalAngleUnit;
            set
            {
                SetProperty(ref _additionalAngleUnit, value);
                OnUnitChanged("AdditionalAngle", value);
            }
        }

        public UnitId TRoundingUnit
        {
            get => _tRoundingUnit;
            set
            {
                SetProperty(ref _tRoundingUnit, value);
                // The key "RoundingTime" matches the tooltip entry and the UiMovement.RoundingTime
                // property used when tooltips are rebuilt.
                OnUnitChanged("RoundingTime", value);
            }
        }

        /// <summary>
        /// Its command parameter is the Index of a row, not its position in the grid.
        /// </summary>
        public ICommand DeleteRowCommand { get; }

        /// <summary>
        /// Its command parameter is the insertion position, which can range from 0 to
        /// Movements.Count.
        /// </summary>
        public ICommand AddRowCommand { get; }

        /// <summary>
        /// Bound to the quick-edit toggle through OnSaveProfile; it does not store the profile.
        /// </summary>
        public ICommand SaveContentCommand { get; }

        /// <summary>
        /// Null until Initialize builds it from IsRotary. InitToolTip reads its default units, so
        /// it must exist before tooltips are set up.
        /// </summary>
        public DefaultUnits4Mechanics DefaultUnits { get; private set; }

        internal MotionProfileEditorController EditorController { get; }

        public ObservableCollection<SelectableItem> AdditionalInputs
        {
            get => _additionalInputs;
            set => SetProperty(ref _additionalInputs, value);
        }

        /// <summary>
        /// Loading while a refresh is in progress and Initialized afterwards. SaveProfile does
        /// nothing while the value is Loading.
        /// </summary>
        public ViewModelState State { get; set; }

        /// <summary>
        /// Set at the end of Initialize; it stays false when no profile has been loaded.
        /// </summary>
        public bool IsLinearDrivenModelType { get; set; }

        #endregion Properties

        #region Construction and Destruction

        public ConfigurationEditorViewModel(IReadOnlyProject project, ISizerGlobalization globalization, ISizerPluginPopUpService pluginPopUpService, MotionProfileEditorController editorController)
        {
            // Both collections start empty. AdditionalInputs is filled later by
            // RefreshProfileAdditionalInputs.
            _project = project;
            _movements = new ObservableCollection<UiMovement>();
            _additionalInputs = new ObservableCollection<SelectableItem>();
            DeleteRowCommand = new DelegateCommand<object>(OnDeleteRowExecute, OnDeleteRowCanExecute);
            AddRowCommand = new DelegateCommand<object>(OnAddRowExecute, OnAddRowCanExecute);
            SaveContentCommand = new DelegateCommand<object>(OnSaveProfile);

            _motionProfile = null;
            // Must be assigned before the list building below, because TranslateText reads
            // _globalizationContext.
            _globalizationContext = globalization;
            EditorController = editorController;
            // Translation keys are formed from the enum names. For example, the value LinearByJerk
            // uses the key ID_MotionProfile_OtherType_LinearByJerk.
            OtherTypeList = Enum.GetValues(typeof(RoundingType))
                                .OfType<RoundingType>()
                                .Select(o => new SerializableKeyValuePair<object, string>(o, TranslateText($"ID_MotionProfile_OtherType_{o}")))
                                .ToList();
            PauseTypeList = Enum.GetValues(typeof(PauseType))
                                .OfType<PauseType>()
                                .Select(o => new SerializableKeyValuePair<object, string>(o, TranslateText($"ID_MotionProfile_PauseType_{o}")))
                                .ToList();

            // Drops the entry for the first declared PauseType value, so that value cannot be
            // chosen from the list.
            PauseTypeList.RemoveAt(0);

            SetAllPauseTypesCommand = new DelegateCommand<object>(OnSetAllPauseTypesCommand);

            // The helper is built from the collection instance that exists at this point, which is
            // why Movements is maintained in place later on.
            _clipboard = new CopyPasteHelper<UiMovement>(Movements);
            _pluginPopupService = pluginPopUpService;
        }

        #endregion Construction and Destruction

        #region IViewModel

        /// <inheritdoc />
        public void Initialize()
        {
            // Set before anything else so that setters fired by the first refresh do not store the
            // profile.
            State = ViewModelState.Loading;

            // Must come before the MechanicsModelType and Profile reads below, which query this
            // controller.
            EditorController.Initialize();

            // On the first call AdditionalInputs is still empty. Items created later by
            // RefreshProfileAdditionalInputs subscribe themselves.
            Subscribe4AdditionalInputsPropertyChanged();
            EditorController.MotionProfileChanged += OnMotionProfileChanged;
            EditorController.AdditionalOptionsChanged += OnMotionProfileAdditionalOptionsChanged;
            EditorController.UnitsChanged += OnMotionProfileUnitsChanged;

            // Both values must be set before RefreshProfile, because LoadMovementData passes
            // IsRotary into each row and InitToolTip reads DefaultUnits.
            IsRotary = EditorController.MechanicsModelType == ModelType.RotaryModel;
            DefaultUnits = new DefaultUnits4Mechanics(!IsRotary);

            AdditionalInputsVisibility = EditorController.MechanicsModelType != ModelType.LinearModel;

            // Resets the flag before the profile's own value is loaded. A save cannot happen here,
            // because State is still Loading.
            DecelerationVisibility = false;

            // Each refresh method ends by setting State to Initialized. The visibility assignments
            // that follow therefore run with saving enabled, and any visibility value that changes
            // stores the profile.
            RefreshProfileUnits();
            RefreshProfile();
            RefreshProfileAdditionalInputs();

            // 在开始状态全部显示
            OtherTypesVisibility = true;

            //表中如果有跳动或者过渡圆弧才需要显示对应列，如无均不显示
            JerkVisible = Movements.Any(x => x.RoundingType == RoundingType.LinearByJerk);
            TRoundingVisible = Movements.Any(x => x.RoundingType == RoundingType.LinearByTime);

            // When no profile is loaded, the null-conditional comparison yields false.
            IsLinearDrivenModelType = _motionProfile?.ModelType == ModelType.LinearDrivenModel;

            State = ViewModelState.Initialized;
            // Registers one tooltip entry per column key. UpdateToolTips then builds the texts for
            // every row from those entries.
            InitToolTip(); // 初始化ToolTip
            UpdateToolTips();
        }

        public void Deinitialize()
        {
            // The confirmation popup appears only in quick-edit mode, when the project has a group
            // id and the device behind the profile still exists.
            if (IsQuickEditButtonPushed)
            {
                if (_project?.GetProjectGroupId() != null && IsMotionProfileExists())
                {
                    // The popup's Yes, No and Close commands come from this view model, which is
                    // built around the same editor controller.
                    var popupViewModel = new AreYouSureViewModel(EditorController);
                    popupViewModel.Initialize();

                    SizerPopupDefinition popupDef = new SizerPopupDefinition
                    {
                        Content = popupViewModel,
                        Size = SizerPopUpSize.Default,
                        Position = SizerPopUpPosition.Center,
                        TitleTextId = "Sizer_ID_QuickEdit_PopupTitle",
                        Buttons = SizerPopupFooterButtons.Yes | SizerPopupFooterButtons.No,
                        HeaderButtons = SizerPopupHeaderButtons.Close,
                        YesCommand = popupViewModel.YesCommand,
                        NoCommand = popupViewModel.NoCommand,
                        CloseCommand = popupViewModel.NoCommand
                    };

                    // The popup view model is deinitialized right after ShowModal returns.
                    _pluginPopupService.ShowModal(popupDef);
                    popupViewModel.Deinitialize();
                }
            }

            // Quick edit is switched off on every deinitialization, whether or not the popup was
            // shown.
            IsQuickEditButtonPushed = false;

            // Mirrors the three subscriptions made in Initialize, so a view model that has been
            // deinitialized no longer reacts to controller changes.
            EditorController.MotionProfileChanged -= OnMotionProfileChanged;
            EditorController.AdditionalOptionsChanged -= OnMotionProfileAdditionalOptionsChanged;
            EditorController.UnitsChanged -= OnMotionProfileUnitsChanged;
            EditorController.Deinitialize();

            Unsubscribe4AdditionalInputsPropertyChanged();
        }

        /// <summary>
        /// Each entry pairs a column key with a base unit, the column's current unit and a text id.
        /// Deceleration reuses the default acceleration unit. Mass, force, torque, inertia and
        /// angle use fixed base units regardless of the mechanics type.
        /// </summary>
        protected override void InitToolTip()
        {
            ToolTipInfos.Add("Distance", new ToolTipInfo(DefaultUnits.DefaultDistanceUnit, DistanceUnit, "ID_MotionProfile_Distance"));
            ToolTipInfos.Add("Duration", new ToolTipInfo(UnitId.DurationSecond, DurationUnit, "ID_MotionProfile_Duration"));
            ToolTipInfos.Add("MaxVelocity", new ToolTipInfo(DefaultUnits.DefaultMaxVelocityUnit, MaxVelocityUnit, "ID_MotionProfile_MaxVelocity"));
            ToolTipInfos.Add("Acceleration", new ToolTipInfo(DefaultUnits.DefaultAccelerationUnit, AccelerationUnit, "ID_MotionProfile_Acceleration"));
            ToolTipInfos.Add("Deceleration", new ToolTipInfo(DefaultUnits.DefaultAccelerationUnit, DecelerationUnit, "ID_MotionProfile_Deceleration"));
            ToolTipInfos.Add("Jerk", new ToolTipInfo(DefaultUnits.DefaultJerkUnit, JerkUnit, "ID_MotionProfile_Jerk"));
            ToolTipInfos.Add("PauseTime", new ToolTipInfo(UnitId.DurationSecond, PauseTimeUnit, "ID_MotionProfile_PauseTime"));
            ToolTipInfos.Add("AdditionalMass", new ToolTipInfo(UnitId.MassKilogram, AdditionalMassUnit, "ID_MotionProfile_AdditionalMass"));
            ToolTipInfos.Add("PolarDistance", new ToolTipInfo(UnitId.DistanceMetre, PolarDistanceUnit, "ID_MotionProfile_PolarDistance"));
            ToolTipInfos.Add("PolarAngle", new ToolTipInfo(UnitId.AngleDegree, PolarAngleUnit, "ID_MotionProfile_PolarAngle"));
            ToolTipInfos.Add("AdditionalInertia", new ToolTipInfo(UnitId.MomentOfInertiaKilogramMetreSquare, AdditionalMomentOfInertiaUnit, "ID_MotionProfile_AdditionalInertia"));
            ToolTipInfos.Add("AdditionalForce", new ToolTipInfo(UnitId.ForceNewton, AdditionalForceUnit, "ID_MotionProfile_AdditionalForce_Tooltip"));
            ToolTipInfos.Add("AdditionalTorque", new ToolTipInfo(UnitId.MomentNewtonMetre, AdditionalTorqueUnit, "ID_MotionProfile_AdditionalTorque"));
            ToolTipInfos.Add("AdditionalAngle", new ToolTipInfo(UnitId.AngleDegree, AdditionalAngleUnit, "ID_MotionProfile_AdditionalAngle"));
            ToolTipInfos.Add("RoundingTime", new ToolTipInfo(UnitId.DurationSecond, TRoundingUnit, "ID_MotionProfile_RoundingTime"));
        }

        /// <summary>
        /// Item1 is the row position and Item2 the name of the edited property. Item1 must be below
        /// Movements.Count: only empty tables, negative indices and blank names return early.
        /// </summary>
        public void OnFocusLost(Tuple<int, string> item)
        {
            if (Movements.Count == 0 || item.Item1 < 0 || string.IsNullOrWhiteSpace(item.Item2))
            {
                return;
            }

            int i = item.Item1;
            var property = item.Item2;

            // 根据某个 Movement 的 RoundingType、PauseType 及该值的变化更新其他 Movement 的值的显示
            _movements[i].SetVisibilityToPins(property);

            // Column visibility is recomputed over all rows, so removing the last jerk or
            // rounding-time row hides that column. A changed visibility stores the profile once
            // before the final save below.
            if (property == "RoundingType")
            {
                JerkVisible = Movements.Any(x => x.RoundingType == RoundingType.LinearByJerk);
                if (JerkVisible)
                {
                    // 激活跳动列，不激活过渡圆弧
                    if (Movements[i].RoundingType == RoundingType.LinearByJerk)
                    {
                        // A row rounded by jerk gets an editable jerk cell, and its rounding time
                        // is cleared so the two kinds of rounding cannot both carry a value.
                        Movements[i].Jerk.IsEditable = true;
                        Movements[i].RoundingTime.IsEditable = false;
                        Movements[i].RoundingTime.Value = null;
                    }
                }

                TRoundingVisible = Movements.Any(x => x.RoundingType == RoundingType.LinearByTime);
                if (TRoundingVisible)
                {
                    // 激活过渡圆弧，不激活跳动列
                    if (Movements[i].RoundingType == RoundingType.LinearByTime)
                    {
                        // This is the mirror of the jerk case: a row rounded by time keeps only
                        // its rounding time, and its jerk is cleared.
                        Movements[i].RoundingTime.IsEditable = true; // 设置过渡时间为激活状态
                        Movements[i].Jerk.IsEditable = false;
                        Movements[i].Jerk.Value = null;
                    }
                }
            }
            else if (property == "PauseType")
            {
                SetPauseTypesForFollowingMovements();
            }
            else if (property == "MotionDirection")
            {
                //只有Quickedit模式下，才能改变运动方向
                if (IsQuickEditButtonPushed)
                {
                    // Reverses the direction by adding half a turn and wrapping. For example, 30
                    // becomes 210, 270 becomes (450 % 360) = 90, and -90 becomes 90.
                    double newValue = (Movements[i].ResultingAngle + 180) % 360;
                    Movements[i].ResultingAngle = newValue;
                }
            }
            else
            {
                // 如果当前是QuickEdit模式，且attainedvalue已被接受，则把attainedvalue设置到具体的值
                if (CanHaveAttainedValue(property) && IsQuickEditButtonPushed)
                {
                    // The property is read by name, so the name must be one of the four that
                    // CanHaveAttainedValue accepts.
                    var additionalValue = Movements[i].GetPropertyValue<NullablePinableDoubleViewModel>(property);

                    if (additionalValue.IsAttainedValueAccepted)
                    {
                        // Copies the accepted attained value into the cell, then resets the
                        // attained value to 0 and clears the accepted flag so it is not applied a
                        // second time.
                        additionalValue.Value = additionalValue.AttainedValue;
                        additionalValue.AttainedValue = 0d;
                        additionalValue.IsAttainedValueAccepted = false;
                    }
                }
            }

            // Every branch ends here. The index only serves SaveProfile's range guard; the whole
            // table is stored.
            SaveProfile(i);
        }

        /// <summary>
        /// Only maximum velocity, duration, acceleration and deceleration cells take part in
        /// attained-value acceptance.
        /// </summary>
        private static bool CanHaveAttainedValue(string parameterName)
        {
            return parameterName == nameof(UiMovement.MaxVelocity)
                   || parameterName == nameof(UiMovement.Duration)
                   || parameterName == nameof(UiMovement.Acceleration)
                   || parameterName == nameof(UiMovement.Deceleration);
        }

        /// <summary>
        /// Item1 is the row position and Item2 a flag from the view that must be true. A new row is
        /// appended only when a value key is typed into the last row and that row is not yet dirty.
        /// </summary>
        public void OnKeyPress(Tuple<int, bool> item, KeyEventArgs e)
        {
            if (!CheckPressedKey(e))
            {
                return;
            }

            if (item != null)
            {
                var movement = Movements.ElementAt(item.Item1);
                if (!movement.IsDirty && Movements.Count == item.Item1 + 1 && item.Item2)
                {
                    // Marking the row dirty makes later key presses in the same row skip the
                    // insert, so only one new row is added. For example, typing into row 2 of a
                    // three-row table appends row 3 once. No save happens here.
                    movement.IsDirty = true;
                    // The new row is built from the current last row, because LastOrDefault is
                    // evaluated before the insert happens.
                    Movements.Insert(item.Item1 + 1, new UiMovement(
                                                                    item.Item1 + 1,
                                                                    Guid.NewGuid(),
                                                                    Movements.LastOrDefault()));

                    // After the append, only the new last row is marked as not deletable.
                    SetDeletableMovements();
                }
            }
        }

        private bool CheckPressedKey(KeyEventArgs e)
        {
            // In the WPF Key enum, D0 through Z covers the digit keys and then the letters. The
            // keypad digits, minus, subtract, comma, period and decimal keys are also accepted.
            // Navigation and modifier keys return false.
            if (e.Key >= Key.D0 && e.Key <= Key.Z ||
                e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9 ||
                e.Key == Key.OemMinus || e.Key == Key.Subtract || e.Key == Key.OemComma || e.Key == Key.OemPeriod || e.Key == Key.Decimal)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The column index only passes through SaveProfile's range guard; the whole table is
        /// stored.
        /// </summary>
        public void OnDragDropExecuted(int columnIndex)
        {
            SaveProfile(columnIndex);
        }

        private void OnSetAllPauseTypesCommand(object parameter)
        {
            // 根据传入的枚举值设置表格中所有PauseType的值

            SerializableKeyValuePair<object, string> pauseType;
            // Any parameter other than a list entry of this type is ignored.
            if (parameter is SerializableKeyValuePair<object, string> keyValuePair)
            {
                pauseType = keyValuePair;
            }
            else
            {
                return;
            }

            // The entry's key is parsed by its enum name, so a key that does not name a PauseType
            // ends the command.
            if (!Enum.TryParse(pauseType.Key.ToString(), out PauseType enumType))
            {
                //如果不能解析就直接跳过
                return;
            }

            //获取当前界面上最新的motionprofile值，判断他与储存的motionprofile是否有区别
            bool notSaved = false;
            // Builds a fresh profile from the current grid rows. _motionProfile must already be
            // loaded, because its ModelType is read here.
            var updatedMotionProfile = MotionProfileTransformer.Transform(Movements);
            updatedMotionProfile.ModelType = _motionProfile.ModelType;
            updatedMotionProfile.IsDecelerationVisible = _decelerationVisibility;

            if (updatedMotionProfile.ModelType != _motionProfile.ModelType)
            {
                updatedMotionProfile.ModelType = _motionProfile.ModelType;
                notSaved = true;

            }
            if (updatedMotionProfile.IsDecelerationVisible != _decelerationVisibility)
            {
                updatedMotionProfile.IsDecelerationVisible = _decelerationVisibility;
                notSaved = true;

            }
            // The chosen pause type is written to every movement of the transformed profile. The
            // grid rows are not touched here.
            foreach (var movement in updatedMotionProfile.Movements)
            {

                movement.PauseType = enumType;
                if (movement.PauseType != enumType)
                {
                    movement.PauseType = enumType;
                    notSaved = true;
                }
            }
            var options = AdditionalInputs.Select(x => new AdditionalOption
            {
                Id = x.Id,
                Checked = x.IsChecked
            }).ToList();
            // Stores the rewritten profile together with the checked state of every additional
            // input. Unlike SaveProfile, this runs without checking State or the row count.
            EditorController.StoreMotionProfile(updatedMotionProfile, options);

            if (notSaved)
            {
                //如果检测到PauseType有发生改变，则保存最新的motionprofile值
                EditorController.StoreMotionProfile(updatedMotionProfile, options);

            }
        }

        /// <summary>
        /// Rows are processed top-down, so a change can carry on through consecutive rows. For
        /// example, with types A, B, C and empty pause times in rows 1 and 2, row 1 becomes A and
        /// then row 2 becomes A. A row that has a pause time keeps its own type.
        /// </summary>
        private void SetPauseTypesForFollowingMovements()
        {
            // 从第二个（索引为 1）开始设置值
            bool save = false;
            for (int i = 1; i < Movements.Count; i++)
            {
                // Equals(null) on the nullable value is true when it has no value.
                if (Movements[i].PauseTime.Value.Equals(null) && Movements[i].PauseType != Movements[i - 1].PauseType)
                {
                    Movements[i].PauseType = Movements[i - 1].PauseType;
                    save = true;
                }
            }

            if (save)
            {
                // Stores the profile once, after all rows are updated, and only if at least one
                // row changed.
                SaveProfile(-1); // 随动参数
            }
        }

        private bool OnDeleteRowCanExecute(object obj)
        {
            // Enabled only for a parameter that parses as an integer, and only while the table has
            // at least one row.
            return int.TryParse(obj?.ToString(), out _) && Movements.Count > 0 && obj != null;
        }

        internal void OnDeleteRowExecute(object obj)
        {
            // The row is found by its Index, not by its position. If no row matches, Remove gets
            // null, returns false, and nothing else happens.
            int index = int.Parse(obj.ToString());
            if (Movements.Remove(Movements.FirstOrDefault(x => x.Index == index)))
            {
                SetDeletableMovements();
                // Renumbers from the removed index. For example, deleting Index 2 from five rows
                // turns the former rows 3 and 4 into 2 and 3.
                ReIndexMovements(index);

                // Visibility is recomputed because the removed row may have been the last one
                // using jerk or time rounding.
                JerkVisible = Movements.Any(x => x.RoundingType == RoundingType.LinearByJerk);
                TRoundingVisible = Movements.Any(x => x.RoundingType == RoundingType.LinearByTime);

                SaveProfile(-1);
            }
        }

        private bool OnAddRowCanExecute(object obj)
        {
            // Unlike delete, adding is allowed on an empty table, where the only valid position is
            // 0.
            return int.TryParse(obj?.ToString(), out _) && obj != null;
        }

        internal void OnAddRowExecute(object obj)
        {
            int index = int.Parse(obj.ToString());
            // The row above the insertion point seeds the new row; inserting at position 0 passes
            // null.
            UiMovement previousMovement = index >= 1 ? Movements[index - 1] : null;
            Movements.Insert(index, new UiMovement(index, Guid.NewGuid(), previousMovement));

            SetDeletableMovements();
            // Renumbering starts after the new row, which already carries its index. For example,
            // inserting at 1 into three rows turns the old rows 1 and 2 into 2 and 3.
            ReIndexMovements(index + 1);

            // After the insert the index is never above Count - 1, so the range guard in
            // SaveProfile passes.
            SaveProfile(index);
        }

        #endregion IViewModel

        #region Private methods

        private void Subscribe4AdditionalInputsPropertyChanged()
        {
            // Covers only the items that exist when it runs. Items added later by
            // RefreshProfileAdditionalInputs attach the handler themselves.
            foreach (var additionalInput in AdditionalInputs)
            {
                additionalInput.PropertyChanged += AdditionalInputsOnChanged;
            }
        }

        private void Unsubscribe4AdditionalInputsPropertyChanged()
        {
            foreach (var additionalInput in AdditionalInputs)
            {
                additionalInput.PropertyChanged -= AdditionalInputsOnChanged;
            }
        }

        private void OnMotionProfileAdditionalOptionsChanged(object sender, EventArgs e)
        {
            // The controller events each reload one part of the data. The profile and unit
            // handlers also rebuild the tooltips, because these depend on the rows and the units.
            RefreshProfileAdditionalInputs();
        }

        private void OnMotionProfileUnitsChanged(object sender, EventArgs e)
        {
            RefreshProfileUnits();
            UpdateToolTips();
        }

        private void OnMotionProfileChanged(object sender, EventArgs e)
        {
            RefreshProfile();
            UpdateToolTips();
        }

        /// <summary>
        /// Reacts only to IsChecked changes. Unchecking an input clears that input on every row;
        /// checking one only stores the option states.
        /// </summary>
        private void AdditionalInputsOnChanged(object sender, PropertyChangedEventArgs e)
        {
            bool needRecalculate = false;

            if (!(sender is SelectableItem selectableItem))
            {
                return;
            }

            if (!e.PropertyName.Equals(nameof(selectableItem.IsChecked)))
            {
                return;
            }

            if (!selectableItem.IsChecked)
            {
                foreach (var movement in Movements)
                {
                    // The flag is threaded through the rows, so it turns true as soon as any row
                    // held a real value for the input.
                    needRecalculate = ToggleOffAdditionalInputOnMovement(selectableItem.Id, movement, needRecalculate);
                }

                // If a row lost a value, the whole profile is stored, which includes the options.
                // Otherwise storing just the options is enough.
                if (needRecalculate)
                {
                    SaveProfile(-1);
                }
                else
                {
                    SaveProfileAdditionalInputs();
                }
            }
            else
            {
                SaveProfileAdditionalInputs();
            }
        }

        /// <summary>
        /// Clears the cells that belong to the input and returns true when the flag passed in was
        /// already true or when one of the cleared cells held a value that is neither null nor NaN.
        /// Unchecking additional mass also clears the polar distance and polar angle. An unknown id
        /// returns the flag unchanged.
        /// </summary>
        private bool ToggleOffAdditionalInputOnMovement(string inputId, UiMovement movement, bool needRecalculate = false)
        {
            switch (inputId)
            {
                case "AdditionalMass":
                    // && binds tighter than ||, so each clause means "has a value and that value
                    // is not NaN". The cast to double is reached only after the null check.
                    needRecalculate = needRecalculate || movement.AdditionalMass.Value != null && !double.IsNaN((double)movement.AdditionalMass.Value)
                                                      || movement.PolarDistance.Value != null && !double.IsNaN((double)movement.PolarDistance.Value)
                                                      || movement.PolarAngle.Value != null && !double.IsNaN((double)movement.PolarAngle.Value);

                    movement.AdditionalMass.Value = null;
                    movement.PolarDistance.Value = null;
                    movement.PolarAngle.Value = null;
                    break;
                case "AdditionalInertia":
                    needRecalculate = needRecalculate || movement.AdditionalInertia.Value != null && !double.IsNaN((double)movement.AdditionalInertia.Value);

                    movement.AdditionalInertia.Value = null;
                    break;
                case "AdditionalForce":
                    needRecalculate = needRecalculate || movement.AdditionalForce.Value != null && !double.IsNaN((double)movement.AdditionalForce.Value);

                    movement.AdditionalForce.Value = null;
                    break;
                case "AdditionalTorque":
                    needRecalculate = needRecalculate || movement.AdditionalTorque.Value != null && !double.IsNaN((double)movement.AdditionalTorque.Value);

                    movement.AdditionalTorque.Value = null;
                    break;
                case "AdditionalAngle":
                    needRecalculate = needRecalculate || movement.AdditionalAngle.Value != null && !double.IsNaN((double)movement.AdditionalAngle.Value);

                    movement.AdditionalAngle.Value = null;
                    break;
            }

            return needRecalculate;
        }

        internal void RefreshProfileUnits()
        {
            // State is Loading while loading, so unit setters and profile saves are
            // suppressed until loading ends.
            if (State != ViewModelState.Loading)
            {
                State = ViewModelState.Loading;
            }

            // TableUnits is passed straight to LoadUnits. If it is null, the stored fields are
            // kept and only change notifications are raised.
            LoadUnits(EditorController.TableUnits);
            // This leaves Loading even if the caller set it. During Initialize, the later
            // refreshes and the visibility assignments therefore run with State Initialized.
            State = ViewModelState.Initialized;
        }

        internal void RefreshProfileAdditionalInputs()
        {
            if (State != ViewModelState.Loading)
            {
                State = ViewModelState.Loading;
            }

            // Merges the controller's options into AdditionalInputs by Id. Existing items are
            // updated and unknown ids are appended. Items the controller no longer lists stay in
            // the collection.
            foreach (var item in EditorController.AdditionalOptions)
            {
                SelectableItem vmAdditionalInput =
                    AdditionalInputs.FirstOrDefault(x => x.Id == item.Id);
                if (vmAdditionalInput is not null)
                {
                    // Detaching before writing IsChecked keeps the write from triggering a store.
                    // Reattaching afterwards leaves exactly one subscription.
                    vmAdditionalInput.PropertyChanged -= AdditionalInputsOnChanged;
                    vmAdditionalInput.IsChecked = item.Checked;
                    vmAdditionalInput.PropertyChanged += AdditionalInputsOnChanged;
                    vmAdditionalInput.IsDisabled = IsAdditionalOptionDisabled(item.Id);
                }
                else
                {
                    SelectableItem itemToAdd = new SelectableItem
                    {
                        Id = item.Id,
                        Content = "ID_MotionProfile_Header".Replace("Header", item.Id) + "_Popup",
                        IsChecked = item.Checked,
                        IsDisabled = IsAdditionalOptionDisabled(item.Id),
                    };
                    itemToAdd.PropertyChanged += AdditionalInputsOnChanged;
                    AdditionalInputs.Add(itemToAdd);
                }
            }

            State = ViewModelState.Initialized;
        }

        internal void RefreshProfile()
        {
            if (State != ViewModelState.Loading)
            {
                State = ViewModelState.Loading;
            }

            // The controller's profile must not be null, because LoadMovementData reads its
            // properties directly.
            _motionProfile = EditorController.Profile;
            LoadMovementData(_motionProfile);
            State = ViewModelState.Initialized;
        }

        protected override void UpdateToolTips()
        {
            foreach (UiMovement movement in Movements)
            {
                // A row without a stepwise cell counts as not stepwise. Stepwise rows get a
                // maximum-velocity lower bound of 0.
                if (movement.Stepwise?.Value??false)
                {
                    movement.MaxVelocity.MinValue = 0.0;
                }

                movement.Distance.BuildToolTip(_globalizationContext, _globalizationContext.GetCurrentCulture(), GetToolTipInfo("Distance"));
                movement.Duration.BuildToolTip(_globalizationContext, _globalizationContext.GetCurrentCulture(), GetToolTipInfo("Duration"));
                movement.MaxVelocity.BuildToolTip(_globalizationContext, _globalizationContext.GetCurrentCulture(), GetToolTipInfo("MaxVelocity"));
                movement.Acceleration.BuildToolTip(_globalizationContext, _globalizationContext.GetCurrentCulture(), GetToolTipInfo("Acceleration"));
                movement.Deceleration.BuildToolTip(_globalizationContext, _globalizationContext.GetCurrentCulture(), GetToolTipInfo("Deceleration"));
                movement.Jerk.BuildToolTip(_globalizationContext, _globalizationContext.GetCurrentCulture(), GetToolTipInfo("Jerk"));
                movement.AdditionalMass.BuildToolTip(_globalizationContext, _globalizationContext.GetCurrentCulture(), GetToolTipInfo("AdditionalMass"));
                movement.PolarDistance.BuildToolTip(_globalizationContext, _globalizationContext.GetCurrentCulture(), GetToolTipInfo("PolarDistance"));
                movement.PolarAngle.BuildToolTip(_globalizationContext, _globalizationContext.GetCurrentCulture(), GetToolTipInfo("PolarAngle"));
                movement.AdditionalInertia.BuildToolTip(_globalizationContext, _globalizationContext.GetCurrentCulture(), GetToolTipInfo("AdditionalInertia"));
                movement.AdditionalForce.BuildToolTip(_globalizationContext, _globalizationContext.GetCurrentCulture(), GetToolTipInfo("AdditionalForce"));
                movement.AdditionalTorque.BuildToolTip(_globalizationContext, _globalizationContext.GetCurrentCulture(), GetToolTipInfo("AdditionalTorque"));
                movement.AdditionalAngle.BuildToolTip(_globalizationContext, _globalizationContext.GetCurrentCulture(), GetToolTipInfo("AdditionalAngle"));
                movement.RoundingTime.BuildToolTip(_globalizationContext, _globalizationContext.GetCurrentCulture(), GetToolTipInfo("RoundingTime"));

                // Missing values, minimums and maximums count as 0. A pause time that is invalid
                // but still lies within its bounds gets the stepwise text instead of the unit
                // text. For example, with bounds 0 and 10, an invalid value of 5 shows the
                // stepwise tooltip.
                if (!movement.PauseTime.IsValid
                 && Siemens.Sizer.Significance.Compare.Double.IsGreaterOrEqual(movement.PauseTime.Value.GetValueOrDefault(), movement.PauseTime.MinValue.GetValueOrDefault())
                 && Siemens.Sizer.Significance.Compare.Double.IsLowerOrEqual(movement.PauseTime.Value.GetValueOrDefault(), movement.PauseTime.MaxValue.GetValueOrDefault()))
                {
                    movement.PauseTime.BuildToolTip(_globalizationContext, _globalizationContext.GetCurrentCulture(), "ID_MotionProfile_PauseTime_Stepwise_Tooltip");

                    // Skips the unit-based pause-time tooltip, which would otherwise overwrite the
                    // stepwise text.
                    continue;
                }

                movement.PauseTime.BuildToolTip(_globalizationContext, _globalizationContext.GetCurrentCulture(), GetToolTipInfo("PauseTime"));
            }
        }

        protected override void UpdateToolTips(string key)
        {
            foreach (UiMovement movement in Movements)
            {
                // The key is used as a UiMovement property name through reflection. When no
                // property has that name, the value is null and the row is skipped. A property
                // with that name but of another type would fail the explicit cast.
                var value = (NullablePinnableDouble)movement.GetType().GetProperty(key)?.GetValue(movement);
                if (value == null)
                {
                    continue;
                }

                value.BuildToolTip(_globalizationContext, _globalizationContext.GetCurrentCulture(), GetToolTipInfo(key));
            }
        }

        private bool IsAdditionalOptionDisabled(string additionalOptionId)
        {
            // Rotary models allow only torque, inertia and mass, and linear-driven models allow
            // only mass, force and angle. Every other model type leaves all options enabled.
            return EditorController.MechanicsModelType switch
            {
                ModelType.RotaryModel when
                    additionalOptionId != "AdditionalTorque" &&
                    additionalOptionId != "AdditionalInertia" &&
                    additionalOptionId != "AdditionalMass" => true,
                ModelType.LinearDrivenModel when
                    additionalOptionId != "AdditionalMass" &&
                    additionalOptionId != "AdditionalForce" &&
                    additionalOptionId != "AdditionalAngle" => true,
                _ => false
            };
        }

        private void LoadUnits(MotionProfileTableUnits restoredUnits)
        {
            if (restoredUnits is not null)
            {
                // Each field is set before its target unit is updated, and the setters are
                // bypassed so that restoring units never calls SaveUnits.
                _distanceUnit = restoredUnits.DistanceUnit;
                UpdateTargetUnit("Distance", _distanceUnit);
                _durationUnit = restoredUnits.DurationUnit;
                UpdateTargetUnit("Duration", _durationUnit);
                _maxVelocityUnit = restoredUnits.MaxVelocityUnit;
                UpdateTargetUnit("MaxVelocity", _maxVelocityUnit);
                _accelerationUnit = restoredUnits.AccelerationUnit;
                UpdateTargetUnit("Acceleration", _accelerationUnit);
                _decelerationUnit = restoredUnits.DecelerationUnit;
                UpdateTargetUnit("Deceleration", _decelerationUnit);
                _pauseTimeUnit = restoredUnits.PauseTimeUnit;
                UpdateTargetUnit("PauseTime", _pauseTimeUnit);
                _positionUnit = restoredUnits.PositionUnit;
                UpdateTargetUnit("Position", _positionUnit);
                _accelerationTimeUnit = restoredUnits.AccelerationTimeUnit;
                UpdateTargetUnit("AccelerationTime", _accelerationTimeUnit);
                _jerkUnit = restoredUnits.JerkUnit;
                UpdateTargetUnit("Jerk", _jerkUnit);
                _constantTimeUnit = restoredUnits.ConstantTimeUnit;
                UpdateTargetUnit("ConstantTime", _constantTimeUnit);
                _decelerationTimeUnit = restoredUnits.DecelerationTimeUnit;
                UpdateTargetUnit("DecelerationTime", _decelerationTimeUnit);
                _cumulatedTimeUnit = restoredUnits.CumulatedTimeUnit;
                UpdateTargetUnit("CumulatedTime", _cumulatedTimeUnit);
                _polarDistanceUnit = restoredUnits.PolarDistanceUnit;
                UpdateTargetUnit("PolarDistance", _polarDistanceUnit);
                _polarAngleUnit = restoredUnits.PolarAngleUnit;
                UpdateTargetUnit("PolarAngle", _polarAngleUnit);
                _additionalMassUnit = restoredUnits.AdditionalMassUnit;
                UpdateTargetUnit("AdditionalMass", _additionalMassUnit);
                _additionalMomentOfInertiaUnit = restoredUnits.AdditionalInertiaUnit;
                UpdateTargetUnit("AdditionalInertia", _additionalMomentOfInertiaUnit);
                _additionalForceUnit = restoredUnits.AdditionalForceUnit;
                UpdateTargetUnit("AdditionalForce", _additionalForceUnit);
                _additionalTorqueUnit = restoredUnits.AdditionalTorqueUnit;
                UpdateTargetUnit("AdditionalTorque", _additionalTorqueUnit);
                _additionalAngleUnit = restoredUnits.AdditionalAngleUnit;
                UpdateTargetUnit("AdditionalAngle", _additionalAngleUnit);
                _tRoundingUnit = restoredUnits.RoundingTimeUnit;
                UpdateTargetUnit("RoundingTime", _tRoundingUnit);
            }

            // Notifications are raised even when no units were restored, so bindings always read
            // the current fields again.
            OnPropertyChanged(() => DistanceUnit);
            OnPropertyChanged(() => DurationUnit);
            OnPropertyChanged(() => MaxVelocityUnit);
            OnPropertyChanged(() => AccelerationUnit);
            OnPropertyChanged(() => DecelerationUnit);
            OnPropertyChanged(() => JerkUnit);
            OnPropertyChanged(() => TRoundingUnit);
            OnPropertyChanged(() => PauseTimeUnit);
            OnPropertyChanged(() => PositionUnit);
            OnPropertyChanged(() => AccelerationTimeUnit);
            OnPropertyChanged(() => ConstantTimeUnit);
            OnPropertyChanged(() => DecelerationTimeUnit);
            OnPropertyChanged(() => CumulatedTimeUnit);
            OnPropertyChanged(() => AdditionalMassUnit);
            OnPropertyChanged(() => AdditionalMomentOfInertiaUnit);
            OnPropertyChanged(() => AdditionalForceUnit);
            OnPropertyChanged(() => AdditionalTorqueUnit);
            OnPropertyChanged(() => AdditionalAngleUnit);
            OnPropertyChanged(() => PolarDistanceUnit);
            OnPropertyChanged(() => PolarAngleUnit);
        }

        private MotionProfileTableUnits PackUnits()
        {
            // Takes a snapshot of every column unit through the property getters. The inertia and
            // rounding-time units map to the AdditionalInertiaUnit and RoundingTimeUnit names on
            // the stored type.
            return new MotionProfileTableUnits
            {
                DistanceUnit = DistanceUnit,
                DurationUnit = DurationUnit,
                MaxVelocityUnit = MaxVelocityUnit,
                AccelerationUnit = AccelerationUnit,
                DecelerationUnit = DecelerationUnit,
                PauseTimeUnit = PauseTimeUnit,
                PositionUnit = PositionUnit,
                AccelerationTimeUnit = AccelerationTimeUnit,
                ConstantTimeUnit = ConstantTimeUnit,
                DecelerationTimeUnit = DecelerationTimeUnit,
                CumulatedTimeUnit = CumulatedTimeUnit,
                PolarDistanceUnit = PolarDistanceUnit,
                PolarAngleUnit = PolarAngleUnit,
                AdditionalMassUnit = AdditionalMassUnit,
                AdditionalInertiaUnit = AdditionalMomentOfInertiaUnit,
                AdditionalForceUnit = AdditionalForceUnit,
                AdditionalTorqueUnit = AdditionalTorqueUnit,
                AdditionalAngleUnit = AdditionalAngleUnit,
                JerkUnit = JerkUnit,
                RoundingTimeUnit = TRoundingUnit
            };
        }

        internal void LoadMovementData(MotionProfile motionProfile)
        {
            List<UiMovement> movement = new List<UiMovement>();
            // Goes through the property setter, but SaveProfile is suppressed here because the
            // caller holds State at Loading.
            DecelerationVisibility = motionProfile.IsDecelerationVisible;

            // Every row is rebuilt from the stored movement. The rotary flag has to be known
            // before this point.
            foreach (var uiMovement in motionProfile.Movements)
            {
                var m = new UiMovement(uiMovement, IsRotary);
                movement.Add(m);
            }

            // Merges by Index. A new row whose index is not yet in the grid is appended. A row
            // that differs from the existing one by Equals replaces the item at the position equal
            // to its Index, which relies on Index matching position.
            movement.ForEach(movement =>
            {
                var temp = Movements.FirstOrDefault(y => y.Index.Equals(movement.Index));
                if (temp == default)
                {
                    Movements.Add(movement);
                    return;
                }

                if (!temp.Equals(movement))
                {
                    Movements[movement.Index] = movement;
                }
            });

            // Rows are removed only when the grid holds more rows than the profile. Except uses
            // Equals, so the grid rows that match no new row are dropped, starting from the end of
            // that list.
            var deleted = Movements.Count > movement.Count;
            var deletedMovements = Movements.Except(movement).ToList();
            if (deleted)
            {
                for (int i = deletedMovements.Count; i > 0; i--)
                {
                    Movements.Remove(deletedMovements[i - 1]);
                }
            }

            // Flags are reset and every row is renumbered from 0, so after a load the positions
            // and Index values agree.
            SetDeletableMovements();

            ReIndexMovements(0);
        }

        private void SetDeletableMovements()
        {
            for (int i = 0; i < Movements.Count; i++)
            {
                // Only the last row cannot be deleted. For example, three rows give true, true,
                // false, and a single row gives false.
                Movements[i].Deletable = i != Movements.Count - 1;
            }
        }


        protected override void SaveUnits()
        {
            // Stores the full unit set on every call. This method has no check on State.
            EditorController.StoreUnits(PackUnits());
        }

        internal void OnSaveProfile(object obj)
        {
            // Only toggles quick-edit mode and passes the new mode to the controller; no profile
            // is stored here.
            IsQuickEditButtonPushed = !IsQuickEditButtonPushed;
            EditorController.SetQuickEditMode(IsQuickEditButtonPushed);
        }

        private void SaveProfile(int movementIndex)
        {
            // The index is used only for this guard. It rejects an empty table and any index past
            // the last row, while -1 passes on any non-empty table.
            if (movementIndex > Movements.Count - 1 || Movements.Count == 0)
            {
                return;
            }

            // Refresh methods set State to Loading while they load, so property setters that
            // call SaveProfile during a refresh do not echo the loaded data back to the
            // controller.
            if (State == ViewModelState.Loading)
            {
                return;
            }

            // 做一次转换
            var profile = MotionProfileTransformer.Transform(Movements);
            // The model type is taken from the loaded profile because the grid rows do not carry
            // it.
            profile.ModelType = _motionProfile.ModelType;
            profile.IsDecelerationVisible = _decelerationVisibility;

            // The checked state of every additional input is stored together with the profile.
            var options = AdditionalInputs.Select(x => new AdditionalOption
            {
                Id = x.Id,
                Checked = x.IsChecked
            }).ToList();
            EditorController.StoreMotionProfile(profile, options);
        }

        private void SaveProfileAdditionalInputs()
        {
            var options = AdditionalInputs.Select(x => new AdditionalOption
            {
                Id = x.Id,
                Checked = x.IsChecked
            }).ToList();
            // Stores only the option states and leaves the profile as it is.
            EditorController.StoreAdditionalOptions(options);
        }

        private bool IsMotionProfileExists()
        {
            var currentId = EditorController.GetMotionProfileDeviceId();
            // Returns false when there is no project.
            return _project?.IsDeviceStillExists(currentId) ?? false;
        }

        private void ReIndexMovements(int index)
        {
            // Sets each row's Index to its position from the given start to the end. Rows above
            // the start keep their numbers.
            for (int i = index; i < Movements.Count; i++)
            {
                Movements[i].ReIndex(i);
            }
        }

        public void Copy(int sourceIndex)
        {
            _clipboard.SetSource(sourceIndex);
        }

        public void Cut(int sourceIndex)
        {
            // Rows from the source position onward are renumbered to match the change made by the
            // helper, and then the profile is stored.
            _clipboard.SetSourceForCut(sourceIndex);
            ReIndexMovements(sourceIndex);

            SaveProfile(sourceIndex);
        }

        public void Paste(int targetIndex, bool wasCut)
        {
            // Nothing changes when the helper reports that nothing could be pasted.
            if (!_clipboard.TryPasteInto(targetIndex, out var newItem, -1))
            {
                return;
            }

            // 复制后表格的显示需要动态（因为表格的显示是动态的）
            SetDeletableMovements();
            // Renumbering starts at the lower of the two positions so that every row between them
            // is covered. For example, with a pasted item at 5 and a target at 2, it starts at 2.
            int smallerIndex = newItem!.Index < targetIndex ? newItem.Index : targetIndex;
            ReIndexMovements(smallerIndex);

            // 粘贴之后，清空当前未启用的附加输入的值
            var firstMovement = EditorController.AdditionalOptions.Where(o => o.Checked == false);
            foreach (var v in firstMovement)
            {
                ToggleOffAdditionalInputOnMovement(v.Id, Movements[targetIndex], false);
            }

            SaveProfile(smallerIndex);
        }

        public string CreateClipboardText(int sourceIndex)
        {
            // Serializes the row at this position; the position must lie within Movements.
            return UiMovementClipboardHandler.ToClipboardText(Movements[sourceIndex]);
        }

        /// <summary>
        /// Depends only on whether the helper holds an item; the target index is not consulted.
        /// </summary>
        public bool CanPaste(int targetIndex) => _clipboard.HasValue;

        #endregion Private methods

        public void OnGetFocus(Tuple<int, string> item)
        {
            //不再进行某个点获取焦点时的任何业务
        }

        private string TranslateText(string s)
        {
            // Looks the key up for the current culture.
            return _globalizationContext.GetTranslatedText(s, _globalizationContext.GetCurrentCulture(), true);
        }
    }
}
