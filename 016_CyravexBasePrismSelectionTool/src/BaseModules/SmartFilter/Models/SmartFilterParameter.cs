using Cyravex.Business.SelectionTool.Model.SmartFilters;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter.Models;

/// <summary>
///     Represents the smart filter parameter needed to open the smart filter popup.
/// </summary>
public class SmartFilterParameter
{
    public SmartFilterParameter(SmartFilterServiceParameter smartFilterServiceParameter,
                                Action<string, bool> createArticleWithMultiplierAction)
    {
        // Both the content view model and its core read this same service parameter.
        SmartFilterServiceParameter = smartFilterServiceParameter;
        CreateArticleWithMultiplierAction = createArticleWithMultiplierAction;
    }

    /// <summary>
    /// May be null; the content view model then skips creation but still finishes the selection.
    /// </summary>
    public Action<string, bool> CreateArticleWithMultiplierAction { get; private set; }

    /// <summary>
    ///     The smart filter service parameter.
    /// </summary>
    public SmartFilterServiceParameter SmartFilterServiceParameter { get; set; }
}
