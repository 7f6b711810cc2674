namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Endpoint group types.
    /// </summary>
    public enum EndpointGroupType
    {
        /// <summary>
        /// Grouping used for endpoints.
        /// </summary>
        None,
        LineModule,
        Axis,

        // The name 180's motor endpoint gives the group of its axis.
        MainComponent = Axis
    }
}
