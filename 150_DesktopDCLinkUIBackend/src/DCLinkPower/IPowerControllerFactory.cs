/*
 * Generic factory that builds a controller of type T for a given IDCLink and also exposes a unit
 * converter.
 */
using Desktop.Common.UI.Backend.Controller;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.UnitHandling.Interfaces;

namespace Desktop.DCLink.UI.Backend.DCLinkPower
{
    public interface IPowerControllerFactory<T>
        where T : IController
    {
        IUnitConverter UnitConverter { get; }

        T CreateController(IDCLink dcLink);
    }
}
