using System;
using System.Linq;
using Cyravex.Plugin;
using Moq;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder;
using Xunit;

namespace Dalrilin.CPD.Plugin.Tests;

/// <summary>
/// Automatic cable dimensioning of a load feeder, through the calculator, cable dimensioning helper and data provider
/// that the configured plug-in joined. A new feeder has no switching and protection devices selected yet (selection
/// needs the catalogue's device and curve data), so it is not dimensioned: the result says why and the project tree
/// marks the feeder.
/// </summary>
public class CableDimensioningTests
{
    [Fact]
    public void A_new_motor_feeder_without_devices_gets_a_not_supported_result_stored_and_a_failed_status()
    {
        var host = new DesignerHost();
        var infeed = host.Plugin.InfeedHelperIec.CreateNewInfeed(host.Graph, host.Store.Project, "test");
        host.Plugin.LoadFeederIecGroupCreator.CreateNewLoadFeeder(
            new CreateLoadFeederGroupInfo(infeed.Group) { ElectricalLoadType = CpdElectricalLoadType.MotorDirectlySwitched }, host.Graph);
        var feeder = Assert.Single(host.Plugin.Environments.Iec.GetFeeders(host.Graph));

        host.Plugin.AutoCableDimensioningIec.CalculateFeeders([feeder]);

        var result = host.Plugin.DataProvider.GetCalculationResult(feeder);
        Assert.Equal(CalculationStatus.NotSupported, result.InsideCalculationStatus);
        Assert.Equal(CalculationStatus.NotSupported, result.OutsideCalculationStatus);
        var status = Mock.Get(host.Backend.Object.StatusCalculationService);
        var controlsGroupId = feeder.ControlDevicesGroup.Id;
        status.Verify(s => s.UpdateResult(It.Is<IReadOnlyAccessor>(group => group.Id == controlsGroupId), CableDimensioningProjectTreeStatus.CalculationGuid,
            CableDimensioningProjectTreeStatus.Failed));
    }
}
