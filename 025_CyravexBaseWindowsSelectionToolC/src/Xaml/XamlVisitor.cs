/*
 * Walks a XAML element tree with one virtual hook per element kind, so subclasses can act on each
 * node and then call the base method to continue into its children. There are two entry points.
 * VisitForRender dispatches by element name through VisitUiElement and throws on unknown names.
 * VisitSimple walks the tree generically, separating Resources sections from content and routing
 * RenderTransform sections to the transform hooks. The base class passes transformElement through
 * unchanged, and subclasses may use it as the output node they attach copies to.
 */
using System;
using System.Xml.Linq;

namespace Cyravex.Base.Windows.SelectionTool.Controls.Xaml;

public class XamlVisitor
{
    /// <summary>
    /// This and the other shape and panel hooks only dispatch their children through
    /// VisitUiElement, so the base class produces no output of its own.
    /// </summary>
    protected virtual void VisitBorder(XElement element, XElement transformElement)
    {
        foreach (var childElement in element.Elements())
        {
            VisitUiElement(childElement, transformElement);
        }
    }

    protected virtual void VisitCanvas(XElement element, XElement transformElement)
    {
        foreach (var child in element.Elements())
        {
            VisitUiElement(child, transformElement);
        }
    }

    protected virtual void VisitEllipse(XElement element, XElement transformElement)
    {
        foreach (var child in element.Elements())
        {
            VisitUiElement(child, transformElement);
        }
    }

    /// <summary>
    /// The walk starts at the root itself, so the root's name must be one that VisitUiElement
    /// knows, such as Canvas.
    /// </summary>
    public virtual void VisitForRender(XElement rootElement, XElement transformElement)
    {
        VisitUiElement(rootElement, transformElement);
    }

    protected virtual void VisitImage(XElement element, XElement transformElement)
    {
        foreach (var child in element.Elements())
        {
            VisitUiElement(child, transformElement);
        }
    }

    protected virtual void VisitLabel(XElement element, XElement transformElement)
    {
        foreach (var child in element.Elements())
        {
            VisitUiElement(child, transformElement);
        }
    }

    protected virtual void VisitLine(XElement element, XElement transformElement)
    {
        foreach (var child in element.Elements())
        {
            VisitUiElement(child, transformElement);
        }
    }

    /// <summary>
    /// This generic walk used by VisitSimple never goes through VisitUiElement, so element names
    /// are not checked. A child whose name ends in .RenderTransform goes to the transform hooks,
    /// and every other child is walked as content.
    /// </summary>
    protected virtual void VisitElement(XElement element, XElement transformElement)
    {
        foreach (var childElement in element.Elements())
        {
            if (childElement.Name.LocalName.EndsWith(".RenderTransform"))
            {
                VisitRenderTransform(childElement, transformElement);
            }
            else
            {
                VisitElement(childElement, transformElement);
            }
        }
    }

    protected virtual void VisitRectangle(XElement element, XElement transformElement)
    {
        foreach (var child in element.Elements())
        {
            VisitUiElement(child, transformElement);
        }
    }

    /// <summary>
    /// Every child of a RenderTransform section is passed to VisitRotateTransform, whatever its
    /// actual kind.
    /// </summary>
    protected virtual void VisitRenderTransform(XElement element, XElement transformElement)
    {
        foreach (var child in element.Elements())
        {
            VisitRotateTransform(child, transformElement);
        }
    }

    /// <summary>
    /// This recurses into itself, so nested transforms, such as the members of a TransformGroup,
    /// reach the same hook.
    /// </summary>
    protected virtual void VisitRotateTransform(XElement element, XElement transformElement)
    {
        foreach (var child in element.Elements())
        {
            VisitRotateTransform(child, transformElement);
        }
    }

    protected virtual void VisitMergedDictionaryElement(XElement element, XElement transformElement)
    {
        foreach (var child in element.Elements())
        {
            // VisitMergedDictionaryElement and VisitResourceDictionaryElement call each other, so
            // successive nesting levels alternate between the two hooks.
            VisitResourceDictionaryElement(child, transformElement);
        }
    }

    protected virtual void VisitPath(XElement element, XElement transformElement)
    {
        foreach (var child in element.Elements())
        {
            VisitUiElement(child, transformElement);
        }
    }

    protected virtual void VisitPolygon(XElement element, XElement transformElement)
    {
        foreach (var child in element.Elements())
        {
            VisitUiElement(child, transformElement);
        }
    }

    protected virtual void VisitResourceDictionaryElement(XElement element, XElement transformElement)
    {
        foreach (var child in element.Elements())
        {
            VisitMergedDictionaryElement(child, transformElement);
        }
    }

    protected virtual void VisitResourcesElement(XElement element, XElement transformElement)
    {
        foreach (var child in element.Elements())
        {
            // Each direct child of a Resources section is treated as a resource dictionary.
            VisitResourceDictionaryElement(child, transformElement);
        }
    }

    /// <summary>
    /// Only the root's children are visited, not the root itself. A child whose name ends in
    /// .Resources goes to the resource hooks, and any other child goes to VisitElement.
    /// </summary>
    public virtual void VisitSimple(XElement rootElement, XElement transformElement)
    {
        foreach (var element in rootElement.Elements())
        {
            if (element.Name.LocalName.EndsWith(".Resources"))
            {
                VisitResourcesElement(element, transformElement);
            }
            else
            {
                VisitElement(element, transformElement);
            }
        }
    }

    protected virtual void VisitStackPanel(XElement element, XElement transformElement)
    {
        foreach (var child in element.Elements())
        {
            VisitUiElement(child, transformElement);
        }
    }

    private void VisitUiElement(XElement element, XElement transformElement)
    {
        // Names are matched on the local name only, so namespace prefixes do not matter but case
        // does.
        switch (element.Name.LocalName)
        {
            case "Border":
                VisitBorder(element, transformElement);
                break;
            case "Canvas":
                VisitCanvas(element, transformElement);
                break;
            case "Ellipse":
                VisitEllipse(element, transformElement);
                break;
            case "Image":
                VisitImage(element, transformElement);
                break;
            case "Line":
                VisitLine(element, transformElement);
                break;
            case "Label":
                VisitLabel(element, transformElement);
                break;
            case "Path":
                VisitPath(element, transformElement);
                break;
            case "Polygon":
                VisitPolygon(element, transformElement);
                break;
            case "Rectangle":
                VisitRectangle(element, transformElement);
                break;
            case "StackPanel":
                VisitStackPanel(element, transformElement);
                break;
            case "Canvas.Resources":
            case "StackPanel.Resources":
                // Resources sections met during rendering are walked as resource dictionaries
                // rather than drawn.
                VisitResourcesElement(element, transformElement);
                break;
            // ignore functions
            case "RotateTransform":
            case "MatrixTransform":
            case "Canvas.RenderTransform":
            case "TransformGroup":
            case "TranslateTransform":
                // Transform elements end the walk here, and their children are not visited.
                break;
            default:
                // Any other element name, for example TextBlock, throws, so content passed to
                // VisitForRender may use only the names listed above.
                throw new NotImplementedException("no valid element name (\"" + element.Name.LocalName + "\")");
        }
    }
}
