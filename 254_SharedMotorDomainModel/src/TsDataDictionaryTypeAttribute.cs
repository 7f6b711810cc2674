using System;

namespace Shared.Motor.DomainModel;

/// <summary>
/// Marks an enum that is exported to the client data dictionary, with the translation key
/// (a member name of ITranslationData.Enum) that titles it.
/// </summary>
[AttributeUsage(AttributeTargets.Enum, Inherited = false)]
public sealed class TsDataDictionaryTypeAttribute : Attribute
{
    public TsDataDictionaryTypeAttribute(string translationKey)
    {
        TranslationKey = translationKey;
    }

    public string TranslationKey { get; }
}
