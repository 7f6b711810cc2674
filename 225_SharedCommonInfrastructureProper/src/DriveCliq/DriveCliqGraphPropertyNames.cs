/*
 * String constants for DRIVE-CLiQ connection property names: length, description, custom and
 * comment fields, port and configuration option, extension connectors, basic bundled cable data,
 * and a generated-connection flag. The using directive serves the Obsolete attribute.
 */
using System;

namespace Shared.Common.Infrastructure.PropertyNames.DriveCliq;

public static class DriveCliqGraphPropertyNames
{
    public const string DQLength = "DQLength";
    public const string DQDescription = "DQDescription";
    public const string DQCustom = "DQCustom";
    public const string DQComment = "DQComment";
    public const string DQPort = "DQPort";
    public const string DQConfigurationOption = "DQConfigurationOption";
    public const string DQCabinetWallCrossingConnector = "DQCabinetWallCrossingConnector";
    public const string DQFirstExtensionConnector = "DQFirstExtensionConnector";
    public const string DQSecondExtensionConnector = "DQSecondExtensionConnector";
    /// <summary>
    /// These three keys describe the basic bundled cable: its order number, its length, and the
    /// provider endpoint ID.
    /// </summary>
    public const string DQBasicBundledCableOrderNumber = "DQBasicBundledCableOrderNumber";
    public const string DQBasicBundledCableLength = "DQBasicBundledCableLength";
    public const string DQBasicBundledCableProviderEndpointId = "DQBasicBundledCableProviderEndpointId";
    /// <summary>
    /// Every use of this constant raises a compiler warning. Its value is the same as
    /// CommonGraphPropertyNames.ArticleAtConnectionType, so switching to that constant changes no
    /// key.
    /// </summary>
    [Obsolete("Use CommonGraphPropertyNames.ArticleAtConnectionType instead")]
    public const string ArticleAtConnectionType = "ArticleAtConnectionType";
    public const string IsGenerated = "IsGenerated";
}
