/*
 * Rebuilds a parsed CAEX element tree as version-specific model objects. GetElements creates one
 * model instance per element through ModelActivator and shallow-copies every public
 * InternalElementType property onto it. It then swaps the copied links for IInternalLink
 * implementations and rebuilds the children by recursion. An element for which no instance is
 * created is dropped together with its whole subtree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Common;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.Common;

internal abstract class ModelInitializerBase
{
    private void CopyInternalLinks(InternalElementType element, AutomationMlModelBase instance)
    {
        if (element.InternalLink == null)
            return;

        var elementInternalLinks = element.InternalLink.ToList();
        var modelInternalLinks = new List<Interface.IInternalLink>();

        // Copy from aml.oop trees to our corresponding instance types
        foreach (var elementInternalLink in elementInternalLinks)
        {
            // The created implementation must derive from SystemUnitClassTypeInternalLink, as
            // InternalLink does, because every property of that type is set on it and ReplaceLinks
            // casts it back.
            var modelInternalLink = new ModelActivator().CreateImplementation<Interface.IInternalLink>();

            foreach (var property in typeof(SystemUnitClassTypeInternalLink).GetProperties())
            {
                var elementPropertyValue = property.GetValue(elementInternalLink);
                property.SetValue(modelInternalLink, elementPropertyValue);
            }

            modelInternalLinks.Add(modelInternalLink);
        }

        instance.ReplaceLinks(modelInternalLinks);
    }

    private static void CopyProperties(InternalElementType element, AutomationMlModelBase instance)
    {
        foreach (var property in typeof(InternalElementType).GetProperties())
        {
            var value = property.GetValue(element);
            property.SetValue(instance, value);
        }
    }

    protected AutomationMlModelBase? GetElements(InternalElementType element,
        ApcVersion apcVersion)
    {
        var instance = ModelActivator.CreateInstance(element, apcVersion);
        if (instance == null)
            return null;

        // Order matters: CopyProperties also copies the source link and child arrays by reference,
        // and the next two steps replace them.
        CopyProperties(element, instance);
        CopyInternalLinks(element, instance);

        // Drops the copied source children so the array holds only converted instances; otherwise
        // Elements would see the raw InternalElementType entries as null.
        instance.InternalElement = Array.Empty<InternalElementType>();

        if (element.InternalElement == null)
            return instance;

        foreach (var subElement in element.InternalElement)
        {
            var subelement = GetElements(subElement, apcVersion);
            if (subelement != null)
            {
                var subelements = instance.InternalElement.ToList();
                subelements.Add(subelement);
                instance.InternalElement = subelements.ToArray();
            }
        }

        return instance;
    }
}
