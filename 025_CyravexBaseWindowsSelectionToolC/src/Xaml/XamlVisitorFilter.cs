/*
 * Builds a filtered copy of a XAML tree through VisitSimple. The root is copied without children,
 * and each visible element is copied without children and attached under its filtered parent, so a
 * hidden element drops out together with its whole subtree. An element is visible if ShowAll is
 * set, if its Tag is AlwaysVisible, or if its Name equals a customize property's PropertyName.
 * Resource dictionaries with a Source attribute are passed to the renderer, and the result is read
 * from TransformedElement after VisitSimple returns.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Cyravex.Base.Windows.SelectionTool.Controls.Xaml;

public class XamlVisitorFilter : XamlVisitor
{
    private readonly XamlRenderer _xamlRenderer;
    private readonly IEnumerable<XamlRendererCustomizeProperty> _xamlContentCustomizeProperties;
    private XElement _xamlContent;

    public XamlVisitorFilter(XamlRenderer xamlRenderer,
        IEnumerable<XamlRendererCustomizeProperty> xamlContentCustomizeProperties)
    {
        _xamlRenderer = xamlRenderer;
        _xamlContentCustomizeProperties = xamlContentCustomizeProperties;
    }

    private XElement CopyElementWithoutChildren(XElement element)
    {
        // The copy constructor duplicates attributes and all descendants, and RemoveNodes then
        // strips the children and text, leaving the element with its attributes.
        var tmpElement = new XElement(element);
        tmpElement.RemoveNodes();
        return tmpElement;
    }

    private bool IsVisible(XElement element)
    {
        if (ShowAll)
            return true;

        var tagAttribute = element.Attribute(XName.Get("Tag"));
        // A Tag with any value other than AlwaysVisible hides the element even if its Name matches
        // a customize property, because the name check runs only when no Tag is present.
        if (tagAttribute != null)
        {
            if (tagAttribute.Value == "AlwaysVisible")
                return true;
        }
        else if (_xamlContentCustomizeProperties != null)
        {
            foreach (var customizeProperty in _xamlContentCustomizeProperties)
            {
                var nameAttribute = element.Attribute("Name");
                if (nameAttribute != null && customizeProperty.PropertyName == nameAttribute.Value)
                    return true;
            }
        }

        return false;
    }

    public bool ShowAll { get; set; }

    public XElement TransformedElement => _xamlContent;

    protected override void VisitElement(XElement element, XElement transformElement)
    {
        if (!IsVisible(element))
            return;

        var copiedElement = CopyElementWithoutChildren(element);
        // The copy is attached before recursing, so this element's visible children land under
        // copiedElement in document order.
        transformElement.Add(copiedElement);
        base.VisitElement(element, copiedElement);
    }

    protected override void VisitResourceDictionaryElement(XElement element, XElement transformElement)
    {
        var sourceAttribute = element.Attribute("Source");
        if (sourceAttribute != null)
        {
            // The element is still walked further by the base call below.
            _xamlRenderer.FilterCanvasResource(element);
        }

        base.VisitResourceDictionaryElement(element, transformElement);
    }

    public override  void VisitSimple(XElement rootElement, XElement transformElement)
    {
        // Each VisitSimple call starts a fresh result tree and replaces any earlier one.
        _xamlContent = CopyElementWithoutChildren(rootElement);
        base.VisitSimple(rootElement, _xamlContent);
    }

    protected override void VisitRotateTransform(XElement element, XElement transformElement)
    {
        // Transform nodes are attached without a visibility check. XLinq adds a copy because the
        // node already has a parent in the source tree.
        transformElement.Add(element);
        base.VisitRotateTransform(element, transformElement);
    }
}
