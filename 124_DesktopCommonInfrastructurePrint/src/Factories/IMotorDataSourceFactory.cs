namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories
{
    /// <summary>
    /// Factory to retrieve motor specific data that is used during printing.
    /// </summary>
    public interface IMotorDataSourceFactory
    {
        /// <summary>
        /// Creates the motor source for the given parent axis.
        /// </summary>
        IMotorDataSource GetMotorDataSource(string parentAxisId);
    }
}
