using Cyravex.Business.ProductDefinition.Debugging.Attributes;
using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.BaseObjects
{
    /// <summary>
    /// Base class for products definitions, position definitions and parameters.
    /// Contains visible and active flags.
    /// </summary>
    /// <seealso cref="DeliveryElement" />
    public abstract class ProductDefinitionElement : DeliveryElement
    {
        private bool _active;
        private bool _defaultActive;
        private bool _defaultVisible;
        private bool _visible;

        /// <param name="context">The context.</param>
        /// <inheritdocs/>
        public ProductDefinitionElement(IDeserializationContext context) : base(context)
        {
            // Fields are assigned directly so that reading the defaults does not overwrite the
            // stored Active and Visible, as their setters would. The order must match Serialize:
            // Active, DefaultActive, DefaultVisible, Visible.
            _active = context.ReadBool();
            _defaultActive = context.ReadBool();
            _defaultVisible = context.ReadBool();
            _visible = context.ReadBool();
        }

        /// <param name="name">The name of the product definition element.</param>
        /// <inheritdocs/>
        protected ProductDefinitionElement(string name) : base(name, true)
        {
        }

        /// <param name="name">The name of the product definition element.</param>
        /// <param name="typeName">Name of the type.</param>
        /// <param name="initializeId">if set to <c>true</c> [initialize identifier].</param>
        /// <inheritdocs/>
        protected ProductDefinitionElement(string name, string typeName, bool initializeId) : base(name, typeName, initializeId)
        {
        }

        /// <param name="name">The name of the product definition element.</param>
        /// <param name="active">Initial value of the Active-property.</param>
        /// <param name="visible">Initial value of the Visible-property.</param>
        /// <inheritdocs/>
        protected ProductDefinitionElement(string name, bool active, bool visible) : this(name)
        {
            // Only the current flags are set. DefaultActive and DefaultVisible stay false, so
            // ResetToUserOrDefault on such an element turns both flags off unless the defaults are
            // set too.
            Active = active;
            Visible = visible;
        }

        #region Properties

        /// <summary>
        /// A product definitions is only active, if it is visible. Active elements
        /// are Included in the <see cref="DeliveryInformation"/>. Inactive
        /// product definitions are not delivered. This flag is set by scripting or by user decisions.
        /// </summary>
        [Variable]
        [PersistentAttribute(false)]
        public bool Active
        {
            get { return _active; }
            set
            {
                this.SetPropertyValue(nameof(Active), value, ref _active);
            }
        }

        /// <summary>
        /// Determins whether the element is set active after a reset.
        /// </summary>
        [PersistentAttribute]
        public bool DefaultActive
        {
            get { return _defaultActive; }
            set
            {
                this.SetPropertyValue(nameof(DefaultActive), value, ref _defaultActive);
                // Assigning a default also overwrites the current flag. Setting Active to true and
                // then DefaultActive to false ends with Active false, so set defaults before
                // current values.
                Active = value;
            }
        }

        /// <summary>
        /// Determins whether the element is set visible after a reset.
        /// </summary>
        [PersistentAttribute]
        public bool DefaultVisible
        {
            get { return _defaultVisible; }
            set
            {
                this.SetPropertyValue(nameof(DefaultVisible), value, ref _defaultVisible);
                // Same coupling as DefaultActive: the current Visible follows every assignment of
                // the default.
                Visible = value;
            }
        }

        /// <summary>
        /// Inactive element are not shown on the configurator and in further consequence ignored in
        /// the delivery information. This flag is set by scripting and user decisions.
        /// </summary>
        [Variable]
        [PersistentAttribute(false)]
        public virtual bool Visible
        {
            get { return _visible; }
            set
            {
                this.SetPropertyValue(nameof(Visible), value, ref _visible);
            }
        }

        #endregion Properties

        /// <inheritdoc/>
        public virtual void ResetToUserOrDefault()
        {
            // Visible is restored before Active, so an override of the virtual Visible setter runs
            // before Active changes.
            Visible = DefaultVisible;
            Active = DefaultActive;
        }

        /// <inheritdoc/>
        public override void Serialize(ISerializationContext context)
        {
            base.Serialize(context);

            // Written as four bools in the same order the deserialization constructor reads them.
            context.Write(_active);
            context.Write(_defaultActive);
            context.Write(_defaultVisible);
            context.Write(_visible);
        }
    }
}
