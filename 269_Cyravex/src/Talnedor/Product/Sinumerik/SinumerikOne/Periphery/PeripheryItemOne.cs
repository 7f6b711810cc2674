/*
 * Wraps one periphery entry and works out its allowed count from the controller selected at the
 * time of the call.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Periphery;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Periphery;

internal class PeripheryItemOne : PeripheryItem
{
    private readonly PeripheryDataOne _data;
    private readonly IUpdateHandler _updateHandler;

    public PeripheryItemOne(
        PeripheryDataOne data,
        IUpdateHandler updateHandler) : base(data.Mlfb)
    {
        _data = data;
        _updateHandler = updateHandler;
    }

    public override IReadOnlyList<PeripheryMlfbMaxCountData> AccessoryList => _data.AccessoryList;

    public override int GetMaxCount()
    {
        // The selection is read on each call, so the limit follows later changes of controller.
        var selectedPpu = _updateHandler.GetFilterModelOne().SelectedPpu;
        if (selectedPpu is null)
        {
            return 0;
        }

        // Takes the first entry for the selected controller, or 0 if there is none. For example,
        // with counts of 2 for X and 4 for Y and Y selected, the result is 4.
        return _data.McuMaxCounts
            .FirstOrDefault(mcu => mcu.Mlfb == selectedPpu)?.MaxCount ?? 0;
    }
}
