// Marks a stored property as belonging to a key of the system configuration (written from its callers in 157).
namespace Shared.Common.DomainModel.Configuration;

[AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
public sealed class CustomSystemConfigurationKeyAttribute : Attribute
{
    public CustomSystemConfigurationKeyAttribute(string key)
    {
        Key = key;
    }

    /// <summary>
    /// The <see cref="ConfigurationKey"/> the property belongs to.
    /// </summary>
    public string Key { get; }
}
