/*
 * Builds a new product filter controller for each axis it is given. Each controller receives the
 * same change observer and motor series filter service that the factory got at construction. The
 * factory keeps no per-axis state, so calling Create twice for one axis gives two separate
 * controllers.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.ApplicationServices.SS_GetProductSeriesFilter;

namespace Desktop.Motor.UI.Backend.Common;

public class ProductFilterControllerFactory : IProductFilterControllerFactory
{
    private readonly IChangeObserver _changeObserver; 
    private IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult> MotorSeriesFilterService { get; }


    public ProductFilterControllerFactory(IChangeObserver changeObserver, IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult> motorSeriesFilterService)
    {
        _changeObserver = changeObserver;
        MotorSeriesFilterService = motorSeriesFilterService;
    }

    public IProductFilterController Create(IAxis axis)
    {
        return new ProductFilterController(axis, _changeObserver, MotorSeriesFilterService);
    }
}
