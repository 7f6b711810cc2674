using System.Collections.Generic;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainModel.Connections;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Cable.DomainServices
{
  /// <summary>
  ///   Defines a provider of <see cref="SignalConnection" />.
  /// </summary>
  public interface ISignalConnectionProvider
  {
    /// <summary>
    ///   Gets all types of signal connections to motors that are available.
    /// </summary>
    /// <param name="considerBrakeAndTempConnections">Determines whether temperatur or brake connections should be included.</param>
    /// <returns>The <see cref="IEnumerable{SignalConnection}" />.</returns>
    IEnumerable<SignalConnection> GetSignalConnections(bool considerBrakeAndTempConnections);

    /// <summary>
    ///   Gets all brake connection types available for direct cable selection.
    /// </summary>
    /// <returns>The <see cref="IEnumerable{SignalConnection}" />.</returns>
    IEnumerable<SignalConnection> GetBrakeConnections();

    /// <summary>
    ///   Gets all temperature connection types available for direct cable selection.
    /// </summary>
    /// <returns>The <see cref="IEnumerable{SignalConnection}" />.</returns>
    IEnumerable<SignalConnection> GetAllTempConnections();

    /// <summary>
    /// Gets only the temperature connection types that match the given connection type, unlike
    /// GetAllTempConnections, which returns every temperature type. The contract does not say what
    /// comes back when no temperature connection has that type, so callers should allow for an
    /// empty result. This member has no documentation of its own, so its meaning rests on this name
    /// and on the two neighbouring temperature and brake members.
    /// </summary>
    IEnumerable<SignalConnection> GetTempConnectionsOfType(SignalConnectionType type);

    /// <summary>
    ///   Gets the signal connection for the base cable order number.
    /// </summary>
    /// <param name="baseCableOrderNumber">The base cable order number.</param>
    /// <returns>The <see cref="SignalConnection" />.</returns>
    SignalConnection GetSignalConnectionForCable(string baseCableOrderNumber);

    /// <summary>
    ///   Gets the signal connection of type.
    /// </summary>
    /// <param name="connectionType">The <see cref="SignalConnectionType" />.</param>
    /// <returns>The signal connection or null.</returns>
    SignalConnection GetSignalConnectionOfType(SignalConnectionType connectionType);

    #region DMS only methods

    /// <summary>
    ///   Gets the dms encoder types supported. Do not use for e3
    /// </summary>
    /// <returns>The encoder types.</returns>
    IEnumerable<EncoderType> GetDmsEncoderTypes();

    /// <summary>
    ///   Gets the signal connections of given encoder type.
    /// </summary>
    /// <param name="encoderType">The encoder type.</param>
    /// <returns>The <see cref="IEnumerable{SignalConnection}" />.</returns>
    IEnumerable<SignalConnection> GetSignalConnectionsDms(EncoderType encoderType);

    /// <summary>
    ///   Gets the signal connection for given encoder type and cable order number.
    /// </summary>
    /// <param name="encoderType">The encoder type.</param>
    /// <param name="baseCableOrderNumber">The base cable order number.</param>
    /// <returns>The <see cref="SignalConnection" />.</returns>
    SignalConnection GetSignalConnectionDmsForCable(EncoderType encoderType, string baseCableOrderNumber);

    /// <summary>
    ///   Gets the signal connection for given encoder type and connection type.
    /// </summary>
    /// <param name="encoderType">The encoder type.</param>
    /// <param name="connectionType">The <see cref="SignalConnectionType" />.</param>
    /// <returns>The signal connection or null.</returns>
    SignalConnection GetSignalConnectionDmsOfType(EncoderType encoderType, SignalConnectionType connectionType);

    #endregion
  }
}
