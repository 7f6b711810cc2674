namespace Siemens.Sizer.ConfigurationEngineInterface
{
    /// <summary>
    /// Shows the state of a conifgurat
    /// </summary>
    public interface IResultStatus
    {
        /// <summary>
        /// Might contain an information about error/warning in more detail for a configuration.
        /// </summary>
        string Message { get; }

        /// <summary>
        /// Shows the resultant state of the configuration.
        /// Ok if no problem. Warning if order number can be produced/delivers even thought there is a option restriction.
        /// Error if the order number can't be delivered.
        /// </summary>
        ResultState State { get; }

        /// <summary>
        /// Creates a deep copy of this class.
        /// </summary>
        IResultStatus Clone();

        /// <summary>
        /// Returns true if the given result status is equal to this one.
        /// </summary>
        bool Equals(IResultStatus other);
    } 
}
