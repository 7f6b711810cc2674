namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories
{
    /// <summary>
    /// Factory to retrieve mechanical system specific data that is used during printing
    /// </summary>
    public interface IMechanicalSystemsDataSourceFactory
    {
        /// <summary>
        /// Returns the mechanical system source for the axis given by parentAxisId.
        /// </summary>
        IMechanicalSystemDataSource GetMechanicalSystemDataSource(string parentAxisId);
    }
}
