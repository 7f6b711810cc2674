/*
 * Common shape of an interface: identifier, name and read-only attributes.
 */
using System.Collections.Generic;

namespace Cyravex.Aml.Apc.Common.Interface;

public interface IInterfaceBase
{
    IEnumerable<IAttribute> Attributes { get; }
    string? ID { get; set; }
    string? Name { get; set; }
}
