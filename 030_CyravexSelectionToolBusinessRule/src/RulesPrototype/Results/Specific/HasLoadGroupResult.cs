/*
 * Ties a device to the load group it has, with the group held as a System.Data row.
 */
using System.Data;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal sealed class HasLoadGroupResult : BaseResult
    {
        /// <summary>
        /// Only the row reference is stored, so later edits to the row are visible here.
        /// </summary>
        public readonly DataRow LoadGroup;
        
        public HasLoadGroupResult(IBusinessObject associatedObject, DataRow loadGroup) : base(associatedObject)
        {
            LoadGroup = loadGroup;
        }
    }
}
