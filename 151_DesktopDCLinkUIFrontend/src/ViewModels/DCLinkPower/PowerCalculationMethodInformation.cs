// Missing type written from its caller (PowerGroupViewModel): one entry of the power calculation method list.
using Shared.DCLink.DomainModel;

namespace Desktop.DCLink.UI.Frontend.ViewModels.DCLinkPower
{
    /// <summary>
    /// Text ID shown for a power calculation method, and the method it stands for.
    /// </summary>
    public sealed record PowerCalculationMethodInformation(string TextId, PowerCalculationMethod Method);
}
