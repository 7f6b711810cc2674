using System.Linq;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator;

/// <summary>
/// Data model for editing all common attributes of a <see cref="GroupBase"/>
/// </summary>
public abstract class EditGroupBaseModel<T>
    where T : GroupBase
{
    /// <summary>
    /// Creates a new instance of <see cref="EditGroupBaseModel{T}"/>
    /// </summary>
    /// <param name="root">The <see cref="Root"/> model which contains the <see cref="group"/></param>
    /// <param name="groupBase">The corresponding <see cref="T"/></param>
    protected EditGroupBaseModel(Root root, T groupBase)
    {
        Root = root;
        GroupBase = groupBase;
    }

    /// <summary>
    /// Gets the root the group belongs to
    /// </summary>
    protected Root Root { get; }

    /// <summary>
    /// Gets the <see cref="T"/> which should be added or edited
    /// </summary>
    protected T GroupBase { get; }
    
    /// <summary>
    /// Gets the safety standard from the parent <see cref="Area"/>
    /// </summary>
    public SafetyStandard Standard => GetArea()?.Standard ?? SafetyStandard.None;

    private Area GetArea()
    {
        // The scan covers areas, then functions, then every group, and the first area with a match
        // wins. It returns null when nothing matches, and Standard falls back to None.
        foreach (var area in Root.Areas)
        {
            foreach (var function in area.Functions)
            {
                // A new visitor is made per function, so a match found in one function never
                // carries into the next.
                var sameId = new HasOrContainsGroupIdVisitor(GroupBase);
                foreach (var groupBase in function.AllGroups)
                {
                    groupBase.Accept(sameId);
                    if (sameId.SameGroupId)
                    {
                        return area;
                    }
                }
            }
        }

        return null;
    }
}
