/*
 * Builds patch objects for versioned XML migration from XML patch descriptions. Each public Create
 * method first checks the local name of the element it is given and throws ArgumentException on a
 * mismatch. It then reads its parameters from child elements or attributes and returns a patch
 * wired to the action objects that carry out the change. Patch methods take the parent patch they
 * attach to. CreatePatchGroup and CreatePatchGroups instead turn PatchGroup elements into version
 * groups keyed by their Version attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Cyravex.Business.SelectionTool.Serialization;
using Cyravex.Graph;
using Cyravex.Undo;
using Cyravex.Xml;

namespace Cyravex.SelectionTool.Platform.Version;

public class PatchFactory {
    /// <summary>
    /// Builds a copy patch from source and target locations and properties. Its two lambdas
    /// identify a target by the property named in TargetIdentifierSelector and treat an element as
    /// matching when its Id property equals a given value.
    /// </summary>
    public static CopyXElementChildPatch<string, string> CreateCopyElementChildPatch(BasePatch<XElement, string, string> patch, XElement patchElement) {
        if ("CopyElementChildPatch" != patchElement.Name.LocalName)
            throw new ArgumentException("invalid patch type");

        var sourceLocation = patchElement.GetChildElementValue("SourceLocation");
        var sourceProperty = patchElement.GetChildElementValue("SourceProperty");
        var targetIdentifierSelector = patchElement.GetChildElementValue("TargetIdentifierSelector");
        var targetLocation = patchElement.GetChildElementValue("TargetLocation");
        var targetProperty = patchElement.GetChildElementValue("TargetProperty");

        // A missing or empty TargetProperty means the copied value keeps its source property name,
        // so SourceProperty Name with no TargetProperty writes to Name.
        if (string.IsNullOrEmpty(targetProperty))
            targetProperty = sourceProperty;

        return new CopyXElementChildPatch<string, string>(patch, sourceLocation, sourceProperty, e => e.GetPropertyValue(targetIdentifierSelector), targetLocation, targetProperty, (e, value) => e.GetPropertyValue("Id") == value, new CopyXElementChildAction(), new ChangeOrRemoveXmlElementAction());
    }

    public static InsertXElementFromPropertyPatch<string, string> CreateInsertXElementFromPropertyPatch(BasePatch<XElement, string, string> patch, XElement patchElement) {
        if ("InsertElementFromPropertyPatch" != patchElement.Name.LocalName)
            throw new ArgumentException("invalid patch type");

        var sourceLocation = patchElement.GetChildElementValue("SourceLocation");
        var sourceProperty = patchElement.GetChildElementValue("SourceProperty");
        var targetLocation = patchElement.GetChildElementValue("TargetLocation");
        var targetName = patchElement.GetChildElementValue("TargetName");
        var nodeAttributesElement = patchElement.Element("NodeAttributes");

        // NodeAttributes and EdgeAttributes must both be present, though either may hold no
        // Attribute children, which simply yields an empty sequence.
        if (null == nodeAttributesElement)
            throw new PatchFactoryException("missing NodeAttributes element");

        // Select is deferred, so a malformed Attribute child raises its exception only when these
        // pairs are enumerated, not while this factory method runs.
        var nodeAttributes = nodeAttributesElement.Elements("Attribute")
                                                  .Select(CreateKeyValueFromAttributeElement);

        var edgeAttributesElement = patchElement.Element("EdgeAttributes");

        if (null == edgeAttributesElement)
            throw new PatchFactoryException("missing EdgeAttributes element");

        var edgeAttributes = edgeAttributesElement.Elements("Attribute")
                                                  .Select(CreateKeyValueFromAttributeElement);

        return new InsertXElementFromPropertyPatch<string, string>(patch, sourceLocation, sourceProperty, targetLocation, targetName,
                                                                   nodeAttributes, edgeAttributes, new InsertXmlNodeFromPropertyAction(),
                                                                   new RollbackXElementsChangesAction());
    }

    public static InsertXmlPropertiesPatch CreateInsertXmlPropertiesPatch(BasePatch<XElement, string, string> patch, XElement patchElement) {
        if ("InsertXmlPropertiesPatch" != patchElement.Name.LocalName)
            throw new ArgumentException("invalid patch type");

        var targetLocation = patchElement.GetChildElementValue("TargetLocation");
        // Every property under the patch element becomes a key/value pair through
        // XElementHelper.GetPropertyKeyValue, and this sequence is likewise lazy.
        var properties = patchElement.GetProperties()
                                     .Select(XElementHelper.GetPropertyKeyValue);

        return new InsertXmlPropertiesPatch(patch, targetLocation, properties, new InsertXmlPropertiesAction(), new RemoveXmlPropertiesAction());
    }

    /// <summary>
    /// Turns an Attribute element into a pair of its Name attribute and its text, so &lt;Attribute
    /// Name="Color"&gt;Red&lt;/Attribute&gt; gives (Color, Red). A missing or empty Name is
    /// rejected.
    /// </summary>
    private static KeyValuePair<string, object> CreateKeyValueFromAttributeElement(XElement element) {
        if ("Attribute" != element.Name.LocalName)
            throw new ArgumentException("element is not an attribute element");

        var name = element.GetAttributeValue("Name");

        if (string.IsNullOrEmpty(name))
            throw new PatchFactoryException("attribute element without name attribute");

        return new KeyValuePair<string, object>(name, element.Value);
    }

    public static VersionPatchGroup<XElement, string> CreatePatchGroup(XElement patchGroupElement) {
        if ("PatchGroup" != patchGroupElement.Name.LocalName)
            throw new ArgumentException("patchGroupElement is not a PatchGroup");

        var version = patchGroupElement.GetAttributeValue("Version");

        // The Version attribute is required, an empty value counts as missing, and it is the only
        // group property set here.
        if (string.IsNullOrEmpty(version))
            throw new ArgumentException("patchGroupElement has no version attribute");

        return new VersionPatchGroup<XElement, string> { Version = version };
    }

    /// <summary>
    /// Lazy: each PatchGroup element is converted and validated only as the result is enumerated,
    /// so a bad element throws partway through enumeration rather than here.
    /// </summary>
    public static IEnumerable<VersionPatchGroup<XElement, string>> CreatePatchGroups(IEnumerable<XElement> patchGroupElements) => patchGroupElements.Select(CreatePatchGroup);

    public static RemovePatch<XElement, string, string, IEnumerable<Tuple<XElement, XAttribute>>> CreateRemoveAttributePatch(BasePatch<XElement, string, string> parent, XElement patchElement) {
        if ("RemoveAttributePatch" != patchElement.Name.LocalName)
            throw new ArgumentException("invalid patch type");

        var sourceLocation = patchElement.GetChildElementValue("SourceLocation");
        // Only the first Attribute child of the patch element is used.
        var xAttribute = patchElement.Element("Attribute");

        if (xAttribute == null)
            throw new PatchFactoryException("missing attribute element");

        var name = xAttribute.GetAttributeValue("Name");

        // The attribute's name and value are joined into one string, so Name Color with text Red
        // gives Color=Red.
        return new RemovePatch<XElement, string, string, IEnumerable<Tuple<XElement, XAttribute>>>(parent, sourceLocation, name + "=" + xAttribute.Value, new RemoveXmlAttributeAction(), null);
    }

    public static BasePatch<XElement, string, string> CreateReplaceAttributeValuePatch(BasePatch<XElement, string, string> parentPatch, XElement patchElement) {
        if ("AttributeValuePatch" != patchElement.Name.LocalName)
            throw new ArgumentException("invalid patch type");

        var attribute = patchElement.GetChildElementValue("Attribute");
        var oldValue = patchElement.GetChildElementValue("Current");
        var newValue = patchElement.GetChildElementValue("New");

        return new ReplacePatch<XElement, string, string>(parentPatch, attribute, newValue, oldValue, new ReplaceXmlAttributeValueAction());
    }

    public static BasePatch<XElement, string, string> CreateRemovePropertyKeyPatch(BasePatch<XElement, string, string> parent, XElement patchElement) {
        if ("PropertyKeyPatch" != patchElement.Name.LocalName)
            throw new ArgumentException("invalid patch type");

        // Reads the same PropertyKeyPatch element type as CreateReplacePropertyKeyPatch, but New
        // is ignored and null takes its place. ReplacePropertyKeyAction.Execute deletes matching
        // properties instead of renaming them when its newValue is null.
        var oldKey = patchElement.GetChildElementValue("Current");
        var parentType = patchElement.GetAttributeValue("ParentType");

        return new ReplacePatch<XElement, string, string>(parent, parentType, null, oldKey, new ReplacePropertyKeyAction());
    }

    public static ReplacePatch<XElement, string, string> CreateReplacePropertyKeyPatch(BasePatch<XElement, string, string> parent, XElement patchElement) {
        if ("PropertyKeyPatch" != patchElement.Name.LocalName)
            throw new ArgumentException("invalid patch type");


        var oldKey = patchElement.GetChildElementValue("Current");
        var newKey = patchElement.GetChildElementValue("New");
        // ParentType is read from an attribute of the patch element, not from a child element as
        // Current and New are.
        var parentType = patchElement.GetAttributeValue("ParentType");

        return new ReplacePatch<XElement, string, string>(parent, parentType, newKey, oldKey, new ReplacePropertyKeyAction());
    }

    public static ReplacePatch<XElement, string, string> CreateReplacePropertyValuePatch(BasePatch<XElement, string, string> parent, XElement patchElement) {
        if ("PropertyValuePatch" != patchElement.Name.LocalName)
            throw new ArgumentException("invalid patch type");

        var oldValue = patchElement.GetChildElementValue("Current");
        var newValue = patchElement.GetChildElementValue("New");
        // Current is the exact property value that ReplacePropertyValueAction looks for;
        // ParentType again comes from an attribute.
        var parentType = patchElement.GetAttributeValue("ParentType");

        return new ReplacePatch<XElement, string, string>(parent, parentType, newValue, oldValue, new ReplacePropertyValueAction());
    }

    public static Patch<XElement, string, string> CreateSurroundElementPatch(BasePatch<XElement, string, string> parent, XElement patchElement) {
        if ("SurroundElementPatch" != patchElement.Name.LocalName)
            throw new ArgumentException("invalid patch type");

        // SurroundingElements holds a slash-separated chain of wrapper names such as Outer/Inner,
        // and SurroundElementAction is passed in both action positions.
        var element = patchElement.GetChildElementValue("Element");
        var surroundingElements = patchElement.GetChildElementValue("SurroundingElements");

        return new Patch<XElement, string, string>(parent, element, surroundingElements, new SurroundElementAction(), new SurroundElementAction());
    }
}
