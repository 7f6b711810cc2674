/*
 * Loads control panel filters as a sequence through a single parameterless call.
 */
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.ControlPanels.Structure;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.ControlPanels.Data;
internal interface IControlPanelFilterLoader
{
    IEnumerable<ControlPanelFilter> LoadFilter();
}
