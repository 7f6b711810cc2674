/*
 * Reads and writes edition settings by property name; a read can return null.
 */
namespace Cyravex.Base.Authentication;

public interface IEditionSettingsProvider
{
    string? GetProperty(string property);
    void SetProperty(string property, string value);
}
