using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyravex.Plugin;
using Moq;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder;
using Xunit;

namespace Dalrilin.CPD.Plugin.Tests;

/// <summary>
/// Automatic cable dimensioning of a load feeder on a change of the project, through the calculator, cable dimensioning
/// helper, data provider and disclaimer service that the configured plug-in joined. A new feeder has no switching and
/// protection devices selected yet (selection needs the catalogue's device data, the calculation the signed curve files),
/// so it is not dimensioned: the result says why and the project tree marks the feeder.
/// </summary>
public class CableDimensioningTests
{
    [Fact]
    public void A_new_motor_feeder_is_dimensioned_on_change_with_the_disclaimer_shown_once()
    {
        var host = new DesignerHost();
        var infeed = host.Plugin.InfeedHelperIec.CreateNewInfeed(host.Graph, host.Store.Project, "test");
        host.Plugin.LoadFeederIecGroupCreator.CreateNewLoadFeeder(
            new CreateLoadFeederGroupInfo(infeed.Group) { ElectricalLoadType = CpdElectricalLoadType.MotorDirectlySwitched }, host.Graph);
        var feeder = Assert.Single(host.Plugin.Environments.Iec.GetFeeders(host.Graph));
        var loadDevice = host.Graph.GetDevices().Single(new AllStandards().IsElectricalLoadDevice);

        host.Plugin.AutoCableDimensioningIec.OnChange(ChangeSetCreating(loadDevice));
        host.Plugin.AutoCableDimensioningIec.OnChange(ChangeSetCreating(loadDevice));

        var result = host.Plugin.DataProvider.GetCalculationResult(feeder);
        Assert.Equal(CalculationStatus.NotSupported, result.InsideCalculationStatus);
        Assert.Equal(CalculationStatus.NotSupported, result.OutsideCalculationStatus);
        var controlsGroupId = feeder.ControlDevicesGroup.Id;
        Mock.Get(host.Backend.Object.StatusCalculationService).Verify(s => s.UpdateResult(
            It.Is<IReadOnlyAccessor>(group => group.Id == controlsGroupId), CableDimensioningProjectTreeStatus.CalculationGuid,
            CableDimensioningProjectTreeStatus.Failed), Times.Exactly(2));
        // The IEC disclaimer comes with the first dimensioning of the project only.
        host.Popups.Verify(p => p.AskUserForDisclaimerAcceptance(It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>(),
            It.IsAny<AcceptanceLifetime>()), Times.Once);
        Assert.True(host.Plugin.UserSettings.WasDisclaimerShownForProject);
    }

    /// <summary>The host's change set of a transaction that created <paramref name="device" /> (its constructor is the host's).</summary>
    private static GraphChangeSet ChangeSetCreating(IReadOnlyDevice device)
    {
        var constructor = typeof(GraphChangeSet).GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance).Single();
        var arguments = constructor.GetParameters().Select(parameter => parameter.Name == "createdDevices"
            ? new[] { device }
            : parameter.ParameterType.IsEnum
                ? Enum.ToObject(parameter.ParameterType, (int)GraphChangeReason.Change)
                : Array.CreateInstance(parameter.ParameterType.GetGenericArguments()[0], 0)).ToArray();
        return (GraphChangeSet)constructor.Invoke(arguments);
    }
}
