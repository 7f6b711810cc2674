namespace Cyravex.Business.SelectionTool.Model
{
    using System;
    using System.Runtime.Serialization;
    using Cyravex.Business.Model;

    /// <summary>Type of the product.</summary>
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("Name={Name}, DeviceFamily={DeviceFamily}")]
    public class DeviceType : Identifiable, IProductType
    {
        /// <summary>Gets the device family.</summary>
        /// <value>The device family.</value>
        public DeviceFamily DeviceFamily { get; private set; }

        /// <summary>Gets the product type.</summary>
        /// <value>The product type.</value>
        public string ProductType => this.Name;

        #region Construction and Destruction

        /// <summary> Initializes a new instance of the<see cref="DeviceType" /> class. </summary>
        /// <param name="name">Name of the device type.</param>
        /// <param name="deviceFamily">The device family.</param>
        public DeviceType(string name, DeviceFamily deviceFamily)
        {
            // forward constructor values
            this.Name = name;
            // Stored as given, with no null check. The setter is private, so besides this
            // constructor only the restoring constructor assigns it.
            this.DeviceFamily = deviceFamily;
            // Fixed type tag. Name, set above, is also what ProductType returns, so renaming a
            // device type changes its product type too.
            this.Type = "DeviceType";
        }

        /// <summary>Initializes a new instance of the<see cref="DeviceType" /> class.</summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        /// <exception cref="System.ArgumentNullException">info</exception>
        protected DeviceType(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.DeviceFamily = (DeviceFamily)info.GetValue("DeviceFamily", typeof(DeviceFamily));
        }

        /// <summary>Populates the serialization info with the data needed to serialize the object.</summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("DeviceFamily", this.DeviceFamily, typeof(DeviceFamily));
        }
        #endregion
    }
}
