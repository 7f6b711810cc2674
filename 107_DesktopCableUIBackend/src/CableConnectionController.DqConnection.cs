/*
 * Forwards Dq connection commands and queries to the injected command and info providers, always
 * keyed by DqEndPointId, which Update fills from Cable.GetDqEndpointId for the current connection
 * type. When a provider is null, commands do nothing and queries return false, 0 or
 * ValidationResult.Unknown. The length and trailable getters first check that the connection
 * exists. The extension getters also compare DqExtensionCount with the slot number, so a missing
 * slot yields 0 or false without asking the provider. It also reports whether the axis's converter
 * is a frequency converter with a DriveCliq topology.
 */
using Desktop.Cable.UI.Common;
using Shared.Axis.DomainModel;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;

namespace Desktop.Cable.UI.Backend;

public sealed partial class CableConnectionController
{
    #region Properties

    /// <summary>
    /// Reads the cached persisted selection, so it changes only after a refresh.
    /// </summary>
    public bool HasDqConnectionPart => HasSmxDqPart;

    public bool IsSingleAxisConverterWithDqTopology => Axis.GetConverter() is IFrequencyConverter frequencyConverter &&
                                                       frequencyConverter.DriveCliq.HasTopology();

    /// <summary>
    /// Returns the converter id under the same two conditions as
    /// IsSingleAxisConverterWithDqTopology, otherwise an empty string. Axis.GetConverter is called
    /// again on every get.
    /// </summary>
    public string SingleAxisConverterWithDqTopologyId
    {
        get
        {
            if (Axis.GetConverter() is not IFrequencyConverter frequencyConverter)
            {
                return string.Empty;
            }

            if (!frequencyConverter.DriveCliq.HasTopology())
            {
                return string.Empty;
            }

            return frequencyConverter.Id;
        }
    }

    public bool DqConnectionProviderAvailable => DqConnectionCommandProvider?.IsAvailable ?? false;

    /// <summary>
    /// DqEndPointId starts as an empty string, so calls made before the first Update pass an empty
    /// id.
    /// </summary>
    public void DqAddConnection()
    {
        DqConnectionCommandProvider?.AddConnection(DqEndPointId);
    }

    public void DqEditConnection()
    {
        DqConnectionCommandProvider?.EditConnection(DqEndPointId);
    }

    public void DqRemoveConnection()
    {
        DqConnectionCommandProvider?.RemoveConnection(DqEndPointId);
    }

    public bool DqConnectionDoesExist => DqConnectionCommandProvider?.DoesConnectionExist(DqEndPointId) ?? false;

    public bool DqConnectionHasAnyCable => DqConnectionInfoProvider?.ConnectionHasAnyCable(DqEndPointId) ?? false;

    public int DqExtensionCount => DqConnectionInfoProvider?.GetExtensionCount(DqEndPointId) ?? 0;

    public bool DqAddMountingComponents => DqConnectionInfoProvider?.GetAddMountingComponents(DqEndPointId) ?? false;

    public ValidationResult DqCableValidationResult => DqConnectionInfoProvider?.GetValidationResult(DqEndPointId) ?? ValidationResult.Unknown;

    /// <summary>
    /// Returns 0 both when no connection exists and when the provider is null, so callers cannot
    /// tell those cases from a real zero length.
    /// </summary>
    public double DqGetBasicCableLength()
    {
        if (!DqConnectionDoesExist)
        {
            return 0;
        }

        return DqConnectionInfoProvider?.GetBasicCableLength(DqEndPointId) ?? 0.0;
    }

    public bool DqGetBasicCableIsTrailable()
    {
        if (!DqConnectionDoesExist)
        {
            return false;
        }

        return DqConnectionInfoProvider?.GetBasicCableIsTrailable(DqEndPointId) ?? false;
    }

    /// <summary>
    /// Example: with DqExtensionCount 1, this getter asks the provider, while the second and third
    /// slot getters return 0. Each call queries DoesConnectionExist and GetExtensionCount again.
    /// </summary>
    public double DqGetFirstExtensionCableLength()
    {
        if (!DqConnectionDoesExist || this.DqExtensionCount < 1)
        {
            return 0;
        }

        return DqConnectionInfoProvider?.GetFirstExtensionCableLength(DqEndPointId) ?? 0.0;
    }

    public bool DqGetFirstExtensionCableIsTrailable()
    {
        if (!DqConnectionDoesExist || this.DqExtensionCount < 1)
        {
            return false;
        }

        return DqConnectionInfoProvider?.GetFirstExtensionCableIsTrailable(DqEndPointId) ?? false;
    }

    public double DqGetSecondExtensionCableLength()
    {
        if (!DqConnectionDoesExist || this.DqExtensionCount < 2)
        {
            return 0;
        }

        return DqConnectionInfoProvider?.GetSecondExtensionCableLength(DqEndPointId) ?? 0.0;
    }

    public bool DqGetSecondExtensionCableIsTrailable()
    {
        if (!DqConnectionDoesExist || this.DqExtensionCount < 2)
        {
            return false;
        }

        return DqConnectionInfoProvider?.GetSecondExtensionCableIsTrailable(DqEndPointId) ?? false;
    }

    public double DqGetThirdExtensionCableLength()
    {
        if (!DqConnectionDoesExist || this.DqExtensionCount < 3)
        {
            return 0;
        }

        return DqConnectionInfoProvider?.GetThirdExtensionCableLength(DqEndPointId) ?? 0.0;
    }

    public bool DqGetThirdExtensionCableIsTrailable()
    {
        if (!DqConnectionDoesExist || this.DqExtensionCount < 3)
        {
            return false;
        }

        return DqConnectionInfoProvider?.GetThirdExtensionCableIsTrailable(DqEndPointId) ?? false;
    }

    #endregion Properties
}
