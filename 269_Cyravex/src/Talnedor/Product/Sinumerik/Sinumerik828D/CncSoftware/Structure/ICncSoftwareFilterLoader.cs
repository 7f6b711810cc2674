/*
 * Loads CNC software filters as a sequence through one parameterless call.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.CncSoftware.Structure;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.CncSoftware.Structure;
internal interface ICncSoftwareFilterLoader
{
    IEnumerable<CncSoftwareFilter> LoadItems();
}
