/*
 * Immutable value-equal record holding an axis id and path with default and current topology
 * names.
 */
namespace Desktop.DQ.UI.Backend.CreateMyConfig
{
    public record CmcAxisNameInfo(string AxisId, string DefaultTopologyName, string AxisPath, string TopologyName);
}
