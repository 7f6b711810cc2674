/*
 * Builds motor product data from database rows and picks the voltage, connection and curves that
 * this data depends on. FindVoltageForOperationalDataAndCurves settles on a terminal voltage, and
 * FindConnectionForMissingOpData settles on a connection for rows without operational data.
 * GetMainAndSecondaryMotorCurves picks the curve nearest a terminal voltage plus a neighbour on
 * the other side of it, and this pair has the types of the mainCurve and secondaryCurve parameters
 * of MakeMotorProductData. The two MakeMotorProductData overloads have identical bodies and differ
 * only in which product and operational row types they take.
 */
namespace Shared.Database.Infrastructure.Adapters.Motor;

using OrderNumberOperations = Shared.Database.Infrastructure.Compare.OrderNumberOperations;
using Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel.Commons;
using Shared.Database.Infrastructure.Adapters.Common;
using Shared.Database.Infrastructure.Compare;
using Shared.Database.Infrastructure.Entities.Motor;
using Shared.Database.Infrastructure.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.VoltageData;

internal static class MotorCommonMethods
{
    /// <summary>
    /// An explicitly set VoltageForOperationalDataAndCurves wins outright. Otherwise the voltage
    /// comes from the possible voltage data of the given basic series, and the result is null when
    /// that series has no entries.
    /// </summary>
    public static double? FindVoltageForOperationalDataAndCurves(IMotorOrDriveSystemVoltageInformation voltageInfo, int basicSeriesId, int? preferredFcSeriesId)
    {
        var motorVoltage = voltageInfo.VoltageForOperationalDataAndCurves;
        if (motorVoltage is null)
        {
            // This is a lazy query, so the filter runs again for each FirstOrDefault below.
            var possibleVoltages = voltageInfo.PossibleMotorVoltageData.Where(x => x.MotorSeriesId == basicSeriesId);

            MotorVoltageData? matchedMotorVoltage = null;

            if (preferredFcSeriesId != null)
            {
                // Entries whose frequency converter info is null never match here, so they can
                // only be chosen by the fallback.
                matchedMotorVoltage = possibleVoltages.FirstOrDefault(x => x.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId == preferredFcSeriesId);
            }

            // If no preferred series was given, or none matched, the first entry for the basic
            // series in source order is used.
            matchedMotorVoltage ??= possibleVoltages.FirstOrDefault();

            motorVoltage = matchedMotorVoltage?.MotorTerminalVoltage;
        }

        return motorVoltage;
    }

    /// <summary>
    /// Precedence is an explicit connection, then the one derived from the winding selection, then
    /// Star. The method therefore never returns null.
    /// </summary>
    public static global::Shared.Motor.DomainModel.Enums.Connection FindConnectionForMissingOpData(Connection? connection, WindingsSelection? winding)
    {
        if (connection != null)
        {
            return connection.Value;
        }

        var connectionFromWinding = winding?.GetConnectionFromEnum();

        if (connectionFromWinding != null)
        {
            return connectionFromWinding.Value;
        }

        return Connection.Star;
    }

    /// <summary>
    /// Returns null when the product row or its converted basic data is missing. Curves are
    /// converted before the basic data, so they are built even when the result is later dropped.
    /// </summary>
    public static MotorProductData? MakeMotorProductData(
        McMotorProductDb? motorProductDb,
        ProductCertificateDb? certificate,
        McMotorOperationalDb? motorOperationalDb,
        MotorCurveDb? mainCurve,
        MotorCurveDb? secondaryCurve,
        List<MotorCurveDb> allCurves,
        Connection motorConnectionForMissingOperationalData)
    {
        if (motorProductDb == null)
        {
            return null;
        }

        var motorCurves = ConverterMethods.ConvertToMotorCurves(mainCurve, secondaryCurve, allCurves, motorOperationalDb);

        var motorBasicData = motorProductDb.Basic.ConvertToMotorBasicData(certificate);
        var motorOperationalData = motorOperationalDb?.ToSizerObject();

        // Operational order number and short options are merged into the public product id. The
        // base type id below uses the unmerged product row values instead, with null short options
        // and extension texts replaced by empty strings.
        var (orderNumber, shortOptions) = OrderNumberOperations.MergeOrderNumberAndShortOptions(
            motorProductDb.OrderNumber,
            motorProductDb.ShortOptions,
            motorOperationalData?.OperationalOrderNumber,
            motorOperationalData?.OperationalShortOptions);

        var productId = new ProductId(
            orderNumber,
            shortOptions,
            motorOperationalData?.OperationalExtensionTexts);

        // The connection comes from operational data when it exists, otherwise from the caller's
        // fallback, which FindConnectionForMissingOpData can supply.
        var productDataId = new MotorProductDataId(
            new MotorBaseTypeId(new ProductId(motorProductDb.OrderNumber, motorProductDb.ShortOptions ?? string.Empty, motorOperationalData?.OperationalExtensionTexts ?? string.Empty)),
            motorOperationalData?.Connection ?? motorConnectionForMissingOperationalData,
            "",
            "");

        // This check comes after the ids are built, so a null basic data result throws away that
        // work instead of preventing it.
        if (motorBasicData == null)
        {
            return null;
        }

        // The flag is set only by the presence of operational data, not by curves. The product can
        // still carry curves when operational data is null.
        bool hasOperationalData = motorOperationalData != null;

        return new MotorProductData(productDataId, productId, motorBasicData, motorOperationalData, motorCurves, hasOperationalData);
    }

    /// <summary>
    /// Same steps and null rules as the overload above, applied to the standard motor row types.
    /// </summary>
    public static MotorProductData? MakeMotorProductData(
        StdMotorProductDb? motorProductDb,
        ProductCertificateDb? certificate,
        StdMotorOperationalDb? motorOperationalDb,
        MotorCurveDb? mainCurve,
        MotorCurveDb? secondaryCurve,
        List<MotorCurveDb> allCurves,
        Connection motorConnectionForMissingOperationalData)
    {
        if (motorProductDb == null)
        {
            return null;
        }

        var motorCurves = ConverterMethods.ConvertToMotorCurves(mainCurve, secondaryCurve, allCurves, motorOperationalDb);

        var motorBasicData = motorProductDb.Basic.ConvertToMotorBasicData(certificate);
        var motorOperationalData = motorOperationalDb?.ToSizerObject();

        var (orderNumber, shortOptions) = OrderNumberOperations.MergeOrderNumberAndShortOptions(
            motorProductDb.OrderNumber,
            motorProductDb.ShortOptions,
            motorOperationalData?.OperationalOrderNumber,
            motorOperationalData?.OperationalShortOptions);

        var productId = new ProductId(
            orderNumber,
            shortOptions,
            motorOperationalData?.OperationalExtensionTexts);

        var productDataId = new MotorProductDataId(
            new MotorBaseTypeId(new ProductId(motorProductDb.OrderNumber, motorProductDb.ShortOptions ?? string.Empty, motorOperationalData?.OperationalExtensionTexts ?? string.Empty)),
            motorOperationalData?.Connection ?? motorConnectionForMissingOperationalData,
            "",
            "");

        if (motorBasicData == null)
        {
            return null;
        }

        bool hasOperationalData = motorOperationalData != null;

        return new MotorProductData(productDataId, productId, motorBasicData, motorOperationalData, motorCurves, hasOperationalData);
    }


    /// <summary>
    /// Get the main curve corresponding the motor terminal voltage and the secondary curve.
    /// </summary>
    /// <param name="curves">Available curves.</param>
    /// <param name="terminalVoltage">Motor terminal voltage.</param>
    public static (MotorCurveDb?, MotorCurveDb?) GetMainAndSecondaryMotorCurves(List<MotorCurveDb> curves, double terminalVoltage)
    {
        // The first pass picks as main the curve whose reference voltage is closest to the
        // terminal voltage.
        var minDeltaRefVoltageWithTerminalVoltage = double.MaxValue;
        var isMainObtainedByInterpolation = false;
        MotorCurveDb? mainCurve = null;
        MotorCurveDb? secondaryCurve = null;
        MotorCurveDb? secondaryCurveLowerVoltage = null;
        MotorCurveDb? secondaryCurveGreaterVoltage = null;


        foreach (var curve in curves)
        {
            if (Double.IsLower(Math.Abs(curve.ReferenceVoltage - terminalVoltage), minDeltaRefVoltageWithTerminalVoltage))
            {
                // If exact curve available use that curve else we use 2 curves to give interpolation
                mainCurve = curve;
                minDeltaRefVoltageWithTerminalVoltage = Math.Abs(curve.ReferenceVoltage - terminalVoltage);
            }
            else if (Double.IsEqual(Math.Abs(curve.ReferenceVoltage - terminalVoltage), minDeltaRefVoltageWithTerminalVoltage))
            {
                // On equal distance the higher reference voltage wins. For curves at 380, 400 and
                // 415 with a terminal voltage of 390, both 380 and 400 are 10 away, so 400 becomes
                // main.
                if (curve.ReferenceVoltage > mainCurve?.ReferenceVoltage)
                {
                    mainCurve = curve;
                }
            }
        }

        // Only an empty curve list leaves main unset here.
        if (mainCurve == null)
        {
            return (null, null);
        }

        // A main curve above the terminal voltage means the secondary should preferably come from
        // below it. In the 390 example, main 400 sets this flag.
        if (Double.IsGreater(mainCurve.ReferenceVoltage,terminalVoltage))
        {
            isMainObtainedByInterpolation = true;
        }

        var minDevVoltageRatioGreaterTerminalVoltage = double.MaxValue;
        var minDevVoltageRatioLowerTerminalVoltage = double.MaxValue;
        bool secondCurveSelection = true;

        foreach (var curve in curves)
        {
            // Curves are matched by Id, so only the main row itself is skipped.
            if (curve.Id == mainCurve.Id)
            {
                continue;
            }

            // If another curve shares the main curve's reference voltage, the loop stops and the
            // method returns no curves at all, not even main.
            if (Double.IsEqual(curve.ReferenceVoltage, mainCurve.ReferenceVoltage))
            {
                secondCurveSelection = false;
                break;
            }

            // Strict comparisons mean that curves exactly at the terminal voltage are counted
            // neither above nor below it.
            if (Double.IsGreater(curve.ReferenceVoltage, terminalVoltage))
            {
                if (Double.IsLower(Math.Abs(curve.ReferenceVoltage - terminalVoltage), minDevVoltageRatioGreaterTerminalVoltage))
                {
                    secondaryCurveGreaterVoltage = curve;
                    minDevVoltageRatioGreaterTerminalVoltage = Math.Abs(curve.ReferenceVoltage - terminalVoltage);
                }
            }

            if (Double.IsLower(curve.ReferenceVoltage, terminalVoltage))
            {
                if (Double.IsLower(Math.Abs(curve.ReferenceVoltage - terminalVoltage), minDevVoltageRatioLowerTerminalVoltage))
                {
                    secondaryCurveLowerVoltage = curve;
                    minDevVoltageRatioLowerTerminalVoltage = Math.Abs(curve.ReferenceVoltage - terminalVoltage);
                }
            }
        }

        // The secondary is taken from the opposite side of main when one exists, and otherwise
        // from the same side. In the 390 example the nearest curve below is 380, so the result is
        // (400, 380). With a terminal voltage of 400, main is 400 and 415 is preferred over 380.
        // When main is the only curve, the result is (main, null).
        if (secondCurveSelection)
        {
            if (!isMainObtainedByInterpolation)
            {
                if (secondaryCurveGreaterVoltage != null)
                {
                    secondaryCurve = secondaryCurveGreaterVoltage;
                }
                else if (secondaryCurveLowerVoltage != null)
                {
                    secondaryCurve = secondaryCurveLowerVoltage;
                }
            }
            else
            {
                if (secondaryCurveLowerVoltage != null)
                {
                    secondaryCurve = secondaryCurveLowerVoltage;
                }
                else if (secondaryCurveGreaterVoltage != null)
                {
                    secondaryCurve = secondaryCurveGreaterVoltage;
                }
            }

            return (mainCurve, secondaryCurve);
        }

        // Reached only when a duplicate reference voltage was found in the second pass.
        return (null, null);
    }
}
