using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Newtonsoft.Json;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model
{
    public class Group : GroupBase
    {
        Root _root;
        ISafetyValuesService _service;

        /// <summary>
        /// Property is used in case that inherits the group from a twoChannel item.
        /// This property ist used to wrap a groupitem for the gui without to
        /// have subresult inside a twochannelitem.
        /// We want to have the same ui as presentation for a subresult as for a channel item.
        /// </summary>
        /// <value><c>true</c> if this instance is child; otherwise, <c>false</c>.</value>
        public bool IsChild { get; set; }

        public string ArticleId { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Technologische Bezeichnung.
        /// </summary>
        public string EquipmentIdentifier { get; set; }

        public Dictionary<string, string> HierarchyValues { get; set; }

        public string Mlfb { get; set; }

        /// <summary>
        /// Null when no service has been set yet through SetContext.
        /// </summary>
        public override ISafetyValuesBase GetSafetyValues()
        {
            return _service?.GetSafetyValues(this);
        }

        /// <summary>
        /// Composition. Defined under the constraint that the article is stored inside different areas (positions/failure rates).
        /// </summary>
        public UseCase UseCase { get; set; }

        /// <summary>
        /// Composition of SafetyValues wich will be saved in JSON.
        /// </summary>
        [JsonProperty("SafetyValues")]
        public SafetyValues SafetyValuesForJsonSerialization { get; set; }

        public override void Accept(IModelBaseVisitor visitor)
        {
            ((IGroupBaseVisitor)visitor).Visit(this);
        }

        public override void Accept(IGroupBaseVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// The clone gets a new Id and copies of its mutable parts (dictionary, use case,
        /// serialized values), so editing the clone does not change this group; it keeps the
        /// context of its source.
        /// </summary>
        public override GroupBase Clone()
        {
            var clone = new Group
            {
                Name = Name,
                Id = Guid.NewGuid(),
                Mlfb = Mlfb,
                SubsystemType = SubsystemType,
                Description = Description,
                EquipmentIdentifier = EquipmentIdentifier,
            };

            clone.HierarchyValues = HierarchyValues?.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
            clone.ArticleId = ArticleId;
            clone.IsExpanded = IsExpanded;
            clone.IsChild = IsChild;
            clone.UseCase = UseCase?.Clone();
            clone.SafetyValuesForJsonSerialization = SafetyValuesForJsonSerialization?.Clone();
            clone.SetContext(_root, _service);

            return clone;
        }

        public override void SetContext(Root root, ISafetyValuesService service)
        {
            _root = root;
            _service = service;
            // Asks the service for a use case only when none is set or the current one is built in
            // with no identifier; the service result may be null.
            if (UseCase == null || string.IsNullOrEmpty(UseCase.Identifier) && UseCase.IsBuiltIn)
                UseCase = _service?.GetUseCase(this);
        }
    }
}
