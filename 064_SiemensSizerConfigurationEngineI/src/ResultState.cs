namespace Siemens.Sizer.ConfigurationEngineInterface
{
    /// <summary>
    /// Ordered by severity, from Ok through Warning to Error.
    /// </summary>
    public enum ResultState
    {
        Ok,
        /// <summary>
        /// The order number can still be delivered despite an option restriction; Error means it
        /// cannot be delivered.
        /// </summary>
        Warning,
        Error,
        Info,
        Modified,
        Incomplete,
        Valid = Ok,
        Invalid = Error,
        NOTOK = Error,

        // No configuration run stored yet (180's motor reports it).
        NotTriggered = Incomplete + 1
    }
}
