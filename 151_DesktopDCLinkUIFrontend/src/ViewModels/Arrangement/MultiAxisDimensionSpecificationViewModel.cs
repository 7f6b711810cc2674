/*
 * Gives the multi-axis arrangement its own dimension specification type. It adds no behaviour of
 * its own and only forwards the globalization and the arrangement controller to the single-axis
 * base constructor.
 */
using Desktop.DCLink.Infrastructure.Factories;
using Desktop.DCLink.UI.Backend.Arrangement;
using Desktop.DCLink.UI.Frontend.Models;
using Desktop.DCLink.UI.Frontend.ViewModels.Arrangement.RackItems;
using Desktop.DCLink.UI.Frontend.Views;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.DCLink.UI.Frontend.ViewModels.Arrangement
{
    public class MultiAxisDimensionSpecificationViewModel : SingleAxisDimensionSpecificationViewModel
    {

        public MultiAxisDimensionSpecificationViewModel(
        ISizerGlobalization globalization,
        IArrangementController arrangementController) : base(
            globalization,
            arrangementController)
        {

        }
    }
}
