/*
 * Turns rows of arrangement items into one BindingList of view models per row. The factory makes
 * each view model from the item and its position, and each one is then given a flag computed for
 * its whole row.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;


using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.ApplicationServices.Helpers;

namespace Desktop.DCLink.UI.Frontend.ViewModels.Arrangement.RackItems;

public static class CreateRackItemViewModelsExtension
{
    #region Methods
    
    public static IEnumerable<BindingList<RackItemViewModel>> CreateRackItemViewModels(
        this RackItemViewModelFactory factory,
        IEnumerable<IReadOnlyCollection<Shared.DCLink.DomainModel.Arrangement.ArrangementItem>> items)
    {
        return items.Select((row, rowIndex) =>
        {
            // Computed once per row, so all items in a row share the same flag; an empty row gives
            // false and an empty list.
            var needCombiDistinction = row.Any(item => item.TypeInfo.TypeOfConstruction.IsCombi());

            return new BindingList<RackItemViewModel>(row
                .Select((item, columnIndex) =>
                {
                    // For example, in a three-item row only columnIndex 2 is last.
                    var isLastInRow = columnIndex == row.Count - 1;
                    return factory.CreateItemViewModel(item, rowIndex, columnIndex, isLastInRow)
                        .SetIndependentAxisProperty(needCombiDistinction);
                })
                .ToArray());
        });
    }
    
    #endregion
}
