/*
 * Applies the base filtering unchanged, adding no device-specific rules.
 */
using Cyravex.PropertyGrid;

namespace Cyravex.SelectionTool.Business.Filters.DevicePropertiesFilter;

public class DevicePropertyFilterDefault : DevicePropertyFilterBase
{
}
