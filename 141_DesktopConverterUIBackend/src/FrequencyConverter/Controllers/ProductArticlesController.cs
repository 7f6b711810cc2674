/*
 * Keeps the product article information of a frequency converter axis up to date. Initialize
 * subscribes to the converter's device events only when the axis has a converter, then always
 * fills in the article information once.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Desktop.Converter.UI.Backend.Common.Models;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;

namespace Desktop.Converter.UI.Backend.FrequencyConverter.Controllers;

public class ProductArticlesController : BaseProductArticlesController
{
    public ProductArticlesController(IChangeObserver changeObserver, IReadOnlyAxis axis) : base(changeObserver, axis)
    {
    }

    public override void Initialize()
    {
        IReadOnlyFrequencyConverter? readOnlyFrequencyConverter = Axis.GetFrequencyConverter();
        if (readOnlyFrequencyConverter is not null)
        {
            // Registration happens before the first update, so device changes made after it are
            // observed.
            RegisterForDeviceEvents(readOnlyFrequencyConverter);
        }

        UpdateCompleteProductArticlesInformations();
    }
}
