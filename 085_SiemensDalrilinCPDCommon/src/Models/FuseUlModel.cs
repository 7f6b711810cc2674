namespace Siemens.Dalrilin.CPD.Common.Models
{
    using Cyravex.Shared.Units;
    using Siemens.Dalrilin.CPD.Common.CommonInterfaces;

    /// <summary>
    /// Fuse model.
    /// </summary>
    public class FuseUlModel : ICpdFuse
    {
        /// <summary>
        /// Gets or sets the fuse current.
        /// </summary>
        /// <value>
        /// The fuse current.
        /// </value>
        public ValueWithUnit FuseCurrent { get; set; }

        /// <summary>
        /// Gets or sets the class of the fuse operating.
        /// </summary>
        /// <value>
        /// The class of the fuse operating.
        /// </value>
        public string FuseOperatingClass { get; set; }
    }
}
