/*
 * Provides shared selected-motor logic: it holds the product string and the group-drive flag,
 * treats any non-empty product as selected, and leaves the operational-data check to subclasses.
 * Both connection identifiers are the product string itself, or null when nothing is selected.
 */
using Shared.Cable.DomainServices.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.ProductDataLinear;
using Shared.Motor.DomainServices.Interfaces;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation;

public abstract class SelectedCommonMotorInfo : EqualityComparerBase<SelectedLinearMotorInfo>
{
  protected string SelectedMotorProduct { get; }

  private bool _isGroupDrive { get; }

  protected SelectedCommonMotorInfo(string selectedMotorProduct, bool isGroupDrive)
  {
    SelectedMotorProduct = selectedMotorProduct;
    _isGroupDrive = isGroupDrive;
  }

  public bool IsMotorSelected()
  {
    return !string.IsNullOrEmpty(SelectedMotorProduct);
  }

  public bool IsMotorAvailable()
  {
    // Because && short-circuits, subclasses' HasMotorOperationalData runs only when a product is
    // selected, so an empty selection never reaches their lookup.
    return IsMotorSelected() && HasMotorOperationalData();
  }

  public string GetMotorIdentifier4PowerConn()
  {
    return GetSelectedMotorProduct();
  }

  private string GetSelectedMotorProduct()
  {
    if (IsMotorSelected())
    {
      return SelectedMotorProduct;
    }

    return null;
  }

  public string GetMotorIdentifier4SignalConn()
  {
    return GetSelectedMotorProduct();
  }

  public bool IsGroupDrive()
  {
    return _isGroupDrive;
  }

  protected abstract bool HasMotorOperationalData();
}
