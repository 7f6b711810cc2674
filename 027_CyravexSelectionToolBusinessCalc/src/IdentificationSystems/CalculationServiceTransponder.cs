using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Calculation.IdentificationSystems;

/// <summary>
/// Calculation service for transponder device types.
/// </summary>
internal class CalculationServiceTransponder : CalculationServiceIdentificationSystemsBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="CalculationServiceTransponder"/> class.
    /// </summary>
    /// <param name="productService">Service to access product data.</param>
    public CalculationServiceTransponder(IProductService productService) : base(productService)
    {
    }

    /// <inheritdoc cref="CalculationServiceIdentificationSystemsBase.DeviceTypeArticleGroup" />
    protected override string DeviceTypeArticleGroup => "Transponder";
}
