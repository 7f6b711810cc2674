/*
 * Text section of a change set for one language, stored in the persistent Language property. Its
 * translated texts are the TranslatedTextElement targets of its composite outgoing edges.
 */
using System.Diagnostics;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.XGraph;

namespace Cyravex.Talnedor.Product.IpcConfigurator.Services.ChangeSetStructure.Structure;

[DebuggerDisplay("Type={Type}, Language={Language}")]
internal class Texts : ChangeSetRoot
{
    private string _language;

    public Texts()
    {
    }

    internal Texts(string language)
    {
        Language = language;
    }
    /// <summary>
    /// Targets of other types are skipped, so an empty result means there is no
    /// TranslatedTextElement child, not that there are no edges.
    /// </summary>
    public IEnumerable<TranslatedTextElement> AllTexts => GetOutgoingEdges(Cyravex.Graph.AggregationType.Composite)
        .Where(edge => edge.Target is TranslatedTextElement)
        .Select(item => item.Target).OfType<TranslatedTextElement>();

    [Persistent]
    public string Language
    {
        get { return _language; }
        set { SetPropertyValue(nameof(Language), value, ref _language); }
    }
}
