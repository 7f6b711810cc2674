using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Cable.UI.Backend;

public static class PortfolioHelper
{
    /// <summary>
    /// True only when the axis portfolio mounting for the converter is WallMounted. Any other
    /// mounting value returns false.
    /// </summary>
    public static bool HasConverterCabinetWall(IReadOnlyAxis axis)
    {
        ArgumentNullException.ThrowIfNull(axis);
        var foundation = axis.GetPortfolioSettings().GetPortfolioFcMounting();

        return foundation == PortfolioFcMounting.WallMounted;
    }
}
