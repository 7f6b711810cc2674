/*
 * Immutable pairing of two user-selection list elements, Unit and Im, both get-only and set once
 * in the constructor.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;

public class UnitImPair
{
    public UnitImPair(UserSelectionConfiguratorListElement unit, UserSelectionConfiguratorListElement im)
    {
        Unit = unit;
        Im = im;
    }


    public UserSelectionConfiguratorListElement Unit { get; }
    public UserSelectionConfiguratorListElement Im { get; }
}
