/*
 * Collects the data for a spindle report: the general labels, the mechanics section and the
 * additional load points split over two printed columns. The constructor builds a
 * mechanical-systems data source from the same inputs. It then reads the validated load
 * characteristic and the editor units from the load group once. Every later call uses those two
 * cached fields. The column methods list only the non-empty load points. The left column takes the
 * first half, rounded up, and the right column takes the rest.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Load.UI.PrintingNewGen;
using Cyravex.Plugin;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateMechanicalSystem;
using Shared.Load.ApplicationServices.LoadCharacteristic.VS_ValidateLoadCharacteristic;
using Shared.Load.DomainModel.LoadCharacteristic.DomainObjects;
using Shared.Load.DomainServices.Interfaces;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.UnitHandling.Ids;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Load.Infrastructure.PrintingNewGen;

public class SpindleDataSource : BaseDataSource, ISpindleDataSource
{
    private readonly IReadOnlyLoadGroup _loadGroup;
    private readonly ILoadDistributionSettings _loadDistributionSettings;
    /// <summary>
    /// Set only in FillLoadCharacteristic. It is present whenever the load group has a load cycle,
    /// even when validation has not finished.
    /// </summary>
    private LoadCharacteristicEditorUnits? _loadCharacteristicUnits;
    /// <summary>
    /// Set only when a load cycle exists, validation is Done and a result is returned. Otherwise it
    /// stays null and both load-point columns print empty.
    /// </summary>
    private LoadCharacteristicData? _loadCharacteristicData;

    public SpindleDataSource(IReadOnlyLoadGroup loadGroup,
        ILoadDistributionSettings loadDistributionSettings,
        IFormatHelper formatHelper,
        ISizerStatusCalculationService statusCalculationService,
        IServiceBase<CalculateMechanicalSystemInput, CalculateMechanicalSystemResult> calculateMechanicalSystem,
        IMechanicalSystemCalculator mechanicalSystemCalculator,
        ISizerLogging logging)
        : base(formatHelper,
            statusCalculationService,
            logging)
    {
        _loadGroup = loadGroup;
        _loadDistributionSettings = loadDistributionSettings;
        MechanicalSystemDataSource = new MechanicalSystemsDataSource(loadGroup,
            loadDistributionSettings,
            formatHelper,
            statusCalculationService,
            calculateMechanicalSystem,
            mechanicalSystemCalculator,
            logging);
        // This must run after _loadGroup is assigned, because it reads the load cycle and the
        // validation result from that field.
        FillLoadCharacteristic();
    }

    public override GeneralLabelsData GetGeneralLabels(IReadOnlyAccessor accessor)
    {
        var labels = base.GetGeneralLabels(accessor);
        if (labels != null)
        {
            // For gantry or main/sub settings the name comes from one level higher in the
            // hierarchy, the grandparent of the device's group. If the accessor is not a device,
            // the name is null.
            var groupName = _loadDistributionSettings.IsGantry() || _loadDistributionSettings.IsMainSub()
                ? (accessor as IReadOnlyDevice)?.GetGroup().GetParent().GetParent().GetName()
                : (accessor as IReadOnlyDevice)?.GetGroup().GetParent().GetName();

            labels.GroupName = groupName;

            labels.DetailedInformationText = FormatHelper.GetTranslatedText("ID_Printing_Overview_Header_Mechanics") ?? "";

            // Unlike the header text, this value has no empty-string fallback, so it can be null.
            labels.SpecialProductPropertiesText = FormatHelper.GetTranslatedText("ID_ObjectsEditor");
        }

        return labels;
    }

    public IMechanicalSystemDataSource MechanicalSystemDataSource { get; }

    public PrintableTable<LoadPointRow> GetLeftColumnLoadPoints()
    {
        var table = new PrintableTable<LoadPointRow>
        {
            HeaderText = FormatHelper.GetTranslatedText("Sizer_ID_LoadCharacteristic_LoadPoints_Label"),
            Rows = new List<LoadPointRow>()
        };

        if (_loadCharacteristicData == null)
        {
            return table;
        }

        var nonEmptyAdditionalLoadPoints = _loadCharacteristicData.AdditionalLoadPoints.Where(x => !x.IsEmpty).ToList();

        // This is half the count rounded up, so the left column gets the extra point. For example,
        // 5 points give 2 + 1 = 3 on the left (indices 0 to 2) and 2 on the right (indices 3 and
        // 4).
        var leftColumnLength = (nonEmptyAdditionalLoadPoints.Count / 2) + (nonEmptyAdditionalLoadPoints.Count % 2);

        for (var i = 0; i < leftColumnLength; i++)
        {
            AddLoadPointData(nonEmptyAdditionalLoadPoints, i, table);
        }

        return table;
    }

    public PrintableTable<LoadPointRow> GetRightColumnLoadPoints()
    {
        var table = new PrintableTable<LoadPointRow>
        {
            HeaderText = FormatHelper.GetTranslatedText("Sizer_ID_LoadCharacteristic_LoadPoints_Label"),
            Rows = new List<LoadPointRow>()
        };

        if (_loadCharacteristicData == null)
        {
            return table;
        }

        var nonEmptyAdditionalLoadPoints = _loadCharacteristicData.AdditionalLoadPoints.Where(x => !x.IsEmpty).ToList();

        var leftColumnLength = (nonEmptyAdditionalLoadPoints.Count / 2) + (nonEmptyAdditionalLoadPoints.Count % 2);

        // Starts where the left column stops, so each non-empty point appears in exactly one
        // column.
        for (var i = leftColumnLength; i < nonEmptyAdditionalLoadPoints.Count; i++)
        {
            AddLoadPointData(nonEmptyAdditionalLoadPoints, i, table);
        }

        return table;
    }

    /// <summary>
    /// Adds one table row per load point, holding a base-load row, an overload row and a load-speed
    /// row. If the data or the units are missing, the row is built but never added.
    /// </summary>
    private void AddLoadPointData(List<AdditionalLoadPoint> nonEmptyAdditionalLoadPoints, int i, PrintableTable<LoadPointRow> result)
    {
        var additionalLoadPoint = nonEmptyAdditionalLoadPoints[i];

        var eachLoadPointData = new LoadPointRow
        {
            Index = additionalLoadPoint.Index + 1,
            Rows = new List<ParameterRow>()
        };

        if (_loadCharacteristicData == null)
        {
            return;
        }

        if (_loadCharacteristicUnits == null)
        {
            return;
        }

        // The editable flag on the characteristic chooses how each point is shown. An editable
        // base power prints the point's base value as power; otherwise it prints as torque, each
        // in its own editor unit.
        if (_loadCharacteristicData.BaseLoadPower.IsEditable)
        {
            InsertRow(eachLoadPointData.Rows, "ID_LoadCharacteristic_FurtherLoadPoints_BaseLoad", additionalLoadPoint.BaseLoadPower, UnitGroupId.Power, _loadCharacteristicUnits.FurtherLoadPointsBasePowerUnit);
        }
        else
        {
            InsertRow(eachLoadPointData.Rows, "ID_LoadCharacteristic_FurtherLoadPoints_BaseLoad", additionalLoadPoint.BaseLoadTorque, UnitGroupId.Torque, _loadCharacteristicUnits.FurtherLoadPointsBaseTorqueUnit);
        }

        // The same choice applies to overload, using the editable state of the overload power at
        // maximum load speed.
        if (_loadCharacteristicData.OverloadPowerAtMaxLoadSpeed.IsEditable)
        {
            InsertRow(eachLoadPointData.Rows, "ID_LoadCharacteristic_FurtherLoadPoints_Overload", additionalLoadPoint.OverloadPower, UnitGroupId.Power,
                _loadCharacteristicUnits.FurtherLoadPointsOverloadPowerUnit);
        }
        else
        {
            InsertRow(eachLoadPointData.Rows, "ID_LoadCharacteristic_FurtherLoadPoints_Overload", additionalLoadPoint.OverloadTorque, UnitGroupId.Torque,
                _loadCharacteristicUnits.FurtherLoadPointsOverloadTorqueUnit);
        }

        InsertRow(eachLoadPointData.Rows, "ID_LoadCharacteristic_FurtherLoadPoints_LoadSpeed", additionalLoadPoint.LoadSpeed, UnitGroupId.Speed,
            _loadCharacteristicUnits.FurtherLoadPointsLoadSpeedUnit);

        result.Rows.Add(eachLoadPointData);
    }

    private void InsertRow(List<ParameterRow> list, string name, NullablePinnableDouble value, UnitGroupId unitGroupId, UnitId targetUnit)
    {
        // A missing value that is still valid is left out. A missing value that is marked invalid
        // still gets a row, with a null value passed to the formatter.
        if (value.Value is null && value.IsValid)
        {
            return;
        }

        var row = new ParameterRow
        {
            Name = FormatHelper.GetTranslatedText(name),
            Value = FormatHelper.FormatValueUnit(value.Value, value.Significance, unitGroupId, targetUnit, true, null)
        };

        list.Add(row);
    }

    protected void FillLoadCharacteristic()
    {
        if (_loadGroup == null)
        {
            return;
        }

        var loadCycle = _loadGroup.GetLoadCycle();
        ValidateLoadCharacteristicResult? validateLoadCharacteristicResult = null;

        // The validation result is read only once validation is Done. Before that, the load
        // characteristic data stays null.
        if (loadCycle != null && _loadGroup.GetLoadCharacteristicsValidationState() == ValidationState.Done)
        {
            validateLoadCharacteristicResult = _loadGroup.GetValidateLoadCharacteristicsResult();
        }

        if (validateLoadCharacteristicResult != null)
        {
            _loadCharacteristicData = validateLoadCharacteristicResult.LoadCharacteristic;
        }

        // The units depend only on the load cycle, not on validation, so they can be filled while
        // the data is not.
        if (loadCycle != null)
        {
            _loadCharacteristicUnits = loadCycle.GetLoadCharacteristicEditorUnits();
        }
    }
}
