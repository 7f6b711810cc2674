namespace Desktop.Common.UI.Printing.DataCollectors.Interfaces
{
    /// <summary>
    /// Initialize and Deinitialize interface
    /// </summary>
    public interface IDataInitialize
    {
        /// <summary>
        /// Initializes the object
        /// </summary>
        void Initialize();

        /// <summary>
        /// Deinitializes the object
        /// </summary>
        void Deinitialize();
    }
}
