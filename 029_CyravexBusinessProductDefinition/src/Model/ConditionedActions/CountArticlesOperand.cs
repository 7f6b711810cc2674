using System.Diagnostics;

using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.ConditionedActions
{
    /// <summary>
    /// Stores a mlfb and retruns the sum of article counts where given mlfb is like stored mlfb
    /// </summary>
    [DebuggerDisplay("Operand sum article counts where mlfb like {ConstantValue}, Expression={Source.Id}")]
    public class CountArticlesOperand : Operand
    {
        /// <summary>
        /// Constructor for serialization.
        /// </summary>
        /// <param name="context">Serialization context.</param>
        public CountArticlesOperand(IDeserializationContext context) : base(context) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CountArticlesOperand"/> class.
        /// </summary>
        /// <param name="position">The position.</param>
        public CountArticlesOperand(OperandPositions position) : base(position) { }

        /// <summary>
        /// Constructor for serialization.
        /// </summary>
        /// <param name="position">Operand position.</param>
        /// <param name="typeName">Name of the type.</param>
        /// <param name="initializeId">If <c>true</c> initialize id.</param>
        public CountArticlesOperand(OperandPositions position, string typeName, bool initializeId) : base(position, typeName, initializeId) { }
    }
}
