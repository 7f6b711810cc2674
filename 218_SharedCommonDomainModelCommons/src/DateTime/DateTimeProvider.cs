namespace Shared.Common.DomainModel.Commons.DateTime;

/// <summary>
/// Provider to read current date and time.
/// </summary>
public class DateTimeProvider : IDateTimeProvider
{
    /// <inheritdoc />
    public System.DateTime Now => System.DateTime.Now;

    /// <inheritdoc />
    public System.DateTime UtcNow => System.DateTime.UtcNow;
}
