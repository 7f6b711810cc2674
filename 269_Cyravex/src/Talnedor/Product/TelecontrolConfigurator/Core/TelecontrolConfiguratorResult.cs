/*
 * Result type for the telecontrol configurator, adding nothing to ConfiguratorResultBase.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Core;

internal class TelecontrolConfiguratorResult : ConfiguratorResultBase
{
    public TelecontrolConfiguratorResult() { }
}
