namespace Shared.Common.DomainModel.Commons.DriveCliq
{
    /// <summary>
    /// States of an endpoint.
    /// </summary>
    public enum EndpointState
    {
        /// <summary>
        /// Lazy button not checked
        /// </summary>
        Complete = 0,

        /// <summary>
        /// Lazy button checked
        /// </summary>
        Partial = 1,

        // The names 180's motor endpoint uses.
        Ok = Complete,
        DataMissing = Partial
    }
}
