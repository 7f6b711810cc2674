/*
 * Resolves the converter port a combi motor encoder plugs into from its combi slot: spindle uses
 * downlink port 0, feeds 1 to 3 use ports 1 to 3, and expansion slots use the inherited
 * MotorEncoderConnector choice.
 */
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainServices.Extensions;

namespace Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.Commons
{
    public sealed class CombiMotorEncoderConnector : MotorEncoderConnector
    {
        protected override Port GetTargetPort(DriveCliqEndpoint? converter, DriveCliqEndpoint encoder)
        {
            if (converter == null || encoder == null)
            {
                return Port.None;
            }

            var converterPorts = converter.GetDownlinkPorts();
            var combiSlotType = encoder.GetCombiSlotType();

            // Unlike the DMS variant, spindle gets only the first port; unknown slots and null
            // inputs give Port.None.
            return combiSlotType switch
            {
                CombiSlotType.Spindle => converterPorts[0],
                CombiSlotType.Feed1 => converterPorts[1],
                CombiSlotType.Feed2 => converterPorts[2],
                CombiSlotType.Feed3 => converterPorts[3],
                CombiSlotType.Expansion1 => base.GetTargetPort(converter,encoder),
                CombiSlotType.Expansion2 => base.GetTargetPort(converter,encoder),
                _ => Port.None,
            };
        }
    }
}
