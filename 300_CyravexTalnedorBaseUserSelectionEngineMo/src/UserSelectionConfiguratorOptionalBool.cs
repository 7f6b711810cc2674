/*
 * Boolean variant of UserSelectionConfiguratorOptionalValue, adding nothing to its base.
 */
namespace Cyravex.Talnedor.Base.UserSelection.Engine.Model;

public class UserSelectionConfiguratorOptionalBool : UserSelectionConfiguratorOptionalValue<bool>
{
}
