// Missing class of this part, written from its callers (AccessoriesConfigureViewModel's limiter, protector and contactor views).
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories.ViewModels
{
    /// <summary>
    /// The article of a control device of the feeder (limiter, protector, contactor), shown like an accessory.
    /// </summary>
    public class ControlDeviceArticleViewModel : ArticleViewModel
    {
        public ICpdFeederDeviceProperties DeviceProperties { get; }

        public ControlDeviceArticleViewModel(ICpdFeederDeviceProperties deviceProperties, Action<string> openPopupAction)
            : base(deviceProperties.OrderNumber, openPopupAction)
        {
            DeviceProperties = deviceProperties;

            // One entry per line: name, order number and size, each only when the device has it.
            var list = new List<string> { deviceProperties.DisplayName, deviceProperties.OrderNumber, deviceProperties.DeviceSize };
            PropertiesToDisplay = string.Join(Environment.NewLine, list.Where(entry => !string.IsNullOrEmpty(entry)));
        }
    }
}
