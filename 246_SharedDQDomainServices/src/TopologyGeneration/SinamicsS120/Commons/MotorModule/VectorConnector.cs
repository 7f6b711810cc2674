/*
 * Selects the DRIVE-CLiQ line for Vector topologies. When any endpoint is a line module, only
 * lines with empty flags or a vector axis qualify. Without a line module, lines with a Uf axis
 * also qualify.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;

namespace Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.Commons.MotorModule;

/// <summary>
/// Subclass of <see cref="ConnectorBase"/> for Vector topologies, 
/// which contains kind of special handling for Line modules.
/// </summary>
public sealed class VectorConnector : ConnectorBase
{
   protected override DriveCliqLine? SelectLine(IEnumerable<DriveCliqLine> lines, TopologyState topologyState)
   {
      return topologyState.Endpoints.Any(x => x.EndpointDevice.IsLineModule())
         ? SelectWithLineModule(lines)
         : SelectWithoutLineModule(lines);
   }


   private static DriveCliqLine? SelectWithLineModule(IEnumerable<DriveCliqLine> lines)
   {
      // Returns the first matching line in the given order, or null if none matches.
      return lines.FirstOrDefault(line => line.CheckFlags(flags => flags.IsEmpty || flags.HasVectorAxis));
   }


   private static DriveCliqLine? SelectWithoutLineModule(IEnumerable<DriveCliqLine> lines)
   {
      return lines.FirstOrDefault(line => line.CheckFlags(flags => flags.IsEmpty || flags.HasVectorAxis || flags.HasUfAxis));
   }
}
