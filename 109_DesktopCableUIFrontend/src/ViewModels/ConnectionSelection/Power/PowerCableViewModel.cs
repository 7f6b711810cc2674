/*
 * Wraps power cables as view model objects: the constructor copies every value of a given cable
 * into the base constructor, and CreateViewModelList turns a list of cables into a new list of
 * view models, one per cable, in the same order.
 */
using System;
using System.Collections.Generic;
using Desktop.Cable.UI.Common.ConnectionSelection.Power;

namespace Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection.Power;

public partial class PowerCableViewModel : PowerCable
{
    /// <summary>
    /// Takes over every value of the given power cable.
    /// </summary>
    public PowerCableViewModel(PowerCable powerCable)
        : base(powerCable.ExtensionCable, powerCable.OrderNumber, powerCable.ManufacturerName, powerCable.Description,
            powerCable.Length, powerCable.Installation, powerCable.Cores, powerCable.MaxContinuousCurrent,
            powerCable.ConnectorMotor, powerCable.ConnectorConverter, powerCable.IsTrailable, powerCable.IsCableDrum,
            powerCable.RelatedConnectionVariantBasicCable, powerCable.AddArticlesPerExtension, powerCable.CabinetBushingMountingFlange,
            powerCable.PreAssemblingType, powerCable.Globalization)
    {
    }

    public static List<PowerCableViewModel> CreateViewModelList(List<PowerCable> powerCableList)
    {
        // A null list throws ArgumentNullException, and an empty list gives an empty result. A
        // null element fails inside the constructor when its properties are read.
        ArgumentNullException.ThrowIfNull(powerCableList, nameof(powerCableList));

        var powerCableViewModels = new List<PowerCableViewModel>();

        foreach (var powerCable in powerCableList)
        {
            powerCableViewModels.Add(new PowerCableViewModel(powerCable));
        }

        return powerCableViewModels;
    }
}
