/*
 * Business object contract exposing an Identifiable and requiring equality against other
 * IBusinessObject instances through IEquatable.
 */
using Cyravex.Business.SelectionTool.Model;
using System;

namespace Cyravex.Business.SelectionTool.RulePrototype
{
    public interface IBusinessObject : IEquatable<IBusinessObject>
    {
        Identifiable Identifiable { get; }
    }
}
