/*
 * Creates a PowerGroupingController for a given DC link, passing on the change observer and unit
 * converter that this factory was built with.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.UnitHandling.Interfaces;

namespace Desktop.DCLink.UI.Backend.DCLinkPower;

public class PowerGroupingControllerFactory(IChangeObserver changeObserver, IUnitConverter unitConverter) : IPowerControllerFactory<PowerGroupingController>
{
    public IUnitConverter UnitConverter { get; init; } = unitConverter;

    public PowerGroupingController CreateController(IDCLink dcLink) =>
        new(changeObserver, dcLink, this.UnitConverter);
}
