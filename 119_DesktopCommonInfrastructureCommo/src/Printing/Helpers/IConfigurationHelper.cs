#region

using System.Collections.Generic;

using Siemens.Sizer.ConfigurationEngineInterface;

#endregion

namespace Desktop.Common.Infrastructure.Commons.Printing.Helpers;

/// <summary>
///     Used to provide functions for <see cref="IConfiguration" />
/// </summary>
public interface IConfigurationHelper
{
    /// <summary>
    ///     Evaluates the options for a given <see cref="IConfiguration.OptionCollection" />
    /// </summary>
    /// <param name="configuration">The selected <see cref="IConfiguration" /></param>
    IEnumerable<Option> GetOptionMlfbsFromOptionCollection(IConfiguration configuration);
}
