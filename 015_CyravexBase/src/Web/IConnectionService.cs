/*
 * Pairs a synchronous connection check with parameterless lost and connected events.
 */
using System;

namespace Cyravex.Base.Web
{
    public interface IConnectionService
    {
        event Action ConnectionLost;

        event Action Connected;

        bool CheckInternetConnection();
    }
}
