using System.Collections.Generic;
using System.Linq;
using Desktop.CE.Infrastructure.Globalization;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.CE.UI.Frontend.ViewModels.ControlUnit.Safety;

/// <summary>
/// View model for one safety category and the translated names of the selected functions that
/// belong to it.
/// </summary>
public class SafetyCategoryViewModel
{
    #region Properties

    /// <summary>
    /// Gets the category for the respective safety function.
    /// </summary>
    public string Category { get; private set; }

    /// <summary>
    /// Gets the selected safety functions within the category.
    /// </summary>
    public IEnumerable<string> Functions { get; private set; }

    #endregion Properties

    /// <summary>
    /// Creates the safety category view model based on the selected safety function and a category.
    /// </summary>
    /// <param name="safetyCategory">The safety category.</param>
    /// <param name="allSelectedSafetyFunctions">The selected safety functions.</param>
    /// <param name="globalization">The globalization access object.</param>
    /// <returns></returns>
    public static SafetyCategoryViewModel Create(
        SafetyCategory safetyCategory,
        SafetyFunctions allSelectedSafetyFunctions,
        ISizerGlobalization globalization)
    {
        var functions = allSelectedSafetyFunctions.GetFunctionsOfCategory(safetyCategory);

        // An empty category yields no view model at all, so callers must skip null results rather
        // than show an empty heading.
        if (!functions.Any())
        {
            return null;
        }

        var categoryMapper = new SafetyCategoryEnumMapper();
        var functionMapper = new SafetyFunctionEnumMapper();

        // The function names are materialized with ToList, so translation happens once here and
        // later enumeration does not re-query the globalization service.
        return new SafetyCategoryViewModel(globalization.GetTranslatedText(categoryMapper.GetUITextIdFromEnum(safetyCategory), true), functions.Select(f => globalization.GetTranslatedText(functionMapper.GetUITextIdFromEnum(f), true)).ToList());
    }

    private SafetyCategoryViewModel(string category, IEnumerable<string> functions)
    {
        Category = category;
        Functions = functions;
    }
}
