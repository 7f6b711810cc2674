/*
 * Checks how the endpoint view-model factory arranges a DRIVE-CLiQ topology. Five endpoints go in:
 * two control units, a motor module that names axis-1 in its properties, and two encoders grouped
 * under axis-1. One encoder is the motor encoder and the other a direct measuring system. The
 * first control unit must be top-level and the NX one hidden. The motor module's single axis must
 * hold the two encoder view models, as its motor encoder and as its only direct measuring system.
 */
using System.Linq;
using Desktop.DQ.UI.Frontend.Commons.Enums;
using Desktop.DQ.UI.Frontend.Commons.Factories;
using Desktop.DQ.UI.Frontend.Commons.ViewModels;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.DriveCliq.Dto;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.UI.Backend.Tests;

public class DQTopologyViewTests
{
    /// <summary>
    /// Builds an endpoint with no ports. A group id, when given, becomes its grouping info, and
    /// missing properties become an empty storage.
    /// </summary>
    private static DriveCliqEndpoint Endpoint(string id, EndpointDevice device, string groupId = null, PropertyStorage props = null) =>
        new(id)
        {
            EndpointDevice = device,
            EndpointName = id,
            Ports = [],
            GroupingInfo = groupId is null ? null : new EndpointGroupingInfo { GroupId = groupId },
            AdditionalProps = props ?? new PropertyStorage(),
        };

    [Fact]
    public void DQ_topology_view_nests_encoders_under_their_axis_and_hides_a_second_control_unit()
    {
        var axisProps = new PropertyStorage();
        // The motor module's Axes property lists axis-1, the id the two encoders are grouped
        // under.
        axisProps.AddOrSet(EndpointProperties.Axes, new AxesForDriveCliq(new AxisForDriveCliq { Id = "axis-1", Name = "Axis 1" }));
        var motorEncoderProps = new PropertyStorage();
        motorEncoderProps.AddOrSet(EndpointProperties.EncoderType, DriveCliqEncoderType.MotorEncoder);
        var dmsProps = new PropertyStorage();
        // The encoder type property decides whether an encoder becomes the motor encoder or a
        // direct measuring system.
        dmsProps.AddOrSet(EndpointProperties.EncoderType, DriveCliqEncoderType.DirectMeasuringSystem1);

        var factory = new EndpointViewModelFactory(Fake<ISizerGlobalization>.Of());
        // The models are keyed by id for the asserts; ToDictionary requires the ids to be
        // distinct.
        var models = factory.Create(
        [
            Endpoint("cu", EndpointDevice.S120_CU320_2),
            Endpoint("cu-2", EndpointDevice.NX),
            Endpoint("smm", EndpointDevice.SMM, props: axisProps),
            Endpoint("smc20", EndpointDevice.SMC20, "axis-1", motorEncoderProps),
            Endpoint("sme25", EndpointDevice.SME25, "axis-1", dmsProps),
        ]).ToDictionary(m => m.Id);

        Assert.Equal(Visualization.TopLevel, models["cu"].Visualization);
        Assert.Equal(Visualization.None, models["cu-2"].Visualization);
        var axis = Assert.Single(((MotorModuleViewModel)models["smm"]).Axes);
        // Assert.Same: the axis refers to the very view model instances the factory returned, not
        // to equal copies.
        Assert.Same(models["smc20"], axis.MotorEncoder);
        Assert.Same(models["sme25"], Assert.Single(axis.DirectMeasuringSystems));
    }
}
