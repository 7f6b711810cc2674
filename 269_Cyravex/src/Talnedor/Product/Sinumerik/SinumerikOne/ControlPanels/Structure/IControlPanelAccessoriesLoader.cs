using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.ControlPanels.Structure;

/// <summary>Interface for the control panel accessories loader</summary>
internal interface IControlPanelAccessoriesLoader
{
    /// <summary>Load the machine control panel filter</summary>
    IEnumerable<MachineControlPanelFilter> LoadFilter();
}
