using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainServices.Extensions;

namespace Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.Commons;

public abstract class CombiDmsConnectorBase : DmsConnector
{
    /// <summary>
    /// Maps the DMS combi slot to allowed converter downlink ports. Slots B to D need at least two,
    /// three or four ports respectively.
    /// </summary>
    protected override Port[] GetPossibleTargetPortsOfRelatedConverter(DriveCliqEndpoint? converter, DriveCliqEndpoint dms)
    {
        if (converter == null || dms == null)
        {
            // A missing converter or DMS yields no candidate ports rather than an exception.
            return [];
        }
        
        var converterPorts = converter.GetDownlinkPorts();
        var combiSlotType = dms.GetCombiSlotType();

        return combiSlotType switch
        {
            CombiSlotType.A => [converterPorts[0], converterPorts[^1]],
            CombiSlotType.B => [converterPorts[1]],
            CombiSlotType.C => [converterPorts[2]],
            CombiSlotType.D => [converterPorts[3]],
            CombiSlotType.Feed => base.GetPossibleTargetPortsOfRelatedConverter(converter, dms),
            CombiSlotType.Expansion => base.GetPossibleTargetPortsOfRelatedConverter(converter, dms),
            _ => [],
        };
    }
}
