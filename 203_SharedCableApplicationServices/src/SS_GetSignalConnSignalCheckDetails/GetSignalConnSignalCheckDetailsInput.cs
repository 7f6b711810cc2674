/*
 * Bundles what the signal check of one cable connection needs: the products selected at the cable
 * ends, which connection is checked, the order numbers of its cables, the signal connection type
 * properties, the encoder evaluation, the Smc40 info provider and the safety portfolio settings.
 * All seven values are set once in the constructor and exposed read-only. Clone, Equals and
 * GetHashCode each walk the same seven members in constructor order, so adding or removing a
 * member means changing all three and the constructor together.
 */
using System;
using System.Collections.Generic;
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Cable.ApplicationServices.SS_GetSignalConnSignalCheckDetails;

public class GetSignalConnSignalCheckDetailsInput : EqualityComparerBase<GetSignalConnSignalCheckDetailsInput>, ICloneable<GetSignalConnSignalCheckDetailsInput>
{
    public GetSignalConnSignalCheckDetailsInput(SelectedProductInfoAtCableEnds selectedProductInfo,
        CableConnectionType connectionType,
        OrderNumbersOfCableConnection orderNumbersOfConnection,
        SignalConnectionsTypeProperties signalConnTypeProps,
        IEncoderEvaluation encoderEvaluation,
        ISmc40InfoProvider smc40Info,
        SelectedSafetyPortfolioSettings safetyPortfolioSettings)
    {
        SelectedProductInfo     = selectedProductInfo;
        ConnectionType          = connectionType;
        OrderNumbersOfConnection = orderNumbersOfConnection;
        SignalConnTypeProps     = signalConnTypeProps;
        EncoderEvaluation       = encoderEvaluation;
        Smc40Info               = smc40Info;
        SafetyPortfolioSettings = safetyPortfolioSettings;
    }

    public SelectedProductInfoAtCableEnds SelectedProductInfo { get; }
    /// <summary>
    /// Decides in the service which per-cable validator is built and whether the DMS safety and
    /// DriveCLiQ branches run.
    /// </summary>
    public CableConnectionType ConnectionType { get; }

    /// <summary>
    /// Basic, adapter and extension order numbers that are validated together for cable
    /// suitability.
    /// </summary>
    public OrderNumbersOfCableConnection OrderNumbersOfConnection { get; }

    public SignalConnectionsTypeProperties SignalConnTypeProps { get; }
    
    /// <summary>
    /// The service treats a null evaluation as not allowing a DriveCLiQ encoder, which turns that
    /// check into Error.
    /// </summary>
    public IEncoderEvaluation EncoderEvaluation { get; }

    public ISmc40InfoProvider Smc40Info { get; }

    public SelectedSafetyPortfolioSettings SafetyPortfolioSettings { get; }

    public GetSignalConnSignalCheckDetailsInput Clone()
    {
        // ConnectionType is passed as is, while the six other members are cloned through their own
        // Clone, so a null in any of those six makes Clone throw.
        return new GetSignalConnSignalCheckDetailsInput(SelectedProductInfo.Clone(),
            ConnectionType,
            OrderNumbersOfConnection.Clone(),
            SignalConnTypeProps.Clone(),
            EncoderEvaluation.Clone(),
            Smc40Info.Clone(),
            SafetyPortfolioSettings.Clone());
    }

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

        if (!(obj is GetSignalConnSignalCheckDetailsInput x))
        {
            return false;
        }

        if (!EqualityComparer<SelectedProductInfoAtCableEnds>.Default.Equals(SelectedProductInfo, x.SelectedProductInfo))
        {
            return false;
        }

        // ConnectionType is compared with !=, while the other members go through
        // EqualityComparer.Default, which also accepts nulls.
        if (ConnectionType != x.ConnectionType)
        {
            return false;
        }

        if (!EqualityComparer<OrderNumbersOfCableConnection>.Default.Equals(OrderNumbersOfConnection, x.OrderNumbersOfConnection))
        {
            return false;
        }

        if (!EqualityComparer<SignalConnectionsTypeProperties>.Default.Equals(SignalConnTypeProps, x.SignalConnTypeProps))
        {
            return false;
        }

        if (!EqualityComparer<IEncoderEvaluation>.Default.Equals(EncoderEvaluation, x.EncoderEvaluation))
        {
            return false;
        }

        if (!EqualityComparer<ISmc40InfoProvider>.Default.Equals(Smc40Info, x.Smc40Info))
        {
            return false;
        }

        if (!EqualityComparer<SelectedSafetyPortfolioSettings>.Default.Equals(SafetyPortfolioSettings, x.SafetyPortfolioSettings))
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        // Hashes the same seven members that Equals compares.
        return HashCode.Combine(SelectedProductInfo,
            ConnectionType,
            OrderNumbersOfConnection,
            SignalConnTypeProps,
            EncoderEvaluation,
            Smc40Info,
            SafetyPortfolioSettings);
    }
}
