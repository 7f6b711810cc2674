using Desktop.Common.Infrastructure.Commons.Printing;

namespace Desktop.Common.UI.Printing.DataCollectors.Interfaces;

/// <summary>
/// Data Interface 
/// </summary>
public interface IConfigurationData : IDataInitialize
{
    /// <summary>
    /// Collect details and options data
    /// </summary>
    /// <returns>collected details and options data</returns>
    DetailsAndOptionsData CollectDetailsAndOptions();
}
