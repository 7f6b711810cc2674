/*
 * Supplies fixed type names for the five link end kinds; the struct holds no state, so every
 * instance returns the same strings.
 */
using Cyravex.Aml.Apc.Common.Interface;

namespace Cyravex.Aml.Apc.Common.Implementation;

internal struct InternalLinkTypes : IInternalLinkTypes
{
    public string Node => "LogicalEndPoint_Node";
    public string Subnet => "LogicalEndPoint_Subnet";
    public string Interface => "LogicalEndPoint_Interface";
    public string IoSystem => "LogicalEndPoint_IoSystem";
    public string Port => "CommunicationPortInterface";
}
