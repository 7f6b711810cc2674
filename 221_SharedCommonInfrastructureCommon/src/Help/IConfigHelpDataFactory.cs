/*
 * Looks up help data for option collections using the Try pattern, with the data in an out
 * parameter, and builds a configuration that includes that help data.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Help;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Common.Infrastructure.Commons.Help;

public interface IConfigHelpDataFactory
{
    bool TryGetHelpForOptions(IReadOnlyList<IOptionCollection> optionCollections, out IEnumerable<ConfigurationEngineHelpData> helpDataForOptions);
    IConfiguration GetConfigurationWithAdditionalHelp(IConfiguration configuration, IEnumerable<ConfigurationEngineHelpData> helpDataForOptions);
}
