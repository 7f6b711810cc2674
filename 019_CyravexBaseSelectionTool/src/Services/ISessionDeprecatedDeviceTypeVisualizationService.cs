/*
 * Exposes the hidden device types as a list of strings; because it is an IList, callers can change
 * its entries.
 */
using System.Collections.Generic;

namespace Cyravex.Base.SelectionTool.Services;

public interface ISessionDeprecatedDeviceTypeVisualizationService
{
    IList<string> HiddenDeviceTypes { get; }
}
