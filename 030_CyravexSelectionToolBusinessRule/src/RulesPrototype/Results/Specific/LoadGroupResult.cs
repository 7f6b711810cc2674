/*
 * Describes one load group on a device: its index, its load group type and the modules it
 * contains.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

// ReSharper disable once CheckNamespace
namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class LoadGroupResult : IResult
    {
        public LoadGroupResult(int index, IEnumerable<IModule> modules, LoadGroupType type,IBusinessObject associatedObject)
        {
            Index = index;
            Type = type;
            // ToList takes a snapshot at construction, so later changes to the source sequence do
            // not alter Modules; a null sequence makes ToList throw ArgumentNullException.
            Modules = modules.ToList();
            AssociatedObject = associatedObject;
        }

        /// <summary>
        /// Stored as given, with no range check.
        /// </summary>
        public int Index { get; }

        public LoadGroupType Type { get; }

        public IReadOnlyList<IModule> Modules { get; }

        public IBusinessObject AssociatedObject { get; }
    }
}
