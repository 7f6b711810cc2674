/*
 * Supplies the 828D machine control panel filters by loading MachineControlPanelFilter items from
 * the JSON resource named in FILE through GenericJsonLoader. Each LoadFilter call delegates to the
 * loader again.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.ControlPanels.Structure;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.ControlPanels.Structure;

internal class ControlPanelAccessoriesLoader: IControlPanelAccessoriesLoader
{
    private const string FILE = "Cyravex.Tst.Product.Sinumerik.Sinumerik828D.ControlPanels.Structure.ControlPanelAccessories.json";
    public IEnumerable<MachineControlPanelFilter> LoadFilter() => GenericJsonLoader.LoadItems<MachineControlPanelFilter>(FILE);
}
