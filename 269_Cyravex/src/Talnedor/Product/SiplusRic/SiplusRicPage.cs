/*
 * Selection page named "SelectionHeader" that exposes fixed display values: the header text id is
 * the page name, there is no description text or icon path, the info icon is hidden, and the page
 * is always visible.
 */
using Cyravex.SelectionEngine.Core.Configuration.Options;
using Cyravex.Base.SelectionEngine.Pages;

namespace Cyravex.Talnedor.Product.SiplusRic;

public class SiplusRicPage : TstPage
{
    public SiplusRicPage(params IConfigurationPart[] options) : base("SelectionHeader", options)
    {
    }

    public string PageHeaderTextId => Name;
    public string PageDescriptionTextId => "";
    public bool ShowDescription { get; set; }
    public bool ShowInfoIcon => false;
    public bool IsSelected { get; set; }
    public bool Visible => true;
    public string IconPath => "";
}
