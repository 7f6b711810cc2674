/*
 * Wraps signal cable domain objects as view models by copying every constructor value from an
 * existing cable, with a helper that converts a whole list.
 */
using System;
using System.Collections.Generic;
using Desktop.Cable.UI.Common.ConnectionSelection.Signal;

namespace Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection.Signal;

public class SignalCableViewModel : SignalCable
{
    /// <summary>
    /// A null cable does not throw. The reference fields become null, both flags become false and
    /// the pre-assembling type falls back to PAT_NO.
    /// </summary>
    public SignalCableViewModel(SignalCable signalCable)
        : base(signalCable?.OrderNumber, signalCable?.ManufacturerName, signalCable?.Description,
            signalCable?.Length, signalCable?.Installation, 
            signalCable?.Cores, signalCable?.ConnectorMotor, signalCable?.ConnectorConverter,
            signalCable?.IsTrailable ?? false, signalCable?.IsCableDrum ?? false,
            signalCable?.RelatedConnectionVariantBasicCable, signalCable?.AddArticlesPerExtension, signalCable?.CabinetBushingMountingFlange, signalCable?.PreAssemblingType ?? Shared.Cable.DomainModel.PreAssemblingType.PAT_NO, signalCable?.Globalization)
    {
    }

    /// <summary>
    /// A null list throws, but null entries become view models with default values, and the output
    /// keeps the input order and count.
    /// </summary>
    public static List<SignalCableViewModel> CreateViewModelList(List<SignalCable> signalCableList)
    {
        ArgumentNullException.ThrowIfNull(signalCableList);
        var list = new List<SignalCableViewModel>();
        foreach (var signalCable in signalCableList)
        {
            list.Add(new SignalCableViewModel(signalCable));
        }
        return list;
    }
}
