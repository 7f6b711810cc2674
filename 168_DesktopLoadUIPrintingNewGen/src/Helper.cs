/*
 * Turns a mechanical system definition, its calculated parameter values and a transmission into
 * printable report sections: a mechanics parameter list, two styles of gear table and an
 * objects-editor table. GetMechanicsParameters picks a builder by the system's name. Each builder
 * finds definitions by name in the MechanicalSystemDefinition, finds the matching calculated value
 * by the same name, takes the unit from unitList or else the definition's default, and renders the
 * result through GetParameterRow or GetInertiaParameterRow. The transmission methods read the
 * first two (or first and last) transmission elements, use a default transmission when none is
 * given, and format each gear parameter through GetGearValueString. All visible text and unit
 * formatting goes through IFormatHelper, and the static name arrays are the only class-level data.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateMechanicalSystem;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.Infrastructure.PropertySetters;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Load.UI.PrintingNewGen;

internal static class Helper
{
    /// <summary>
    /// Conveyor parameter names in print order; GetConveyorParams turns each into its own row after
    /// the summed mass row.
    /// </summary>
    private static string[] ConveyorMechanicsParameters = ["DiameterDrive", "Angle", "Efficiency", "FrictionCoefficient"];

    /// <summary>
    /// GetBallScrewParams reads these by index: 0 is a single row, 1+2 and 3+4 are merged into
    /// combined rows, and 5 and 6 are single rows. Reordering the array changes which parameters
    /// share a row.
    /// </summary>
    private static string[] BallScrewParameters =
    [
        "SpindleMomentOfInertia", "SpindleDiameter", "SpindleLength", "LeadscrewPitch", "Angle", "Efficiency", "FrictionCoefficient"
    ];

    /// <summary>
    /// GetRotaryTableParams reads these by index: 0+1 and 2+3 are merged pairs, and 4 through 7 are
    /// single rows.
    /// </summary>
    private static string[] RotaryTableParameters =
    [
        "CenterOfMassPolarDistance", "CenterOfMassPolarAngle", "StartingAngularPosition", "TiltingAngle", "TotalMass", "TotalInertia",
        "FrictionTorque", "Efficiency"
    ];

    /// <summary>
    /// LinearFeeder parameter names, printed one row each after the summed mass row.
    /// </summary>
    private static string[] LinearFeederParameters = ["Angle", "FrictionForce", "FrictionCoefficient"];

    /// <summary>
    /// Always returns a list with exactly one section under the translated mechanics header, even
    /// if that section has no rows. The name comparison is exact and case-sensitive. Any name other
    /// than BallScrew, RotaryTable or LinearFeeder, null included, falls through to the conveyor
    /// layout.
    /// </summary>
    internal static List<DataRowList<ParameterRow>> GetMechanicsParameters(MechanicalSystemDefinition mechanicalSystemDefinition,
        CalculateMechanicalSystemResult calculationResult, Dictionary<string, UnitId> unitList, IFormatHelper formatHelper)
    {
        var rows = new DataRowList<ParameterRow>()
        {
            HeaderText = formatHelper.GetTranslatedText("ID_Printing_Overview_Header_Mechanics"),
            DataRows = []
        };
        var mechanicsParameters = new List<DataRowList<ParameterRow>>();

        if (mechanicalSystemDefinition.Name == "BallScrew")
        {
            // calculationResult.Parameters is read without a null check, so callers of this method
            // must pass a calculation result. GetAllMechanicsParameters does tolerate null.
            var parameters = GetBallScrewParams(mechanicalSystemDefinition, calculationResult.Parameters, unitList, formatHelper);
            // BallScrew, LinearFeeder and conveyor lists always start with the mass row, which
            // GetAllMassRow never returns as null. Only the RotaryTable list, which has no mass
            // row, can actually come back empty.
            if (parameters.Any())
            {
                rows.DataRows.AddRange(parameters);
            }
        }
        else if (mechanicalSystemDefinition.Name == "RotaryTable")
        {
            var parameters = GetRotaryTableParams(mechanicalSystemDefinition, calculationResult.Parameters, unitList, formatHelper);

            if (parameters.Any())
            {
                rows.DataRows.AddRange(parameters);
            }
        }
        else if (mechanicalSystemDefinition.Name == "LinearFeeder")
        {
            var parameters = GetLinearFeederParams(mechanicalSystemDefinition, calculationResult.Parameters, unitList, formatHelper);

            if (parameters.Any())
            {
                rows.DataRows.AddRange(parameters);
            }
        }
        else
        {
            var parameters = GetConveyorParams(mechanicalSystemDefinition, calculationResult.Parameters, unitList, formatHelper);

            if (parameters.Any())
            {
                rows.DataRows.AddRange(parameters);
            }
        }

        // The section is added even when DataRows stayed empty, so the printout still shows the
        // header.
        mechanicsParameters.Add(rows);
        return mechanicsParameters;
    }

    /// <summary>
    /// Generic alternative to GetMechanicsParameters. It gives one row per definition parameter in
    /// definition order, with no merged pairs, no mass sum and no fixed inertia unit. A null
    /// calculationResult or null Parameters gives a section with only its header.
    /// </summary>
    internal static List<DataRowList<ParameterRow>> GetAllMechanicsParameters(MechanicalSystemDefinition mechanicalSystemDefinition,
        CalculateMechanicalSystemResult calculationResult, Dictionary<string, UnitId> unitList, IFormatHelper formatHelper)
    {
        var rows = new DataRowList<ParameterRow>()
        {
            HeaderText = formatHelper.GetTranslatedText("ID_Printing_Overview_Header_Mechanics"),
            DataRows = []
        };
        var mechanicsParameters = new List<DataRowList<ParameterRow>>();
        foreach (var parameter in mechanicalSystemDefinition.Parameters)
        {
            // A unit chosen in unitList (keyed by parameter name) wins; otherwise the definition's
            // default unit is used.
            if (!unitList.TryGetValue(parameter.Name, out var unitId))
            {
                unitId = parameter.DefaultUnitId;
            }

            // If two calculated values share a name, the first one is used.
            var parameterValue = calculationResult?.Parameters?.FirstOrDefault(x => x.Name == parameter.Name);
            // A parameter with no calculated entry is left out here. An entry that exists but
            // whose Value is null still produces a row reading "not available" through
            // GetParameterRow.
            if (TryGetParameterRow(parameter, parameterValue, unitId, formatHelper, out var parameterRow))
            {
                rows.DataRows.Add(parameterRow);
            }
        }

        mechanicsParameters.Add(rows);
        return mechanicsParameters;
    }

    /// <summary>
    /// Wraps GetParameterRow in the Try pattern. On false the out value is a new empty
    /// ParameterRow, not null. GetParameterRow in this class always returns a row, so false in
    /// practice means parameterValue was null.
    /// </summary>
    private static bool TryGetParameterRow(ParameterDefinition parameterDefinition, ParameterValue? parameterValue, UnitId unitId,
        IFormatHelper formatHelper, out ParameterRow parameterRow)
    {
        parameterRow = new ParameterRow();
        if (parameterValue == null)
        {
            return false;
        }

        var row = GetParameterRow(parameterDefinition, parameterValue, unitId, formatHelper);
        if (row != null)
        {
            parameterRow = row;
        }

        return row != null;
    }

    /// <summary>
    /// Row order is summed mass, spindle inertia, diameter/length, pitch/angle, efficiency, then
    /// friction coefficient. Any row whose definition is missing is dropped. For a merged pair, one
    /// missing definition drops both halves; for example, with no SpindleLength definition, the
    /// diameter is not printed either.
    /// </summary>
    internal static IEnumerable<ParameterRow> GetBallScrewParams(MechanicalSystemDefinition mechanicalSystemDefinition,
        IEnumerable<ParameterValue> paramList, Dictionary<string, UnitId> unitList, IFormatHelper formatHelper)
    {
        var rows = new List<ParameterRow>();

        // When the definition has no mass parameters this is a "not available" row rather than
        // null, so the ball screw list always starts with a mass row.
        var row = GetAllMassRow(mechanicalSystemDefinition, paramList, unitList, formatHelper);
        if (row != null)
        {
            rows.Add(row);
        }

        row = GetParameterRowByName(BallScrewParameters[0], mechanicalSystemDefinition, paramList, unitList, formatHelper);
        if (row != null)
        {
            rows.Add(row);
        }

        // The named arguments name1 and name2 select the two-name overload, which merges both rows
        // into one.
        row = GetParameterRowByName(name1: BallScrewParameters[1], name2: BallScrewParameters[2], mechanicalSystemDefinition,
            paramList, unitList, formatHelper);
        if (row != null)
        {
            rows.Add(row);
        }

        row = GetParameterRowByName(name1: BallScrewParameters[3], name2: BallScrewParameters[4], mechanicalSystemDefinition,
            paramList, unitList, formatHelper);
        if (row != null)
        {
            rows.Add(row);
        }

        row = GetParameterRowByName(BallScrewParameters[5], mechanicalSystemDefinition, paramList, unitList, formatHelper);
        if (row != null)
        {
            rows.Add(row);
        }

        row = GetParameterRowByName(BallScrewParameters[6], mechanicalSystemDefinition, paramList, unitList, formatHelper);
        if (row != null)
        {
            rows.Add(row);
        }

        return rows;
    }

    /// <summary>
    /// Unlike the other layouts, this one has no summed mass row; TotalMass is printed as an
    /// ordinary single parameter at index 4.
    /// </summary>
    internal static IEnumerable<ParameterRow> GetRotaryTableParams(MechanicalSystemDefinition mechanicalSystemDefinition,
        IEnumerable<ParameterValue> paramList, Dictionary<string, UnitId> unitList, IFormatHelper formatHelper)
    {
        var rows = new List<ParameterRow>();

        // Center-of-mass distance and angle share one row, and the next call merges starting angle
        // and tilt the same way.
        var row = GetParameterRowByName(name1: RotaryTableParameters[0], RotaryTableParameters[1], mechanicalSystemDefinition,
            paramList, unitList, formatHelper);
        if (row != null)
        {
            rows.Add(row);
        }

        row = GetParameterRowByName(name1: RotaryTableParameters[2], RotaryTableParameters[3], mechanicalSystemDefinition,
            paramList, unitList, formatHelper);
        if (row != null)
        {
            rows.Add(row);
        }

        row = GetParameterRowByName(RotaryTableParameters[4], mechanicalSystemDefinition, paramList, unitList, formatHelper);
        if (row != null)
        {
            rows.Add(row);
        }

        row = GetParameterRowByName(RotaryTableParameters[5], mechanicalSystemDefinition, paramList, unitList, formatHelper);
        if (row != null)
        {
            rows.Add(row);
        }

        row = GetParameterRowByName(RotaryTableParameters[6], mechanicalSystemDefinition, paramList, unitList, formatHelper);
        if (row != null)
        {
            rows.Add(row);
        }

        row = GetParameterRowByName(RotaryTableParameters[7], mechanicalSystemDefinition, paramList, unitList, formatHelper);
        if (row != null)
        {
            rows.Add(row);
        }

        return rows;
    }

    /// <summary>
    /// The summed mass row comes first, then each ConveyorMechanicsParameters entry that has a
    /// definition. Names without a definition are skipped silently, and names with a definition but
    /// no value print as "not available".
    /// </summary>
    internal static IEnumerable<ParameterRow> GetConveyorParams(MechanicalSystemDefinition mechanicalSystemDefinition,
        IEnumerable<ParameterValue> paramList, Dictionary<string, UnitId> unitList, IFormatHelper formatHelper)
    {
        var rows = new List<ParameterRow>();

        var row = GetAllMassRow(mechanicalSystemDefinition, paramList, unitList, formatHelper);
        if (row != null)
        {
            rows.Add(row);
        }

        foreach (var param in ConveyorMechanicsParameters)
        {
            var parameterRow = GetParameterRowByName(param, mechanicalSystemDefinition, paramList, unitList, formatHelper);
            if (parameterRow != null)
            {
                rows.Add(parameterRow);
            }
        }

        return rows;
    }

    /// <summary>
    /// Same shape as GetConveyorParams, using LinearFeederParameters after the mass row.
    /// </summary>
    internal static IEnumerable<ParameterRow> GetLinearFeederParams(MechanicalSystemDefinition mechanicalSystemDefinition,
        IEnumerable<ParameterValue> paramList, Dictionary<string, UnitId> unitList, IFormatHelper formatHelper)
    {
        var rows = new List<ParameterRow>();

        var row = GetAllMassRow(mechanicalSystemDefinition, paramList, unitList, formatHelper);
        if (row != null)
        {
            rows.Add(row);
        }

        foreach (var param in LinearFeederParameters)
        {
            var parameterRow = GetParameterRowByName(param, mechanicalSystemDefinition, paramList, unitList, formatHelper);
            if (parameterRow != null)
            {
                rows.Add(parameterRow);
            }
        }

        return rows;
    }

    /// <summary>
    /// Sums every definition in group "ID_Masses" whose unit group is Mass. A mass with no
    /// calculated value counts as 0; for example, 2.5 and 1.5 with a third value missing give 4.0.
    /// Group, symbol, unit group and unit for the result are all taken from the first matching
    /// definition. Its unit comes from unitList under that first definition's name, or else its
    /// default unit.
    /// </summary>
    internal static ParameterRow? GetAllMassRow(MechanicalSystemDefinition? mechanicalSystemDefinition,
        IEnumerable<ParameterValue> paramList, Dictionary<string, UnitId> unitList, IFormatHelper formatHelper)
    {
        var mass = mechanicalSystemDefinition?.Parameters?.Where(x => x.Group == "ID_Masses" && x.UnitGroupId == UnitGroupId.Mass);
        // With no mass definitions, or no definition at all, the row has only Name and Value set,
        // both translated "not available"; its group and symbol stay unset.
        if (mass == null || !mass.Any())
        {
            return new ParameterRow
            {
                Name = formatHelper.GetTranslatedText("ID_NotAvailable"), Value = formatHelper.GetTranslatedText("ID_NotAvailable")
            };
        }

        var parameterDefinition = mass.First();
        var sum = 0.0;
        foreach (var def in mass)
        {
            // Values are matched by name and the first match wins. Every definition in the mass
            // set adds to the sum, even one whose name has no value.
            var parameter = paramList.FirstOrDefault(x => x.Name == def.Name);
            sum += parameter?.Value ?? 0;
        }

        // The explicit conversion to SZDouble supplies both the value and the significant-digit
        // count passed to the formatter. The individual values' own SigDigit is not used.
        var massOfSum = (SZDouble)sum;

        return new ParameterRow
        {
            ParameterGroup = formatHelper.GetTranslatedText(parameterDefinition.Group),
            Symbol = GetSymbol(parameterDefinition.UnitSymbol, formatHelper.GetTranslatedText("ID_All")),
            Name = formatHelper.GetTranslatedText("ID_Masses"),
            Value = formatHelper.FormatValueUnit(massOfSum.Value, massOfSum.SigDigits, parameterDefinition.UnitGroupId,
                unitList.TryGetValue(parameterDefinition.Name, out var massUnitId) ? massUnitId : parameterDefinition.DefaultUnitId,
                true, null)
        };
    }

    /// <summary>
    /// Returns null only when the system definition, its parameters or the named definition is
    /// absent, and callers drop such rows. When the definition exists, a row always comes back,
    /// showing "not available" if there is no value. unitList may be null here, in which case the
    /// default unit is used.
    /// </summary>
    internal static ParameterRow? GetParameterRowByName(string name, MechanicalSystemDefinition? mechanicalSystemDefinition,
        IEnumerable<ParameterValue> paramList, Dictionary<string, UnitId> unitList, IFormatHelper formatHelper)
    {
        var def = mechanicalSystemDefinition?.Parameters?.FirstOrDefault(x => x.Name == name);
        if (def == null)
        {
            return null;
        }

        var unitId = unitList != null && unitList.TryGetValue(def.Name, out var listedUnitId) ? listedUnitId : def.DefaultUnitId;
        var parameterValue = paramList.FirstOrDefault(x => x.Name == def.Name);
        // Inertia parameters ignore the unit resolved above and are printed with the fixed units
        // in GetInertiaParameterRow.
        if (def.UnitGroupId == UnitGroupId.Inertia)
        {
            return GetInertiaParameterRow(def, parameterValue, formatHelper);
        }

        return GetParameterRow(def, parameterValue, unitId, formatHelper);
    }

    /// <summary>
    /// Although the return type is nullable, both branches build a row. A missing value entry, or
    /// one whose Value is null, gives the same group, symbol and name with a translated "not
    /// available" value.
    /// </summary>
    internal static ParameterRow? GetParameterRow(ParameterDefinition parameterDefinition, ParameterValue? parameterValue,
        UnitId unit, IFormatHelper formatHelper)
    {
        if (parameterValue == null || parameterValue.Value == null)
        {
            return new ParameterRow
            {
                ParameterGroup = formatHelper.GetTranslatedText(parameterDefinition.Group),
                Symbol = GetSymbol(parameterDefinition.UnitSymbol, parameterDefinition!.UnitSymbolScripted),
                Name = formatHelper.GetTranslatedText(parameterDefinition.DisplayName),
                Value = formatHelper.GetTranslatedText("ID_NotAvailable")
            };
        }

        // The value is formatted with the value's own SigDigit, the definition's unit group and
        // the unit chosen by the caller.
        return new ParameterRow
        {
            ParameterGroup = formatHelper.GetTranslatedText(parameterDefinition.Group),
            Symbol = GetSymbol(parameterDefinition.UnitSymbol, parameterDefinition!.UnitSymbolScripted),
            Name = formatHelper.GetTranslatedText(parameterDefinition.DisplayName),
            Value = formatHelper.FormatValueUnit(parameterValue.Value, parameterValue.SigDigit, parameterDefinition.UnitGroupId, unit,
                true, null)
        };
    }

    /// <summary>
    /// Same row layout as GetParameterRow. The value is formatted with the fixed
    /// UnitId.KilogramMeterSquare and UnitId.KilogramCentimeterSquare ids instead of the
    /// definition's unit group and a caller-chosen unit, so unitList has no effect on inertia rows.
    /// </summary>
    internal static ParameterRow? GetInertiaParameterRow(ParameterDefinition parameterDefinition, ParameterValue? parameterValue,
        IFormatHelper formatHelper)
    {
        if (parameterValue == null || parameterValue.Value == null)
        {
            return new ParameterRow
            {
                ParameterGroup = formatHelper.GetTranslatedText(parameterDefinition.Group),
                Symbol = GetSymbol(parameterDefinition.UnitSymbol, parameterDefinition!.UnitSymbolScripted),
                Name = formatHelper.GetTranslatedText(parameterDefinition.DisplayName),
                Value = formatHelper.GetTranslatedText("ID_NotAvailable")
            };
        }

        return new ParameterRow
        {
            ParameterGroup = formatHelper.GetTranslatedText(parameterDefinition.Group),
            Symbol = GetSymbol(parameterDefinition.UnitSymbol, parameterDefinition!.UnitSymbolScripted),
            Name = formatHelper.GetTranslatedText(parameterDefinition.DisplayName),
            Value = formatHelper.FormatValueUnit(parameterValue.Value, parameterValue.SigDigit, UnitId.KilogramMeterSquare,
                UnitId.KilogramCentimeterSquare, true, null)
        };
    }

    /// <summary>
    /// Builds both single rows first and returns null if either definition is missing, so a pair is
    /// printed whole or not at all. The merged row joins symbol, name and value with " / ", for
    /// example a value of "20 mm / 500 mm". A side with no value shows the translated "not
    /// available" text. ParameterGroup is left unset on the merged row.
    /// </summary>
    internal static ParameterRow? GetParameterRowByName(string name1, string name2,
        MechanicalSystemDefinition? mechanicalSystemDefinition, IEnumerable<ParameterValue> paramList,
        Dictionary<string, UnitId> unitList, IFormatHelper formatHelper)
    {
        var parameterRow1 = GetParameterRowByName(name1, mechanicalSystemDefinition, paramList, unitList, formatHelper);
        var parameterRow2 = GetParameterRowByName(name2, mechanicalSystemDefinition, paramList, unitList, formatHelper);

        if (parameterRow1 == null || parameterRow2 == null)
        {
            return null;
        }

        return new ParameterRow
        {
            Symbol = $"{parameterRow1.Symbol} / {parameterRow2.Symbol}",
            Name = $"{parameterRow1.Name} / {parameterRow2.Name}",
            Value = $"{parameterRow1.Value} / {parameterRow2.Value}"
        };
    }

    /// <summary>
    /// Headers are literal symbols, not translated text. The friction-torque header carries the
    /// same &lt;sub&gt; markup that GetSymbol produces. Rows are not set here; GetTransmissionData
    /// fills them.
    /// </summary>
    internal static PrintableTableGeneric<TransmissionRow, TransmissionTableHeader> GetEmptyTransmissionTable(
        IFormatHelper formatHelper)
    {
        var table = new PrintableTableGeneric<TransmissionRow, TransmissionTableHeader>
        {
            HeaderText = formatHelper.GetTranslatedText("ID_Printing_Overview_Transmission_Header"),
            Headers = new TransmissionTableHeader
            {
                GearRatio = "i",
                Inertia = "J",
                Eta_F = "η",
                FrictionTorque = "M<sub>fr</sub>"
            }
        };

        return table;
    }

    /// <summary>
    /// Column headers are translated, and the description column header is blank.
    /// </summary>
    internal static PrintableTableGeneric<GearRow, GearTableHeader> GetEmptyGearTransmissionTable(IFormatHelper formatHelper)
    {
        var table = new PrintableTableGeneric<GearRow, GearTableHeader>
        {
            HeaderText = formatHelper.GetTranslatedText("ID_Printing_Overview_Transmission_Header"),
            Headers = new GearTableHeader
            {
                Symbol = formatHelper.GetTranslatedText("ID_GearRatio_Symbol"),
                Description = string.Empty,
                NearLoad = formatHelper.GetTranslatedText("ID_GearRatio_NearLoad"),
                NearMotor = formatHelper.GetTranslatedText("ID_GearRatio_NearMotor")
            }
        };

        return table;
    }

    /// <summary>
    /// Returns the header-only table when there are no gear definitions, fewer than two
    /// transmission elements, or neither of the first two elements is a SimpleGear. Otherwise it
    /// adds one row for each of the first two elements that is a SimpleGear: the first is labelled
    /// near load, the second near motor. It never actually returns null.
    /// </summary>
    internal static PrintableTableGeneric<TransmissionRow, TransmissionTableHeader>? GetTransmissionData(
        MechanicalSystemDefinition? mechanicalSystemDefinition, Transmission? transmission, IFormatHelper formatHelper)
    {
        var table = GetEmptyTransmissionTable(formatHelper);
        if (mechanicalSystemDefinition?.Gears == null || mechanicalSystemDefinition.Gears.Count == 0)
        {
            return table;
        }

        var gears = mechanicalSystemDefinition.Gears;
        // A missing or empty transmission is replaced by the default built from the gear
        // definitions, so a printout without user edits still shows default gear values.
        if (transmission?.Elements == null || transmission.Elements.Count == 0)
        {
            transmission = GearPropertySetter.GetTransmissionDefault(mechanicalSystemDefinition);
        }

        var rows = new List<TransmissionRow>();
        // ElementAtOrDefault gives null for a short list instead of throwing, which the check
        // below relies on.
        var first = transmission.Elements?.ElementAtOrDefault(0);
        var second = transmission.Elements?.ElementAtOrDefault(1);
        var gBox1 = first != null && first.GearType == TransmissionTypes.SimpleGear;
        var gBox2 = second != null && second.GearType == TransmissionTypes.SimpleGear;

        // Both positions must exist even when only one is a gear; a one-element transmission
        // prints no rows.
        if (first == null || second == null)
        {
            return table;
        }

        if (!gBox1 && !gBox2)
        {
            return table;
        }

        if (gBox1)
        {
            rows.Add(new TransmissionRow
            {
                HeaderText = $"{first.Name} ({formatHelper.GetTranslatedText("ID_GearRatio_NearLoad").ToLower()})",
                Ratio = GetGearValueString(first, "GearRatio", transmission, gears, formatHelper),
                Inertia = GetGearValueString(first, "Inertia", transmission, gears, formatHelper),
                Efficiency = GetGearValueString(first, "Eta_F", transmission, gears, formatHelper),
                FrictionTorque = GetGearValueString(first, "FrictionTorque", transmission, gears, formatHelper)
            });
        }

        if (gBox2)
        {
            rows.Add(new TransmissionRow
            {
                HeaderText = $"{second.Name} ({formatHelper.GetTranslatedText("ID_GearRatio_NearMotor").ToLower()})",
                Ratio = GetGearValueString(second, "GearRatio", transmission, gears, formatHelper),
                Inertia = GetGearValueString(second, "Inertia", transmission, gears, formatHelper),
                Efficiency = GetGearValueString(second, "Eta_F", transmission, gears, formatHelper),
                FrictionTorque = GetGearValueString(second, "FrictionTorque", transmission, gears, formatHelper)
            });
        }

        table.Rows = rows;

        return table;
    }

    /// <summary>
    /// Side-by-side variant with first and second gear as columns. It returns null, not an empty
    /// table, when there are no gear definitions or neither element holds any non-null parameter
    /// value.
    /// </summary>
    internal static PrintableTableGeneric<GearRow, GearTableHeader>? GetTransmissionDataForMechanics(
        MechanicalSystemDefinition? mechanicalSystemDefinition, Transmission? transmission, IFormatHelper formatHelper)
    {
        if (mechanicalSystemDefinition?.Gears == null || mechanicalSystemDefinition.Gears.Count == 0)
        {
            return null;
        }

        var gears = mechanicalSystemDefinition?.Gears ?? new List<GearDefinition>();

        if (transmission?.Elements == null || transmission.Elements.Count == 0)
        {
            transmission = GearPropertySetter.GetTransmissionDefault(mechanicalSystemDefinition);
        }

        var table = GetEmptyGearTransmissionTable(formatHelper);
        var rows = new List<GearRow>();
        // The fallback-instance overloads return a blank TransmissionElement for an empty list.
        // With a single element, first and last are the same element, so both columns describe it.
        var first = transmission.Elements.FirstOrDefault(new TransmissionElement());
        var second = transmission.Elements.LastOrDefault(new TransmissionElement());
        // An element counts as present only if at least one of its parameter entries has a value.
        var hasFirst = first.ParameterEntries.Any(x => x.Value != null);
        var hasSecond = second.ParameterEntries.Any(x => x.Value != null);

        if (!hasFirst && !hasSecond)
        {
            return null;
        }

        // Row order is type, name, speed ratio, efficiency, friction torque, then inertia. Type
        // and name show "not available" for an absent side.
        rows.Add(new GearRow
        {
            Symbol = string.Empty,
            Name = formatHelper.GetTranslatedText("ID_Type"),
            Value = hasFirst ? GetGearType(first.GearType, formatHelper) : formatHelper.GetTranslatedText("ID_NotAvailable"),
            ValueSecond = hasSecond ? GetGearType(second.GearType, formatHelper) : formatHelper.GetTranslatedText("ID_NotAvailable")
        });
        rows.Add(new GearRow
        {
            Name = formatHelper.GetTranslatedText("ID_Name"),
            Value = hasFirst ? first.Name : formatHelper.GetTranslatedText("ID_NotAvailable"),
            ValueSecond = hasSecond ? second.Name : formatHelper.GetTranslatedText("ID_NotAvailable")
        });
        // Symbols come only from the first element's gear definition. Values for both sides are
        // formatted whether or not hasFirst or hasSecond is true.
        rows.Add(new GearRow
        {
            Symbol = GetGearSymbol(first, gears, "GearRatio"),
            Name = formatHelper.GetTranslatedText("ID_Printing_Overview_Transmission_SpeedRatio"),
            Value = GetGearValueString(first, "GearRatio", transmission, gears, formatHelper),
            ValueSecond = GetGearValueString(second, "GearRatio", transmission, gears, formatHelper)
        });
        rows.Add(new GearRow
        {
            Symbol = GetGearSymbol(first, gears, "Eta_F"),
            Name = formatHelper.GetTranslatedText("ID_Printing_Overview_Transmission_Efficiency"),
            Value = GetGearValueString(first, "Eta_F", transmission, gears, formatHelper),
            ValueSecond = GetGearValueString(second, "Eta_F", transmission, gears, formatHelper)
        });
        // Only the friction-torque symbol gets its subscript through GetSymbol; the other rows
        // show the bare unit symbol.
        rows.Add(new GearRow
        {
            Symbol = GetSymbol(GetGearSymbol(first, gears, "FrictionTorque"), GetGearSymbolScripted(first, gears, "FrictionTorque")),
            Name = formatHelper.GetTranslatedText("ID_Printing_Overview_Transmission_FrictionTorque"),
            Value = GetGearValueString(first, "FrictionTorque", transmission, gears, formatHelper),
            ValueSecond = GetGearValueString(second, "FrictionTorque", transmission, gears, formatHelper)
        });
        rows.Add(new GearRow
        {
            Symbol = GetGearSymbol(first, gears, "Inertia"),
            Name = formatHelper.GetTranslatedText("ID_Printing_Overview_Transmission_MomentOfInertia"),
            Value = GetGearValueString(first, "Inertia", transmission, gears, formatHelper),
            ValueSecond = GetGearValueString(second, "Inertia", transmission, gears, formatHelper)
        });

        table.Rows = rows;

        return table;
    }

    /// <summary>
    /// Appends the scripted part as an HTML subscript when it has non-whitespace text. For example,
    /// ("M", "fr") gives "M&lt;sub&gt;fr&lt;/sub&gt;", ("v", " ") gives "v", and (null, null) gives
    /// an empty string.
    /// </summary>
    internal static string GetSymbol(string? symbol, string? scripted)
    {
        if (!string.IsNullOrWhiteSpace(scripted))
        {
            return $"{symbol}<sub>{scripted}</sub>";
        }

        return symbol ?? string.Empty;
    }

    /// <summary>
    /// Finds the gear definition whose Index equals the element's Index, then the parameter by
    /// exact, case-sensitive name. The result is null when the list, the matching gear or the
    /// parameter is missing, despite the non-nullable return type.
    /// </summary>
    internal static string GetGearSymbol(ITransmissionElement gear, IList<GearDefinition>? def, string parameterName)
    {
        if (def == null)
        {
            return null;
        }

        var gBox = def.FirstOrDefault(a => a.Index == gear.Index);
        if (gBox == null)
        {
            return null;
        }

        var parameter = gBox.Parameters?.FirstOrDefault(x => x.Name.Equals(parameterName));
        return parameter?.UnitSymbol;
    }

    /// <summary>
    /// Same lookup as GetGearSymbol, returning the subscript part that GetSymbol appends.
    /// </summary>
    internal static string GetGearSymbolScripted(ITransmissionElement gear, IList<GearDefinition>? def, string parameterName)
    {
        if (def == null)
        {
            return null;
        }

        var gBox = def.FirstOrDefault(a => a.Index == gear.Index);
        if (gBox == null)
        {
            return null;
        }

        var parameter = gBox.Parameters?.FirstOrDefault(x => x.Name.Equals(parameterName));
        return parameter?.UnitSymbolScripted;
    }

    /// <summary>
    /// Only SimpleGear has a label; every other transmission type prints as "not available".
    /// </summary>
    internal static string GetGearType(TransmissionTypes type, IFormatHelper formatHelper)
    {
        if (type == TransmissionTypes.SimpleGear)
        {
            return formatHelper.GetTranslatedText("ID_Mechanics_Gearbox_GeneralGearbox");
        }

        return formatHelper.GetTranslatedText("ID_NotAvailable");
    }

    /// <summary>
    /// The gear definition is matched by Index and supplies the unit group, or Invalid when there
    /// is none. The value comes from the element's own entries with the same name. The unit is
    /// asked from the transmission by parameter name, and that name is null when no definition
    /// matches. Entries without a SigDigit are formatted with 3 significant digits.
    /// </summary>
    internal static string GetGearValueString(ITransmissionElement gear, string parameterName, Transmission? transmission,
        IList<GearDefinition> gearDefs, IFormatHelper formatHelper)
    {
        var gBox = gearDefs.FirstOrDefault(a => a.Index == gear.Index);
        var parameter = gBox?.Parameters?.FirstOrDefault(x => x.Name == parameterName);
        var parameterValue = gear.ParameterEntries?.FirstOrDefault(x => x.Name == parameterName);

        var unitId = transmission.GetUnitIdForParameterName(parameter?.Name);
        var group = parameter?.UnitGroupId ?? UnitGroupId.Invalid;
        return formatHelper.FormatValueUnit(parameterValue?.Value, parameterValue?.SigDigit ?? (byte)3, group, unitId, true, null);
    }

    /// <summary>
    /// Header texts are always translated. Symbol headers are set only when units are given, and
    /// rows are added only when both the object list and the units are non-null; otherwise the
    /// table has headers and an empty row list.
    /// </summary>
    internal static PrintableTableGeneric<ObjectsEditorRow, ObjectEditorTableHeader> GetObjectsEditorData(
        IList<ObjectData> objectsDefinitionsData, ObjectEditorUnits? objectEditorUnits, IFormatHelper formatHelper)
    {
        var table = new PrintableTableGeneric<ObjectsEditorRow, ObjectEditorTableHeader>
        {
            HeaderText = formatHelper.GetTranslatedText("ID_ObjectsEditor"),
            Headers = new ObjectEditorTableHeader
            {
                ObjectName = formatHelper.GetTranslatedText("ID_ObjectsEditor_ObjectName"),
                PolarDistance = formatHelper.GetTranslatedText("ID_ObjectsEditor_PolarDistance"),
                PolarAngle = formatHelper.GetTranslatedText("ID_ObjectsEditor_PolarAngle"),
                Mass = formatHelper.GetTranslatedText("ID_ObjectsEditor_Mass"),
                MHole = formatHelper.GetTranslatedText("ID_ObjectsEditor_mhole"),
                Outerradius = formatHelper.GetTranslatedText("ID_ObjectsEditor_Outerradius"),
                Innerradius = formatHelper.GetTranslatedText("ID_ObjectsEditor_Innerradius"),
                Length = formatHelper.GetTranslatedText("ID_ObjectsEditor_Length"),
                Width = formatHelper.GetTranslatedText("ID_ObjectsEditor_Width"),
                InertiaOwn = formatHelper.GetTranslatedText("ID_ObjectsEditor_InertiaOwn"),
                InertiaParallel = formatHelper.GetTranslatedText("ID_ObjectsEditor_InertiaParallel"),
                MomentOfInertia = formatHelper.GetTranslatedText("ID_Mechanics_MomentOfInertia")
            }
        };

        var headers = table.Headers;
        // Each symbol header combines a translated symbol with the unit chosen for that column, so
        // headers and cell values use the same units.
        if (objectEditorUnits != null)
        {
            headers.PolarDistance_Symbol = formatHelper.GetSymbolWithUnit("ID_Printing_PolarDistance_Symbol", objectEditorUnits.RadiusUnitId);
            headers.PolarAngle_Symbol = formatHelper.GetSymbolWithUnit("ID_Printing_PolarAngle_Symbol", objectEditorUnits.AngleUnitId);
            headers.Mass_Symbol = formatHelper.GetSymbolWithUnit("ID_Printing_Mass_Symbol", objectEditorUnits.MassUnitId);
            headers.MHole_Symbol = formatHelper.GetSymbolWithUnit("ID_Printing_m_hollow", objectEditorUnits.MassMissingUnitId);
            headers.Outerradius_Symbol = formatHelper.GetSymbolWithUnit("ID_ObjectsEditor_r_outer_indexed", objectEditorUnits.OuterRadiusUnitId);
            headers.Innerradius_Symbol = formatHelper.GetSymbolWithUnit("ID_ObjectsEditor_r_inner_indexed", objectEditorUnits.InnerRadiusUnitId);
            headers.Length_Symbol = formatHelper.GetSymbolWithUnit("ID_ObjectsEditor_a_length", objectEditorUnits.LengthUnitId);
            headers.Width_Symbol = formatHelper.GetSymbolWithUnit("ID_ObjectsEditor_b_width", objectEditorUnits.WidthUnitId);
            headers.InertiaOwn_Symbol = formatHelper.GetSymbolWithUnit("ID_Printing_JOwn_Symbol", objectEditorUnits.OwnInertiaUnitId);
            headers.InertiaParallel_Symbol = formatHelper.GetSymbolWithUnit("ID_Printing_JParallel_Symbol", objectEditorUnits.ParallelInertiaUnitId);
            headers.MomentOfInertia_Symbol = formatHelper.GetSymbolWithUnit("ID_Printing_J_Symbol", objectEditorUnits.SumInertiaUnitId);
        }

        var rows = new List<ObjectsEditorRow>();
        // Without units no rows are built even if objects exist, because every cell is formatted
        // in a unit taken from objectEditorUnits.
        if (objectsDefinitionsData != null && objectEditorUnits != null)
        {
            foreach (var obj in objectsDefinitionsData)
            {
                // Each cell shows "-" when its value is null and otherwise formats the value with
                // 3 significant digits in the column's unit. InertiaJ has no "-" guard: it adds
                // own and parallel inertia as nullable values, so 0.002 + 0.003 gives 0.005 in
                // SumInertiaUnitId, but a null on either side passes null to the formatter.
                rows.Add(new ObjectsEditorRow
                {
                    Name = obj.Name,
                    PolarDistance = obj.Radius.Value == null
                        ? "-"
                        : formatHelper.FormatValueUnit(obj.Radius.Value, 3, UnitGroupId.Distance, objectEditorUnits.RadiusUnitId, false, null),
                    PolarAngle = obj.Angle.Value == null
                        ? "-"
                        : formatHelper.FormatValueUnit(obj.Angle.Value, 3, UnitGroupId.Angle, objectEditorUnits.AngleUnitId),
                    Mass = obj.Mass.Value == null
                        ? "-"
                        : formatHelper.FormatValueUnit(obj.Mass.Value, 3, UnitGroupId.Mass, objectEditorUnits.MassUnitId),
                    InnerRadius = obj.InnerRadius.Value == null
                        ? "-"
                        : formatHelper.FormatValueUnit(obj.InnerRadius.Value, 3, UnitGroupId.Distance, objectEditorUnits.InnerRadiusUnitId),
                    OuterRadius = obj.OuterRadius.Value == null
                        ? "-"
                        : formatHelper.FormatValueUnit(obj.OuterRadius.Value, 3, UnitGroupId.Distance, objectEditorUnits.OuterRadiusUnitId),
                    MassOfMissing = obj.MassOfMissing.Value == null
                        ? "-"
                        : formatHelper.FormatValueUnit(obj.MassOfMissing.Value, 3, UnitGroupId.Mass, objectEditorUnits.MassMissingUnitId),
                    Length = obj.Length.Value == null
                        ? "-"
                        : formatHelper.FormatValueUnit(obj.Length.Value, 3, UnitGroupId.Distance, objectEditorUnits.LengthUnitId),
                    Width = obj.Width.Value == null
                        ? "-"
                        : formatHelper.FormatValueUnit(obj.Width.Value, 3, UnitGroupId.Distance, objectEditorUnits.WidthUnitId),
                    InertiaOwn = obj.OwnInertia.Value == null
                        ? "-"
                        : formatHelper.FormatValueUnit(obj.OwnInertia.Value, 3, UnitGroupId.Inertia, objectEditorUnits.OwnInertiaUnitId, false, null),
                    InertiaParallel = obj.ParalellInertia.Value == null
                        ? "-"
                        : formatHelper.FormatValueUnit(obj.ParalellInertia.Value, 3, UnitGroupId.Inertia, objectEditorUnits.ParallelInertiaUnitId, false, null),
                    InertiaJ = formatHelper.FormatValueUnit(obj.OwnInertia.Value + obj.ParalellInertia.Value, 3, UnitGroupId.Inertia,
                        objectEditorUnits.SumInertiaUnitId)
                });
            }
        }

        // Rows are assigned even when empty, so callers always receive a list rather than relying
        // on the table's default.
        table.Rows = rows;

        return table;
    }
}
