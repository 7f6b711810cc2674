using System;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

/// <summary>
/// Common base of project items: an identity, an expanded flag for the UI, and a visitor entry
/// point.
/// </summary>
public abstract class ModelBase : IModelBaseVisitable
{
    /// <summary>
    /// Protected so only derived model types are created.
    /// </summary>
    protected ModelBase()
    { }

    /// <summary>
    /// The identifier of the item.
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// Whether the item is expanded in the user interface.
    /// </summary>
    public bool IsExpanded { get; set; } = true;

    /// <summary>
    /// Accept method required for visitor pattern
    /// </summary>
    /// <param name="visitor"></param>
    public abstract void Accept(IModelBaseVisitor visitor);
}
