/*
 * Supplies an equipment's identifier info and its device id string.
 */
using Cyravex.Plugin.UI;

namespace Shared.Common.Infrastructure.Commons.NewAdapterGeneration;

/// <summary>
/// Provides equipment information.
/// </summary>
public interface IEquipmentInfoProvider
{
    EquipmentIdentifierInfo GetEquipmentIdentifierInfo();
    string GetDeviceId();
}
