namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories
{
    /// <summary>
    /// Factory to retrieve motion profile specific data that is used during printing
    /// </summary>
    public interface IMotionProfileDataSourceFactory
    {
        /// <summary>
        /// Creates the motion profile source for the given parent axis.
        /// </summary>
        IMotionProfileDataSource GetMotionProfileDataSource(string parentAxisId);
    }
}
