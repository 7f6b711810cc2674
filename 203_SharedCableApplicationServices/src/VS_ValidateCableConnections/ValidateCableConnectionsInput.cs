/*
 * Gathers everything one run of cable connection validation needs into a single value object. This
 * covers the product selection at the cable ends, the length providers, a current checker, the
 * list of connections with their length data, signal, encoder, power connector, cabinet, load
 * distribution and safety settings. Clone copies every member deeply, while the enum members are
 * copied by value. Equals and GetHashCode cover the same ten members. The connection list is
 * compared and hashed by its contents rather than by list reference, so two inputs built
 * separately from the same data are equal.
 */
using System;
using System.Collections.Generic;
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Cable.ApplicationServices.VS_ValidateCableConnections;

public class ValidateCableConnectionsInput
    : EqualityComparerBase<ValidateCableConnectionsInput>, ICloneable<ValidateCableConnectionsInput>
{
    /// <summary>
    /// Contains the selection from the GUI, e.g. products chosen at each end of the cables.
    /// </summary>
    public SelectedProductInfoAtCableEnds SelectedProductInfo { get; }
    public PermissibleCableLengthProviders PermissibleCableLengthProviders { get; }
    public ICurrentChecker CurrentChecker { get; }
    /// <summary>
    /// Each entry pairs a connection type with its length information. Equality and hashing look at
    /// the entries, so two separately built lists with the same entries make equal inputs.
    /// </summary>
    public IReadOnlyList<(CableConnectionType connectionType, ConnectionLengthInfos lengthInfos)> Connections { get; }
    public SignalConnectionsTypeProperties SignalConnTypeProperties { get; }
    /// <summary>
    /// May be null; Clone, Equals and GetHashCode all accept a missing encoder evaluation.
    /// </summary>
    public IEncoderEvaluation? EncoderEvaluation { get; }
    public S120MoMoPowerConnectorType PowerConnectorType { get; }
    public SelectedCabinetOptionSmcProperties SelectedCabinetOptionSmcProperties { get; }
    public LoadDistributionType LoadDistributionType { get; }
    /// <summary>
    /// Optional. A null value stays null through Clone and counts as equal to another null in
    /// Equals.
    /// </summary>
    public SelectedSafetyPortfolioSettings? SafetyPortfolioSettings { get; }

    public ValidateCableConnectionsInput(SelectedProductInfoAtCableEnds selectedProductInfo,
        PermissibleCableLengthProviders permissibleCableLengthProviders,
        ICurrentChecker currentChecker,
        IReadOnlyList<(CableConnectionType connectionType, ConnectionLengthInfos lengthInfos)> connections,
        SignalConnectionsTypeProperties signalConnTypeProperties,
        IEncoderEvaluation? encoderEvaluation, 
        S120MoMoPowerConnectorType powerConnectorType,
        SelectedCabinetOptionSmcProperties selectedCabinetOptionSmcProperties, 
        LoadDistributionType loadDistributionType, 
        SelectedSafetyPortfolioSettings? safetyPortfolioSettings)
    {
        SelectedProductInfo = selectedProductInfo;
        PermissibleCableLengthProviders = permissibleCableLengthProviders;
        CurrentChecker = currentChecker;
        Connections = connections;
        SignalConnTypeProperties = signalConnTypeProperties;
        EncoderEvaluation = encoderEvaluation;
        PowerConnectorType = powerConnectorType;
        SelectedCabinetOptionSmcProperties = selectedCabinetOptionSmcProperties;
        LoadDistributionType = loadDistributionType;
        SafetyPortfolioSettings = safetyPortfolioSettings;
    }

    /// <summary>
    /// Builds a fully independent copy: each reference member is cloned, the connection list
    /// through CloneList. PowerConnectorType and LoadDistributionType are enums and are passed as
    /// they are. Members that are not nullable are dereferenced directly, so a null there makes
    /// Clone throw.
    /// </summary>
    public ValidateCableConnectionsInput Clone() => new ValidateCableConnectionsInput(
        SelectedProductInfo.Clone(),
        PermissibleCableLengthProviders.Clone(),
        CurrentChecker.Clone(),
        Connections.CloneList(),
        SignalConnTypeProperties.Clone(),
        EncoderEvaluation?.Clone()!,
        PowerConnectorType,
        SelectedCabinetOptionSmcProperties.Clone(),
        LoadDistributionType,
        SafetyPortfolioSettings?.Clone()
    );

    /// <summary>
    /// Compares member by member in declaration order and returns false at the first difference.
    /// Reference members use their own Equals through the default comparer.
    /// </summary>
    public override bool Equals(object? obj)
    {
        // obj is typed object, so this is a reference check that skips the field comparisons for
        // the same instance.
        if (this == obj) { return true; }
        if (obj == null) { return false; }
        if (!(obj is ValidateCableConnectionsInput pt)) { return false; }

        if (!EqualityComparer<SelectedProductInfoAtCableEnds>.Default.Equals(
            SelectedProductInfo, pt.SelectedProductInfo
        )) { return false; }

        if (!EqualityComparer<PermissibleCableLengthProviders>.Default.Equals(
            PermissibleCableLengthProviders, pt.PermissibleCableLengthProviders
        )) { return false; }

        if (!EqualityComparer<ICurrentChecker?>.Default.Equals(
            CurrentChecker, pt.CurrentChecker
        )) { return false; }

        // The list goes through SequenceEqualSafe rather than the default comparer, which for a
        // list type would fall back to reference equality.
        if (!Connections.SequenceEqualSafe(
            pt.Connections
        )) { return false; }

        if (!EqualityComparer<SignalConnectionsTypeProperties>.Default.Equals(
            SignalConnTypeProperties, pt.SignalConnTypeProperties
        )) { return false; }

        if (!EqualityComparer<IEncoderEvaluation?>.Default.Equals(
            EncoderEvaluation, pt.EncoderEvaluation
        )) { return false; }

        // Enum members are compared by value directly.
        if (PowerConnectorType != pt.PowerConnectorType) { return false; }

        if (!EqualityComparer<SelectedCabinetOptionSmcProperties>.Default.Equals(
            SelectedCabinetOptionSmcProperties, pt.SelectedCabinetOptionSmcProperties
        )) { return false; }

        if (LoadDistributionType != pt.LoadDistributionType) { return false; }

        if (!EqualityComparer<SelectedSafetyPortfolioSettings?>.Default.Equals(
            SafetyPortfolioSettings, pt.SafetyPortfolioSettings
        )) { return false; }

        return true;
    }

    /// <summary>
    /// Mirrors Equals: the same ten members are added, and the connection list contributes a
    /// content-based hash from GetEnumerableHashCode instead of its reference hash. This keeps
    /// equal inputs hashing alike.
    /// </summary>
    public override int GetHashCode()
    {
        var hc = new HashCode();
        hc.Add(SelectedProductInfo);
        hc.Add(PermissibleCableLengthProviders);
        hc.Add(CurrentChecker);
        hc.Add(Connections.GetEnumerableHashCode());
        hc.Add(SignalConnTypeProperties);
        hc.Add(EncoderEvaluation);
        hc.Add(PowerConnectorType);
        hc.Add(SelectedCabinetOptionSmcProperties);
        hc.Add(LoadDistributionType);
        hc.Add(SafetyPortfolioSettings);
        return hc.ToHashCode();
    }
}
