/*
 * Contract for a result page whose description display can be read and switched on or off.
 */
namespace Cyravex.Talnedor.Base.UserSelection.Engine.Core;

public interface IAdditionalResultPage
{
    bool ShowDescription { get; set; }
}
