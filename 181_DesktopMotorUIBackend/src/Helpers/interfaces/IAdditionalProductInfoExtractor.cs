/*
 * Returns an info string for one order number, given the order numbers and a context dictionary.
 */
using System.Collections.Generic;

using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Motor.UI.Backend.Helpers.interfaces
{
    public interface IAdditionalProductInfoExtractor
    {
        string ExtractInfo(IOrderNumbers orderNumbers, string orderNumber, Dictionary<string, object> ctx);
    }
}
