// Missing from the first commit: walks an industry configuration document (business, public, component groups, components); IndustryConfigurationDeserializer overrides the steps.
using System.Xml.Linq;

namespace Cyravex.SelectionTool.Platform.Siemens.IndustryConfiguration;

public abstract class IndustryConfigurationVisitor
{
    /// <summary>
    /// Visits each business element under the root element.
    /// </summary>
    public virtual void Visit(XElement rootElement)
    {
        foreach (var element in rootElement.Elements())
        {
            if (element.Name.LocalName == BusinessElement.Xml.Elements.Business)
            {
                VisitBusiness(element);
            }
        }
    }

    protected virtual void VisitBusiness(XElement element)
    {
        foreach (var childElement in element.Elements())
        {
            switch (childElement.Name.LocalName)
            {
                case PrivateElement.Xml.Elements.Private:
                    VisitPrivate(childElement);
                    break;
                case PublicElement.Xml.Elements.Public:
                    VisitPublic(childElement);
                    break;
            }
        }
    }

    /// <summary>
    /// The private part holds the saved graph, which the deserializer reads on its own (saveData); a visitor
    /// that needs it overrides this.
    /// </summary>
    protected virtual void VisitPrivate(XElement element)
    {
    }

    protected virtual void VisitPublic(XElement element)
    {
        foreach (var childElement in element.Elements())
        {
            if (childElement.Name.LocalName == ComponentGroupElement.Xml.Elements.ComponentGroup)
            {
                VisitComponentGroup(childElement);
            }
        }
    }

    protected virtual void VisitComponentGroup(XElement element)
    {
        foreach (var childElement in element.Elements())
        {
            if (childElement.Name.LocalName == ComponentElement.Xml.Elements.Component)
            {
                VisitComponent(childElement);
            }
        }
    }

    protected abstract void VisitComponent(XElement element);
}
