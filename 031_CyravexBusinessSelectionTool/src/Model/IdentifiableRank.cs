namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// Set of bonds for valid <see cref="Identifiable"/> types.
    /// </summary>
    public enum IdentifiableRank
    {
        /// <summary>
        /// <see cref="Model.Solution"/>
        /// </summary>
        Solution,

        /// <summary>
        /// <see cref="Model.Project"/>
        /// </summary>
        Project,

        /// <summary>
        /// <see cref="Model.Device"/>
        /// </summary>
        Device,

        /// <summary>
        /// <see cref="Model.OrderDelta"/>
        /// </summary>
        OrderDelta,

        /// <summary>
        /// <see cref="Model.Rack"/>
        /// </summary>
        Rack,

        /// <summary>
        /// <see cref="Model.Module"/>
        /// </summary>
        Module,

        /// <summary>
        /// <see cref="Model.Accessory"/>
        /// </summary>
        Accessory,
    }
}
