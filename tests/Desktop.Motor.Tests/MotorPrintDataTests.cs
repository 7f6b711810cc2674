/*
 * Builds the motor data source for one axis through MotorDataSourceFactory, where each
 * collaborator is either null or a scripted fake, and then checks which kind of source comes back
 * and what its inertia overview returns. Each fake answers by member name and returns null for
 * anything not scripted. The project resolves "ax1" to an axis whose motor reports BaseType. The
 * details service records every input it gets before it returns the fixed details result. The
 * recorded inputs and the logger's call trail are the only state that the fakes share with the
 * assertions.
 */
using System.Collections.Generic;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces.ExtraLowVoltage;
using Desktop.Motor.Infrastructure.Factories;
using Desktop.Motor.UI.PrintingNewGen;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.ApplicationServices.SS_GetMotorDetails;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;
using Xunit;

namespace Desktop.Motor.Tests;

/// <summary>
/// The motor print data of 185 for a small project: one axis with a non-geared motor and the motor's
/// details result that the test writes. The factory picks the data source as 190 registers it; the rows that go through
/// the WPF format helper and chart can't run here, so the test reads the inertia row, which needs neither.
/// </summary>
public class MotorPrintDataTests
{
    /// <summary>
    /// This is one shared instance, not rebuilt per call. The motor fake hands out this reference,
    /// and the Assert.Same on the recorded details input passes only if that same object reaches
    /// the request.
    /// </summary>
    private static readonly MotorProductDataId BaseType = new(new MotorBaseTypeId(new ProductId("1FK70225AK71")), Connection.Star, null, null);

    /// <summary>
    /// A new result is built on each service call, and only its dimensioning data carries values.
    /// The rotary results hold 0.0009 external inertia and a ratio of 3.2, and 0.00028 appears
    /// twice as SZDouble, which is the internal inertia the test expects later.
    /// </summary>
    private static GetMotorDetailsResult DetailsResult() => new(BaseType, "1FK7022-5AK71-1LG0", "1FK7 CT", null, null,
        new MotorCompleteDimensioningData(null, null, new RotaryMotorDimensioningResults { SumOfExternalInertia = 0.0009, InertiaRatio = 3.2 },
            null, null, null, new SZDouble(0.00028), new SZDouble(0.00028), null, null, null, null, null, null, null, null, null, null, null, null),
        false, true, false, true, null, true, default, null, null);

    [Fact]
    public void MotorDataSourceFactory_PicksTheNonGearedSource_AndFillsTheInertiaRowFromTheMotorDetailsOfTheAxis()
    {
        var motor = Fake<IMotor>.Of((name, _) => name == "GetSelectedBaseTypeDataId" ? BaseType : null);
        var portfolio = Fake<IPortfolioSettings>.Of((name, _) => name == "GetGearBoxForPortfolio" ? new GearboxPortfolio() : null);
        // Property reads reach the fake under their getter names, hence "get_Id"; any member not
        // listed returns null.
        var axis = Fake<IAxis>.Of((name, _) => name switch
        {
            "get_Id" => "ax1",
            "GetMotor" => motor,
            "GetPortfolioSettings" => portfolio,
            "GetLoadAdapter" => Fake<ILoadAdapter>.Of(),
            _ => null
        });
        // Only a GetAxis call whose first argument is exactly "ax1" yields the axis, so the
        // factory must be asked for that id.
        var project = Fake<IProject>.Of((name, args) => name == "GetAxis" && (string)args[0] == "ax1" ? axis : null);
        var detailsRequests = new List<GetMotorDetailsInput>();
        // Every RequestSync input is appended to detailsRequests before the result is returned, so
        // the test can count the calls afterwards.
        var getMotorDetails = Fake<IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult>>.Of((name, args) =>
        {
            if (name != "RequestSync") return null;
            detailsRequests.Add((GetMotorDetailsInput)args[0]);
            return DetailsResult();
        });
        var loads = Fake<ILoadDataProviderForRotaryMotorsFactory>.Of((name, _) => name == "Create" ? Fake<ILoadDataProviderForRotaryMotors>.Of() : null);
        var configuration = Fake<IConfigurationResultsProviderFactory>.Of((name, _) => name == "CreateForMotor" ? Fake<IMotorConfigurationResultsProvider>.Of() : null);
        var motorPrint = Fake<IMotorDataForMotorPrintFactory>.Of((name, _) => name == "GetMotorData" ? Fake<IMotorDataForMotorPrint>.Of() : null);
        var auxiliaries = new AuxiliaryInterfacesFactory(Fake<IConverterDataProviderFactory>.Of(),
            Fake<IConverterDataProviderForDriveSystemFactory>.Of(), Fake<IAxisDataForMotorFactory>.Of(),
            Fake<IPowerCableInfoProviderFactory>.Of(), Fake<ISelectedPowerCableInfoProviderFactory>.Of());
        // 190 hands in the WPF format helper and chart creator; the inertia row needs neither.
        var errors = new List<string>();
        // The logger fake appends every member call it receives, with its arguments joined by " |
        // ", to errors, which becomes the failure message when the source has the wrong type.
        var logging = Fake<ISizerLogging>.Of((name, _) => name == "GetLogger"
            ? Fake<ISizerLogger>.Of((n, a) => { errors.Add(n + ": " + string.Join(" | ", a)); return null; })
            : null);
        // The dependencies passed as null are not needed for the inertia row this test reads.
        var factory = new MotorDataSourceFactory(project, null, null, null, null, logging, motorPrint, null, null, null, configuration, null, loads,
            null, getMotorDetails, null, null, null, null, null, null, auxiliaries);

        var source = factory.GetMotorDataSource("ax1");

        Assert.True(source is NonGearedMotorDataSource, string.Join("\n", errors));
        Assert.True(source.HasMotor);
        // The source asks the details service once, with the motor input that 176's factory builds from the axis.
        Assert.Same(BaseType, Assert.Single(detailsRequests).MotorProductDataId);
        // The tuple comes back as external inertia, internal inertia and inertia ratio, which must
        // match 0.0009, 0.00028 and 3.2 from DetailsResult.
        var (external, internalInertia, ratio) = source.GetMotorInertiaForOverview();
        Assert.Equal(0.0009, external);
        Assert.Equal(0.00028, internalInertia);
        Assert.Equal(3.2, ratio);
        // A non-geared source reports no gear data for the overview.
        Assert.Null(source.GetGearDataForOverview());
    }
}
