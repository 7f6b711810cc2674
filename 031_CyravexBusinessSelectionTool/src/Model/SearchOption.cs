using System;
using System.Runtime.Serialization;
using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// Search option; the Type string is set again after deserialization so that the web server
    /// loads the matching file.
    /// </summary>
    [Serializable]
    public class SearchOption : SpinnerOption
    {
        /// <summary>
        /// Hides the base constant instead of overriding it, so the value seen depends on the
        /// static type used.
        /// </summary>
        public new const string SelectionTypeIdString = "ASS.SA.5";

        public SearchOption(string selectionTypeId) : base(selectionTypeId)
        {
            Type = "SearchOption"; // Diesen Wert zurückgeben um dem Web/Server zu zeigen, welche Datei angezogen werden muss.
        }

        protected SearchOption(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Type = "SearchOption"; // Diesen Wert zurückgeben um dem Web/Server zu zeigen, welche Datei angezogen werden muss.
        }
    }
}
