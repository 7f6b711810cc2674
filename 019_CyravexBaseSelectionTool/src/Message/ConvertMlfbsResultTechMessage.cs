/*
 * Message with a conversion result: the solution graph plus the invalid Mlfbs relations. Null
 * relations mark an aborted conversion.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.SelectionTool.Message
{
    public class ConvertMlfbsResultTechMessage : Messaging.Message
    {
        public ConvertMlfbsResultTechMessage(object sender, ISolutionGraph graph, Dictionary<string, object> invalidMlfbsRelations) : base(sender)
        {
            InvalidMlfbsRelations = invalidMlfbsRelations;
            Graph = graph;
        }

        /// <summary>
        /// An empty dictionary counts as no invalid relations, not as an abort.
        /// </summary>
        public bool IsConverterAbort => InvalidMlfbsRelations == null;

        public IEnumerable<KeyValuePair<string, object>> InvalidMlfbsRelations { get; }

        public ISolutionGraph Graph { get; }
    }
}
