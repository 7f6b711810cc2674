/*
 * Mutable struct tying a subgraph to the identifiable it belongs to and the association between
 * them. DebuggerDisplay shows all three in the debugger.
 */
using System.Diagnostics;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects
{
    [DebuggerDisplay("Target={Target}, SubGraph={SubGraph}, TargetSubGraphAssociation={TargetSubGraphAssociation}")]
    public struct SubGraphMetaInfo
    {
        public ISolutionGraph SubGraph { get; set; }
        public Identifiable Target { get; set; }
        public IdentifiableAssociation TargetSubGraphAssociation { get; set; }
    }
}
