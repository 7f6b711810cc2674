using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Adapter;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator;

/// <summary>
/// This model stores all plugged UseCases related to a (sub)system 
/// and provides methods for checking whether a new UseCase, that matches that (sub)system, is plugged or not.
/// </summary>
public class InsertSafetyArticleModel : IInsertSafetyArticleModel
{
    private readonly IEnumerable<UseCase> _useCases;

    /// <summary>
    /// Constructor used for creating InsertArticleModels for different (sub)systems using:
    /// <see cref="InsertSafetyArticlesModelFactory"/>. <see cref="IInsertSafetyArticlesModelFactory"/>. Implementations must be thread-safe.
    /// </summary>
    /// <param name="useCases">Plugged UseCases related to a (sub)system.</param>
    public InsertSafetyArticleModel(IEnumerable<UseCase> useCases)
    {
        // The sequence is stored as given and enumerated again by every AllUseCasesPlugged call.
        _useCases = useCases;
    }

    /// <inheritdoc/>
    public bool AllUseCasesPlugged(Function function, SubsystemType subsystemType, IReadOnlyArticle article)
    {
        // For an "other device", one plugged use case of any identifier in the subsystem is
        // enough.
        var isOtherDevice = OtherDeviceAdapter.IsOtherDevice(article.GetDevice());
        var pluggedUseCases = GetPluggedUseCasesForSubsystem(function, subsystemType, article);

        if (isOtherDevice)
        {
            return pluggedUseCases.Any();
        }

        // Otherwise every matching catalogue use case must be plugged, compared by identifier.
        // With no matching use cases the result is true. Null entries from groups without a use
        // case never match.
        return _useCases.Where(u => u.MatchesSubsystemType(subsystemType))
            .All(u => pluggedUseCases.Any(pu => pu != null && pu.Identifier == u.Identifier));
    }

    private static IEnumerable<UseCase> GetPluggedUseCasesForGroup(GroupBase groupBase, IReadOnlyArticle article)
    {
        // If the group is a two-channel-device, get the UseCase of each channel-device
        if (groupBase is TwoChannelGroup twoChannelGroup)
        {
            // Channel members are searched recursively, so nested two-channel groups are
            // flattened.
            var groups = twoChannelGroup.TopChannel.Groups.Concat(twoChannelGroup.BottomChannel.Groups);
            foreach (var g in groups)
            {
                foreach (var u in GetPluggedUseCasesForGroup(g, article))
                {
                    yield return u;
                }
            }
        }

        // Only if Group and article have the same id add the corresponding UseCase
        if (groupBase is Group group && group.ArticleId == article.Id)
        {
            // This may yield null when the group has no use case. Callers filter nulls out.
            yield return group.UseCase;
        }
    }

    /// <summary>
    /// Only top-level groups are filtered by subsystem type; channel members are taken whatever
    /// their own type. ToList avoids recomputing inside Any.
    /// </summary>
    private static List<UseCase> GetPluggedUseCasesForSubsystem(Function function, SubsystemType subsystemType, IReadOnlyArticle article)
    {
        // Filter all UseCases to get the plugged ones
        return function.AllGroups.Where(g => g.SubsystemType == subsystemType)
            .SelectMany(g => GetPluggedUseCasesForGroup(g, article)).ToList();
    }

    /// <inheritdoc/>
    public bool IsUseCasePlugged(UseCase useCase, Function function, IReadOnlyArticle? article = null)
    {
        // Without a function or an article, nothing counts as plugged.
        if (function == null || article == null)
        {
            return false;
        }

        // A use case with no subsystem types is never plugged, because Any blocks the otherwise
        // true All. It must be plugged in every subsystem it declares.
        return useCase.SubsystemTypes.Any() && useCase.SubsystemTypes.All(st =>
        {
            var possibleArticle = GetPluggedUseCasesForSubsystem(function, st, article);
            return possibleArticle.Any(pu => pu != null && pu.Identifier == useCase.Identifier);
        });
    }
}
