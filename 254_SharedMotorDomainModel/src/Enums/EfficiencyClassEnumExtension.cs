/*
 * Sorts efficiency classes into three rating systems (IE, NEMA and China grade) and builds ranking
 * and stepping operations on that split. Every comparison first checks through the three
 * IsEnergyClassSystem predicates that both values belong to the same system, so classes from
 * different systems are never ranked against each other. Ranking uses the enum's integer value,
 * and the China scale is read in reverse. Stepping up or down uses explicit per-system tables that
 * return null past either end. Any belongs to no system, so it never counts as the same system, is
 * never higher and has no neighbours.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Motor.DomainModel.Enums;

public static class EfficiencyClassEnumExtension
{
    /// <summary>
    /// Returns a new list on each call, with Any first and then each system from its lowest class
    /// to its highest, so callers may change the list freely.
    /// </summary>
    public static List<EfficiencyClass> GetAllValues()
    {
        return new List<EfficiencyClass>
        {
            EfficiencyClass.Any,
            EfficiencyClass.IE1,
            EfficiencyClass.IE2,
            EfficiencyClass.IE3,
            EfficiencyClass.IE4,
            EfficiencyClass.IE5,
            EfficiencyClass.NemaStd,
            EfficiencyClass.NemaHigh,
            EfficiencyClass.NemaPrem,
            EfficiencyClass.NemaSuperPrem,
            EfficiencyClass.ChinaGrade4,
            EfficiencyClass.ChinaGrade3,
            EfficiencyClass.ChinaGrade2,
            EfficiencyClass.ChinaGrade1
        };
    }

    public static bool IsEnergyClassSystemEu(this EfficiencyClass efficiencyClass)
    {
        return efficiencyClass is EfficiencyClass.IE1 or EfficiencyClass.IE2 or EfficiencyClass.IE3
            or EfficiencyClass.IE4 or EfficiencyClass.IE5;
    }

    public static bool IsEnergyClassSystemUs(this EfficiencyClass efficiencyClass)
    {
        return efficiencyClass is EfficiencyClass.NemaStd or EfficiencyClass.NemaHigh or EfficiencyClass.NemaPrem
            or EfficiencyClass.NemaSuperPrem;
    }

    public static bool IsEnergyClassSystemChina(this EfficiencyClass efficiencyClass)
    {
        return efficiencyClass is EfficiencyClass.ChinaGrade4 or EfficiencyClass.ChinaGrade3
            or EfficiencyClass.ChinaGrade2 or EfficiencyClass.ChinaGrade1;
    }

    /// <summary>
    /// Returns true only when both values fall in the same system. Two Any values give false, and
    /// so does IE3 against NemaPrem.
    /// </summary>
    public static bool HasEqualEnergyClassSystem(this EfficiencyClass efficiencyClass,
        EfficiencyClass efficiencyClass2Compare)
    {
        if (IsEnergyClassSystemEu(efficiencyClass) && IsEnergyClassSystemEu(efficiencyClass2Compare))
        {
            return true;
        }

        if (IsEnergyClassSystemUs(efficiencyClass) && IsEnergyClassSystemUs(efficiencyClass2Compare))
        {
            return true;
        }

        if (IsEnergyClassSystemChina(efficiencyClass) && IsEnergyClassSystemChina(efficiencyClass2Compare))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Picks the one of the three per-system classes that matches the system of the requested
    /// class. For example, NemaHigh returns efficiencyClassUs even when that is null. Any, and any
    /// value outside the three systems, give null, so a null result does not tell which case
    /// occurred.
    /// </summary>
    public static EfficiencyClass? GetRelevantEfficiencyClass(this EfficiencyClass dimSpecEfficiencyClass,
        EfficiencyClass? efficiencyClassEu, EfficiencyClass? efficiencyClassUs, EfficiencyClass? efficiencyClassChina)
    {
        if (dimSpecEfficiencyClass == EfficiencyClass.Any)
        {
            return null;
        }

        if (dimSpecEfficiencyClass.IsEnergyClassSystemEu())
        {
            return efficiencyClassEu;
        }

        if (dimSpecEfficiencyClass.IsEnergyClassSystemUs())
        {
            return efficiencyClassUs;
        }

        if (dimSpecEfficiencyClass.IsEnergyClassSystemChina())
        {
            return efficiencyClassChina;
        }

        return null;
    }

    /// <summary>
    /// Exposes the enum's underlying integer, so any ranking built on it depends on the order in
    /// which the enum members are numbered.
    /// </summary>
    public static int GetComparableValue(this EfficiencyClass efficiencyClass)
    {
        return (int)efficiencyClass;
    }

    /// <summary>
    /// Returns true only for a strictly higher class in the same system; equal classes and mixed
    /// systems give false. EU and US classes rank higher with a larger integer value and China
    /// grades with a smaller one, which matches ChinaGrade1 being the top step in
    /// GetHigherEfficiencyClass.
    /// </summary>
    public static bool IsHigherEfficiencyClass(this EfficiencyClass efficiencyClass,
        EfficiencyClass efficiencyClass2Compare)
    {
        if ((IsEnergyClassSystemEu(efficiencyClass) && IsEnergyClassSystemEu(efficiencyClass2Compare)) ||
            (IsEnergyClassSystemUs(efficiencyClass) && IsEnergyClassSystemUs(efficiencyClass2Compare)))
        {
            return efficiencyClass.GetComparableValue() > efficiencyClass2Compare.GetComparableValue();
        }

        if (IsEnergyClassSystemChina(efficiencyClass) && IsEnergyClassSystemChina(efficiencyClass2Compare))
        {
            return efficiencyClass.GetComparableValue() < efficiencyClass2Compare.GetComparableValue();
        }

        return false;
    }

    /// <summary>
    /// Steps one class up within the same system, for example IE3 to IE4 or ChinaGrade3 to
    /// ChinaGrade2. The top of each scale (IE5, NemaSuperPrem, ChinaGrade1) returns null, and so
    /// does Any.
    /// </summary>
    public static EfficiencyClass? GetHigherEfficiencyClass(this EfficiencyClass efficiencyClass)
    {
        if (efficiencyClass.IsEnergyClassSystemEu())
        {
            return efficiencyClass switch
            {
                EfficiencyClass.IE1 => EfficiencyClass.IE2,
                EfficiencyClass.IE2 => EfficiencyClass.IE3,
                EfficiencyClass.IE3 => EfficiencyClass.IE4,
                EfficiencyClass.IE4 => EfficiencyClass.IE5,
                _ => null
            };
        }

        if (efficiencyClass.IsEnergyClassSystemUs())
        {
            return efficiencyClass switch
            {
                EfficiencyClass.NemaStd => EfficiencyClass.NemaHigh,
                EfficiencyClass.NemaHigh => EfficiencyClass.NemaPrem,
                EfficiencyClass.NemaPrem => EfficiencyClass.NemaSuperPrem,
                _ => null
            };
        }

        if (efficiencyClass.IsEnergyClassSystemChina())
        {
            return efficiencyClass switch
            {
                EfficiencyClass.ChinaGrade4 => EfficiencyClass.ChinaGrade3,
                EfficiencyClass.ChinaGrade3 => EfficiencyClass.ChinaGrade2,
                EfficiencyClass.ChinaGrade2 => EfficiencyClass.ChinaGrade1,
                _ => null
            };
        }

        return null;
    }

    /// <summary>
    /// Mirrors GetHigherEfficiencyClass by stepping one class down. The bottom of each scale (IE1,
    /// NemaStd, ChinaGrade4) returns null, and so does Any.
    /// </summary>
    public static EfficiencyClass? GetLowerEfficiencyClass(this EfficiencyClass efficiencyClass)
    {
        if (efficiencyClass.IsEnergyClassSystemEu())
        {
            return efficiencyClass switch
            {
                EfficiencyClass.IE5 => EfficiencyClass.IE4,
                EfficiencyClass.IE4 => EfficiencyClass.IE3,
                EfficiencyClass.IE3 => EfficiencyClass.IE2,
                EfficiencyClass.IE2 => EfficiencyClass.IE1,
                _ => null
            };
        }

        if (efficiencyClass.IsEnergyClassSystemUs())
        {
            return efficiencyClass switch
            {
                EfficiencyClass.NemaSuperPrem => EfficiencyClass.NemaPrem,
                EfficiencyClass.NemaPrem => EfficiencyClass.NemaHigh,
                EfficiencyClass.NemaHigh => EfficiencyClass.NemaStd,
                _ => null
            };
        }

        if (efficiencyClass.IsEnergyClassSystemChina())
        {
            return efficiencyClass switch
            {
                EfficiencyClass.ChinaGrade1 => EfficiencyClass.ChinaGrade2,
                EfficiencyClass.ChinaGrade2 => EfficiencyClass.ChinaGrade3,
                EfficiencyClass.ChinaGrade3 => EfficiencyClass.ChinaGrade4,
                _ => null
            };
        }

        return null;
    }
}
