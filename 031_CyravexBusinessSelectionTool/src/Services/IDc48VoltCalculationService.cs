namespace Cyravex.Business.SelectionTool.Services;

/// <summary>
/// Represents the service that check the AllowableVoltages feature with following exceptiopn
/// for power supplies has to be calculated individual. The AllowableVoltages calculation depends
/// on attributes, that are not connected via Rules to the device family...
/// </summary>
public interface IDc48VoltCalculationService
{
    /// <summary>
    /// Checks the DC48V exceptions.
    /// </summary>
    /// <param name="articleMlfb">
    /// The Mlfb for Article.
    /// </param>
    /// <returns>
    /// The equal value of outcome of article and global rule.
    /// </returns>
    bool IsDc48VPowerSupply(string articleMlfb);
}
