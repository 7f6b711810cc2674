/*
 * Prepares a load cycle's data for printing: labels, chart data, the segment table, optional
 * values, constant-load inputs and mechanics data. A load cycle is handled in one of three modes:
 * constant load, imported load cycle, or ordinary edited load cycle. When a load is both constant
 * and imported, constant load wins every dispatch. The constructor reads the load cycle's data
 * into properties once, and each public getter later branches on the mode and builds its result
 * from those properties. Missing, invalid or empty data makes most getters return null instead of
 * a partly filled table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Load.Infrastructure;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Load.UI.PrintingNewGen.ProxyClasses;
using Cyravex.Plugin;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.LoadCycle.Constants;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainServices.Interfaces;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.Significance.Compare;
using LoadSegment = Shared.Common.DomainModel.Commons.Load.LoadSegment;

namespace Desktop.Load.UI.PrintingNewGen;

/// <summary>
/// Each getter reads the properties filled at construction. Only IsConstantLoad and
/// IsLoadCycleImport ask the load cycle again on every call.
/// </summary>
public class LoadCycleDataSource : BaseDataSource, ILoadCycleDataSource
{
    private readonly IMechanicalSystemDataSource _mechanicalSystemDataSource;
    private readonly IReadOnlyLoadCycle _loadCycle;
    private readonly ILoadCycleCurveCreator _loadCycleCurveCreator;

    /// <summary>
    /// The discretizer is consulted only by GetChartData, which treats a null discretizer or a null
    /// result as "no chart".
    /// </summary>
    protected internal ILoadDiscretizer _loadDiscretizer;

    /// <summary>
    /// Filled in both modes by FillLoadCycleData, but in constant-load mode only when
    /// TryGetConstantLoadEditorData succeeds; otherwise it stays null.
    /// </summary>
    public LoadCycleData LoadCycleData { get; protected set; }
    /// <summary>
    /// Set only for a load cycle that is not a constant load. It stays null in constant-load mode,
    /// where ConstantLoadEditorUnits is used instead.
    /// </summary>
    public LoadCycleEditorTableUnits LoadCycleUnits { get; private set; }

    /// <summary>
    /// These three constant-load properties are set together, and only when the load is a constant
    /// load and the load cycle hands out its editor data.
    /// </summary>
    public ConstantLoadData ConstantLoadData { get; private set; }
    public ConstantLoadEditorUnits ConstantLoadEditorUnits { get; private set; }
    public ConstantLoadEditorSignificance ConstantLoadEditorSignificance { get; private set; }

    /// <summary>
    /// FillLoadCycleData runs as the last step, after every field is assigned, because it uses
    /// _loadCycle through IsConstantLoad. Data is read only at construction, so a later change to
    /// the load cycle does not reach these properties through this class.
    /// </summary>
    public LoadCycleDataSource(IReadOnlyLoadCycle loadCycle, ILoadDiscretizer loadDiscretizer, ILoadCycleCurveCreator loadCycleCurveCreator, IMechanicalSystemDataSource mechanicalSystemDataSource, IFormatHelper formatHelper, ISizerStatusCalculationService statusCalculationService, ISizerLogging logging) : base(formatHelper, statusCalculationService, logging)
    {
        _loadCycle = loadCycle;
        _mechanicalSystemDataSource = mechanicalSystemDataSource;
        _loadCycleCurveCreator = loadCycleCurveCreator;
        _loadDiscretizer = loadDiscretizer;
        FillLoadCycleData();
    }

    /// <summary>
    /// A null load cycle makes both flags false, so it is treated as an ordinary load cycle whose
    /// data getters then return null.
    /// </summary>
    public bool IsLoadCycleImport => _loadCycle?.IsLoadCycleImport() ?? false;
    public bool IsConstantLoad => _loadCycle?.IsConstantLoad() ?? false;

    /// <summary>
    /// Builds on the base labels and returns null unchanged when the base has none. Otherwise it
    /// wraps them in the label type that matches the mode.
    /// </summary>
    public override GeneralLabelsData GetGeneralLabels(IReadOnlyAccessor accessor)
    {
        var generalLabelsData = base.GetGeneralLabels(accessor);

        if (generalLabelsData is null)
        {
            return generalLabelsData;
        }

        // Only a device accessor gets a group name, taken from the name of its group's parent. Any
        // other accessor leaves GroupName null.
        generalLabelsData.GroupName = accessor is IReadOnlyDevice readOnlyDevice ? readOnlyDevice.GetGroup().GetParent().GetName() : null;

        return GetLabelsData(generalLabelsData);
    }

    /// <summary>
    /// Picks the label type by mode, checking constant load first. A load flagged as both constant
    /// and imported therefore gets ConstantLoadLabels. The base labels are passed into each
    /// constructor so their fields carry over.
    /// </summary>
    private GeneralLabelsData GetLabelsData(GeneralLabelsData baseGeneralLabelsData)
    {
        if (IsConstantLoad) { return new ConstantLoadLabels(baseGeneralLabelsData) { DeviceNameText = FormatHelper.GetTranslatedText("ID_ConstantLoad"), ConstantLoad = FormatHelper.GetTranslatedText("ID_ConstantLoad"), ConstantLoadDataHeader = FormatHelper.GetTranslatedText("ID_ConstantLoad_Data"), InputParameters = FormatHelper.GetTranslatedText("ID_InputParameters") }; }
        if (IsLoadCycleImport) { return new LoadCycleImportLabels(baseGeneralLabelsData) { DeviceNameText = FormatHelper.GetTranslatedText("ID_LoadCycle_Import"), DetailedInformationText = FormatHelper.GetTranslatedText("ID_LoadCycle_Import"), LoadCylceImportData = FormatHelper.GetTranslatedText("ID_LoadCycle_Import_data") }; }
        return new LoadCycleLabels(baseGeneralLabelsData) { DeviceNameText = FormatHelper.GetTranslatedText("ID_LoadCycle"), LoadCycleData = FormatHelper.GetTranslatedText("ID_LoadCycle_LoadCycleData") };
    }

    /// <summary>
    /// Constant-load mode takes the Try path. If it fails, LoadCycleData and all constant-load
    /// properties stay null, and later getters return null or empty results.
    /// </summary>
    private void FillLoadCycleData()
    {
        if (IsConstantLoad)
        {
            // Compared with == true because the null-conditional call yields null when _loadCycle
            // is null, which must count as failure.
            if (_loadCycle?.TryGetConstantLoadEditorData(out var constantLoadData,
                    out var loadCycleData, out var constantLoadDataSignificance) == true)
            {
                ConstantLoadData = constantLoadData;
                LoadCycleData = loadCycleData;
                ConstantLoadEditorSignificance = constantLoadDataSignificance;
                // The units are fetched only after the Try call has succeeded.
                ConstantLoadEditorUnits = _loadCycle.GetConstantLoadEditorUnits();
            }
        }
        else
        {
            // With a null load cycle both assignments become null. The table and optional-data
            // getters then bail out on their null checks.
            LoadCycleData = _loadCycle?.GetLoadCycleData();
            LoadCycleUnits = _loadCycle?.GetLoadCycleEditorTableUnits();
        }
    }

    /// <summary>
    /// Returns null before discretizing unless a valid load exists, and, in constant-load mode,
    /// unless constant-load data was loaded.
    /// </summary>
    public ChartData GetChartData()
    {
        if (LoadCycleData?.Load == null || !LoadCycleData.Load.IsValid || (IsConstantLoad && ConstantLoadData == null))
        {
            return null;
        }

        // The discretizer may be null or return null; both give a null chart rather than an
        // exception.
        var discretizedLoad = _loadDiscretizer?.Calculate();

        if (discretizedLoad == null)
        {
            return null;
        }

        // Only imported load cycles pass their load name to the curve creator. Other modes pass an
        // empty string.
        var loadName = IsLoadCycleImport ? GetLoadName() : string.Empty;

        // The curve creator is not null-checked here, unlike the discretizer.
        return _loadCycleCurveCreator.GetChartData(discretizedLoad.DiscretizedLoad, loadName);
    }

    private string GetLoadName()
    {
        return LoadCycleData?.Load.LoadName ?? string.Empty;
    }

    /// <summary>
    /// Dispatches by mode in the same order as the labels: constant load, then import, then
    /// ordinary load cycle.
    /// </summary>
    public PrintableTableGeneric<ILoadCycleDataRow, LoadCycleTableHeader> GetTableData()
    {
        if (IsConstantLoad)
        {
            return GetConstantLoadTableData();
        }

        return IsLoadCycleImport ? GetLoadCycleImportTableData() : GetLoadCycleTableData();
    }

    /// <summary>
    /// Uses the same mode order as GetTableData, so the segment table and the optional values
    /// always describe the same mode.
    /// </summary>
    public PrintableTable<ParameterRow> GetOptionalTableData()
    {
        if (IsConstantLoad)
        {
            return GetOptionalConstantLoadData();
        }

        return IsLoadCycleImport ? GetOptionalLoadCycleImportData() : GetOptionalLoadCycleData();
    }

    /// <summary>
    /// In constant-load mode the segment table is an empty table with no header or rows. The
    /// constant-load inputs come from GetConstantLoadValues instead. It returns null when the
    /// constant-load data could not be loaded.
    /// </summary>
    private PrintableTableGeneric<ILoadCycleDataRow, LoadCycleTableHeader> GetConstantLoadTableData()
    {
        if (IsConstantLoad && ConstantLoadData == null)
        {
            return null;
        }

        return new PrintableTableGeneric<ILoadCycleDataRow, LoadCycleTableHeader>();
    }

    /// <summary>
    /// Builds one row per segment with unformatted unit groups, since imported data has no editor
    /// units or significances. A missing or invalid load, or zero segments, gives null rather than
    /// a header-only table.
    /// </summary>
    private PrintableTableGeneric<ILoadCycleDataRow, LoadCycleTableHeader> GetLoadCycleImportTableData()
    {
        if (LoadCycleData?.Load == null || !LoadCycleData.Load.IsValid)
        {
            return null;
        }

        // The list is sized to the segment count before the zero check. An empty load still
        // returns null right after.
        var rows = new List<ILoadCycleDataRow>(LoadCycleData.Load.LoadSegments.Count);

        if (LoadCycleData.Load.LoadSegments.Count == 0)
        {
            return null;
        }

        // Section numbers start at 1 and count up per segment; for example, three segments give
        // sections 1, 2 and 3.
        int count = 1;
        foreach (var segment in LoadCycleData.Load.LoadSegments)
        {
            // EndSpeed is multiplied by 60 before formatting, the same factor the speed-limit
            // checks apply. AccelerationType is the enum member's name, which Enum.GetName returns
            // as null for a value that is not a defined member. TorqueOff is true only for the
            // TorqueOff pause type.
            rows.Add(new LoadCycleImportDataRow
            {
                Section = (count++).ToString(),
                Duration = FormatHelper.FormatValueUnit(new NumericOutputValue(segment.Duration, default(UnitGroupId))),
                EndSpeed = FormatHelper.FormatValueUnit(new NumericOutputValue(segment.EndSpeed * 60, default(UnitGroupId))),
                TotalStartTorque = FormatHelper.FormatValueUnit(new NumericOutputValue(segment.StartEffect, default(UnitGroupId))),
                TotalEndTorque = FormatHelper.FormatValueUnit(new NumericOutputValue(segment.EndEffect, default(UnitGroupId))),
                AccelerationType = Enum.GetName(typeof(AccelerateProgressType), segment.AccelRun),
                StartAcceleration = FormatHelper.FormatValueUnit(new NumericOutputValue(segment.StartAcceleration, default(UnitGroupId))),
                EndAcceleration = FormatHelper.FormatValueUnit(new NumericOutputValue(segment.EndAcceleration, default(UnitGroupId))),
                MassInertia = FormatHelper.FormatValueUnit(new NumericOutputValue(segment.MaxInertia, default(UnitGroupId))),
                TorqueOff = segment.PauseType == PauseType.TorqueOff
            });
        }

        // The headers fill the total-torque columns, matching the TotalStartTorque and
        // TotalEndTorque values in the rows, and carry no unit text.
        var printableTable = new PrintableTableGeneric<ILoadCycleDataRow, LoadCycleTableHeader>
        {
            HeaderText = FormatHelper.GetTranslatedText("ID_Printing_LoadCycleImport_CurveData"),
            Headers = new LoadCycleTableHeader
            {
                Section = FormatHelper.GetTranslatedText("ID_LoadCycleImport_Table_Section"),
                Duration = FormatHelper.GetTranslatedText("ID_LoadCycleImport_Table_Duration"),
                EndSpeed = FormatHelper.GetTranslatedText("ID_LoadCycleImport_Table_EndSpeed"),
                TotalStartTorque = FormatHelper.GetTranslatedText("ID_LoadCycleImport_Table_TotalStartTorque"),
                TotalEndTorque = FormatHelper.GetTranslatedText("ID_LoadCycleImport_Table_TotalEndTorque"),
                AccelerationType = FormatHelper.GetTranslatedText("ID_LoadCycleImport_Table_AccelerationType"),
                StartAcceleration = FormatHelper.GetTranslatedText("ID_LoadCycleImport_Table_StartAcceleration"),
                EndAcceleration = FormatHelper.GetTranslatedText("ID_LoadCycleImport_Table_EndAcceleration"),
                MassInertia = FormatHelper.GetTranslatedText("ID_LoadCycleImport_Table_MassInertia"),
                TorqueOff = FormatHelper.GetTranslatedText("ID_LoadCycleImport_Table_TorqueOff")
            },
            Rows = rows
        };
        return printableTable;
    }

    /// <summary>
    /// Builds the editor's segment table with units and significances, and flags each row that
    /// exceeds the editor's speed or acceleration limits. Any NullReferenceException while building
    /// gives null instead of a partial table.
    /// </summary>
    private PrintableTableGeneric<ILoadCycleDataRow, LoadCycleTableHeader> GetLoadCycleTableData()
    {
        try
        {
            // LoadCycleUnits is required because every header and value below uses its units.
            if (_loadCycle == null || LoadCycleData?.Load == null || !LoadCycleData.Load.IsValid || LoadCycleUnits == null)
            {
                return null;
            }

            // Zero segments give null, so no header-only table is printed.
            if (LoadCycleData.Load.LoadSegments.Count == 0)
            {
                return null;
            }

            // May be null; the warning checks below then leave both flags false.
            var validationLimits = _loadCycle.GetLoadCycleEditorMaxLimits();

            // Apart from Section and TorqueOff, each header carries its translated name and the
            // editor unit through GetHeaderItem. These headers fill the static-torque columns,
            // where the import table fills the total-torque ones.
            var printableTable = new PrintableTableGeneric<ILoadCycleDataRow, LoadCycleTableHeader>
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_CurveData"),
                Headers = new LoadCycleTableHeader
                {
                    Section = FormatHelper.GetTranslatedText("ID_LoadCycleImport_Table_Section"),
                    Duration = GetHeaderItem("ID_LoadCycle_Table_Duration", LoadCycleUnits.DurationUnit),
                    EndSpeed = GetHeaderItem("ID_LoadCycle_Table_EndSpeed", LoadCycleUnits.EndSpeedUnit),
                    StaticStartTorque = GetHeaderItem("ID_LoadCycle_Table_StaticStartTorque", LoadCycleUnits.StartTorqueUnit),
                    StaticEndTorque = GetHeaderItem("ID_LoadCycle_Table_StaticEndTorque", LoadCycleUnits.EndTorqueUnit),
                    StartAcceleration = GetHeaderItem("ID_LoadCycle_Table_StartAcceleration", LoadCycleUnits.StartAccelerationUnit),
                    EndAcceleration = GetHeaderItem("ID_LoadCycle_Table_EndAcceleration", LoadCycleUnits.EndAccelerationUnit),
                    MassInertia = GetHeaderItem("ID_LoadCycle_Table_MassInertia", LoadCycleUnits.MassInertiaUnit),
                    TorqueOff = FormatHelper.GetTranslatedText("ID_LoadCycleImport_Table_TorqueOff")
                }
            };

            // Rows are numbered from i + 1, so the first segment is section 1.
            for (int i = 0; i < LoadCycleData.Load.LoadSegments.Count; i++)
            {
                // The significance list can be shorter than the segment list. Segments without a
                // matching entry use a freshly constructed Significances; for example, with 3
                // segments and 2 entries, the third row uses the new object.
                var significance = new Shared.Load.DomainModel.LoadCycle.DomainObjects.Significances();
                if (LoadCycleData.Load.Significances.Count > i)
                {
                    significance = LoadCycleData.Load.Significances[i];
                }
                var segment = LoadCycleData.Load.LoadSegments[i];

                // Each value is formatted from its internal unit into the unit chosen in the
                // editor, using that segment's significance. Torque values come from the static
                // start and end effects.
                var rowData = new LoadCycleDataRow()
                {
                    Duration = FormatHelper.FormatValueUnit(segment.Duration, significance.DurationSignificance, UnitId.time, LoadCycleUnits.DurationUnit),
                    EndAcceleration = FormatHelper.FormatValueUnit(segment.EndAcceleration, significance.EndAccelerationSignificance, UnitId.acceleration, LoadCycleUnits.EndAccelerationUnit),
                    EndSpeed = FormatHelper.FormatValueUnit(segment.EndSpeed, significance.EndSpeedSignificance, UnitId.rotationfrequency_s, LoadCycleUnits.EndSpeedUnit),
                    TorqueOff = segment.PauseType == PauseType.TorqueOff,
                    MassInertia = FormatHelper.FormatValueUnit(segment.MaxInertia, significance.MassInertiaSignificance, UnitId.moi, LoadCycleUnits.MassInertiaUnit),
                    Section = (i + 1).ToString(),
                    StartAcceleration = FormatHelper.FormatValueUnit(segment.StartAcceleration, significance.StartAccelerationSignificance, UnitId.acceleration, LoadCycleUnits.StartAccelerationUnit),
                    StaticEndTorque = FormatHelper.FormatValueUnit(segment.EndEffectStatic, significance.EndTorqueSignificance, UnitId.torque, LoadCycleUnits.EndTorqueUnit),
                    StaticStartTorque = FormatHelper.FormatValueUnit(segment.StartEffectStatic, significance.StartTorqueSignificance, UnitId.torque, LoadCycleUnits.StartTorqueUnit),
                };

                // The end speed is multiplied by 60 before comparison with SpeedLimit; for
                // example, an EndSpeed of 25 is compared as 1500. The warning stays false when
                // there are no limits or no speed limit.
                rowData.HasSpeedWarning = validationLimits?.SpeedLimit != null && Siemens.Sizer.Significance.Compare.Double.IsGreater(segment.EndSpeed * 60, validationLimits.SpeedLimit.Value);
                // Flags the row when the absolute start or end acceleration is greater than the
                // limit, so a braking value of -12 against a limit of 10 is flagged. Without
                // limits, or without an acceleration limit, the flag is false.
                rowData.HasAccelerationWarning = validationLimits != null && ((validationLimits.AccelerationLimit != null && (Siemens.Sizer.Significance.Compare.Double.IsGreater(Math.Abs(segment.StartAcceleration), validationLimits.AccelerationLimit.Value) || Siemens.Sizer.Significance.Compare.Double.IsGreater(Math.Abs(segment.EndAcceleration), validationLimits.AccelerationLimit.Value))));
                printableTable.Rows.Add(rowData);
            }

            return printableTable;
        }
        catch (NullReferenceException)
        {
            return null;
        }
    }

    /// <summary>
    /// Lists additional inertia, the brake friction setting and the editor's speed and acceleration
    /// limits. The limit rows carry a warning when any segment exceeds them.
    /// </summary>
    private PrintableTable<ParameterRow> GetOptionalLoadCycleData()
    {
        if (_loadCycle == null || LoadCycleData?.Load == null || !LoadCycleData.Load.IsValid || LoadCycleUnits == null)
        {
            return null;
        }

        try
        {
            // Limits may be null. The two limit rows then pass null values to the formatter, and
            // both warnings are false.
            var limits = _loadCycle.GetLoadCycleEditorMaxLimits();

            // True when at least one segment's end speed, times 60, is greater than the speed
            // limit, using the same scaling as the per-row flag.
            var isSpeedWarning = limits != null && LoadCycleData.Load.LoadSegments.Any(s =>
                limits.SpeedLimit != null && s.EndSpeed * 60 > limits.SpeedLimit);
            var isAccelerationWarning = limits != null && LoadCycleData.Load.LoadSegments.Any(s =>
            {
                return limits.AccelerationLimit != null && Math.Abs(s.StartAcceleration) > (limits.AccelerationLimit ?? double.MaxValue) || Math.Abs(s.EndAcceleration) > (limits.AccelerationLimit ?? double.MaxValue);
            });

            // The first argument of each LoadCycleValueRow is the untranslated text key, passed
            // next to its translated name. The brake row prints the converted boolean as its
            // string form.
            var optionalData = new PrintableTable<ParameterRow>
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Optional_Values"),
                Rows = new List<ParameterRow>
                {
                    new LoadCycleValueRow("ID_Additional_Inertia_Relation_Motor",FormatHelper.GetTranslatedText("ID_Additional_Inertia_Relation_Motor"), FormatHelper.FormatValueUnit(LoadCycleData.Load.AdditionalInertiaMotorSide, 3, UnitId.moi, LoadCycleUnits.AdditionalInertiaUnit,true, null)),
                    new LoadCycleValueRow("ID_Enable_Break", FormatHelper.GetTranslatedText("ID_Enable_Break"), Convert.ToBoolean(LoadCycleData.Load.FrictionInBreak).ToString()),
                    new LoadCycleValueRow("ID_LoadCycle_MaxSpeed",FormatHelper.GetTranslatedText("ID_LoadCycle_MaxSpeed"), FormatHelper.FormatValueUnit(limits?.SpeedLimit, 3, UnitId.rotationfrequency, LoadCycleUnits.SpeedLimitUnit,true, null), isSpeedWarning),
                    new LoadCycleValueRow("ID_LoadCycle_MaxAcceleration", FormatHelper.GetTranslatedText("ID_LoadCycle_MaxAcceleration"), FormatHelper.FormatValueUnit(limits?.AccelerationLimit, 3, UnitId.acceleration, LoadCycleUnits.AccelerationLimitUnit,true, null), isAccelerationWarning)
                }
            };

            return optionalData;
        }
        catch (NullReferenceException)
        {
            return null;
        }
    }

    /// <summary>
    /// Imported load cycles get only the additional inertia, as a plain coefficient, and the brake
    /// setting. There are no limit rows, because imported data has no editor limits.
    /// </summary>
    private PrintableTable<ParameterRow> GetOptionalLoadCycleImportData()
    {
        if (_loadCycle == null || LoadCycleData?.Load == null || !LoadCycleData.Load.IsValid)
        {
            return null;
        }

        var optionalData = new PrintableTable<ParameterRow>
        {
            HeaderText = FormatHelper.GetTranslatedText("ID_Optional_Values"),
            Rows = new List<ParameterRow>
            {
                new ParameterRow{Name = FormatHelper.GetTranslatedText("ID_Additional_Inertia_Relation_Motor"), Value = FormatHelper.FormatValueUnit(new NumericOutputValue(LoadCycleData.Load.AdditionalInertiaMotorSide, UnitGroupId.Coefficient))} ,
                new ParameterRow{Name = FormatHelper.GetTranslatedText("ID_Enable_Break"), Value = Convert.ToBoolean(LoadCycleData.Load.FrictionInBreak).ToString()}
            }
        };

        return optionalData;
    }

    /// <summary>
    /// There is no guard here: a missing load passes a null value to the formatter. Missing
    /// constant-load units fall back to UnitId.moi as the display unit.
    /// </summary>
    private PrintableTable<ParameterRow> GetOptionalConstantLoadData()
    {
        var optionalData = new PrintableTable<ParameterRow>
        {
            HeaderText = FormatHelper.GetTranslatedText("ID_Optional_Values"),
            Rows = new List<ParameterRow> {
                new ParameterRow{
                    Name = FormatHelper.GetTranslatedText("ID_Additional_Inertia_Relation_Motor"),
                    Value = FormatHelper.FormatValueUnit(LoadCycleData?.Load?.AdditionalInertiaMotorSide, 3, UnitId.moi,
                        ConstantLoadEditorUnits?.AdditionalInertiaUnit ?? UnitId.moi, true, null)
                },
            }
        };

        return optionalData;
    }

    /// <summary>
    /// Returns the power, torque and speed inputs of a constant load, each in its editor unit and
    /// significance. Null means not a constant load, or missing significances or units.
    /// </summary>
    public PrintableTable<ParameterRow> GetConstantLoadValues()
    {
        if (!IsConstantLoad)
        {
            return null;
        }

        // Significances and units are checked before the try block because every row dereferences
        // them directly.
        if (ConstantLoadEditorSignificance == null || ConstantLoadEditorUnits == null)
        {
            return null;
        }

        try
        {
            var constantLoadValues = new PrintableTable<ParameterRow>();
            // Without constant-load data, the table is returned with no header and no rows rather
            // than null.
            if (ConstantLoadData != null)
            {
                constantLoadValues.HeaderText = FormatHelper.GetTranslatedText("ID_InputParameters");
                constantLoadValues.Rows = new List<ParameterRow> {
                    new ParameterRow{
                        // Power is formatted by UnitId, while torque and speed below pass
                        // UnitGroupId, so they use FormatValueUnit overloads that take a unit
                        // group.
                        Name = FormatHelper.GetTranslatedText("ID_ConstantLoad_Power"),
                        Value = FormatHelper.FormatValueUnit(ConstantLoadData?.Power,
                            ConstantLoadEditorSignificance.PowerSignificance, UnitId.power,
                            ConstantLoadEditorUnits.PowerUnit, true, null)
                    },
                    new ParameterRow{
                        Name = FormatHelper.GetTranslatedText("ID_ConstantLoad_Torque"),
                        Value = FormatHelper.FormatValueUnit(ConstantLoadData?.Torque,
                            ConstantLoadEditorSignificance.TorqueSignificance, UnitGroupId.Torque,
                            ConstantLoadEditorUnits.TorqueUnit, true, null)
                    },
                    new ParameterRow{
                        Name = FormatHelper.GetTranslatedText("ID_ConstantLoad_Speed"),
                        Value = FormatHelper.FormatValueUnit(ConstantLoadData?.Speed,
                            ConstantLoadEditorSignificance.SpeedSignificance, UnitGroupId.Speed,
                            ConstantLoadEditorUnits.SpeedUnit, true, null)
                    },
                };
            }
            return constantLoadValues;
        }
        catch (NullReferenceException)
        {
            return null;
        }
    }

    public MechanicsData GetMechanicsData()
    {
        // Delegates to the mechanical-system data source, which is used without a null check.
        return _mechanicalSystemDataSource.GetMechanicsData();
    }

    /// <summary>
    /// Puts the unit on its own line below the translated caption; for example, a key translated as
    /// Duration with unit text s gives "Duration \n[ s ]".
    /// </summary>
    private string GetHeaderItem(string key, UnitId unit)
    {
        return $"{FormatHelper.GetTranslatedText(key)} \n[ {FormatHelper.GetUnitText(unit)} ]";
    }

    //Workaround damit das Interface richtig zuordnet
    TableData IBaseDataSource.GetPropertiesData(IReadOnlyAccessor accessor)
    {
        // Explicit interface implementation that forwards to the base class, so calls through
        // IBaseDataSource reach BaseDataSource.GetPropertiesData.
        return base.GetPropertiesData(accessor);
    }

    //Workaround damit das Interface richtig zuordnet
    OverallState IBaseDataSource.GetOverallState(IReadOnlyAccessor accessor)
    {
        // Forwards to the base class so the interface call resolves to
        // BaseDataSource.GetOverallState.
        return base.GetOverallState(accessor);
    }
}
