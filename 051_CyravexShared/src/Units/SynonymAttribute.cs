/*
 * Attaches any number of extra string values to a field.
 */
namespace Cyravex.Shared.Units;

[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
internal class SynonymAttribute(string value)
    : Attribute
{
    public string Value { get; private set; } = value;
}
