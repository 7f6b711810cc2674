using System.Collections.Generic;
using Shared.Common.DomainServices.Interfaces;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Shared.DCLink.DomainServices.Interfaces;

namespace Shared.Converter.Infrastructure.Factories.Interfaces;

public interface ILineModuleDataFactory
{
    /// <summary>
    /// Builds the <see cref="ILineModuleData"/> with the preview as base state
    /// </summary>
    ILineModuleData GetLineModuleData();

    /// <summary>
    /// Builds the <see cref="ILineModuleData"/> for suitable solutions
    /// </summary>
    ILineModuleData GetLineModuleDataForSuitableSolutions();

    /// <summary>
    /// Special case only for the writing to excel.  The Information ar given via a switch without checking for connected axes
    /// </summary>
    Dictionary<string, ILineModuleDataForDcLink> GetLineModuleDataConnectedToDcLink(string dcLinkId);

    /// <summary>
    /// Provides the parallel connection info from the configuration. 
    /// </summary>
    IParallelLineModuleInformations GetParallelLineModuleData(string dcLinkId);
    
    /// <summary>
    /// Builds a config item provider for a single line module.
    /// </summary>
    ILineModuleConfigItemProvider CreateConfigItemProvider(string lineModuleId);

}
