/*
 * Describes one difference found when comparing graphs: the result type, the delivery element
 * involved, the chain of parent input elements and an optional property name. ToString renders
 * these as one line, but it leaves out PropertyName.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Graph;

namespace Cyravex.Business.ProductDefinition.GraphComparison
{
    public class GraphElementComparisonResult
    {
        public GraphElementComparisonResult(GraphComparisonResultTypes resultType, DeliveryElement element, List<InputElement> parentElements, string propertyName = null)
        {
            ResultType = resultType;
            Element = element;
            ParentElements = parentElements;
            PropertyName = propertyName;
        }


        public DeliveryElement Element { get; set; }
        public List<InputElement> ParentElements { get; set; }
        public string PropertyName { get; set; }
        public GraphComparisonResultTypes ResultType { get; set; }

        public override string ToString()
        {
            // Each parent becomes the last dot-separated segment of its type name plus its quoted
            // Name, and the parts are joined with " > ". For example, a parent of type A.B.Group
            // named Base yields Group "Base". ParentElements must not be null.
            var paths = (from pe in ParentElements
                select pe.GetType().ToString().Split('.').Last() + " \"" + pe.Name + "\"").ToArray();

            return $"ResultType = {ResultType}; Element = {Element.GetType()} ({Element.Id}); ParentElements = {string.Join(" > ", paths)}";
        }
    }
}
