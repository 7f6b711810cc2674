namespace Shared.Common.DomainModel.Commons.DateTime
{
    /// <summary>
    /// Abstraction of <see cref="System.DateTime"/> or <see cref="System.DateTimeOffset"/> to allow controlling the current time in tests.
    /// </summary>
    public interface IDateTimeProvider
    {
        /// <summary>
        /// Gets the current local date time, i.e. <see cref="System.DateTime.Now"/>.
        /// </summary>
        System.DateTime Now { get; }

        /// <summary>
        /// Gets the current UTC date time, i.e. <see cref="System.DateTime.UtcNow"/>.
        /// </summary>
        System.DateTime UtcNow { get; }
    }
}
