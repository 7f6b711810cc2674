/*
 * Exposes a ProductArticlesInformation value, and a ProductArticlesInformationChanged event that
 * tells subscribers to read it again.
 */
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Interfaces;

namespace Desktop.Motor.UI.Backend.Interfaces.Common;

public interface IProductArticlesController : IController
{
    event EventHandler ProductArticlesInformationChanged;
    ProductArticlesInformation ProductArticlesInformation { get; }
}
