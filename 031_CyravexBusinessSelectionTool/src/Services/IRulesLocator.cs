using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Cyravex.Business.SelectionTool.Services
{
    /// <summary>
    /// Provides methods to get identifiers rules.
    /// </summary>
    public interface IRulesLocator
    {
        /// <summary>
        /// Gets the rules.
        /// </summary>
        /// <param name="deviceType">The device type.</param>
        /// <returns>Returns identifier rules.</returns>
        IEnumerable<IRule> Resolve(DeviceType deviceType);
    }
}
