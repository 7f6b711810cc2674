/*
 * Business object for the case of no object: it holds a fresh default Identifiable and is unequal
 * to every object, itself included.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results
{
    public class NullBusinessObject : IBusinessObject
    {
        public NullBusinessObject()
        {
            Identifiable = new Identifiable();
        }

        public bool Equals(IBusinessObject? other) => false;

        public Identifiable Identifiable { get; }
    }
}
