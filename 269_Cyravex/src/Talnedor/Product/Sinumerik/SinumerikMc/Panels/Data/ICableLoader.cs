using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Data;

/// <summary>
/// Interface to specify the included cable sets for bus panels
/// </summary>
internal interface ICableLoader
{
    /// <summary>Load a list of included cable sets for bus panels</summary>
    IEnumerable<CableSet> LoadCableSets();

    /// <summary>Load a list of included / other cables for bus panels</summary>
    IEnumerable<OtherCable> LoadOtherCables();
}
