// TstPage: a page of a selection master whose name is its header text id (missing from the first commit; SiplusRic's page derives from it).
using Cyravex.SelectionEngine.Core.Configuration.Options;
using Cyravex.SelectionEngine.Core.Pages;

namespace Cyravex.Base.SelectionEngine.Pages;

public class TstPage : Page
{
    public TstPage(string nameTextId, params IConfigurationPart[] options) : base(nameTextId, options)
    {
    }

    /// <summary>The text id of the page's header.</summary>
    public string Name => NameTextId;
}
