/*
 * Turns a rated torque and speed into a load description holding one work point and one overload
 * point, for selections driven by simple load factors. GetLoadPoints scales the rated values by
 * the factors. When a gearbox is given, it moves them to the gearbox output side using the ratio
 * and a speed-dependent efficiency, and it then applies the adapter efficiency.
 * CreateSimpleSelectionLoadWithFactors wraps the result as a characteristic that holds only load
 * points.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.GearBoxCalculations;

namespace Shared.Motor.DomainServices.LoadCalculations;

public static class LoadCreatorForSimpleSelection
{
    public static LoadCharacteristics CreateSimpleSelectionLoadWithFactors(
        double ratedTorque,
        double ratedSpeed,
        GearBoxProductData gearboxProductData,
        GearBoxAdapterProductData adapterProductData,
        LoadFactorsForSimpleSelection simpleSelectionFactors,
        bool suppressGearboxThermalLosses)
    {
        if (simpleSelectionFactors == null)
        {
            // Don't throw exception, because for Linear motors, no factors are provided
            return null;
        }

        (double workLoad, double workSpeed, double overloadWorkLoad, double overloadWorkSpeed) = GetLoadPoints(
            ratedTorque,
            ratedSpeed,
            gearboxProductData,
            adapterProductData,
            simpleSelectionFactors,
            suppressGearboxThermalLosses);

        // Speed goes first and torque second in each point; the work point is the single entry of
        // the third list and the overload point that of the fourth, while all other lists stay
        // empty.
        return LoadCharacteristics.CreateLoadCharacteristics(
            new List<CurvePoint2D>(),
            new List<CurvePoint2D>(),
            new List<CurvePoint2D> { new CurvePoint2D(workSpeed, workLoad) },
            new List<CurvePoint2D> { new CurvePoint2D(overloadWorkSpeed, overloadWorkLoad) },
            new List<CurvePoint2D>(),
            new List<CurvePoint2D>(),
            null,
            true,
            CharacteristicType.OnlyLoadPoints);

    }

    internal static (double workLoad, double workSpeed, double overloadWorkLoad, double overloadWorkSpeed) GetLoadPoints(
        double ratedTorque,
        double ratedSpeed,
        GearBoxProductData gearboxProductData,
        GearBoxAdapterProductData adapterProductData,
        LoadFactorsForSimpleSelection simpleSelectionFactors,
        bool suppressGearboxThermalLosses)
    {
        double workTorque = ratedTorque;

        double workSpeed = ratedSpeed;
        // Overload values are taken from the unscaled rated values, so they must be computed
        // before the base factors are applied on the next lines.
        double overloadWorkTorque = ratedTorque * simpleSelectionFactors.OverloadWorkLoad.Value;
        double overloadWorkSpeed = ratedSpeed * simpleSelectionFactors.OverloadWorkSpeed.Value;
        workTorque *= simpleSelectionFactors.BaseloadWorkLoad.Value;
        workSpeed *= simpleSelectionFactors.BaseloadWorkSpeed.Value;

        if (gearboxProductData != null)
        {
            double gearFactor = gearboxProductData.MechanicalData.Ratio;
            IGearBoxEtaProvider gearboxEtaProvider = new GearBoxEtaCalculation(
                gearboxProductData.GeneralData.TypeId,
                gearFactor,
                gearboxProductData.MechanicalData.Eta,
                gearboxProductData.WormEtaData,
                suppressGearboxThermalLosses);

            // Speeds are divided by the ratio before the efficiency is evaluated, so eta is looked
            // up at output speed; e.g. 1500 with ratio 5 gives 300, and a rated torque of 10 with
            // base factor 1 becomes 50 times eta.
            workSpeed /= gearFactor;
            overloadWorkSpeed /= gearFactor;

            double eta = gearboxEtaProvider.CalculateEta(workSpeed);
            workTorque = workTorque * gearFactor * eta;

            double overloadEta = gearboxEtaProvider.CalculateEta(overloadWorkSpeed);
            overloadWorkTorque = overloadWorkTorque * gearFactor * overloadEta;
        }

        if (adapterProductData != null)
        {
            workTorque *= adapterProductData.MechanicalData.Eta.Value;
            overloadWorkTorque *= adapterProductData.MechanicalData.Eta.Value;
        }

        return (workTorque, workSpeed, overloadWorkTorque, overloadWorkSpeed);
    }
}
