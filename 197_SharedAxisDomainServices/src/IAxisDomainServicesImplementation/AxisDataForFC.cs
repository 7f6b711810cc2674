/*
 * Extends AxisData with a standard supply system, so equality needs both equal settings and an
 * equal supply system.
 */
using Shared.Axis.DomainServices.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.FrequencyConverter;

namespace Shared.Axis.DomainServices.IAxisDomainServicesImplementation;

public class AxisDataForFC : AxisData, IAxisDataForFC
{
    private readonly StandardSupplySystem _standardSupplySystem;

    public AxisDataForFC(FreqConvPortfolioSelectionSettings portfolioSelectionSettings, StandardSupplySystem standardSupplySystem)
        : base(portfolioSelectionSettings)
    {
        _standardSupplySystem = standardSupplySystem;
    }

    /// <summary>
    /// Rejects anything that is not an AxisDataForFC before the base check runs.
    /// </summary>
    public override bool Equals(object obj)
    {
        var axisDataForFC = obj as AxisDataForFC;
        if (axisDataForFC == null)
            return false;

        // Base equality also returns true when both settings objects are null, so then only the
        // supply system decides.
        return base.Equals(obj) &&
               _standardSupplySystem.Equals(axisDataForFC._standardSupplySystem);
    }

    public override int GetHashCode()
    {
        // Adds the base hash to the supply system hash; for example, null settings give 371 plus
        // that hash.
        return base.GetHashCode() + _standardSupplySystem.GetHashCode();
    }

    /// <summary>
    /// The constructor accepts only FreqConvPortfolioSelectionSettings, so this cast returns that
    /// object, or null when null was passed in.
    /// </summary>
    public FreqConvPortfolioSelectionSettings? GetPortfolioSelectionSettings()
    {
        return base.GetPortfolioSelectionSettings() as FreqConvPortfolioSelectionSettings;
    }
}
