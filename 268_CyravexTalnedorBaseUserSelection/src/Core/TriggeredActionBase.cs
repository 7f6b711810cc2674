/*
 * Base for actions that run on a model when options change. Its helpers keep a string option's
 * available values, selected value and conflicting values in step. The selection helpers pick or
 * clear a value and then end in SetAvailableValues, which returns early when the list is unchanged
 * and clears a selection that has dropped out of the list. Subclasses supply Triggers, Execute and
 * IsPrefered, which decides which value gets chosen automatically.
 */
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Core;

public abstract class TriggeredActionBase : ITriggeredAction
{
    public virtual bool RunAlways => false;

    public virtual bool ExecuteOnlyOnUserChange => false;

    public abstract IEnumerable<string> Triggers { get; }

    public abstract void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions);

    protected static void SetAvailableValues(
        UserSelectionConfiguratorOptionalString stringOption,
        IEnumerable<string> availableValues)
    {
        // Do not change the option if the available values are still the same
        IList<string> newAvailableValues = availableValues is IList<string> availableValuesAsList
            ? availableValuesAsList
            : availableValues.ToList();

        // The comparison depends on order, so ["a","b"] against ["b","a"] counts as a change and
        // replaces the list.
        if (stringOption.AvailableValues.SequenceEqual(newAvailableValues))
        {
            return;
        }

        if (stringOption.HasValue
            && !newAvailableValues.Contains(stringOption.Value))
        {
            stringOption.ClearValue();
        }

        stringOption.AvailableValues = new ScalarTypeList<string>(newAvailableValues);
    }

    protected void SetAvailableValuesAndSelectValue(
        UserSelectionConfiguratorOptionalString stringOption,
        IEnumerable<string> availableValues)
    {
        // Do not change the option if the available values are still the same and an option is selected
        var availableValuesAsList = availableValues.ToList();

        // A current value that is still available is kept. Otherwise the first preferred value is
        // taken, then the first value, and if the list is empty the value is cleared. For example,
        // with ["x","y"], only "y" preferred and nothing selected, "y" is chosen.
        if (!stringOption.HasValue
            || !availableValuesAsList.Contains(stringOption.Value))
        {
            // FirstOrDefault returns null when no value is preferred, and the null check below
            // relies on that.
            var preferedAvailableValue = availableValuesAsList.FirstOrDefault(IsPrefered);

            if (preferedAvailableValue != null)
            {
                stringOption.Value = preferedAvailableValue;
            }
            else if (availableValuesAsList.Any())
            {
                stringOption.Value = availableValuesAsList.First();
            }
            else
            {
                stringOption.ClearValue();
            }
        }

        SetAvailableValues(stringOption, availableValuesAsList);
    }

    protected void SetAvailableValuesAndSelectSpecificValue(
        UserSelectionConfiguratorOptionalString stringOption,
        IEnumerable<string> availableValues,
        string specificValue)
    {
        // Do not change the option if the specific value is not part of the available values or an option is already selected
        if (availableValues.Contains(specificValue)
            && !stringOption.HasValue)
        {
            stringOption.Value = specificValue;
        }

        SetAvailableValuesAndSelectValue(stringOption, availableValues);
    }

    protected void SetAvailableValuesAndTrySelectValue(
        UserSelectionConfiguratorOptionalString stringOption,
        IEnumerable<string> availableValues)
    {
        var availableValuesAsList = availableValues.ToList();

        // Unlike SetAvailableValuesAndSelectValue, there is no fallback to the first value here.
        // Without a preferred value, the option is left empty.
        if (!stringOption.HasValue
            || !availableValuesAsList.Contains(stringOption.Value))
        {
            var preferedAvailableValue = availableValuesAsList.FirstOrDefault(IsPrefered);

            if (preferedAvailableValue != null)
            {
                stringOption.Value = preferedAvailableValue;
            }
            else
            {
                stringOption.ClearValue();
            }
        }

        SetAvailableValues(stringOption, availableValuesAsList);
    }

    protected void SetConflictingValues(
        UserSelectionConfiguratorOptionalString stringOption,
        IEnumerable<string> conflictingValues)
    {
        // Do not change the option if the conflicting values are still the same
        IList<string> newConflictingValues = conflictingValues is IList<string> conflictingValuesAsList
            ? conflictingValuesAsList
            : conflictingValues.ToList();

        // ConflictingValues must already be non-null here. As with available values, a list with
        // the same items in a different order counts as a change.
        if (stringOption.ConflictingValues!.SequenceEqual(newConflictingValues))
        {
            return;
        }

        stringOption.ConflictingValues = new ScalarTypeList<string>(newConflictingValues);
    }

    /// <summary>
    /// Used by the selection helpers to decide which available value is chosen when the current
    /// selection is missing or no longer available.
    /// </summary>
    protected abstract bool IsPrefered(string id);
}
