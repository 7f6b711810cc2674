/*
 * Edits the child elements, external interfaces and internal links of a model object by casting it
 * to the CAEX InternalElementType it derives from and rebuilding the matching array. Single-item
 * methods forward to their plural forms. Add and Remove copy the current array, treating null as
 * empty, change the list and assign a new array. Replace discards the current array outright.
 * Subjects and items must be the schema types underneath, or the casts throw InvalidCastException.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;
using Cyravex.Collections;

namespace Cyravex.Aml.Apc.Common.Extensions;

public static class ModelBaseExtensions
{
    public static void AddElement(this IModelBase subject, IModelBase element)
    {
        AddElements(subject, element.Yield());
    }

    public static void AddElements(this IModelBase subject, IEnumerable<IModelBase> elements)
    {
        var internalElementType = (InternalElementType)subject;

        var elementList = internalElementType.InternalElement?.ToList() ??
                                new List<InternalElementType>();

        // Cast is lazy, so a wrong item type throws here inside AddRange, before the new array is
        // assigned, and the element array stays as it was.
        elementList.AddRange(elements.Cast<InternalElementType>());

        internalElementType.InternalElement = elementList.ToArray();
    }

    public static void AddInterface(this IModelBase subject, IInterfaceBase iface)
    {
        AddInterfaces(subject, iface.Yield());
    }

    public static void AddInterfaces(this IModelBase subject, IEnumerable<IInterfaceBase> ifaces)
    {
        var internalElementType = (InternalElementType)subject;

        var interfaceList = internalElementType.ExternalInterface?.ToList() ??
                                new List<InterfaceClassType>();

        interfaceList.AddRange(ifaces.Cast<InterfaceClassType>());

        internalElementType.ExternalInterface = interfaceList.ToArray();
    }

    public static void AddLink<TInternalLink>(
        this IModelBase subject,
        TInternalLink link)
    {
        AddLinks(subject, link.Yield());
    }

    /// <summary>
    /// The link type parameter is unconstrained; at run time the items must still be
    /// SystemUnitClassTypeInternalLink instances, or the cast below throws.
    /// </summary>
    public static void AddLinks<TInternalLink>(
        this IModelBase subject,
        IEnumerable<TInternalLink> links)
    {
        var internalElementType = (InternalElementType)subject;

        var linkList = internalElementType.InternalLink?.ToList() ??
                                new List<SystemUnitClassTypeInternalLink>();

        linkList.AddRange(links.Cast<SystemUnitClassTypeInternalLink>());

        internalElementType.InternalLink = linkList.ToArray();
    }

    public static void RemoveElement(this IModelBase subject, IModelBase element)
    {
        RemoveElements(subject, element.Yield());
    }

    public static void RemoveElements(this IModelBase subject, IEnumerable<IModelBase> elements)
    {
        var internalElementType = (InternalElementType)subject;

        var unwantedElements = elements.Cast<InternalElementType>();
        var elementList = internalElementType.InternalElement?.ToList() ??
                                new List<InternalElementType>();

        foreach (var element in unwantedElements)
        {
            // List.Remove drops only the first equal entry for each item and ignores items that
            // are not present, so removing a missing element is a no-op.
            elementList.Remove(element);
        }

        internalElementType.InternalElement = elementList.ToArray();
    }

    public static void ReplaceElements(this IModelBase subject, IEnumerable<IModelBase> elements)
    {
        var internalElementType = (InternalElementType)subject;

        // Replaces the children wholesale; an empty sequence leaves an empty array, not null.
        internalElementType.InternalElement = elements.Cast<InternalElementType>().ToArray();
    }

    public static void ReplaceLinks<TInternalLink>(this IModelBase subject, IEnumerable<TInternalLink> links)
    {
        var internalElementType = (InternalElementType)subject;

        internalElementType.InternalLink = links.Cast<SystemUnitClassTypeInternalLink>().ToArray();
    }
}
