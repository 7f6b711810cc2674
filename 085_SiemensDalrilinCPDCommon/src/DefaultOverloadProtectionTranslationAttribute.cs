/*
 * Marks a field, such as an enum member, with one OverloadProtection value that is set in the
 * constructor and read through Type.
 */
namespace Siemens.Dalrilin.CPD.Common;

using System;

using Cyravex.Plugin.Product.LoadFeeder;

[AttributeUsage(AttributeTargets.Field)]
internal class DefaultOverloadProtectionTranslationAttribute : Attribute
{
    public DefaultOverloadProtectionTranslationAttribute(OverloadProtection type)
    {
        this.Type = type;
    }

    public OverloadProtection Type { get; }
}
