namespace Cyravex.Business.SelectionTool.Model.ValueObjects
{
    /// <summary>
    /// This enumeration defines the calculation state for calculated properties of a device.
    /// </summary>
    public enum CalculationStatus
    {
        /// <summary>
        /// Complete and Incomplete are the only states.
        /// </summary>
        Complete,
        Incomplete
    }
}
