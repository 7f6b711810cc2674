/*
 * Renders a XAML tree into a DrawingContext by overriding the shape and panel hooks of
 * XamlVisitor. Each hook first asks the XamlRenderer to draw the element, passing its parent and
 * the customize properties, and then calls the base method, which dispatches the children. A
 * parent is therefore painted before its children, in document order. Only CreateStackPanel also
 * receives the IActionXamlRenderer list. These hooks are reached through VisitForRender;
 * VisitSimple would bypass them because it walks through VisitElement.
 */
using System.Collections.Generic;
using System.Windows.Media;
using System.Xml.Linq;

namespace Cyravex.Base.Windows.SelectionTool.Controls.Xaml;

public class XamlVisitorRender : XamlVisitor
{
    private readonly XamlRenderer _xamlRenderer;
    private readonly DrawingContext _drawingContext;
    private readonly IEnumerable<XamlRendererCustomizeProperty> _xamlContentCustomizeProperties;
    /// <summary>
    /// These action renderers are handed only to CreateStackPanel.
    /// </summary>
    private readonly IEnumerable<IActionXamlRenderer> _xamlAreasContexts;

    public XamlVisitorRender(XamlRenderer xamlRenderer, DrawingContext drawingContext, IEnumerable<XamlRendererCustomizeProperty> xamlContentCustomizeProperties, IEnumerable<IActionXamlRenderer> xamlAreasContexts)
    {
        _xamlRenderer = xamlRenderer;
        _drawingContext = drawingContext;
        _xamlContentCustomizeProperties = xamlContentCustomizeProperties;
        _xamlAreasContexts = xamlAreasContexts;
    }

    protected override void VisitBorder(XElement element, XElement transformElement)
    {
        // element.Parent is null when this element is the root passed to VisitForRender.
        _xamlRenderer.CreateBorder(_drawingContext, element, element.Parent, _xamlContentCustomizeProperties);
        // Calling base after drawing puts the children on top of this element in the drawing.
        base.VisitBorder(element, transformElement);
    }

    protected override void VisitCanvas(XElement element, XElement transformElement)
    {
        // The canvas itself is drawn before its children are dispatched by name through
        // VisitUiElement.
        _xamlRenderer.CreateCanvas(_drawingContext, element, element.Parent, _xamlContentCustomizeProperties);
        base.VisitCanvas(element, transformElement);
    }

    protected override void VisitEllipse(XElement element, XElement transformElement)
    {
        _xamlRenderer.CreateEllipse(_drawingContext, element, element.Parent, _xamlContentCustomizeProperties);
        base.VisitEllipse(element, transformElement);
    }

    protected override void VisitImage(XElement element, XElement transformElement)
    {
        _xamlRenderer.CreateImage(_drawingContext, element, element.Parent, _xamlContentCustomizeProperties);
        base.VisitImage(element, transformElement);
    }

    protected override void VisitLabel(XElement element, XElement transformElement)
    {
        _xamlRenderer.CreateLabel(_drawingContext, element, element.Parent, _xamlContentCustomizeProperties);
        base.VisitLabel(element, transformElement);
    }

    protected override void VisitLine(XElement element, XElement transformElement)
    {
        _xamlRenderer.CreateLine(_drawingContext, element, element.Parent, _xamlContentCustomizeProperties);
        base.VisitLine(element, transformElement);
    }

    protected override void VisitPath(XElement element, XElement transformElement)
    {
        _xamlRenderer.CreatePath(_drawingContext, element, element.Parent, _xamlContentCustomizeProperties);
        base.VisitPath(element, transformElement);
    }

    protected override void VisitPolygon(XElement element, XElement transformElement)
    {
        _xamlRenderer.CreatePolygon(_drawingContext, element, element.Parent, _xamlContentCustomizeProperties);
        base.VisitPolygon(element, transformElement);
    }

    protected override void VisitRectangle(XElement element, XElement transformElement)
    {
        _xamlRenderer.CreateRectangle(_drawingContext, element, element.Parent, _xamlContentCustomizeProperties);
        base.VisitRectangle(element, transformElement);
    }

    protected override void VisitStackPanel(XElement element, XElement transformElement)
    {
        // StackPanel is the only hook that also passes the action renderer list to the
        // XamlRenderer.
        _xamlRenderer.CreateStackPanel(_drawingContext, element, element.Parent, _xamlContentCustomizeProperties, _xamlAreasContexts);
        base.VisitStackPanel(element, transformElement);
    }
}
