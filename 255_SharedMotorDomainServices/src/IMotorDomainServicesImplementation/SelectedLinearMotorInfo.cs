/*
 * Describes a selected linear motor. It is never a group drive and gives fixed answers for
 * ventilation, DQ, encoder and connection. Availability depends on a database lookup of the
 * motor's operational data. Equality and hashing cover the product, product id, dimensioning
 * specifications and converter data provider, but not the adapter.
 */
using System;
using System.Collections.Generic;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.ProductDataLinear;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation;

public class SelectedLinearMotorInfo : SelectedCommonMotorInfo, ICloneable<ISelectedMotorInfo>,
  ISelectedMotorInfo
{
  public SelectedLinearMotorInfo(IDBAdapterForLinearMotors dbAdapter, string selectedMotorProduct,
    LinearMotorProductDataId motorProductDataId,
    LinearMotorDimSpecs dimensioningSpecifications,
    IConverterDataProvider converterDataProvider)
    : base(selectedMotorProduct, false)
  {
    DbAdapter = dbAdapter;
    MotorProductDataId = motorProductDataId;
    DimensioningSpecifications = dimensioningSpecifications;
    ConverterDataProvider = converterDataProvider;
  }

  private IDBAdapterForLinearMotors DbAdapter { get; }

  private IConverterDataProvider ConverterDataProvider { get; }

  private LinearMotorProductDataId MotorProductDataId { get; }

  private LinearMotorDimSpecs DimensioningSpecifications { get; }

  /// <summary>
  /// The adapter is shared, while the id, specifications and provider are cloned. A cloned id that
  /// is not a LinearMotorProductDataId becomes null, and a non-null provider must implement
  /// ICloneable&lt;IConverterDataProvider&gt;, or the cast throws.
  /// </summary>
  public ISelectedMotorInfo Clone() =>
    new SelectedLinearMotorInfo(
      DbAdapter,
      SelectedMotorProduct,
      MotorProductDataId?.Clone() as LinearMotorProductDataId,
      DimensioningSpecifications?.Clone(),
      ((ICloneable<IConverterDataProvider>)ConverterDataProvider)?.Clone());

  public override bool Equals(object obj)
  {
    if (ReferenceEquals(this, obj))
    {
      return true;
    }

    if (obj == null)
    {
      return false;
    }

    if (obj as SelectedLinearMotorInfo is not { } other)
    {
      return false;
    }

    if (!Equals(SelectedMotorProduct, other.SelectedMotorProduct))
    {
      return false;
    }

    if (!EqualityComparer<LinearMotorProductDataId>.Default
          .Equals(MotorProductDataId, other.MotorProductDataId))
    {
      return false;
    }

    if (!EqualityComparer<LinearMotorDimSpecs>.Default
          .Equals(DimensioningSpecifications, other.DimensioningSpecifications))
    {
      return false;
    }

    if (!EqualityComparer<IConverterDataProvider>.Default
          .Equals(ConverterDataProvider, other.ConverterDataProvider))
    {
      return false;
    }

    return true;
  }

  public override int GetHashCode() =>
    HashCode.Combine(
      SelectedMotorProduct,
      MotorProductDataId,
      DimensioningSpecifications,
      ConverterDataProvider); //-V3123

  public bool IsForceVentilated()
  {
    return false;
  }

  public bool NeedsDqConnection()
  {
    return false;
  }

  public EncoderType GetSelectedMotorEncoderType()
  {
    return EncoderType.None;
  }

  public Connection GetMotorConnection()
  {
    return Connection.Star;
  }

  protected override bool HasMotorOperationalData()
  {
    // The voltage is the terminal voltage for converter series id -1. If the provider or its
    // voltages are null, -1 itself is passed as the voltage.
    var self = ConverterDataProvider?.GetVoltagesForConverterSeriesId(-1)?.TerminalVoltage ?? -1;
    // DbAdapter is not checked in the constructor, so it must be non-null here; this line runs
    // only when a product is selected.
    var motorData = DbAdapter.GetMotorByConditions(MotorProductDataId, self, DimensioningSpecifications);

    // Unlike the operational-data checkers, a missing motor counts here as having no operational
    // data.
    if (motorData == null)
    {
      return false;
    }

    return motorData.IsOpDataAvailable;
  }
}
