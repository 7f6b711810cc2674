/*
 * Checks that the motor data source factory, given the id of an axis that reports a selected
 * customer-defined (alien) motor, returns an AlienMotorDataSource whose HasMotor is true. Every
 * dependency is a fake that answers calls by member name and returns null otherwise, and the
 * project resolves only "ax1", so the factory has to look the axis up by the id it is passed.
 */
using Desktop.Motor.UI.PrintingNewGen;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Motor.Tests;

/// <summary>
/// The print data source that 185's factory picks for an axis with a customer-defined motor.
/// </summary>
public class MotorDataSourceFactoryTests
{
    [Fact]
    public void AlienMotorSource_ReportsTheSelectedMotor_SoTheOverviewPrintsItsMotorSection()
    {
        var portfolio = Fake<IPortfolioSettings>.Of((name, _) => name == "GetGearBoxForPortfolio" ? new GearboxPortfolio() : null);
        var axis = Fake<IAxis>.Of((name, _) => name switch
        {
            "get_Id" => "ax1",
            "IsAxisWithAlienMotor" => true,
            "IsMotorSelected" => true,
            "GetPortfolioSettings" => portfolio,
            _ => null
        });
        var project = Fake<IProject>.Of((name, args) => name == "GetAxis" && (string)args[0] == "ax1" ? axis : null);
        var motorPrint = Fake<IMotorDataForMotorPrintFactory>.Of();
        // Only the project and the motor-print factory are supplied and every other dependency is
        // null, so this passes only while the alien-motor path uses none of them.
        var factory = new MotorDataSourceFactory(project, null, null, null, null, null, motorPrint, null, null, null, null, null, null,
            null, null, null, null, null, null, null, null, null);

        var source = factory.GetMotorDataSource("ax1");

        Assert.IsType<AlienMotorDataSource>(source);
        Assert.True(source.HasMotor);
    }
}
