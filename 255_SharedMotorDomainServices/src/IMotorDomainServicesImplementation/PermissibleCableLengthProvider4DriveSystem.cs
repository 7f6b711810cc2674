/*
 * Computes the permissible cable length of a drive system by running the configurator twice. The
 * motor configuration is evaluated first, and its consequences name a converter order number. The
 * converter configuration is then evaluated with that number as a fallback. The resulting
 * converter status, the converter order number, the line voltage and the shielding flag go to the
 * converter-side provider, and a present result is wrapped in SZDouble. Equality, hashing and
 * cloning work over the five constructor inputs.
 */
using System;
using System.Collections.Generic;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Siemens.Sizer.Significance;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Motor.DomainServices.Interfaces;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation;

public class PermissibleCableLengthProvider4DriveSystem :
  EqualityComparerBase<PermissibleCableLengthProvider4DriveSystem>,
  IPermissibleCableLengthProvider, ICloneable<IPermissibleCableLengthProvider>
{
  private IFCPermissibleCableLengthProvider4DriveSystem FCPermissibleCableLengthProvider4DriveSystem { get; }

  private IConfigurator Configurator { get; }

  private IConfigInputBuilder MotorConfigInputBuilder { get; }

  private IConfigInputBuilder ConverterConfigInputBuilder { get; }

  private int LineVoltage { get; }

  /// <summary>
  /// The provider and the configurator are checked on each call to GetPermissibleCableLength rather
  /// than here. Either builder may be null, and a null builder then yields a null result.
  /// </summary>
  public PermissibleCableLengthProvider4DriveSystem(
    IFCPermissibleCableLengthProvider4DriveSystem converterDataForDriveSystem,
    IConfigurator configurator,
    IConfigInputBuilder motorConfigInputBuilder,
    IConfigInputBuilder converterConfigInputBuilder,
    int lineVoltage)
  {
    FCPermissibleCableLengthProvider4DriveSystem = converterDataForDriveSystem;
    Configurator = configurator;
    MotorConfigInputBuilder = motorConfigInputBuilder;
    ConverterConfigInputBuilder = converterConfigInputBuilder;
    LineVoltage = lineVoltage;
  }

  public SZDouble? GetPermissibleCableLength(bool isShielded)
  {
    Precondition.IsNotNull(FCPermissibleCableLengthProvider4DriveSystem,
      nameof(FCPermissibleCableLengthProvider4DriveSystem));
    Precondition.IsNotNull(Configurator, nameof(Configurator));

    var motorConfigInput = MotorConfigInputBuilder?.CreateConfigInput();
    if (motorConfigInput == null)
    {
      return null;
    }

    var motorConfigStatus = Configurator.GetStatus(motorConfigInput.OrderNumbers,
      motorConfigInput.ConfigContext, motorConfigInput.CultureInfo);
    // The converter number from the motor consequences serves below as the fallback primary order
    // number and as the third OrderNumbers argument.
    var converterOrderNumberFromMotor = ExtractOrderNumberFromMotorConsequences(motorConfigStatus);

    var converterConfigInput = ConverterConfigInputBuilder?.CreateConfigInput();
    if (converterConfigInput == null)
    {
      return null;
    }

    // If the converter input has no primary order number, the motor-derived one replaces it. For
    // example, a null primary and a motor consequence of X query the configurator with X as
    // primary.
    var converterConfigStatus = Configurator.GetStatus(
      new OrderNumbers(
        converterConfigInput.OrderNumbers?.PrimaryOrderNumber ?? converterOrderNumberFromMotor,
        converterConfigInput.OrderNumbers?.SecondaryOrderNumbers,
        converterOrderNumberFromMotor),
      converterConfigInput.ConfigContext, converterConfigInput.CultureInfo);

    // This uses only the converter input's own primary order number, without the motor-derived
    // fallback.
    var converterOrderNumber =
      new OrderNumberOperations(converterConfigInput.OrderNumbers?.PrimaryOrderNumber);

    var permissibleCableLength = FCPermissibleCableLengthProvider4DriveSystem
      .GetPermissibleCableLength(converterOrderNumber, LineVoltage, converterConfigStatus, isShielded);

    // A provider result without a value is passed on as null rather than as zero.
    if (!permissibleCableLength.HasValue)
    {
      return null;
    }

    return new SZDouble(permissibleCableLength.Value);
  }

  /// <summary>
  /// Returns an empty string when the consequences lack a frequency converter entry, and null when
  /// that entry is not a string.
  /// </summary>
  private string ExtractOrderNumberFromMotorConsequences(
    IConfigurationStatus motorConfigConsequences)
  {
    var orderNumber = string.Empty;

    // The cast exposes TryGetValue on the primary consequence dictionary, so that object must
    // implement IDictionary<string, object>.
    if (((IDictionary<string, object>)motorConfigConsequences.ConfigurationConsequence
          .PrimaryConsequenceDictionary)
        .TryGetValue(ConfigurationConsequenceList.FrequencyConverter, out var value))
    {
      orderNumber = value as string;
    }

    return orderNumber;
  }

  /// <summary>
  /// The builders, configurator and provider are compared with their default equality, and the line
  /// voltage is compared by value. GetHashCode combines the same five values.
  /// </summary>
  public override bool Equals(object obj)
  {
    if (obj == null)
    {
      return false;
    }

    if (ReferenceEquals(this, obj))
    {
      return true;
    }

    if (obj as PermissibleCableLengthProvider4DriveSystem is not { } other)
    {
      return false;
    }

    if (!EqualityComparer<IConfigInputBuilder>.Default.Equals(MotorConfigInputBuilder,
          other.MotorConfigInputBuilder))
    {
      return false;
    }

    if (!EqualityComparer<IConfigInputBuilder>.Default.Equals(ConverterConfigInputBuilder,
          other.ConverterConfigInputBuilder))
    {
      return false;
    }

    if (!EqualityComparer<IConfigurator>.Default.Equals(Configurator, other.Configurator))
    {
      return false;
    }

    if (!EqualityComparer<IFCPermissibleCableLengthProvider4DriveSystem>.Default.Equals(
          FCPermissibleCableLengthProvider4DriveSystem,
          other.FCPermissibleCableLengthProvider4DriveSystem))
    {
      return false;
    }

    if (LineVoltage != other.LineVoltage)
    {
      return false;
    }

    return true;
  }

  public override int GetHashCode() =>
    HashCode.Combine(
      MotorConfigInputBuilder,
      ConverterConfigInputBuilder,
      Configurator,
      FCPermissibleCableLengthProvider4DriveSystem,
      LineVoltage);

  /// <summary>
  /// The configurator and provider are shared with the copy, while each builder is cloned. A
  /// non-null builder must implement ICloneable&lt;IConfigInputBuilder&gt;, or the cast throws.
  /// </summary>
  public IPermissibleCableLengthProvider Clone() =>
    new PermissibleCableLengthProvider4DriveSystem(
      FCPermissibleCableLengthProvider4DriveSystem,
      Configurator,
      ((ICloneable<IConfigInputBuilder>)MotorConfigInputBuilder)?.Clone(),
      ((ICloneable<IConfigInputBuilder>)ConverterConfigInputBuilder)?.Clone(),
      LineVoltage);
}
