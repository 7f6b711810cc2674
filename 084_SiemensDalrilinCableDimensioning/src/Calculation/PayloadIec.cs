/*
 * Holds the data types and small calculators behind the cable dimensioning checks.
 * CrossSectionToIzIec pairs are collected by NormalOperationResultsIec, and
 * OverloadConditionArgsIec takes one such pair so that OverloadConditionIec can test I2 against
 * 1.45 times Iz. OverloadConditionI2Iec derives that I2 from a rated current, a factor and the
 * ambient temperature. For short circuits, I2tFactorIec interpolates a let-through energy curve
 * and KFactorIec looks up a material factor; CheckCrossSectionShortCircuitCurrentIec combines both
 * into a minimum standard size to compare against. The I2 and k getters report failure as -1,
 * while the I2t lookup and the overload check throw.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Logger;

namespace Siemens.Dalrilin.CableDimensioning.Calculation;

/// <summary>
/// A mutable pair of cross-section and Iz. NormalOperationIec.Calculate overwrites Iz with the
/// derated value, and (-1, -1) marks that no cross-section fits.
/// </summary>
public class CrossSectionToIzIec
{
    public double CrossSection { get; set; }
    public double Iz { get; set; }

    public CrossSectionToIzIec()
    {
    }

    public CrossSectionToIzIec(double crossSection, double iz)
    {
        CrossSection = crossSection;
        Iz = iz;
    }
}

/// <summary>
/// ResultList is null until SetResultList is called, so GetResultString must not run before that; a
/// foreach over a null list throws NullReferenceException.
/// </summary>
public class CrossSectionResultIec
{
    public IList<CrossSectionToIzIec> ResultList { get; private set; }

    public void SetResultList(IList<CrossSectionToIzIec> list)
    {
        // The list is stored by reference, so any later changes the caller makes to it are visible
        // through ResultList.
        ResultList = list;
    }

    public string GetResultString()
    {
        var result = new StringBuilder();
        foreach (var item in ResultList)
        {
            // Each pair is written as (crossSection|Iz) followed by a space, for example "(2.5|24)
            // (4|32) ". Invariant culture makes decimals always use a dot.
            result.Append("(" + item.CrossSection.ToString(CultureInfo.InvariantCulture) + "|" + item.Iz.ToString(CultureInfo.InvariantCulture) + ") ");
        }
        return result.ToString();
    }

    public CrossSectionResultIec()
    {
    }
}

public class NormalOperationResultsIec
{
    /// <summary>
    /// The initializer keeps AllPossibleResults a non-null empty list when null is passed or when
    /// the single-result constructor is used.
    /// </summary>
    public IEnumerable<CrossSectionToIzIec> AllPossibleResults { get; } = new List<CrossSectionToIzIec>();
    public CrossSectionToIzIec BestResult { get; }

    public NormalOperationResultsIec(IEnumerable<CrossSectionToIzIec> resultList)
    {
        if (resultList != null)
        {
            AllPossibleResults = resultList;
        }

        // BestResult is the first element in the order the caller supplied, or null for an empty
        // sequence; this class does no sorting of its own.
        BestResult = AllPossibleResults.FirstOrDefault();
    }

    public NormalOperationResultsIec(CrossSectionToIzIec result)
    {
        // Only BestResult is set here, so AllPossibleResults stays empty; NormalOperationIec uses
        // this constructor for the (-1, -1) no-fit result.
        BestResult = result;
    }
}

public class OverloadConditionArgsIec
{
    public double Iz { get; set; }
    public double I2 { get; set; }

    public OverloadConditionArgsIec()
    {
    }

    /// <summary>
    /// A null pair sets Iz to -1. The overload check then compares I2 with 1.45 × -1 = -1.45, which
    /// fails for any I2 above that.
    /// </summary>
    public OverloadConditionArgsIec(CrossSectionToIzIec crossSectionToCheck, double currentI2)
    {
        if (crossSectionToCheck != null)
        {
            Iz = crossSectionToCheck.Iz;
        }
        else
        {
            Iz = -1;
        }
        I2 = currentI2;
    }

    public override string ToString()
    {
        var result = new StringBuilder();

        result.Append("OverloadConditionArgsIec:");
        result.Append(" I2 = " + I2.ToString(CultureInfo.InvariantCulture));
        result.Append(" Iz = " + Iz.ToString(CultureInfo.InvariantCulture));

        return result.ToString();
    }
}

public static class OverloadConditionI2Iec
{
    /// <summary>
    /// Get works only for ambient temperatures from -5 to 60 inclusive; outside that range it
    /// returns -1 and writes no log entry.
    /// </summary>
    private const int m_AmbientAirTemperature_Lower_Limit = -5;

    private const int m_AmbientAirTemperature_Upper_Limit = 60;

    /// <summary>
    /// At or above this temperature the factor is used unchanged; below it, the factor grows by
    /// m_TemperatureRatingDelta per degree.
    /// </summary>
    private const int m_AmbientAirTemperature_Factor_Limit = 20;

    private const double m_TemperatureRatingDelta = 0.004;

    public static double Get(double ir, double currentI2FactorIec60947, double ambientAirTemperature, ICableDimensioningLogger logger)
    {
        double result = -1;
        if (ambientAirTemperature >= m_AmbientAirTemperature_Lower_Limit &&
            ambientAirTemperature <= m_AmbientAirTemperature_Upper_Limit)
        {
            if (ambientAirTemperature >= m_AmbientAirTemperature_Factor_Limit)
            {
                result = (currentI2FactorIec60947 * ir);
            }
            else
            {
                // Example: ambient 10, factor 1.3 and ir 16 give 0.004 × (20 − 10) = 0.04, so (1.3
                // + 0.04) × 16 = 21.44. At the lower limit of -5 the added term reaches 0.1.
                double temperatureFactor = m_TemperatureRatingDelta * (m_AmbientAirTemperature_Factor_Limit - ambientAirTemperature);
                result = (currentI2FactorIec60947 + temperatureFactor) * ir;
            }
            CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(Logger.LogMessageType.Info, typeof(OverloadConditionI2Iec), currentI2FactorIec60947.ToString(CultureInfo.InvariantCulture) + " * Ir(" + ir.ToString(CultureInfo.InvariantCulture) + ") = " + result.ToString(CultureInfo.InvariantCulture)));
        }
        return result;
    }
}

/// <summary>
/// Calculates if the current_I2 needs are fullfilled with the given Iz.
/// </summary>
public static class OverloadConditionIec
{
    /// <summary>
    /// Multiplier applied to Iz; I2 must not exceed the product.
    /// </summary>
    private const double m_Factor = 1.45;
    private const string m_Namespace = "Siemens.Dalrilin.CableDimensioning.Calculation.OverloadConditionIec";

    /// <summary>
    /// Calculates if the current_I2 needs are fullfilled with the given Iz.
    /// </summary>
    /// <exception cref="ArgumentNullException"></exception>
    public static bool Calculate(OverloadConditionArgsIec args, ICableDimensioningLogger logger)
    {
        return CalculateInternal(args, logger);
    }

    public static bool Calculate(OverloadConditionArgsIec args)
    {
        // This overload passes null as the logger to CalculateInternal.
        return CalculateInternal(args, null);
    }

    public static bool CalculateInternal(OverloadConditionArgsIec args, ICableDimensioningLogger logger)
    {
        if (args == null)
        {
            CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(Logger.LogMessageType.CriticalError, m_Namespace, "Calculate ArgumentNullException"));
            throw new ArgumentNullException(nameof(args));
        }

        bool result = false;

        // Equality passes. Example: Iz 18.048 gives 1.45 × 18.048 = 26.1696, so an I2 of 21.44
        // passes and an I2 of 27 fails.
        if (args.I2 <= (m_Factor * args.Iz))
        {
            CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(Logger.LogMessageType.Info, m_Namespace, "Second condition OK: (args.I2(" + args.I2.ToString() + ") <= 1.45 * args.Iz(" + args.Iz.ToString() + "))"));
            result = true;
        }
        else
        {
            CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(Logger.LogMessageType.Error, m_Namespace, "Second condition FAILED: (args.I2(" + args.I2.ToString() + ") <= 1.45 * args.Iz(" + args.Iz.ToString() + "))"));
        }
        return result;
    }


}

/// <summary>
/// Inputs for CheckCrossSectionShortCircuitCurrentIec: the cross-section to test, the I2t value and
/// the k factor. The constructor takes them in the order cross-section, k, I2t.
/// </summary>
public class CheckCrossSectionShortCircuitCurrentArgsIec
{
    public double I2t_Factor { get; set; }

    public double CrossSectionToCheck { get; set; }

    public double K_Factor { get; set; }

    public CheckCrossSectionShortCircuitCurrentArgsIec()
    {
    }

    public CheckCrossSectionShortCircuitCurrentArgsIec(double crossSectionToCheck, double kFactor, double i2t_factor)
    {
        CrossSectionToCheck = crossSectionToCheck;
        I2t_Factor = i2t_factor;
        K_Factor = kFactor;
    }

    public override string ToString()
    {
        var result = new StringBuilder();

        result.Append("CheckCrossSectionShortCircuitArgsIec:");
        result.Append(" CrossSectionToCheck = " + CrossSectionToCheck.ToString(CultureInfo.InvariantCulture));
        result.Append(" I2t = " + I2t_Factor.ToString(CultureInfo.InvariantCulture));
        result.Append(" KFaktor = " + K_Factor.ToString(CultureInfo.InvariantCulture));

        return result.ToString();
    }
}

public static class CheckCrossSectionShortCircuitCurrentIec
{
    public static CheckCrossSectionShortCircuitCurrentResultIec Check(CheckCrossSectionShortCircuitCurrentArgsIec args, ICableDimensioningLogger logger)
    {
        return CheckInternal(args, logger);
    }

    public static CheckCrossSectionShortCircuitCurrentResultIec Check(CheckCrossSectionShortCircuitCurrentArgsIec args)
    {
        return CheckInternal(args, null);
    }

    private static CheckCrossSectionShortCircuitCurrentResultIec CheckInternal(CheckCrossSectionShortCircuitCurrentArgsIec args, ICableDimensioningLogger logger)
    {
        // Unlike OverloadConditionIec, null args do not throw; they yield Result false with
        // MinimumCrossSection -1.
        if (args == null)
        {
            CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(Logger.LogMessageType.Error, typeof(CheckCrossSectionShortCircuitCurrentIec), "args == NULL"));
            return new CheckCrossSectionShortCircuitCurrentResultIec(false, -1); ;
        }

        // sqrt(I2t / k²) gives the smallest cross-section this energy allows. Example: I2t 100000
        // and k 115 give 100000 / 13225 ≈ 7.561, whose square root is about 2.75.
        double sqrt = Math.Sqrt(args.I2t_Factor / Math.Pow(args.K_Factor, 2));
        CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(Logger.LogMessageType.Info, typeof(CheckCrossSectionShortCircuitCurrentIec), $"I2t={args.I2t_Factor}, k={args.K_Factor}. Sqrt(I2t / k^2) = " + sqrt.ToString(CultureInfo.InvariantCulture)));

        // The raw root is mapped by CableUtility.GetSuitableStandardSize, and the comparison below
        // uses that mapped size rather than the root itself.
        double nextSuitableCrossSectionStandardSize = CableUtility.GetSuitableStandardSize(sqrt);
        CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(Logger.LogMessageType.Info, typeof(CheckCrossSectionShortCircuitCurrentIec), "nextSuitableCrossSectionStandardSize = " + nextSuitableCrossSectionStandardSize.ToString(CultureInfo.InvariantCulture)));

        bool result = args.CrossSectionToCheck >= nextSuitableCrossSectionStandardSize;
        CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(Logger.LogMessageType.Info, typeof(CheckCrossSectionShortCircuitCurrentIec), "args.CrossSectionToCheck(" + args.CrossSectionToCheck.ToString(CultureInfo.InvariantCulture) + ") >= nextSuitableCrossSectionStandardSize = " + result.ToString(CultureInfo.InvariantCulture)));

        // The standard size is returned even when the check fails, so the caller can read the
        // required cross-section from MinimumCrossSection.
        return new CheckCrossSectionShortCircuitCurrentResultIec(result, nextSuitableCrossSectionStandardSize);
    }
}

public static class I2tFactorIec
{
    public static double Get(Siemens.Dalrilin.CurveDataLib.Common.DataPoints letThroughEnergyCurve, double prospectiveShortCircuitCurrent_Iq, ICableDimensioningLogger logger)
    {
        return GetInternal(letThroughEnergyCurve, prospectiveShortCircuitCurrent_Iq, logger);
    }

    public static double Get(Siemens.Dalrilin.CurveDataLib.Common.DataPoints letThroughEnergyCurve, double prospectiveShortCircuitCurrent_Iq)
    {
        return GetInternal(letThroughEnergyCurve, prospectiveShortCircuitCurrent_Iq, null);
    }

    private static double GetInternal(Siemens.Dalrilin.CurveDataLib.Common.DataPoints letThroughEnergyCurve, double prospectiveShortCircuitCurrent_Iq, ICableDimensioningLogger logger)
    {
        if (letThroughEnergyCurve == null)
        {
            CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(Logger.LogMessageType.Error, typeof(I2tFactorIec), "letThroughEnergyCurve == NULL"));
            // A missing curve throws, like a failed interpolation, so no I2t value is produced.
            throw new Common.Exceptions.InterpolationException("letThroughEnergyCurve == NULL");
        }

        // The repair call runs before the node arrays are built, so the interpolation uses the
        // curve as it stands after FixErrorsInCurve; a true return is only logged.
        if (Siemens.Dalrilin.CurveDataLib.Common.CurveDataLibHelper.FixErrorsInCurve(letThroughEnergyCurve))
        {
            CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(Logger.LogMessageType.Info, typeof(I2tFactorIec), "curve had errors that got fixed"));
        }

        // Ex supplies the x-values and Ey the y-values; both are copied into arrays in their
        // stored order.
        LinearInterpolation linearInterpolation = new LinearInterpolation(new InterpolationNodes(letThroughEnergyCurve.Ex.ToArray(), letThroughEnergyCurve.Ey.ToArray(), logger));

        // The curve is evaluated at the prospective short-circuit current, and a null result means
        // the interpolation failed.
        double? result = linearInterpolation.Interpolate(prospectiveShortCircuitCurrent_Iq);

        if (!result.HasValue)
        {
            string errorMsg = $"Unexpected error in interpolation. X-Values: {String.Join("/", letThroughEnergyCurve.Ex)}, value to interpolate: {prospectiveShortCircuitCurrent_Iq}";
            CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(Logger.LogMessageType.Error, typeof(I2tFactorIec), errorMsg));
            // A failed interpolation throws, like the null-curve case.
            throw new Common.Exceptions.InterpolationException(errorMsg);
        }
        CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(Logger.LogMessageType.Info, typeof(I2tFactorIec), "SUCCESS " + result.Value.ToString(CultureInfo.InvariantCulture)));
        return result.Value;
    }
}

public static class KFactorIec
{
    public static double Get(ConductorMaterial conductorMaterial, IsolationMaterial isolationMaterial, ICableDimensioningLogger logger)
    {
        return GetInternal(conductorMaterial, isolationMaterial, logger);
    }

    public static double Get(ConductorMaterial conductorMaterial, IsolationMaterial isolationMaterial)
    {
        return GetInternal(conductorMaterial, isolationMaterial, null);
    }

    /// <summary>
    /// Looks up k in the copper or aluminium table of CableData, keyed by insulation material; an
    /// unsupported conductor or a missing key yields -1.
    /// </summary>
    private static double GetInternal(ConductorMaterial conductorMaterial, IsolationMaterial isolationMaterial, ICableDimensioningLogger logger)
    {
        double result = -1;
        bool success = false;

        switch (conductorMaterial)
        {
            case ConductorMaterial.Copper:
                success = CableData.Copper_K_Factor.TryGetValue(isolationMaterial, out result);
                // TryGetValue sets the out value to 0 on a miss, so result is reset to keep -1 as
                // the failure value.
                if (!success) { result = -1; } else { success = true; }
                break;
            case ConductorMaterial.Alu:
                success = CableData.Alu_K_Factor.TryGetValue(isolationMaterial, out result);
                if (!success) { result = -1; } else { success = true; }
                break;
            default:
                // Only an unsupported conductor gets this warning; both failure paths also write
                // the info-level ERROR line below.
                CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(Logger.LogMessageType.Warning, typeof(KFactorIec), conductorMaterial.ToString() + " is not supported"));
                result = -1;
                break;
        }

        if (success)
        {
            CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(Logger.LogMessageType.Info, typeof(KFactorIec), "Conductor: " + conductorMaterial.ToString() + " - Isolation: " + isolationMaterial.ToString() + " KFactorIec = " + result.ToString(CultureInfo.InvariantCulture)));
        }
        else
        {
            CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(Logger.LogMessageType.Info, typeof(KFactorIec), "Conductor: " + conductorMaterial.ToString() + " - Isolation: " + isolationMaterial.ToString() + " ERROR "));
        }
        return result;
    }
}

/// <summary>
/// Result tells whether the checked cross-section reached the standard size; MinimumCrossSection
/// holds that size, or -1 when the args were null.
/// </summary>
public class CheckCrossSectionShortCircuitCurrentResultIec
{
    public bool Result { get; private set; }

    public double MinimumCrossSection { get; private set; }

    public CheckCrossSectionShortCircuitCurrentResultIec(bool result, double minimumCrossSection)
    {
        Result = result;
        MinimumCrossSection = minimumCrossSection;
    }
}

/// <summary>
/// Plain input holder for a voltage-drop calculation. Materials default to copper and PVC, both
/// through the property initializers and through the seven-argument constructor.
/// </summary>
public class VoltageDropArgsIec
{
    public int CableLength { get; set; }
    public double CrossSection { get; set; }
    public double DeltaU { get; set; }
    public int Vn { get; set; }
    public double In { get; set; }
    public PoleCount PoleCountOfLoad { get; set; }
    public ConductorMaterial ConductorMaterial { get; set; } = ConductorMaterial.Copper;
    public IsolationMaterial IsolationMaterial { get; set; } = IsolationMaterial.PVC;
    public IECInstallationMethod InstallationMethod { get; set; }

    public VoltageDropArgsIec()
    {
    }

    public VoltageDropArgsIec(int cableLength, double crossSection, IECInstallationMethod installationMethod, double deltaU, int voltage, double current, PoleCount poleCountOfLoad, ConductorMaterial conductorMaterial, IsolationMaterial isoMat)
    {
        CableLength = cableLength;
        CrossSection = crossSection;
        DeltaU = deltaU;
        Vn = voltage;
        In = current;
        PoleCountOfLoad = poleCountOfLoad;
        ConductorMaterial = conductorMaterial;
        IsolationMaterial = isoMat;
        InstallationMethod = installationMethod;
    }

    public VoltageDropArgsIec(int cableLength, double crossSection, IECInstallationMethod installationMethod, double deltaU, int voltage, double current, PoleCount poleCountOfLoad)
    {
        CableLength = cableLength;
        CrossSection = crossSection;
        DeltaU = deltaU;
        Vn = voltage;
        In = current;
        PoleCountOfLoad = poleCountOfLoad;
        ConductorMaterial = ConductorMaterial.Copper;
        IsolationMaterial = IsolationMaterial.PVC;
        InstallationMethod = installationMethod;
    }

    public string GetDebugString()
    {
        // Builds a single-line dump for log entries, with numbers formatted in invariant culture.
        var sb = new StringBuilder();
        sb.Append("VoltageDropArgsIec:");
        sb.Append(" CableLength = " + CableLength.ToString(CultureInfo.InvariantCulture));
        sb.Append(" CrossSection = " + CrossSection.ToString(CultureInfo.InvariantCulture));
        sb.Append(" DeltaU = " + DeltaU.ToString(CultureInfo.InvariantCulture));
        sb.Append(" Vn = " + Vn.ToString(CultureInfo.InvariantCulture));
        sb.Append(" In = " + In.ToString(CultureInfo.InvariantCulture));
        sb.Append(" Poles = " + PoleCountOfLoad.ToString());
        sb.Append(" ConductorMaterial = " + ConductorMaterial.ToString());
        sb.Append(" InstallationMethod = " + InstallationMethod.ToString());

        return sb.ToString();
    }
}

/// <summary>
/// Carries a maximum cable length and a validity flag; both stay settable after construction.
/// </summary>
public class VoltageDropResultIec
{
    public double MaxCableLength { get; set; }
    public bool Valid { get; set; }

    public VoltageDropResultIec()
    {
    }

    public VoltageDropResultIec(double length, bool result)
    {
        MaxCableLength = length;
        Valid = result;
    }
}
