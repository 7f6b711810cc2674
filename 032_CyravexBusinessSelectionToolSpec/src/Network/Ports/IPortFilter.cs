/*
 * Filters candidate plugs or cables down to those that fit the port they are to be plugged into.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;

namespace Cyravex.Business.SelectionTool.Specific.Network.Ports;

public interface IPortFilter
{
    IEnumerable<Plug> FilterPlugs(IEnumerable<Plug> plugs, Port toBePluggedInPort);
    IEnumerable<Cable> FilterCables(IEnumerable<Cable> cables, Port toBePluggedInPort);
}
