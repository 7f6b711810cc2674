using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation;

/// <summary>
/// Extension methods to convert our own data format to the value in DB.
/// Currently, we have "Brake" and "Encoder" in the DB, and use it directly in multiple checks. With this, we just combine our own logic in a single place.
/// </summary>
public static class AuxCurrentTypeExtensions
{
    /// <summary>
    /// Convert our own <see cref="AuxCurrentType"/> to the value used in DB.
    /// </summary>
    /// <param name="type">The value in our own entity.</param>
    /// <returns>The value in DB.</returns>
    public static string ToDbString(this AuxCurrentType type)
        => type switch
        {
            AuxCurrentType.Brake24V => "Brake",
            AuxCurrentType.Encoder => "Encoder",
            _ => "",
        };
}
