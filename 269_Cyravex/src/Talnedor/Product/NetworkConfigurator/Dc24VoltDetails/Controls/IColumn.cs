// IColumn: one column of the 24 V details grid (a module column or a spacer), the common type of InfeedSettingsPopupViewModel.Columns.
namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Controls
{
    /// <summary>
    /// A column of the details grid: a module column or an empty spacer.
    /// </summary>
    internal interface IColumn
    {
    }
}
