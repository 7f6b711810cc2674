// Marks a class that looks up translated texts (the CE rules 114 carry it).
namespace Desktop.Common.Infrastructure.Commons.Attributes;

[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class UsesTranslationAttribute : Attribute
{
}
