/*
 * Describes a selected alien motor from its product string, completeness flag, active feature info
 * and connection data. The encoder type comes either from the signal type or, for temperature
 * signals, from the motor database. Power and signal connection identifiers are computed lazily,
 * either from the hyphen-free order number or from the other-motors database, and cached per
 * instance.
 */
using System;
using System.Collections.Generic;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Motor.DomainModel.AlienMotor.Data;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.Enums.AlienMotor;
using Shared.Motor.DomainServices.AlienMotor;
using Shared.Motor.DomainServices.Interfaces.Database;
using SignalType = Shared.Motor.DomainModel.Enums.AlienMotor.SignalType;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation;

public class SelectedAlienMotorInfo : ICloneable<ISelectedMotorInfo>, ISelectedMotorInfo
{
  private IDBAdapterForMotors DbAdapterForMotors { get; }

  private IDBAdapterForOtherMotors DbAdapterForOtherMotors { get; }

  private string SelectedMotorProduct { get; }

  private bool IsMotorDataComplete { get; }

  public ActiveFeatureInfo ActiveFeatureInfo { get; }

  private AlienMotorConnectionData ConnectionData { get; }

  /// <summary>
  /// Lazily filled cache for the power connection identifier; null means it has not been computed
  /// yet.
  /// </summary>
  private string Identifier4PowerConnections { get; set; }
  
  private string Identifier4SignalConnections { get; set; }

  public SelectedAlienMotorInfo(IDBAdapterForMotors dbAdapterForMotors,
    IDBAdapterForOtherMotors dbAdapterForOtherMotors, string selectedMotorProduct,
    bool isMotorDataComplete, ActiveFeatureInfo activeFeatureInfo,
    AlienMotorConnectionData connectionData)
  {
    DbAdapterForMotors = dbAdapterForMotors;
    DbAdapterForOtherMotors = dbAdapterForOtherMotors;
    SelectedMotorProduct = selectedMotorProduct;
    IsMotorDataComplete = isMotorDataComplete;
    ActiveFeatureInfo = activeFeatureInfo;
    ConnectionData = connectionData;
  }

  public ISelectedMotorInfo Clone() =>
    new SelectedAlienMotorInfo(
      DbAdapterForMotors,
      DbAdapterForOtherMotors,
      SelectedMotorProduct,
      IsMotorDataComplete,
      ActiveFeatureInfo?.Clone(),
      ConnectionData?.Clone());

  /// <summary>
  /// Equality covers the product, completeness flag, feature info and connection data. The database
  /// adapters and the cached identifiers are ignored, and a clone starts with empty caches.
  /// </summary>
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

    if (obj as SelectedAlienMotorInfo is not { } other)
    {
      return false;
    }

    if (!Equals(SelectedMotorProduct, other.SelectedMotorProduct))
    {
      return false;
    }

    if (IsMotorDataComplete != other.IsMotorDataComplete)
    {
      return false;
    }

    if (!EqualityComparer<ActiveFeatureInfo>.Default.Equals(ActiveFeatureInfo,
          other.ActiveFeatureInfo))
    {
      return false;
    }

    if (!EqualityComparer<AlienMotorConnectionData>.Default.Equals(ConnectionData,
          other.ConnectionData))
    {
      return false;
    }

    return true;
  }

  public override int GetHashCode() =>
    HashCode.Combine(
      SelectedMotorProduct,
      IsMotorDataComplete,
      ActiveFeatureInfo,
      ConnectionData); //-V3123

  public bool IsForceVentilated()
  {
    return false;
  }

  public bool NeedsDqConnection()
  {
    // ActiveFeatureInfo and ConnectionData are dereferenced without null checks here, so both must
    // be set when this is called.
    if (!ActiveFeatureInfo.IsSignalConnFeatureActive())
      return false;

    if (string.IsNullOrEmpty(SelectedMotorProduct))
      return false;

    // With a temperature signal, DQ is needed only when the database lists the motor's encoder as
    // SinCos_1Vpp. A DQ signal always needs it, and any other signal type never does.
    if (ConnectionData.SignalType == SignalType.Temperature)
    {
      return GetMotorEncoderTypeFromDB() == EncoderType.SinCos_1Vpp;
    }
    if(ConnectionData.SignalType == SignalType.Dq)
    {
      return true;
    }

    return false;
  }

  /// <summary>
  /// The checks run in order. An unavailable motor or an inactive signal feature gives None, a
  /// temperature signal reads the encoder from the database, and any other signal type is mapped
  /// directly.
  /// </summary>
  public EncoderType GetSelectedMotorEncoderType()
  {
    if (!IsMotorAvailable())
      return EncoderType.None;

    if (!ActiveFeatureInfo.IsSignalConnFeatureActive())
      return EncoderType.None;

    if (ConnectionData.SignalType == SignalType.Temperature)
      return GetMotorEncoderTypeFromDB();

    return ConnectionData.SignalType.ToEncoderType();
  }

  private EncoderType GetMotorEncoderTypeFromDB()
  {
    if (!IsMotorAvailable())
      return EncoderType.None;

    // The selected product string is split into its order number and short options for the encoder
    // lookup, and a missing encoder record gives None.
    var om = new OrderNumberOperations(SelectedMotorProduct);

    var motorEncoder = DbAdapterForMotors.GetMotorEncoderData(
      om.GetOrderNumber(), om.GetShortOptionsAsString());

    if (motorEncoder == null)
      return EncoderType.None;

    return motorEncoder.EncoderType;
  }

  public Connection GetMotorConnection()
  {
    return Connection.Star;
  }

  public bool IsMotorSelected()
  {
    return !string.IsNullOrEmpty(SelectedMotorProduct);
  }

  public bool IsMotorAvailable()
  {
    return IsMotorDataComplete && IsMotorSelected();
  }

  public string GetMotorIdentifier4PowerConn()
  {
    // An inactive or missing feature info gives an empty string without filling the cache.
    if (ActiveFeatureInfo?.IsPowerConnFeatureActive() != true)
      return string.Empty;

    // The identifier is computed at most once per instance. GetRelevantMotorIdentifier4PowerConn
    // never returns null, so every later call returns the cached value, even an empty one.
    Identifier4PowerConnections ??= GetRelevantMotorIdentifier4PowerConn();

    return Identifier4PowerConnections;
  }
  
  public string GetMotorIdentifier4SignalConn()
  {
    if (ActiveFeatureInfo?.IsSignalConnFeatureActive() != true)
      return string.Empty;

    Identifier4SignalConnections ??= GetRelevantMotorIdentifier4SignalConn();

    return Identifier4SignalConnections;
  }

  internal string GetRelevantMotorIdentifier4PowerConn()
  {
    var identifier = string.Empty;

    // With the UseOrderNumber variant, the identifier is the selected product with hyphens
    // removed. Otherwise the other-motors database resolves it from variant, connector and
    // cross-section, each of which is null when ConnectionData is null.
    identifier = ConnectionData?.PowerCableVariant == PowerCableVariant.UseOrderNumber
      ? ArticleWithQuantity.RemoveHyphens(SelectedMotorProduct)
      : DbAdapterForOtherMotors.GetMotorIdentifier4PowerConn(ConnectionData?.PowerCableVariant,
        ConnectionData?.PowerCableConnector, ConnectionData?.PowerCableCrossSection);

    identifier ??= string.Empty;

    return identifier;
  }
  
  internal  string GetRelevantMotorIdentifier4SignalConn()
  {
    var identifier = string.Empty;

    // A temperature signal uses the product order number without hyphens. Other signal types are
    // resolved in the other-motors database from signal type and connector, and a null result
    // becomes empty.
    identifier = ConnectionData?.SignalType == SignalType.Temperature
      ? ArticleWithQuantity.RemoveHyphens(SelectedMotorProduct)
      : DbAdapterForOtherMotors.GetMotorIdentifier4SignalConn(ConnectionData?.SignalType,
        ConnectionData?.SignalConnector);

    identifier ??= string.Empty;

    return identifier;
  }

  public bool IsGroupDrive()
  {
    return false;
  }
}
