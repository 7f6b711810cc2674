/*
 * Keeps a mutable list of hidden device type names that starts empty and is edited in place.
 */
using System.Collections.Generic;

namespace Cyravex.Base.SelectionTool.Services
{
    public class SessionDeprecatedDeviceTypeVisualizationService : ISessionDeprecatedDeviceTypeVisualizationService
    {
        public IList<string> HiddenDeviceTypes { get; } = new List<string>();
    }
}
