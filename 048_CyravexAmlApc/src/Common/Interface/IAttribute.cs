/*
 * A named attribute with an untyped value, nested attributes and a method that adds more.
 */
using System.Collections.Generic;

namespace Cyravex.Aml.Apc.Common.Interface;

public interface IAttribute
{
    IEnumerable<IAttribute> Attributes { get; }
    string? Name { get; set; }
    object? Value { get; set; }
    public void AddAttribute(string name, object value);
}
