/*
 * Loads the list of panels with their accessories from an embedded JSON resource; a new sequence
 * is read on each call.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Panels.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Panels.Structure;

internal class PanelAccessoriesLoader
{
    private const string ResourceName =
        "Cyravex.Tst.Product.Sinumerik.SinumerikOne.Panels.Structure.PanelAccessories.json";

    public static IEnumerable<PanelWithAccessories> Load() =>
        GenericJsonLoader.LoadItems<PanelWithAccessories>(ResourceName);
}
