using System.Diagnostics;

using Cyravex.Business.ProductDefinition.Debugging.Attributes;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.Ipc
{
    /// <summary>
    /// Child class of IpcManager. Objects of this type are used to distingish Ipc values coming from the backend from local values
    /// </summary>
    [DebuggerDisplay("Id={Id}, Name={Name}, Mlfb={Mlfb}, IsOptional={IsOptional}")]
    public class PreConfiguredIpc : DeliveryElement
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PreConfiguredIpc"/> class.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="mlfb"></param>
        /// <param name="isOptional"></param>
        public PreConfiguredIpc(string name, string mlfb, bool isOptional) : base(name, typeof(PreConfiguredIpc).Name, true)
        {
            Mlfb = mlfb;
            IsOptional = isOptional;
            // Instances created from a name and MLFB always start with Delivery set to true. The
            // broker and deserialization constructors do not set it here.
            Delivery = true;
        }

        /// <summary>
        /// Constructor of the broker
        /// </summary>
        /// <param name="typeName">Name of the type which should be instanciated for this broker.</param>
        /// <param name="initializeId">Determains if the Id should be initialized or if it is already initialized.</param>
        public PreConfiguredIpc(string typeName, bool initializeId) : base(typeName, initializeId)
        {

        }

        /// <summary>
        /// Constructor for serialization
        /// </summary>
        /// <param name="context"></param>
        public PreConfiguredIpc(IDeserializationContext context) : base(context)
        {
            // Read order is IsOptional, then Mlfb, matching Serialize. This is the reverse of the
            // constructor's parameter order, so follow Serialize when adding fields.
            IsOptional = context.ReadBool();
            Mlfb = context.ReadString();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Property for accessing if the ipc is free to select
        /// </summary>
        [PersistentAttribute]
        public bool IsOptional { get; set; }

        /// <summary>
        /// Property for accessing the unique MLFB number.
        /// </summary>
        [PersistentAttribute]
        public string Mlfb { get; set; }

        #endregion Properties

        #region Serialization

        /// <inheritdoc/>
        public override void Serialize(ISerializationContext context)
        {
            base.Serialize(context);

            // Written as bool first, then string, right after the base data. The deserialization
            // constructor depends on this exact sequence.
            context.Write(IsOptional);
            context.Write(Mlfb);
        }

        #endregion Serialization
    }
}
