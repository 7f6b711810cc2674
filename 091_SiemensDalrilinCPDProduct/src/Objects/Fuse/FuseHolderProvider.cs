/*
 * Builds the list of fuse holders from a fixed set of order numbers, reading each one's ratings
 * from the relational PMD database. GetFuseHolders opens and initializes one database connection
 * and passes each entry, by its prefix, to Create3NH, Create3KF or Create3NP. It returns the
 * results sorted by Mlfb. Each Create method fills a FuseHolder through GetPmdValue and
 * GetPmdEnumValue, which share the open database and turn lookup failures into null or default
 * values instead of exceptions. The database is disposed when GetFuseHolders returns, so the
 * helpers only work while that call is running.
 */
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.PmdDataLib.Common;
using Siemens.Dalrilin.PmdDataLib.Database;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse;

public class FuseHolderProvider
{
    /// <summary>
    /// These are the order numbers the provider reads. Each entry's prefix decides which Create
    /// method handles it, and an entry that matches none of the three prefixes is skipped. Hyphens
    /// are removed before the database lookup, so hyphenated and plain entries are looked up the
    /// same way.
    /// </summary>
    private static readonly string[] m_Mlfbs =
    [
        "3NH3030",
        "3NH3031",
        "3NH3032",
        "3NH3051",
        "3NH3120",
        "3NH3220",
        "3NH3230",
        "3NH3320",
        "3NH3330",
        "3NH3420",
        "3NH3430",
        "3NH3530",
        "3NH4030",
        "3NH4032",
        "3NH4230",
        "3NH7520",
        "3KF1303-2LB11",
        "3KF1306-2LB11",
        "3KF1308-2LB11",
        "3KF1403-2LB11",
        "3KF1406-2LB11",
        "3KF1408-2LB11",
        "3KF2312-2LF11",
        "3KF2316-2LF11",
        "3KF2412-2LF11",
        "3KF2416-2LF11",
        "3KF3325-2LF11",
        "3KF3425-2LF11",
        "3KF4340-2LF11",
        "3KF4440-2LF11",
        "3KF5363-2LF11",
        "3KF5380-2LF11",
        "3KF5463-2LF11",
        "3KF5480-2LF11",
        "3NP1113-1BC20",
        "3NP1121-1CA20",
        "3NP1123-1BC20",
        "3NP1123-1CA20",
        "3NP1124-1BC20",
        "3NP1124-1CA20",
        "3NP1131-1CA20",
        "3NP1133-1BC20",
        "3NP1133-1CA20",
        "3NP1134-1BC20",
        "3NP1134-1CA20",
        "3NP1141-1DA20",
        "3NP1143-1BC20",
        "3NP1143-1DA20",
        "3NP1144-1BC20",
        "3NP1144-1DA20",
        "3NP1151-1DA20",
        "3NP1153-1BC20",
        "3NP1153-1DA20",
        "3NP1154-1BC20",
        "3NP1154-1DA20",
        "3NP1161-1DA20",
        "3NP1163-1BC20",
        "3NP1163-1DA20",
        "3NP1164-1BC20",
        "3NP1164-1DA20",
    ];

    /// <summary>
    /// This is virtual so a subclass can supply a different list. Only Create3NH can leave an entry
    /// out. 3KF and 3NP entries are always added, and any field whose lookup failed comes back null
    /// or default from the helpers.
    /// </summary>
    public virtual IEnumerable<IFuseHolder> GetFuseHolders()
    {
        using PmdDatabaseRelational db = new();

        db.Initialize(DatabaseHelper.GetDBPath(), true);

        // This is only an accumulator. Insertion order does not matter because the result is
        // sorted before it is returned.
        Queue<FuseHolder> fuseHolderList = new();

        foreach (string mlfb in m_Mlfbs)
        {
            if (mlfb.StartsWith("3NH", StringComparison.OrdinalIgnoreCase))
            {
                FuseHolder? fuseHolder = Create3NH(db, mlfb);

                if (fuseHolder != null)
                {
                    fuseHolderList.Enqueue(fuseHolder);
                }
            }
            else if (mlfb.StartsWith("3KF", StringComparison.OrdinalIgnoreCase))
            {
                fuseHolderList.Enqueue(Create3KF(db, mlfb));
            }
            else if (mlfb.StartsWith("3NP", StringComparison.OrdinalIgnoreCase))
            {
                fuseHolderList.Enqueue(Create3NP(db, mlfb));
            }
        }

        // Sorting by Mlfb reorders the groups: the 3KF entries, which follow the 3NH ones in the
        // array, come first in the result. ToArray materializes the sorted sequence before the
        // method returns.
        return fuseHolderList.OrderBy(fh => fh.Mlfb).ToArray();
    }

    /// <summary>
    /// Returns null when PmdHelper.GetPmdMlfbs yields nothing for the order number, and that is how
    /// a 3NH entry is dropped from the result. A 3NH holder has one value per rating. The same Iq,
    /// Ic and I2t values are copied into the generic property and all three voltage-specific ones,
    /// and the operational current fills all three current slots.
    /// </summary>
    private static FuseHolder? Create3NH(PmdDatabaseRelational db, string mlfb)
    {
        IEnumerable<string> pmdMlfbs = PmdHelper.GetPmdMlfbs(mlfb);

        if (!pmdMlfbs.Any())
        {
            return null;
        }

        // Each rating is read once here and reused below, so it is queried a single time instead
        // of four times.
        ValueWithUnit? maxIq = GetPmdValue(mlfb, Pmds.FuseHolder3NH.MaxIq, db);
        ValueWithUnit? maxIc = GetPmdValue(mlfb, Pmds.FuseHolder3NH.MaxIc, db);
        ValueWithUnit? maxI2t = GetPmdValue(mlfb, Pmds.FuseHolder3NH.MaxI2t, db);

        // The supported sizes value is a comma-separated string that is split into trimmed
        // entries. An entry equal to "sonstige", ignoring case, is replaced with NH00, so "NH1,
        // sonstige" becomes NH1 and NH00.
        return new FuseHolder
        {
            Mlfb = mlfb,
            NumberOfPoles = GetPmdValue(mlfb, Pmds.FuseHolder3NH.NumberOfPoles, db).GetInt(Units.Unit.Number),
            SupportedFuseSizes = GetPmdValue(mlfb, Pmds.FuseHolder3NH.SupportedFuseSizes, db)
                .AsString(null)
                .Split(',')
                .Select(s => s.Trim())
                .Select(s => s.Equals("sonstige", StringComparison.OrdinalIgnoreCase) ? "NH00" : s),
            MaxCurrentAt400V = GetPmdValue(mlfb, Pmds.FuseHolder3NH.OperationalCurrent, db),
            MaxCurrentAt500V = GetPmdValue(mlfb, Pmds.FuseHolder3NH.OperationalCurrent, db),
            MaxCurrentAt690V = GetPmdValue(mlfb, Pmds.FuseHolder3NH.OperationalCurrent, db),
            MaxIq = maxIq,
            MaxIqAt400V = maxIq,
            MaxIqAt500V = maxIq,
            MaxIqAt690V = maxIq,
            MaxIc = maxIc,
            MaxIcAt400V = maxIc,
            MaxIcAt500V = maxIc,
            MaxIcAt690V = maxIc,
            MaxI2t = maxI2t,
            MaxI2tAt400V = maxI2t,
            MaxI2tAt500V = maxI2t,
            MaxI2tAt690V = maxI2t,
            ConnectionType = GetPmdEnumValue<FuseHolderConnectionType>(mlfb, Pmds.FuseHolder3NH.ConnectionType, db),
            MountingType = GetPmdEnumValue<FuseHolderMounting>(mlfb, Pmds.FuseHolder3NH.MountingType, db)
        };
    }

    /// <summary>
    /// Here current, Ic and I2t each have a separate descriptor per voltage. The 400 V and 500 V Iq
    /// values both read the same combined 400-or-500 V descriptor. The sizes are split and trimmed
    /// without the NH00 replacement used for 3NH.
    /// </summary>
    private static FuseHolder Create3KF(PmdDatabaseRelational db, string mlfb) =>
        new()
        {
            Mlfb = mlfb,
            NumberOfPoles = GetPmdValue(mlfb, Pmds.Switch3KF.NumberOfPoles, db).GetInt(Units.Unit.Number),
            SupportedFuseSizes = GetPmdValue(mlfb, Pmds.Switch3KF.SupportedFuseSizes, db)
                .AsString(null)
                .Split(',')
                .Select(s => s.Trim()),
            MaxCurrentAt400V = GetPmdValue(mlfb, Pmds.Switch3KF.OperationalCurrentAt400V, db),
            MaxCurrentAt500V = GetPmdValue(mlfb, Pmds.Switch3KF.OperationalCurrentAt500V, db),
            MaxCurrentAt690V = GetPmdValue(mlfb, Pmds.Switch3KF.OperationalCurrentAt690V, db),
            
            MaxIqAt400V = GetPmdValue(mlfb, Pmds.Switch3KF.MaxIqAt400Or500V, db),
            MaxIqAt500V = GetPmdValue(mlfb, Pmds.Switch3KF.MaxIqAt400Or500V, db),
            MaxIqAt690V = GetPmdValue(mlfb, Pmds.Switch3KF.MaxIqAt690V, db),

            MaxIcAt400V = GetPmdValue(mlfb, Pmds.Switch3KF.MaxIcAt400V, db),
            MaxIcAt500V = GetPmdValue(mlfb, Pmds.Switch3KF.MaxIcAt500V, db),
            MaxIcAt690V = GetPmdValue(mlfb, Pmds.Switch3KF.MaxIcAt690V, db),
            MaxI2tAt400V = GetPmdValue(mlfb, Pmds.Switch3KF.MaxI2tAt400V, db),
            MaxI2tAt500V = GetPmdValue(mlfb, Pmds.Switch3KF.MaxI2tAt500V, db),
            MaxI2tAt690V = GetPmdValue(mlfb, Pmds.Switch3KF.MaxI2tAt690V, db),
            ConnectionType = GetPmdEnumValue<FuseHolderConnectionType>(mlfb, Pmds.Switch3KF.ConnectionType, db),
            MountingType = GetPmdEnumValue<FuseHolderMounting>(mlfb, Pmds.Switch3KF.MountingType, db),
        };

    /// <summary>
    /// The operational current is one value copied to all three voltages. Iq, Ic and I2t have
    /// voltage-specific descriptors plus a generic value, and the generic Ic and I2t come from the
    /// closed-switch descriptors.
    /// </summary>
    private static FuseHolder Create3NP(PmdDatabaseRelational db, string mlfb) =>
        new()
        {
            Mlfb = mlfb,
            NumberOfPoles = GetPmdValue(mlfb, Pmds.FuseSwitch3NP1.NumberOfPoles, db).GetInt(Units.Unit.Number),
            SupportedFuseSizes = GetPmdValue(mlfb, Pmds.FuseSwitch3NP1.SupportedFuseSizes, db)
                .AsString(null)
                .Split(',')
                .Select(s => s.Trim()),
            MaxCurrentAt400V = GetPmdValue(mlfb, Pmds.FuseSwitch3NP1.OperationalCurrent, db),
            MaxCurrentAt500V = GetPmdValue(mlfb, Pmds.FuseSwitch3NP1.OperationalCurrent, db),
            MaxCurrentAt690V = GetPmdValue(mlfb, Pmds.FuseSwitch3NP1.OperationalCurrent, db),

            MaxIq = GetPmdValue(mlfb, Pmds.FuseSwitch3NP1.MaxIq, db),
            MaxIqAt400V = GetPmdValue(mlfb, Pmds.FuseSwitch3NP1.MaxIqAt400Or500V, db),
            MaxIqAt500V = GetPmdValue(mlfb, Pmds.FuseSwitch3NP1.MaxIqAt400Or500V, db),
            MaxIqAt690V = GetPmdValue(mlfb, Pmds.FuseSwitch3NP1.MaxIqAt690V, db),

            MaxIc = GetPmdValue(mlfb, Pmds.FuseSwitch3NP1.MaxIcClosedSwitch, db),
            MaxIcAt400V = GetPmdValue(mlfb, Pmds.FuseSwitch3NP1.MaxIcAt400V, db),
            MaxIcAt500V = GetPmdValue(mlfb, Pmds.FuseSwitch3NP1.MaxIcAt500V, db),
            MaxIcAt690V = GetPmdValue(mlfb, Pmds.FuseSwitch3NP1.MaxIcAt690V, db),

            MaxI2t = GetPmdValue(mlfb, Pmds.FuseSwitch3NP1.MaxI2tClosedSwitch, db),
            MaxI2tAt400V = GetPmdValue(mlfb, Pmds.FuseSwitch3NP1.MaxI2tAt400V, db),
            MaxI2tAt500V = GetPmdValue(mlfb, Pmds.FuseSwitch3NP1.MaxI2tAt500V, db),
            MaxI2tAt690V = GetPmdValue(mlfb, Pmds.FuseSwitch3NP1.MaxI2tAt690V, db),
            ConnectionType = GetPmdEnumValue<FuseHolderConnectionType>(mlfb, Pmds.FuseSwitch3NP1.ConnectionType, db),
            MountingType = GetPmdEnumValue<FuseHolderMounting>(mlfb, Pmds.FuseSwitch3NP1.MountingType, db),
        };

    /// <summary>
    /// Returns null when the lookup finds nothing, when the value type is not string, double or
    /// int, or when a SystemException is thrown. Such exceptions are logged at debug level and not
    /// rethrown.
    /// </summary>
    private static ValueWithUnit? GetPmdValue(string mlfb, PmdDescr descr, PmdDatabaseRelational initializedDb)
    {
        ValueWithUnit? result = null;

        try
        {
            // Hyphens are stripped before the lookup, so 3KF1303-2LB11 is queried as 3KF13032LB11.
            PmdValue? pmdValue = PmdHelper.GetPmdValue(mlfb.Replace("-", "", StringComparison.Ordinal), descr, initializedDb);

            if (pmdValue != null)
            {
                if (pmdValue.Type == PmdValueType.PmdString)
                {
                    result = pmdValue.StringValue?.As(Units.Unit.String);
                }
                else if (pmdValue.Type == PmdValueType.PmdDouble)
                {
                    // Only doubles take their unit from the descriptor's symbol. Strings get the
                    // string unit and ints a plain number.
                    result = pmdValue.DoubleValue.As(Units.Unit.ParseSymbol(descr.Unit));
                }
                else if (pmdValue.Type == PmdValueType.PmdInt)
                {
                    result = pmdValue.IntValue.As(Units.Unit.Number);
                }
            }
        }
        catch (SystemException e)
        {
            CPDLogger.Debug(e, $"Error reading PMD value {descr} for {mlfb}");
        }

        return result;
    }

    /// <summary>
    /// Casts the stored enum value to TEnum. If the lookup returns null, reading EnumValue throws
    /// NullReferenceException, which is a SystemException, so the error is logged and
    /// default(TEnum) is returned.
    /// </summary>
    private static TEnum GetPmdEnumValue<TEnum>(string mlfb, PmdDescr descr, PmdDatabaseRelational initializedDb) where TEnum : Enum
    {
        TEnum result = default;

        try
        {
            return (TEnum)PmdHelper.GetPmdValue(mlfb.Replace("-", "", StringComparison.Ordinal), descr, initializedDb).EnumValue;
        }
        catch (SystemException e)
        {
            CPDLogger.Debug(e, $"Error reading PMD value {descr} for {mlfb}");
        }

        return result;
    }
}
