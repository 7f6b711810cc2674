/*
 * Takes software device meta information and returns the graph elements that the update produces.
 */
using System.Collections.Generic;
using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Specific.DeviceCreation;

public interface ISoftwareForHardwareUpdater
{
    IEnumerable<GraphElement> Update(IEnumerable<SoftwareDeviceMetaInfos> metaInfos);
}
