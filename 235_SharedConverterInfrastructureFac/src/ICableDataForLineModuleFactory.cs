using System.Collections.Generic;
using Shared.Converter.DomainServices.Interfaces.LineModule;

namespace Shared.Converter.Infrastructure.Factories.Interfaces;

/// <summary>
/// Supplies cable data for a line module, taken from the axes passed in.
/// </summary>
public interface ICableDataForLineModuleFactory
{
    /// <summary>
    /// Creates the <see cref="ICableDataForLineModule"/> for a Line Module connected to a DC-Link and the drive(s) or Infeed connected to them.
    /// For the Line Module the information about the connected preview is needed, which need to be in the given/selected state.
    ///
    /// Examples:
    /// ConfigurationManager.ConfigurationEngine configurationTree: DC-Link, CU local/CU310, Motor Module/Smart Infeed/Basic Infeed -> rest of the configurationTree shall not be used
    ///
    /// All values are per default in respect of the current configuration results.
    /// </summary>
    ICableDataForLineModule GetCableDataProviderForLineModule(IEnumerable<string> axesToConsider);
}
