/*
 * String constants for cable property names, plus one iterator that yields the subset treated as
 * cable article properties. The iterator yields constants, so renaming a constant keeps the
 * iterator in step, but changing a value changes what it yields.
 */
using System;
using System.Collections.Generic;

namespace Shared.Common.Infrastructure.PropertyNames.Cable;

public static class CableGraphPropertyNames
{
    public const string PowerCableAmbientTemperature = "PowerCableAmbientTemperature";
    public const string CableSegmentationType = "CableSegmentationType";
    public const string AddMountingComponents = "AddMountingComponents";
    public const string PowerConnectorType = "PowerConnectorType";
    public const string BasicCableLength = "BasicCableLength";
    public const string AdapterCableLength = "AdapterCableLength";
    public const string FirstExtensionCableMinLength = "FirstExtensionCableMinLength";
    public const string SecondExtensionCableMinLength = "SecondExtensionCableMinLength";
    public const string ThirdExtensionCableMinLength = "ThirdExtensionCableMinLength";

    /// <summary>
    /// Only the C# name carries the deprecated suffix. The value is still
    /// "FourthExtensionCableMinLength", and GetCableArticlePropertyNames still yields it.
    /// </summary>
    public const string FourthExtensionCableMinLength_deprecated = "FourthExtensionCableMinLength";
    /// <summary>
    /// Every use of this constant raises a compiler warning. Its value is identical to
    /// CommonGraphPropertyNames.ArticleAtConnectionType, so moving callers across changes no key.
    /// </summary>
    [Obsolete("Use CommonGraphPropertyNames.ArticleAtConnectionType instead")]
    public const string ArticleAtConnectionType = "ArticleAtConnectionType";
    public const string CableLength = "CableLength";
    public const string IsTrailable = "IsTrailable";
    public const string IsCableDrum = "IsCableDrum";
    public const string CableDescription = "CableDescription";

    public const string CableConnectorMotorSide = "CableConnectorMotorSide";
    public const string CableConnectorConverterSide = "CableConnectorConverterSide";
    public const string SignalConnection = "SignalConnection";
    public const string SignalConnectionType = "SignalConnectionType";
    public const string EncoderType = "EncoderType";
    public const string UseSecondSmxSlot = "UseSecondSmxSlot";
    public const string DmsConnectorType = "DmsConnectorType";
    public const string UsableAsSingleSafetyEncoder = "UsableAsSingleSafetyEncoder";
    public const string UsableForDualEncoderSafety = "UsableForDualEncoderSafety"; 

    /// <summary>
    /// Lazily yields 20 of the 24 cable names, leaving out PowerConnectorType,
    /// ArticleAtConnectionType and both CableConnector keys. It follows declaration order, except
    /// that AddMountingComponents comes before CableSegmentationType. Each enumeration starts again
    /// from the first name, and the result never contains null or a repeated name.
    /// </summary>
    public static IEnumerable<string> GetCableArticlePropertyNames()
    {
        yield return PowerCableAmbientTemperature;
        yield return AddMountingComponents;
        yield return CableSegmentationType;
        yield return BasicCableLength;
        yield return AdapterCableLength;
        yield return FirstExtensionCableMinLength;
        yield return SecondExtensionCableMinLength;
        yield return ThirdExtensionCableMinLength;
        // The deprecated fourth-extension key is still yielded here, between
        // ThirdExtensionCableMinLength and CableLength.
        yield return FourthExtensionCableMinLength_deprecated;
        yield return CableLength;
        yield return IsTrailable;
        yield return IsCableDrum;
        yield return CableDescription;
        yield return SignalConnection;
        yield return SignalConnectionType;
        yield return EncoderType;
        yield return UseSecondSmxSlot;
        yield return DmsConnectorType;
        yield return UsableAsSingleSafetyEncoder;
        yield return UsableForDualEncoderSafety;
    }
}
