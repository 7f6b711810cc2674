/*
 * Declares one callback through which senders report which selection kind changed.
 */
using Desktop.DQ.UI.Backend.Models;

namespace Desktop.DQ.UI.Backend.Interfaces;

public interface IConnectionConfiguratorMediator
{
    public void Notify(object? sender, ConfigurationSelectionType type);
}
