namespace Cyravex.Business.SelectionTool.Model
{
    using System;
    using System.Runtime.Serialization;
    using Cyravex.Business.Model;

    /// <summary>The device family.</summary>
    [Serializable]
    public class DeviceFamily : Identifiable, IProductFamily
    {
        /// <summary> Gets or sets the path to the TWS automator catalog. </summary>
        /// <value> The path to the TWS automator catalog. </value>
        public string CatalogPosition { get; set; }

        #region Construction and Destruction

        /// <summary> Initializes a new instance of the<see cref="DeviceFamily" /> class. </summary>
        /// <param name="familyName">Name of the family.</param>
        public DeviceFamily(string familyName)
        {
            // forward constructor values
            this.Name = familyName;
            // Fixed literal set on every instance built here, independent of the family name. The
            // restoring constructor does not assign it, so there the value comes only from what
            // the base constructor reads.
            this.Type = "DeviceFamily";
        }

        /// <summary>Initializes a new instance of the <see cref="DeviceFamily" /> class.</summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        /// <exception cref="System.ArgumentNullException">info</exception>
        protected DeviceFamily(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // nothing to do here
        }

        #endregion
    }
}
