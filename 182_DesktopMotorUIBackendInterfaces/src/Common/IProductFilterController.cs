/*
 * Holds one filter object per product criterion, typed by kind: enum selections, numeric ranges,
 * an enum range, and free text for the article number. Every filter is settable. FilterChanged
 * reports changes, and StoreProductFilterSettings is a separate explicit call for storing them.
 */
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Filter;

namespace Desktop.Motor.UI.Backend.Interfaces.Common;

public interface IProductFilterController : IController
{
    event EventHandler FilterChanged;
    FilterEnumSelect SuitabilityFilter { get; set; }
    FilterRange ShaftHeightFilter { get; set; }
    FilterRange WidthFilter { get; set; }
    FilterRange PowerFilter { get; set; }
    FilterEnumRange ThermalUtilizationFilter { get; set; }
    FilterEnumSelect ProductSeriesFilter { get; set; }
    FilterRange MotorInertiaRatioFilter { get; set; }
    FilterPureText MotorArticleNumberFilter { get; set; }
    void StoreProductFilterSettings();
}
