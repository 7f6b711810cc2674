/*
 * Wraps one portfolio selection settings object for converter code and defines equality by that
 * object alone. Two instances are equal when their settings are equal, or when both hold none.
 */
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainServices.Interfaces.Common;

namespace Shared.Axis.DomainServices.IAxisDomainServicesImplementation;

public class AxisData : IAxisDataForConverters
{
    private readonly BasePortfolioSelectionSettings _portfolioSelectionSettings;

    public AxisData(BasePortfolioSelectionSettings portfolioSelectionSettings)
    {
        _portfolioSelectionSettings = portfolioSelectionSettings;
    }

    public override bool Equals(object obj)
    {
        var axisData = obj as AxisData;
        if (axisData == null)
            return false;

        if (ReferenceEquals(this, axisData))
            return true;

        // If either side has no settings, two AxisData objects compare as equal only when both
        // have none.
        if (_portfolioSelectionSettings is null || axisData._portfolioSelectionSettings is null)
            return _portfolioSelectionSettings is null && axisData._portfolioSelectionSettings is null;

        return _portfolioSelectionSettings.Equals(axisData._portfolioSelectionSettings);
    }

    public override int GetHashCode()
    {
        // Matches Equals. A null setting gives 371, and two instances wrapping equal settings get
        // the same hash code.
        return 371 + (_portfolioSelectionSettings?.GetHashCode() ?? 0);
    }

    public BasePortfolioSelectionSettings GetPortfolioSelectionSettings()
    {
        return _portfolioSelectionSettings;
    }
}
