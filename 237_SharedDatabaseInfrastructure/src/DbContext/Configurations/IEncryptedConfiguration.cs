namespace Shared.Database.Infrastructure.DbContext.Configurations;

/// <summary>
/// Marks an entity configuration of the encrypted store: SizerDtbeContextBase applies exactly these,
/// SizerContext all others.
/// </summary>
public interface IEncryptedConfiguration
{
}
