/*
 * Abstract base for the groups of a function. Subclasses supply cloning, context wiring with the
 * root and safety value service, and visitor dispatch; the base holds the subsystem type and
 * display name.
 */
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Collections.Generic;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors;
using Newtonsoft.Json;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model
{
    /// <summary>
    /// JSON reading and writing of every GroupBase goes through GroupConverter.
    /// </summary>
    [JsonConverter(typeof(GroupConverter))]
    public abstract class GroupBase : SafetyValuesModelBase, IGroupBaseVisitable
    {
        public abstract GroupBase Clone();

        public abstract void SetContext(Root root, ISafetyValuesService service);

        public abstract void Accept(IGroupBaseVisitor visitor);

        /// <summary>
        /// Written to JSON under the name GroupType through its own converter, not under the
        /// property name.
        /// </summary>
        [JsonProperty("GroupType")]
        [JsonConverter(typeof(GroupTypeConverter))]
        public SubsystemType SubsystemType { get; set; }
        
        /// <summary>
        /// Anzeigename in der Struktur-Ansicht.
        /// </summary>
        public string Name { get; set; }
    }
}
