/*
 * Looks up relation definitions for one device family in the XML tree returned by the injected
 * IXmlService, and yields them lazily as RelationPropertyTuple values. Because GetRelations is an
 * iterator, none of its checks run, including the null and root-name checks, until the caller
 * starts enumerating.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Cyravex.SelectionTool.Platform.Data.XmlService;

public class XmlRelationService
{
    private readonly IXmlService _xmlService;

    public XmlRelationService( IXmlService xmlService )
    {
        _xmlService = xmlService;
    }

    public IEnumerable<RelationPropertyTuple> GetRelations( string context, string relationId, string deviceFamily )
    {
        XElement? xmlElement = _xmlService.GetXmlFileByDeviceFamily( deviceFamily );
        if ( xmlElement == null )
        {
            throw new XmlRelationServiceException( "xmlElement is null" );
        }

        if ( xmlElement.Name != "DeviceFamily" )
        {
            throw new XmlRelationServiceException( "No DeviceFamily in XML" );
        }

        // Takes the first child of the first element among the root's children whose Type equals
        // context; the children of that grandchild are the relations, e.g. DeviceFamily > Type="x"
        // > group > relation.
        XElement? contextElement = xmlElement.Elements().Where( e => e.Attribute( "Type" ) != null && e.Attribute( "Type" )?.Value == context ).Elements().FirstOrDefault();

        if ( contextElement == null )
        {
            // context not existing in XML
            yield break;
        }

        IEnumerable<XElement> elements = contextElement.Elements();

        // Every relation element reached must carry an Id, even ones that do not match, so an
        // Id-less element throws mid-enumeration after earlier matches were already yielded;
        // several matching Ids yield several tuples.
        foreach ( XElement element in elements )
        {
            XAttribute? elementIdAttribute = element.Attribute( "Id" );

            if ( elementIdAttribute == null )
            {
                throw new XmlRelationServiceException( "RelationElement without Id" );
            }

            if ( relationId != elementIdAttribute.Value )
            {
                continue;
            }

            XAttribute? relationTypeAttribute = element.Attribute( "RelationType" );

            if ( relationTypeAttribute == null )
            {
                throw new XmlRelationServiceException( "RelationElement without RelationType" );
            }

            var properties = new List<KeyValuePair<string, object>>();
            // Children of all Properties elements are merged into one list in document order, and
            // values are kept as strings.
            foreach ( XElement property in element.Elements().Where( e => e.Name == "Properties" ).Elements() )
            {
                XAttribute? propertyIdAttribute = property.Attribute( "Key" );

                if ( propertyIdAttribute == null )
                {
                    throw new XmlRelationServiceException( "key is null" );
                }

                XAttribute? propertyValueAttribute = property.Attribute( "Value" );

                if ( propertyValueAttribute == null )
                {
                    throw new XmlRelationServiceException( "value is null" );
                }

                properties.Add( new KeyValuePair<string, object>( propertyIdAttribute.Value, propertyValueAttribute.Value ) );
            }

            // First throws InvalidOperationException, not XmlRelationServiceException, when the
            // relation has no Text child.
            XAttribute? textIdAttribute = element.Elements().First( e => e.Name == "Text" ).Attribute( "Id" );

            if ( textIdAttribute == null )
            {
                throw new XmlRelationServiceException( "TextElement without TextId" );
            }

            yield return new RelationPropertyTuple(properties, relationTypeAttribute.Value) { TextId = textIdAttribute.Value };
        }
    }
}
