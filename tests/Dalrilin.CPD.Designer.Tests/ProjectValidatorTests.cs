/*
 * Runs ProjectValidator against one UL feeder, with the saved and the recalculated cable
 * dimensioning results chosen per test. In CreateValidator's fakes, the UL environment returns
 * that feeder and records every UpdateResult in m_Statuses. The data provider returns the saved
 * result, and the UL cable dimensioning helper writes the recalculated result into its out
 * argument. ValidateProject compares the two results, and SetWarningsToFeeders turns the
 * comparison into feeder statuses.
 */
using System;
using System.Collections.Generic;
using Cyravex.Plugin;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product;
using Siemens.Dalrilin.CPD.Product.CableDimensioningCalculation;
using Xunit;

namespace Dalrilin.CPD.Designer.Tests;

/// <summary>
/// Project validation: the cable dimensioning result saved with each feeder is recalculated on opening; a
/// notable change is reported and flagged on the feeder, a saved failed result marks the feeder as failed.
/// </summary>
public class ProjectValidatorTests
{
    private readonly FeederUlModel m_Feeder = new();
    /// <summary>
    /// Every status the validator sets, in order. xUnit makes a new instance for each test, so this
    /// starts empty every time.
    /// </summary>
    private readonly List<(IFeederUl Feeder, Guid Rule, CalculationResult Result)> m_Statuses = new();

    private ProjectValidator CreateValidator(CableDimensioningSavingResultUl saved, CableDimensioningSavingResultUl recalculated)
    {
        var ul = Fake<ICpdMainCircuitEnvironmentUl>.Of((name, args) =>
        {
            switch (name)
            {
                case "GetFeeders": return new IFeederUl[] { m_Feeder };
                case "GetInfeed": return new InfeedUlSettings();
                case "UpdateResult":
                    m_Statuses.Add(((IFeederUl)args[0], (Guid)args[1], (CalculationResult)args[2]));
                    return null;
                default: return null;
            }
        });
        // The IEC environment has no feeders, so only the UL feeder is validated.
        var iec = Fake<ICpdMainCircuitEnvironmentIec>.Of((name, _) => name == "GetFeeders" ? Array.Empty<IFeederIec>() : null);
        var environments = Fake<ICpdMainCircuitEnvironments>.Of((name, _) => name switch { "get_Iec" => iec, "get_Ul" => ul, _ => null });
        // Compared by reference: only this test's feeder gets the saved result, and any other
        // object gets null.
        var dataProvider = Fake<ICpdDataProvider>.Of((name, args) => name == "GetCalculationResult" && args[0] == m_Feeder ? saved : null);
        var cableDimensioning = Fake<ICableDimensioningHelperUl>.Of((name, args) =>
        {
            // Every call on this fake writes the recalculated result into the fourth argument, the
            // caller's out parameter, and returns true.
            args[3] = recalculated;
            return true;
        });

        return new ProjectValidator(environments, dataProvider, Fake<ICurveDataProvider>.Of(), Fake<ICableDimensioningHelperIec>.Of(),
            cableDimensioning, Fake<IInfeedIecHelper>.Of(), Fake<IPersistentStorage>.Of());
    }

    /// <summary>
    /// Inside and outside both use the given size and status, and the other values are fixed, so
    /// two results differ only in size or status.
    /// </summary>
    private static CableDimensioningSavingResultUl Result(UlCrossSection inside, CalculationStatus status = CalculationStatus.Ok)
        => new(inside, inside, UlCrossSection.AWG_14, 20, 20, 20, 100, 2) { InsideCalculationStatus = status, OutsideCalculationStatus = status };

    [Fact]
    public void A_changed_cable_dimensioning_result_is_reported_and_flagged_on_the_feeder()
    {
        var validator = CreateValidator(saved: Result(UlCrossSection.AWG_14), recalculated: Result(UlCrossSection.AWG_12));

        var result = validator.ValidateProject();
        Assert.Contains(m_Feeder, result.UlFeedersWithDifferentCableDimensioningResult);
        // Validation alone reports the change but sets no status; the statuses come from
        // SetWarningsToFeeders.
        Assert.Empty(m_Statuses);

        validator.SetWarningsToFeeders(result);
        var status = Assert.Single(m_Statuses);
        Assert.Same(m_Feeder, status.Feeder);
        Assert.Equal(CableDimensioningProjectTreeStatus.CalculationGuid, status.Rule);
        Assert.Same(CableDimensioningProjectTreeStatus.SavedCalculationResultChanged, status.Result);
    }

    [Fact]
    public void An_unchanged_but_failed_saved_result_marks_the_feeder_failed_only()
    {
        var validator = CreateValidator(
            saved: Result(UlCrossSection.AWG_14, CalculationStatus.CalculationFailed),
            recalculated: Result(UlCrossSection.AWG_14));

        var result = validator.ValidateProject();

        // The cross-section is the same, so no change is reported. The saved failed status still
        // makes ValidateProject set exactly one Failed status, without SetWarningsToFeeders being
        // called.
        Assert.Empty(result.UlFeedersWithDifferentCableDimensioningResult);
        var status = Assert.Single(m_Statuses);
        Assert.Same(CableDimensioningProjectTreeStatus.Failed, status.Result);
    }
}
