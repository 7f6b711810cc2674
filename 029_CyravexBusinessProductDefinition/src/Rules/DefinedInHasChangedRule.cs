/*
 * Flags every updated input element whose DefinedIn value in the update fact differs from the
 * value the object now holds. When1 collects one constraint per such element, and Then1 turns each
 * constraint into a violation carrying the element's name and type.
 */
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.Business.ProductDefinition.Rules
{
    /// <summary>
    /// Dieser ServerRule prüft, ob das Attribute DefinedIn seien Wert geändert hat.
    /// Dies ist nicht erlaubt da mit Modification erstellte Objekte auch nur in Modification
    /// nutzbar sein sollen.
    /// </summary>
    public class DefinedInHasChangedRule : BaseBusinessRule
    {
        public override bool When1()
        {
            foreach (var fact in FactLocator.Resolve<ObjectUpdateFact<InputElement>>(this))
            {
                if (fact.Properties.TryGetValue("DefinedIn",out var prop))
                {
                    var obj = fact.Object;
                    if (null != obj &&
                        obj.DefinedIn != (ProductLevels)prop)
                    {
                        WhenResults.Add(new RuleConstraint(obj, this));
                    }
                }
            }
            // Returns true as soon as WhenResults holds any entry, so no update fact with a
            // changed DefinedIn gives false.
            return WhenResults.Count > 0;
        }

        public override void Then1()
        {
            foreach (var whenRes in WhenResults)
            {
                if (whenRes.Object is InputElement element)
                {
                    // Results that are not InputElement objects are skipped without a violation.
                    var conViolation = new RuleConstraintViolation(element, this)
                    {
                        InvolvedObjects = [element.Name,element.Type]
                    };
                    ConstraintViolations.Add(conViolation);
                }
            }
        }
    }
}
