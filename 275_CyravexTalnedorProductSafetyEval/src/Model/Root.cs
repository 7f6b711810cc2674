/*
 * Top of the model tree. It holds the areas, a file identifier and the auto-remove changes, and it
 * passes the visitor and the service context down to each area.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

public class Root : ModelBase
{
    public override void Accept(IModelBaseVisitor visitor)
    {
        visitor.Visit(this);

        // Iterates over a copy, so a visitor that adds or removes areas does not break the loop.
        foreach (var area in Areas.ToList())
        {
            area.Accept(visitor);
        }
    }

    /// <summary>
    /// Areas assigned after this call get no context until it runs again.
    /// </summary>
    public void SetContext(ISafetyValuesService service)
    {
        foreach (var area in Areas)
        {
            area.SetContext(this, service);
        }
    }

    /// <summary>
    /// Areas contained in the project.
    /// </summary>
    public List<Area> Areas { get; set; } = new();

    /// <summary>
    /// Unique identifier for identification and reference in external data.
    /// </summary>
    public Guid FileId { get; set; } = Guid.NewGuid();

    public IList<AutoRemoveChange> AutoRemoveChanges { get; set; } = new List<AutoRemoveChange>();
}
