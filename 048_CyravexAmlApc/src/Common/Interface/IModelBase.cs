/*
 * Common read surface of model nodes: id and name, plus attributes, child elements and internal
 * links as sequences.
 */
using System.Collections.Generic;

namespace Cyravex.Aml.Apc.Common.Interface;

public interface IModelBase
{
    IEnumerable<IAttribute> Attributes { get; }
    IEnumerable<IModelBase> Elements { get; }
    string? ID { get; set; }
    IEnumerable<IInternalLink> InternalLinks { get; }
    string? Name { get; set; }
}
