/*
 * Calculates UL cable cross sections for a load feeder inside and outside the cabinet, and reports
 * whether both sides succeeded. TryCalculate first marks loads above 500 hp as not supported, or
 * as not calculated when the feeder lacks devices. It then checks that load, feeder and infeed are
 * set and valid. It builds three argument sets from the larger of FLC and FLA: inside, inside
 * before the contactor, and outside; the last two are reduced when a soft starter sits inside the
 * delta. Each set goes through NormalOperationUl, nonzero results are raised to the load's outside
 * minimum, and the statuses depend on which sections are zero.
 */
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Logger;

namespace Siemens.Dalrilin.CPD.Product.CableDimensioningCalculation;

public class CableDimensioningHelperUl(ICpdDataProvider dataProvider, ILoadUlValidator loadUlValidator)
    : ICableDimensioningHelperUl
{
    private readonly ICpdDataProvider m_DataProvider = dataProvider;
    private readonly ILoadUlValidator m_LoadUlValidator = loadUlValidator;

    public bool TryCalculate(IElectricalLoadUl load, IFeederUl feeder, IInfeedUl infeed,
        out CableDimensioningSavingResultUl results)
    {
        // Both statuses start as NotCalculated, so every early exit, invalid input or caught
        // exception returns a failed result.
        results = new CableDimensioningSavingResultUl
        {
            InsideCalculationStatus = CalculationStatus.NotCalculated,
            OutsideCalculationStatus = CalculationStatus.NotCalculated
        };

        // A null load is not treated as unsupported here; it falls through to the validity check
        // and ends as NotCalculated.
        if (IsCableDimensioningNotSupport(load))
        {
            //For the Hash an empty CableDimensioning is needed, if there are MissingDevices, then the CableDimensioning status should also be error.
            if (m_DataProvider.HasFeederMissingDevices(feeder))
            {
                results.InsideCalculationStatus = CalculationStatus.NotCalculated;
                results.OutsideCalculationStatus = CalculationStatus.NotCalculated;
            }
            else
            {
                results.InsideCalculationStatus = CalculationStatus.NotSupported;
                results.OutsideCalculationStatus = CalculationStatus.NotSupported;
            }

            return false;
        }

        if (IsLoadFeederValidForCalculation(load, feeder, infeed))
        {
            if (load is not null)
            {
                CPDLogger.Info("Calculate UL");
                try 
                {
                    // A feeder with no soft starter configuration counts as not inside delta.
                    var isSoftStarterInsideDelta = feeder.SoftStarterConfig?.IsSoftStarterInsideDelta ?? false;
                    var inside = GetInsideNormalOpArgs(load, feeder, infeed);
                    var insideDelta = GetInsideDeltaOpArgs(load, feeder, infeed, isSoftStarterInsideDelta);
                    var outside = GetOutsideNormalOpArgs(load, isSoftStarterInsideDelta);

                    var crossSectionInside = NormalOperationUl.Calculate(inside);
                    var crossSectionInsideBeforeContactor = NormalOperationUl.Calculate(insideDelta);
                    var crossSectionOutside = NormalOperationUl.Calculate(outside);

                    // Any nonzero section not above the load's MinimumCableCrossSectionOutside is
                    // raised to that minimum, while 0 stays 0 so GetCalculationStatus still sees
                    // it. The same outside minimum is also applied to both inside sections below.
                    crossSectionOutside = crossSectionOutside == 0 || crossSectionOutside >
                        load.MinimumCableCrossSectionOutside
                            ? crossSectionOutside
                            : load.MinimumCableCrossSectionOutside;
                    crossSectionInside = crossSectionInside == 0 || crossSectionInside >
                        load.MinimumCableCrossSectionOutside
                            ? crossSectionInside
                            : load.MinimumCableCrossSectionOutside;
                    crossSectionInsideBeforeContactor =
                        crossSectionInsideBeforeContactor == 0 || crossSectionInsideBeforeContactor >
                        load.MinimumCableCrossSectionOutside
                            ? crossSectionInsideBeforeContactor
                            : load.MinimumCableCrossSectionOutside;
                    
                    // only set crossSectionInside if isSoftStarterInsideDelta else set to 0
                    crossSectionInside = isSoftStarterInsideDelta ? crossSectionInside : 0;

                    // Current-carrying capacities use the final, already raised sections. When no
                    // soft starter is inside delta, the inside capacity is computed for a section
                    // of 0.
                    results = new CableDimensioningSavingResultUl(crossSectionInsideBeforeContactor,
                        crossSectionInside,
                        crossSectionOutside,
                        NormalOperationUl.GetCurrentCarryingCapacity(insideDelta, crossSectionInsideBeforeContactor),
                        NormalOperationUl.GetCurrentCarryingCapacity(inside, crossSectionInside),
                        NormalOperationUl.GetCurrentCarryingCapacity(outside, crossSectionOutside),
                        0.0, 
                        0.0)
                    {
                        InsideCalculationStatus = isSoftStarterInsideDelta
                            ? GetCalculationStatus([crossSectionInside, crossSectionInsideBeforeContactor])
                            : GetCalculationStatus([crossSectionInsideBeforeContactor]),
                        OutsideCalculationStatus = GetCalculationStatus([crossSectionOutside])
                    };
                }
                catch (Exception ex)
                {
                    CPDLogger.Error(ex, "Error during UL Calculation");
                    // Results stay NotCalculated
                }
            }
        }

        // Returns true only when both sides are Ok, so unsupported, invalid and failed cases all
        // return false while results are still filled.
        return results.InsideCalculationStatus == CalculationStatus.Ok &&
               results.OutsideCalculationStatus == CalculationStatus.Ok;
    }

    private bool IsCableDimensioningNotSupport(IElectricalLoadUl electricalLoadUl)
    {
        if (electricalLoadUl is null)
        {
            return false;
        }

        var currentHp = electricalLoadUl.Power.GetDouble(Unit.HorsePower);
        // The limit is strict: a load of exactly 500 hp is still calculated.
        return currentHp > 500;
    }

    private bool IsLoadFeederValidForCalculation(IElectricalLoadUl load, IFeederUl feeder, IInfeedUl infeed)
    {
        var allSet = load is not null && feeder is not null && infeed is not null;
        var isInputValid = m_LoadUlValidator.Validate(load) == LoadStatus.Ok &&
                           !m_DataProvider.HasFeederMissingDevices(feeder);
        return allSet && isInputValid;
    }

    /// <summary>
    /// Uses the full load current with the feeder's inside cable data, the cabinet air temperature
    /// and the net's inside-cabinet standard.
    /// </summary>
    private static NormalOperationArgsUl GetInsideNormalOpArgs(
        IElectricalLoadUl load, IFeederUl feeder, IInfeedUl infeed)
    {
        var loadCurrentToUse = GetLoadCurrentToUse(load);

        return new NormalOperationArgsUl(
            loadCurrentToUse,
            feeder.AirTemperatureInsideCabinet.GetDouble(Unit.DegreeCentiGrade),
            feeder.CableInside.NoOfLoadedConductorsInDuct,
            Section.ToPower, //The main circuit is the "power" section (= to section lead) also inside the cabinet
            infeed.ElectricalNet.ElectricalStandardInsideCabinet,
            feeder.CableInside.MaximumTerminalTemperature,
            feeder.CableInside.ConductorType);
    }

    private static NormalOperationArgsUl GetInsideDeltaOpArgs(
        IElectricalLoadUl load, IFeederUl feeder, IInfeedUl infeed, bool isSoftStarterInsideDelta)
    {
        var loadCurrentToUse = GetLoadCurrentToUse(load);

        // With a soft starter inside delta, the current is scaled by
        // REDUCED_STAR_DELTA_CURRENT_FACTOR; otherwise these args equal those of
        // GetInsideNormalOpArgs.
        var insideLoadCurrent = isSoftStarterInsideDelta
            ? loadCurrentToUse * CableData.REDUCED_STAR_DELTA_CURRENT_FACTOR
            : loadCurrentToUse;

        return new NormalOperationArgsUl(
            insideLoadCurrent,
            feeder.AirTemperatureInsideCabinet.GetDouble(Unit.DegreeCentiGrade),
            feeder.CableInside.NoOfLoadedConductorsInDuct,
            Section.ToPower, //The main circuit is the "power" section (= to section lead) also inside the cabinet
            infeed.ElectricalNet.ElectricalStandardInsideCabinet,
            feeder.CableInside.MaximumTerminalTemperature,
            feeder.CableInside.ConductorType);
    }

    /// <summary>
    /// The outside section takes the load's own cable data and outside air temperature, with the
    /// same current reduction as the section before the contactor.
    /// </summary>
    private static NormalOperationArgsUl GetOutsideNormalOpArgs(
        IElectricalLoadUl load, bool isSoftStarterInsideDelta)
    {
        var loadCurrentToUse = GetLoadCurrentToUse(load);

        var outsideLoadCurrent = isSoftStarterInsideDelta
            ? loadCurrentToUse * CableData.REDUCED_STAR_DELTA_CURRENT_FACTOR
            : loadCurrentToUse;

        return new NormalOperationArgsUl(
            outsideLoadCurrent,
            load.AirTemperatureOutsideCabinet.GetDouble(Unit.DegreeCentiGrade),
            load.CableOutside.NoOfLoadedConductorsInDuct,
            Section.Outside,
            Standard.NFPA79, //Not used in CalculationUL, but UL must be Standard.Ul, Iec is no problem
            load.CableOutside.MaximumTerminalTemperature,
            load.CableOutside.ConductorType);
    }

    private static double GetLoadCurrentToUse(IElectricalLoadUl load)
    {
        var flc = load.CurrentFlc.GetDouble(Unit.Ampere);
        var fla = load.CurrentFla.GetDouble(Unit.Ampere);
        // The larger of the two currents sizes the cable; for example, FLC 28 A and FLA 27 A give
        // 28 A.
        return Math.Max(flc, fla);
    }

    private static CalculationStatus GetCalculationStatus(IEnumerable<UlCrossSection> crossSections)
    {
        // A single section of 0 makes the whole side NotCalculated, while an empty sequence would
        // give Ok.
        if (crossSections.Any(ulCrossSection => ulCrossSection == 0))
        {
            return CalculationStatus.NotCalculated;
        }

        return CalculationStatus.Ok;
    }
}
