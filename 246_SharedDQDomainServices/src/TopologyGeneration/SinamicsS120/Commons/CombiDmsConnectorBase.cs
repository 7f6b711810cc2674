/*
 * Chooses which downlink ports of a DMS's related converter the DMS may attach to, keyed by the
 * DMS's combi slot; expansion slots defer to the inherited DmsConnector rule.
 */
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainServices.Extensions;

namespace Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.Commons;

public abstract class CombiDmsConnectorBase : DmsConnector
{
    protected override Port[] GetPossibleTargetPortsOfRelatedConverter(DriveCliqEndpoint? converter, DriveCliqEndpoint dms)
    {
        if (converter == null || dms == null)
        {
            return [];
        }
        
        var converterPorts = converter.GetDownlinkPorts();
        var combiSlotType = dms.GetCombiSlotType();

        // Ports are picked by fixed index, e.g. Feed3 takes converterPorts[3], so the converter
        // must list at least four downlink ports; spindle may take the first or the last port, and
        // any other slot value yields no candidates.
        return combiSlotType switch
        {
            CombiSlotType.Spindle => [converterPorts[0], converterPorts[^1]],
            CombiSlotType.Feed1 => [converterPorts[1]],
            CombiSlotType.Feed2 => [converterPorts[2]],
            CombiSlotType.Feed3 => [converterPorts[3]],
            CombiSlotType.Expansion1 => base.GetPossibleTargetPortsOfRelatedConverter(converter, dms),
            CombiSlotType.Expansion2 => base.GetPossibleTargetPortsOfRelatedConverter(converter, dms),
            _ => [],
        };
    }
}
