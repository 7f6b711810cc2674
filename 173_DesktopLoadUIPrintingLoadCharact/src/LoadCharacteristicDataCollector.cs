/*
 * Collects a device axis's load-characteristic data for a printed report and turns it into a label
 * set, a rendered chart image and two parameter tables. Initialize looks up the axis for the
 * device and caches the validated characteristic, the curve series the curve service computes from
 * it and the display units. It also creates the chart builder, so Initialize must run before the
 * chart and table methods, which read these cached fields. When the axis has no valid
 * characteristic the cached fields are cleared, and the chart and table methods then return null
 * instead of throwing. For characteristics made only of load points, the points are split between
 * the input parameter table (first half, rounded up) and the further load points table (the rest).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.UI.Printing.DataCollectors;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Load.UI.Frontend.LoadCharacteristic;
using Desktop.Load.UI.PrintingNewGen.ProxyClasses;
using Cyravex.Base.Ui.Controls;
using Cyravex.Plugin;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Load.ApplicationServices.LoadCharacteristic.SS_CreateLoadCharacteristicCurves;
using Shared.Load.ApplicationServices.LoadCharacteristic.VS_ValidateLoadCharacteristic;
using Shared.Load.DomainModel.LoadCharacteristic.DomainObjects;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.UnitHandling.Ids;
using Shared.Load.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.UI.Printing.LoadCharacteristic
{
    /// <summary>
    /// Derives from DeviceDataCollector, whose FormatHelper and RenderToByteArray members are used
    /// here for translation, value formatting and chart rendering.
    /// </summary>
    public class LoadCharacteristicDataCollector : DeviceDataCollector
    {
        /// <summary>
        /// Called synchronously in FillLoadCharacteristic to turn the validated characteristic into
        /// named curve point series.
        /// </summary>
        private readonly ISS_CreateLoadCharacteristicCurves _createLoadCharacteristicCurvesService;

        /// <summary>
        /// Curve series keyed by series name, such as OverloadPoints and BaseLoadPoints. It is null
        /// when the axis has no valid characteristic or after Deinitialize, and GetChartData then
        /// returns null.
        /// </summary>
        private Dictionary<string, ICollection<CurvePoint2D>> _loadCharacteristicCurveData;

        /// <summary>
        /// The validated characteristic, whose type decides which table rows are printed. It is
        /// null when validation did not pass, and the table methods then fail inside their try
        /// blocks and return null.
        /// </summary>
        private LoadCharacteristicData _loadCharacteristicData;

        /// <summary>
        /// Built in Initialize and set to null in Deinitialize. CreateChartControl depends on it
        /// and returns null through its NullReferenceException catch when it is missing.
        /// </summary>
        private LoadCharacteristicCurveCreator chartCreator;

        /// <summary>
        /// Target units for each printed value, taken from the load cycle; reset to its default
        /// when no valid characteristic exists.
        /// </summary>
        private LoadCharacteristicEditorUnits _loadCharacteristicUnits;

        /// <summary>
        /// Resolves the axis that belongs to a device id, in both Initialize and GetGeneralLabels.
        /// </summary>
        protected readonly IReadOnlyProject _projectAdapter;

        /// <summary>
        /// Article text logging is turned off for this collector in the base constructor call.
        /// </summary>
        public LoadCharacteristicDataCollector(IStatusCalculationService statusCalculationService, ISS_CreateLoadCharacteristicCurves createLoadCharacteristicCurvesService, IReadOnlyProject projectAdapter, IFormatHelper formatHelper, Func<Func<object>, double, byte[]> renderToByteArrayFunc, ISizerLogging sizerLogging)
            : base(statusCalculationService, formatHelper, renderToByteArrayFunc, sizerLogging, isArticleTextLoggingEnabled: false)
        {
            _projectAdapter = projectAdapter;
            _createLoadCharacteristicCurvesService = createLoadCharacteristicCurvesService;
        }

        public override void Initialize(IReadOnlyAccessor accessor, CultureInfo culture)
        {
            // The accessor is expected to be a device; any other accessor makes the cast yield
            // null, so reading Id throws a NullReferenceException here.
            IReadOnlyAxis axis = _projectAdapter.GetAxisByDevice((accessor as IReadOnlyDevice).Id);
            // Must run before the chart and table methods, since they read the fields this call
            // fills.
            FillLoadCharacteristic(axis);
            chartCreator = new LoadCharacteristicCurveCreator();
        }

        public override void Deinitialize()
        {
            // Only the curve data and the chart builder are released; the characteristic data and
            // units keep their last values until the next Initialize.
            base.Deinitialize();
            _loadCharacteristicCurveData = null;
            chartCreator = null;
        }

        protected void FillLoadCharacteristic(IReadOnlyAxis axis)
        {
            // The null-conditional chain yields null when the axis, load group or load cycle is
            // missing; the load adapter itself is dereferenced without a check.
            IReadOnlyLoadCycle loadCycle = axis?.GetLoadAdapter().GetLoadGroup()?.GetLoadCycle();
            ValidateLoadCharacteristicResult loadCharacteristicResult = null;
            // Curve data and units are loaded only when the axis has a load cycle and its
            // load-characteristic validation state is Valid; otherwise the fields are cleared.
            if (axis != null && loadCycle != null && (axis?.GetLoadAdapter().GetLoadGroup())?.GetLoadCharacteristicsValidationState() == ValidationState.Valid)
            {
                loadCharacteristicResult = axis.GetLoadAdapter().GetLoadGroup().GetValidateLoadCharacteristicsResult();
            }

            // A null result, whether from failed validation or returned by the load group, leads
            // to the clearing branch.
            if (loadCharacteristicResult != null)
            {
                _loadCharacteristicData = loadCharacteristicResult.LoadCharacteristic;
                // The curve service is called synchronously with the characteristic, and its
                // series collection is stored as returned.
                CreateLoadCharacteristicCurvesResult createLoadCharacteristicCurvesResult = _createLoadCharacteristicCurvesService.RequestSync(new CreateLoadCharacteristicCurvesInput(_loadCharacteristicData));
                _loadCharacteristicCurveData = createLoadCharacteristicCurvesResult.CurveDataSeriesCollection;
                // Units come from the load cycle, which the guard above has already checked is
                // non-null.
                _loadCharacteristicUnits = loadCycle.GetLoadCharacteristicEditorUnits();
            }
            else
            {
                // Clearing all three fields keeps data from a previously initialized axis out of
                // the report for this one.
                _loadCharacteristicData = null;
                _loadCharacteristicCurveData = null;
                _loadCharacteristicUnits = default;
            }
        }

        public override GeneralLabelsData GetGeneralLabels(IReadOnlyAccessor accessor, CultureInfo culture)
        {
            // Only devices get labels; any other accessor type produces no label set.
            if (!(accessor is IReadOnlyDevice device))
            {
                return null;
            }

            // A null culture falls back to English for every translated text.
            culture ??= CultureInfo.GetCultureInfo("en");
            IReadOnlyAxis axis = _projectAdapter.GetAxisByDevice(device.Id);
            // If the axis lookup returned null, reading axis.Name throws, and the catch returns
            // null instead of partial labels.
            try
            {
                return new LoadCharasteristicLabels
                {
                    DeviceName = device.GetName(),
                    GroupName = axis.Name,
                    DeviceNameText = FormatHelper.GetTranslatedText("ID_LoadCharacteristic", culture),
                    CharacteristicTypeLabel = BuildTypeLabel()
                };
            }
            catch (Exception)
            {
                return null;
            }

            // Builds the type caption from the translated type name, a space and the ID_Data
            // translation, with only its first letter capitalized.
            string BuildTypeLabel()
            {
                // Without a valid characteristic the type label is left empty rather than failing
                // the whole label set.
                if (_loadCharacteristicData == null)
                {
                    return string.Empty;
                }

                return FormatHelper.CapitalizeFirstLetterOnly(FormatHelper.GetTranslatedText(GetLoadCharacteristicType(_loadCharacteristicData.CharacteristicType), culture) + " " + FormatHelper.GetTranslatedText("ID_Data", culture));
            }
        }

        public ChartData GetChartData(IReadOnlyAccessor accessor, CultureInfo culture)
        {
            // The accessor is only type-checked; the chart itself comes from the curve data cached
            // by Initialize.
            if (!(accessor is IReadOnlyDevice))
            {
                return null;
            }

            culture ??= CultureInfo.GetCultureInfo("en");
            // No chart is produced when there is no curve data, when the characteristic is present
            // but invalid, or when the only two series are OverloadPoints and BaseLoadPoints and
            // both are empty. For example, those two empty series alone return null, while the
            // same two empty series plus a third one still render.
            if (_loadCharacteristicCurveData == null || _loadCharacteristicCurveData.Count == 0
                || (_loadCharacteristicData != null && !_loadCharacteristicData.IsValid) || (
                _loadCharacteristicCurveData.Count == 2 && _loadCharacteristicCurveData.ContainsKey("OverloadPoints") &&
                _loadCharacteristicCurveData["OverloadPoints"].Count == 0 &&
                _loadCharacteristicCurveData.ContainsKey("BaseLoadPoints") &&
                _loadCharacteristicCurveData["BaseLoadPoints"].Count == 0))
            {
                return null;
            }

            ChartData chartData = null;
            // Invoke on the current thread's dispatcher runs the delegate synchronously, so
            // chartData is assigned before the return below; the chart control is a WPF element
            // built within this call.
            Dispatcher.CurrentDispatcher.Invoke(delegate
            {
                chartData = new ChartData
                {
                    Chart = RenderToByteArray(delegate
                    {
                        return CreateChartControl(_loadCharacteristicCurveData);
                    }, 192.0),
                    HeaderText = FormatHelper.GetTranslatedText("ID_LoadCharacteristic_Curve", culture)
                };
            });
            return chartData;
        }

        protected Chart CreateChartControl(Dictionary<string, ICollection<CurvePoint2D>> curveData)
        {
            try
            {
                // An absent or empty dictionary yields no chart control.
                if (curveData == null || curveData.Count == 0)
                {
                    return null;
                }

                List<PointSeries> series = new List<PointSeries>();
                // The factory converts the curve series in the dictionary into point series before
                // the chart builder lays them out.
                series.AddRange(LoadCharacteristicCurveFactory.CreateSeries(curveData));
                // The chart builder receives the fixed size arguments 1050 and 350 together with
                // the series.
                Chart control = chartCreator.CreateChartControl(series, 1050.0, 350.0);
                // The legend is placed below the chart with a one-unit black border.
                control.LegendPlacement = LegendPlacement.Bottom;
                control.LegendBorderBrush = Brushes.Black;
                control.LegendBorderThickness = new Thickness(1.0);
                return control;
            }
            catch (NullReferenceException)
            {
                // A NullReferenceException, for instance when chartCreator is null because
                // Initialize has not run or Deinitialize has, returns null instead of a chart.
                return null;
            }
        }

        public PrintableTable<ParameterRow> GetInputParameterTableData(IReadOnlyAccessor accessor, CultureInfo culture)
        {
            // Only a null accessor is rejected; the accessor is not otherwise read, and the table
            // is built from the cached characteristic.
            if (accessor == null)
            {
                return null;
            }

            // A null _loadCharacteristicData throws on first access inside this try, and the catch
            // turns that into a null table.
            try
            {
                // Load-point-only characteristics get the load points caption; all other types get
                // the load parameters caption.
                PrintableTable<ParameterRow> data = new PrintableTable<ParameterRow>
                {
                    HeaderText = FormatHelper.GetTranslatedText((_loadCharacteristicData.CharacteristicType == CharacteristicType.OnlyLoadPoints) ? "Sizer_ID_LoadCharacteristic_LoadPoints_Label" : "ID_LoadCharacteristic_LoadParameters_Label", culture),
                    Rows = new List<ParameterRow>()
                };
                if (_loadCharacteristicData.CharacteristicType == CharacteristicType.OnlyLoadPoints)
                {
                    // Empty load points are dropped before splitting, so the halves count only
                    // points that carry data.
                    List<AdditionalLoadPoint> nonEmptyLoadPoints = _loadCharacteristicData.AdditionalLoadPoints.Where((AdditionalLoadPoint x) => !x.IsEmpty).ToList();
                    // The first half is rounded up. With 5 points, 5/2 + 5%2 = 2 + 1 = 3, so
                    // points 0 to 2 print here and points 3 and 4 go to
                    // GetFurtherLoadPointsTableData, which starts its loop at the same count.
                    int firstHalfCount = nonEmptyLoadPoints.Count / 2 + nonEmptyLoadPoints.Count % 2;
                    for (int i = 0; i < firstHalfCount; i++)
                    {
                        AdditionalLoadPoint additionalLoadPoint = nonEmptyLoadPoints[i];
                        // The printed number is one-based. It appears only on the first row
                        // actually written for this point and is set to null afterwards, so later
                        // rows of the same point get just a tab.
                        int? loadPointIndex = additionalLoadPoint.Index + 1;
                        // Power values are printed when the characteristic's base load power is
                        // editable, torque values otherwise.
                        if (_loadCharacteristicData.BaseLoadPower.IsEditable)
                        {
                            if (InsertIndexedRow(loadPointIndex, "ID_LoadCharacteristic_FurtherLoadPoints_BaseLoad", additionalLoadPoint.BaseLoadPower, UnitGroupId.Power, _loadCharacteristicUnits.FurtherLoadPointsBasePowerUnit))
                            {
                                loadPointIndex = null;
                            }
                        }
                        else if (InsertIndexedRow(loadPointIndex, "ID_LoadCharacteristic_FurtherLoadPoints_BaseLoad", additionalLoadPoint.BaseLoadTorque, UnitGroupId.Torque, _loadCharacteristicUnits.FurtherLoadPointsBaseTorqueUnit))
                        {
                            loadPointIndex = null;
                        }

                        // The same power-or-torque choice is made for the overload, based on
                        // whether the overload power at maximum load speed is editable.
                        if (_loadCharacteristicData.OverloadPowerAtMaxLoadSpeed.IsEditable)
                        {
                            if (InsertIndexedRow(loadPointIndex, "ID_LoadCharacteristic_FurtherLoadPoints_Overload", additionalLoadPoint.OverloadPower, UnitGroupId.Power, _loadCharacteristicUnits.FurtherLoadPointsOverloadPowerUnit))
                            {
                                loadPointIndex = null;
                            }
                        }
                        else if (InsertIndexedRow(loadPointIndex, "ID_LoadCharacteristic_FurtherLoadPoints_Overload", additionalLoadPoint.OverloadTorque, UnitGroupId.Torque, _loadCharacteristicUnits.FurtherLoadPointsOverloadTorqueUnit))
                        {
                            loadPointIndex = null;
                        }

                        // The load speed row is the last row for a point, so its return value is
                        // not needed.
                        InsertIndexedRow(loadPointIndex, "ID_LoadCharacteristic_FurtherLoadPoints_LoadSpeed", additionalLoadPoint.LoadSpeed, UnitGroupId.Rotation, _loadCharacteristicUnits.FurtherLoadPointsLoadSpeedUnit);
                    }
                }
                else
                {
                    // Each row here is filtered by visibility level: L0 rows print for all four
                    // curve types, L1 for constant power and constant torque, L2 only for constant
                    // power. For example, a LinearTorque characteristic prints only the five L0
                    // rows.
                    InsertRow(_visibilityLevels["L0"], "ID_BaseLoad_Power", _loadCharacteristicData.BaseLoadPower, UnitGroupId.Power, _loadCharacteristicUnits.BaseLoadPowerUnit);
                    InsertRow(_visibilityLevels["L0"], "ID_BaseLoad_Torque", _loadCharacteristicData.BaseLoadTorque, UnitGroupId.Torque, _loadCharacteristicUnits.BaseLoadTorqueUnit);
                    InsertRow(_visibilityLevels["L2"], "ID_LoadCharacteristic_OverloadAsPowerWithOverload", _loadCharacteristicData.OverloadPowerAtCornerLoadSpeed, UnitGroupId.Power, _loadCharacteristicUnits.OverloadPowerAtCornerLoadSpeedUnit);
                    InsertRow(_visibilityLevels["L2"], "ID_LoadCharacteristic_OverloadAsTorqueWithOverload", _loadCharacteristicData.OverloadTorqueAtCornerLoadSpeed, UnitGroupId.Torque, _loadCharacteristicUnits.OverloadTorqueAtCornerLoadSpeedUnit);
                    InsertRow(_visibilityLevels["L0"], "ID_LoadCharacteristic_MaxOverloadAsPowerWithOverload", _loadCharacteristicData.OverloadPowerAtMaxLoadSpeed, UnitGroupId.Power, _loadCharacteristicUnits.OverloadPowerAtMaxLoadSpeedUnit);
                    InsertRow(_visibilityLevels["L0"], "ID_LoadCharacteristic_MaxOverloadAsTorqueWithOverload", _loadCharacteristicData.OverloadTorqueAtMaxLoadSpeed, UnitGroupId.Torque, _loadCharacteristicUnits.OverloadTorqueAtMaxLoadSpeedUnit);
                    // Minimum load speed prints only for constant power and constant torque.
                    InsertRow(_visibilityLevels["L1"], "ID_LoadCharacteristic_MinLoadSpeed", _loadCharacteristicData.MinLoadSpeed, UnitGroupId.Rotation, _loadCharacteristicUnits.MinLoadSpeedUnit);
                    InsertRow(_visibilityLevels["L2"], "ID_LoadCharacteristic_CornerSpeed", _loadCharacteristicData.CornerLoadSpeed, UnitGroupId.Rotation, _loadCharacteristicUnits.CornerLoadSpeedUnit);
                    InsertRow(_visibilityLevels["L0"], "ID_LoadCharacteristic_MaxLoadSpeed", _loadCharacteristicData.MaxLoadSpeed, UnitGroupId.Rotation, _loadCharacteristicUnits.MaxLoadSpeedUnit);
                }

                return data;

                // Adds a translated name and a value formatted in the target unit to data.Rows.
                void InsertRow(List<CharacteristicType> visibility, string name, NullablePinnableDouble value, UnitGroupId unitGroupId, UnitId targetUnit)
                {
                    // A row is skipped when the value has no number and is still valid, or when
                    // the current type is not in the visibility list; an invalid value without a
                    // number is still printed.
                    if ((!value.Value.HasValue && value.IsValid) || !visibility.Contains(_loadCharacteristicData.CharacteristicType))
                    {
                        return;
                    }

                    ParameterRow parameterRow = new ParameterRow
                    {
                        Name = FormatHelper.GetTranslatedText(name, culture),
                        Value = FormatHelper.FormatValueUnit(value.Value, value.Significance, unitGroupId, targetUnit, culture, showUnitText: true)
                    };
                    data.Rows.Add(parameterRow);
                }

                // Works like InsertRow but without visibility filtering. It prefixes the name with
                // the one-based index when one is given, or with just a tab, and returns true only
                // when a row was written, so the caller can drop the index afterwards.
                bool InsertIndexedRow(int? loadPointIndex, string name, NullablePinnableDouble value, UnitGroupId unitGroupId, UnitId targetUnit)
                {
                    if (!value.Value.HasValue && value.IsValid)
                    {
                        return false;
                    }

                    string namePrefix = "\t";
                    if (loadPointIndex.HasValue)
                    {
                        // For index 1 the prefix is seven spaces, then 1, a space and a tab.
                        namePrefix = "       " + loadPointIndex.ToString() + " \t";
                    }

                    ParameterRow parameterRow = new ParameterRow
                    {
                        Name = namePrefix + FormatHelper.GetTranslatedText(name, culture),
                        Value = FormatHelper.FormatValueUnit(value.Value, value.Significance, unitGroupId, targetUnit, culture, showUnitText: true)
                    };
                    data.Rows.Add(parameterRow);
                    return true;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public PrintableTable<FurtherLoadRow> GetFurtherLoadPointsTableData(IReadOnlyAccessor accessor, CultureInfo culture)
        {
            // As with the input table, only a null accessor is rejected, and the rows come from
            // the cached characteristic.
            if (accessor == null)
            {
                return null;
            }

            try
            {
                // Load-point-only characteristics reuse the load points caption, so the two tables
                // print as one list split in two; other types get the further load points caption.
                PrintableTable<FurtherLoadRow> printableTable = new PrintableTable<FurtherLoadRow>
                {
                    HeaderText = FormatHelper.GetTranslatedText((_loadCharacteristicData.CharacteristicType == CharacteristicType.OnlyLoadPoints) ? "Sizer_ID_LoadCharacteristic_LoadPoints_Label" : "ID_LoadCharacteristic_FurtherLoadPoints_Label", culture),
                    Rows = new List<FurtherLoadRow>()
                };
                if (_loadCharacteristicData.CharacteristicType == CharacteristicType.OnlyLoadPoints)
                {
                    List<AdditionalLoadPoint> nonEmptyLoadPoints = _loadCharacteristicData.AdditionalLoadPoints.Where((AdditionalLoadPoint x) => !x.IsEmpty).ToList();
                    // Starts at the rounded-up half, the first index the input parameter table did
                    // not print. With 5 points it prints indexes 3 and 4; with 1 point it prints
                    // none.
                    for (int index = nonEmptyLoadPoints.Count / 2 + nonEmptyLoadPoints.Count % 2; index < nonEmptyLoadPoints.Count; index++)
                    {
                        AdditionalLoadPoint additionalLoadPoint = nonEmptyLoadPoints[index];
                        // Each point becomes one group carrying its one-based index and its own
                        // nested rows; the group is added even if every value in it is skipped.
                        FurtherLoadRow furtherLoadRow = new FurtherLoadRow
                        {
                            Index = additionalLoadPoint.Index + 1,
                            Rows = new List<ParameterRow>()
                        };
                        if (_loadCharacteristicData.BaseLoadPower.IsEditable)
                        {
                            InsertRow(furtherLoadRow.Rows, "ID_LoadCharacteristic_FurtherLoadPoints_BaseLoad", additionalLoadPoint.BaseLoadPower, UnitGroupId.Power, _loadCharacteristicUnits.FurtherLoadPointsBasePowerUnit);
                        }
                        else
                        {
                            InsertRow(furtherLoadRow.Rows, "ID_LoadCharacteristic_FurtherLoadPoints_BaseLoad", additionalLoadPoint.BaseLoadTorque, UnitGroupId.Torque, _loadCharacteristicUnits.FurtherLoadPointsBaseTorqueUnit);
                        }

                        if (_loadCharacteristicData.OverloadPowerAtMaxLoadSpeed.IsEditable)
                        {
                            InsertRow(furtherLoadRow.Rows, "ID_LoadCharacteristic_FurtherLoadPoints_Overload", additionalLoadPoint.OverloadPower, UnitGroupId.Power, _loadCharacteristicUnits.FurtherLoadPointsOverloadPowerUnit);
                        }
                        else
                        {
                            InsertRow(furtherLoadRow.Rows, "ID_LoadCharacteristic_FurtherLoadPoints_Overload", additionalLoadPoint.OverloadTorque, UnitGroupId.Torque, _loadCharacteristicUnits.FurtherLoadPointsOverloadTorqueUnit);
                        }

                        InsertRow(furtherLoadRow.Rows, "ID_LoadCharacteristic_FurtherLoadPoints_LoadSpeed", additionalLoadPoint.LoadSpeed, UnitGroupId.Rotation, _loadCharacteristicUnits.FurtherLoadPointsLoadSpeedUnit);
                        printableTable.Rows.Add(furtherLoadRow);
                    }
                }
                else
                {
                    // For the curve types, every non-empty additional load point is listed here,
                    // since the input table shows the curve parameters instead.
                    foreach (AdditionalLoadPoint additionalLoadPoint in _loadCharacteristicData.AdditionalLoadPoints.Where((AdditionalLoadPoint x) => !x.IsEmpty))
                    {
                        FurtherLoadRow furtherLoadRow = new FurtherLoadRow
                        {
                            Index = additionalLoadPoint.Index + 1,
                            Rows = new List<ParameterRow>()
                        };
                        if (_loadCharacteristicData.BaseLoadPower.IsEditable)
                        {
                            InsertRow(furtherLoadRow.Rows, "ID_LoadCharacteristic_FurtherLoadPoints_BaseLoad", additionalLoadPoint.BaseLoadPower, UnitGroupId.Power, _loadCharacteristicUnits.FurtherLoadPointsBasePowerUnit);
                        }
                        else
                        {
                            InsertRow(furtherLoadRow.Rows, "ID_LoadCharacteristic_FurtherLoadPoints_BaseLoad", additionalLoadPoint.BaseLoadTorque, UnitGroupId.Torque, _loadCharacteristicUnits.FurtherLoadPointsBaseTorqueUnit);
                        }

                        if (_loadCharacteristicData.OverloadPowerAtMaxLoadSpeed.IsEditable)
                        {
                            InsertRow(furtherLoadRow.Rows, "ID_LoadCharacteristic_FurtherLoadPoints_Overload", additionalLoadPoint.OverloadPower, UnitGroupId.Power, _loadCharacteristicUnits.FurtherLoadPointsOverloadPowerUnit);
                        }
                        else
                        {
                            InsertRow(furtherLoadRow.Rows, "ID_LoadCharacteristic_FurtherLoadPoints_Overload", additionalLoadPoint.OverloadTorque, UnitGroupId.Torque, _loadCharacteristicUnits.FurtherLoadPointsOverloadTorqueUnit);
                        }

                        InsertRow(furtherLoadRow.Rows, "ID_LoadCharacteristic_FurtherLoadPoints_LoadSpeed", additionalLoadPoint.LoadSpeed, UnitGroupId.Rotation, _loadCharacteristicUnits.FurtherLoadPointsLoadSpeedUnit);
                        printableTable.Rows.Add(furtherLoadRow);
                    }
                }

                return printableTable;

                // Same skip rule as the indexed rows: a value with no number that is still valid
                // adds nothing.
                void InsertRow(List<ParameterRow> rows, string name, NullablePinnableDouble value, UnitGroupId unitGroupId, UnitId targetUnit)
                {
                    if (!value.Value.HasValue && value.IsValid)
                    {
                        return;
                    }

                    ParameterRow parameterRow = new ParameterRow
                    {
                        Name = FormatHelper.GetTranslatedText(name, culture),
                        Value = FormatHelper.FormatValueUnit(value.Value, value.Significance, unitGroupId, targetUnit, culture, showUnitText: true)
                    };
                    rows.Add(parameterRow);
                }
            }
            catch (Exception)
            {
                // Any failure while building, such as a missing characteristic, yields no table.
                return null;
            }
        }

        private string GetLoadCharacteristicType(CharacteristicType type)
        {
            // A type missing from the map leaves value at null, which is returned as is.
            _loadCharacteristicTypes.TryGetValue((int)type, out var value);
            return value;
        }

        /// <summary>
        /// Maps each characteristic type, keyed by its integer value, to the translation key for
        /// its name.
        /// </summary>
        private static readonly Dictionary<int, string> _loadCharacteristicTypes = new Dictionary<int, string>
        {
            { (int)CharacteristicType.ConstantTorque, "ID_LoadCharacteristic_ConstantTorque" },
            { (int)CharacteristicType.ConstantPower, "ID_LoadCharacteristic_ConstantPower" },
            { (int)CharacteristicType.LinearTorque, "ID_LoadCharacteristic_LinearTorque" },
            { (int)CharacteristicType.SquareTorque, "ID_LoadCharacteristic_SquareLawTorque" },
            { (int)CharacteristicType.OnlyLoadPoints, "Sizer_ID_LoadCharacteristic_OnlyLoadPoints" }
        };

        /// <summary>
        /// Lists, for each visibility level, the characteristic types for which a curve parameter
        /// row is printed.
        /// </summary>
        private static readonly Dictionary<string, List<CharacteristicType>> _visibilityLevels = new Dictionary<string, List<CharacteristicType>>
        {
            { "L0", new List<CharacteristicType> { CharacteristicType.ConstantPower, CharacteristicType.ConstantTorque, CharacteristicType.LinearTorque, CharacteristicType.SquareTorque } },
            { "L1", new List<CharacteristicType> { CharacteristicType.ConstantPower, CharacteristicType.ConstantTorque } },
            { "L2", new List<CharacteristicType> { CharacteristicType.ConstantPower } },
            { "L3", new List<CharacteristicType> { CharacteristicType.OnlyLoadPoints } }
        };
    }
}
