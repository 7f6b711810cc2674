using Shared.Common.Infrastructure.Commons.ChangeListener;

namespace Desktop.Common.Infrastructure.Commons.Observer;

/// <summary>
///     Asks for the ability to mark changeNotifiables as allowed to register via RegisterForAll-Method.
/// </summary>
public interface IObserverUsageChecks
{
    /// <summary>
    ///     True if given changeNotifiable is allowed to register via RegisterForAll. Default False.
    /// </summary>
    /// <param name="changeNotifiable">Requesting changeNotifiable</param>
    /// <returns>True if allowed</returns>
    bool IsAllowedForRegisterAll(IChangeNotifiable changeNotifiable);
}
