/*
 * Dispatches on connection type to remove a persisted selection through ICable and to read the
 * stored signal connection type. Update sets the current connection and refreshes the cached
 * persisted state. The public properties here are recomputed on every access from the CableInfo
 * helpers, so they reflect whatever Update last set; before the first Update, CableConnectionInfo
 * is null.
 */
using System.ComponentModel;
using Desktop.Cable.UI.Backend.Interfaces;
using Desktop.Cable.UI.Common;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainModel.Connections;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Shared.Common.Infrastructure.Commons.NumericValue;

namespace Desktop.Cable.UI.Backend;

public sealed partial class CableConnectionController
{
    #region Properties
    /// <summary>
    /// Temperature and DMS1 can share one slot: when the slot's connection type has both a
    /// temperature and an encoder slot, a single call removes both selections. DMS2, power, signal
    /// and brake each have their own removal, and any other type throws. The cached persisted state
    /// is not reloaded here.
    /// </summary>
    public void RemoveConnectionCommand(CableConnectionType cableConnectionType)
    {
        if (cableConnectionType == CableConnectionType.Power)
        {
            Cable.RemovePowerConnectionSelection();
        }
        else if (cableConnectionType == CableConnectionType.Signal)
        {
            Cable.RemoveSignalConnectionSelection();
        }
        else if (cableConnectionType == CableConnectionType.Brake)
        {
            Cable.RemoveBrakeConnectionSelection();
        }
        else if (cableConnectionType == CableConnectionType.Temperature)
        {
            if (Cable.GetTemperatureConnectionType().HasTemperatureAndEncoderSlot())
            {
                Cable.RemoveDms1AndTemperatureConnectionSelection();
            }
            else
            {
                Cable.RemoveTemperatureConnectionSelection();
            }
        }
        else if (cableConnectionType == CableConnectionType.DirectMeasurementSystem1)
        {
            if (Cable.GetDms1ConnectionType().HasTemperatureAndEncoderSlot())
            {
                Cable.RemoveDms1AndTemperatureConnectionSelection();
            }
            else
            {
                Cable.RemoveDms1ConnectionSelection();
            }
        }
        else if (cableConnectionType == CableConnectionType.DirectMeasurementSystem2)
        {
            Cable.RemoveDms2ConnectionSelection();
        }
        else
        {
            throw new InvalidEnumArgumentException("no implementation for " + cableConnectionType.ToString());
        }
    }

    /// <summary>
    /// Gives UNKNOWN for power, brake, unlisted types and any connection whose selection is not
    /// stored. Unlike RemoveConnectionCommand, it never throws.
    /// </summary>
    private SignalConnectionType GetSignalConnectionType(CableConnectionType cableConnectionType)
    {
        if (cableConnectionType == CableConnectionType.Power)
        {
            return SignalConnectionType.UNKNOWN;
        }

        if (cableConnectionType == CableConnectionType.Signal)
        {
            if (!Cable.IsSignalConnectionSelectionStored())
            {
                return SignalConnectionType.UNKNOWN;
            }

            return Cable.GetSignalConnectionType();
        }

        if (cableConnectionType == CableConnectionType.Brake)
        {
            return SignalConnectionType.UNKNOWN;
        }

        if (cableConnectionType == CableConnectionType.Temperature)
        {
            if (!Cable.IsTemperatureConnectionSelectionStored())
            {
                return SignalConnectionType.UNKNOWN;
            }

            return Cable.GetTemperatureConnectionType();
        }

        if (cableConnectionType == CableConnectionType.DirectMeasurementSystem1)
        {
            if (!Cable.IsDms1ConnectionSelectionStored())
            {
                return SignalConnectionType.UNKNOWN;
            }

            return Cable.GetDms1ConnectionType();
        }

        if (cableConnectionType == CableConnectionType.DirectMeasurementSystem2)
        {
            if (!Cable.IsDms2ConnectionSelectionStored())
            {
                return SignalConnectionType.UNKNOWN;
            }

            return Cable.GetDms2ConnectionType();
        }

        return SignalConnectionType.UNKNOWN;
    }

    /// <summary>
    /// Type and info are assigned first because GetSignalConnectionType, GetDqEndpointId and the
    /// validation lookup read the current type. The persisted refresh runs last, so the cached
    /// selection, validation result and successor flags match the new connection.
    /// </summary>
    public void Update(CableConnectionType cableConnectionType, CableConnectionInfo cableConnectionInfo)
    {
        CableConnectionType = cableConnectionType;
        CableConnectionInfo = cableConnectionInfo;

        this.SignalConnectionType = GetSignalConnectionType(cableConnectionType);
        DqEndPointId = this.Cable.GetDqEndpointId(CableConnectionType);

        UpdatePersistedConnectionProperties();
    }

    public CableConnectionVariant CableConnectionVariant => GetCableConnectionVariant();

    public CableConnectionType CableConnectionType { get; private set; }
    public SignalConnectionType SignalConnectionType { get; private set; }

    /// <summary>
    /// Because a SingleCableTail variant requires a tail, this is true exactly when the variant is
    /// SingleCableTail.
    /// </summary>
    public bool HasOnlyCableTail => HasCableTail && !HasBasicCable;

    public bool HasCableTail => CableConnectionInfo?.HasCableTail ?? false;

    /// <summary>
    /// Each access builds a new object; the result is null when CreateCableTailInfo finds no info
    /// or no tail.
    /// </summary>
    public CableInfo GetCableTailInfo => CreateCableTailInfo();

    /// <summary>
    /// False only for SingleCableTail. A null info gives the BasicCable variant, so this is then
    /// true.
    /// </summary>
    public bool HasBasicCable => (CableConnectionVariant == CableConnectionVariant.BasicCable) ||
                                 (CableConnectionVariant == CableConnectionVariant.CableTailWithBasicCable);

    public CableInfo GetBasicCableInfo => CreateBasicCableInfo();

    public CableInfo GetFirstExtensionCableInfo => CreateExtensionCableInfo(ArticleAtConnectionType.FirstExtensionCable);

    public CableInfo GetSecondExtensionCableInfo => CreateExtensionCableInfo(ArticleAtConnectionType.SecondExtensionCable);

    public CableInfo GetThirdExtensionCableInfo => CreateExtensionCableInfo(ArticleAtConnectionType.ThirdExtensionCable);

    /// <summary>
    /// Set only by Update; it stays null until the first Update call.
    /// </summary>
    public CableConnectionInfo? CableConnectionInfo { get; private set; }

    #endregion Properties
}
