using System;
using System.Collections.Generic;
using Desktop.Cable.UI.Common.ConnectionSelection.Power;

namespace Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection.Power;

public partial class PowerCableViewModel : PowerCable
{
    /// <summary>
    /// Wraps each power cable in a view model and keeps the input order. Throws for a null list and
    /// returns an empty list for an empty one.
    /// </summary>
    public static List<PowerCableViewModel> CreateViewModelList(List<PowerCable> powerCableList)
    {
        ArgumentNullException.ThrowIfNull(powerCableList, nameof(powerCableList));

        var powerCableViewModels = new List<PowerCableViewModel>();

        foreach (var powerCable in powerCableList)
        {
            powerCableViewModels.Add(new PowerCableViewModel(powerCable));
        }

        return powerCableViewModels;
    }
}
