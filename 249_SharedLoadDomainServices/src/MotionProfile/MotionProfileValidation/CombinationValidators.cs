/*
 * Checks two, three or four linked PinableDouble inputs in two stages. First a per-value delegate
 * sets each IsValid. Then one combination delegate per input tests that input's value against the
 * others and may output a dynamic range. Each public method clears every ValidationProperty first.
 * It then chooses which inputs receive the combination result from the first IsEdited flag, forces
 * ignoredProps valid, and finally copies any computed range onto its input. Everything is written
 * into the passed PinableDouble objects in place, and callers read IsValid and ValidationProperty
 * alongside the returned overall flag.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Load.DomainModel.MotionProfile;
using System;
using System.Linq;

namespace Shared.Load.DomainServices.MotionProfile.MotionProfileValidation;

/// <summary>
/// Holds no state of its own; all results live in the PinableDouble objects passed in, so a second
/// call on the same arrays overwrites the first call's results.
/// </summary>
internal static class CombinationValidators
{
    /// <summary>
    /// Validates the pair props[0]/props[1], with profileType choosing the combination delegates.
    /// Stepwise needs both flying delegates and more than two props, because those delegates also
    /// read props[2]. Triangle needs both triangle delegates. Any other case, including Stepwise or
    /// Triangle without their delegates, uses the trapeze pair, which must be non-null. props needs
    /// at least two items or indexing throws.
    /// </summary>
    public static bool ValidateDoubleCombinations(
        PinableDouble[] props,
        PinableDouble[] ignoredProps,
        Func<double, bool> validateProp0,
        Func<double, bool> validateProp1,
        ProfileType profileType,
        DoubleCombinationFunc<double, double, CalculationValidationProperty, bool> trapezeValidationProp0,
        DoubleCombinationFunc<double, double, CalculationValidationProperty, bool> trapezeValidationProp1,
        DoubleCombinationFunc<double, double, CalculationValidationProperty, bool>? triangleValidationProp0 = null,
        DoubleCombinationFunc<double, double, CalculationValidationProperty, bool>? triangleValidationProp1 = null,
        TripleCombinationFunc<double, double, double, CalculationValidationProperty, bool>? flyIngValidationProp0 = null,
        TripleCombinationFunc<double, double, double, CalculationValidationProperty, bool>? flyIngValidationProp1 = null)
    {

        // Union yields each distinct item once, so a prop listed in both arrays is cleared a
        // single time; this removes ranges left by an earlier call before new ones are attached.
        foreach (var pinableDouble in props.Union(ignoredProps))
        {
            pinableDouble.ValidationProperty.Clear();
        }

        // Single-value checks run first because their results decide whether each combination
        // delegate is called at all.
        props[0].IsValid = validateProp0(props[0].Value);
        props[1].IsValid = validateProp1(props[1].Value);

        // These stay null unless a combination delegate runs and outputs a range; null later means
        // the existing ValidationProperty is kept.
        CalculationValidationProperty? prop0DynamicValidationRange = null;
        CalculationValidationProperty? prop1DynamicValidationRange = null;

        bool prop0IsValid;
        bool prop1IsValid;

        if (profileType.Equals(ProfileType.Stepwise) && flyIngValidationProp0 != null && flyIngValidationProp1 != null && props.Count() > 2)
        {
            // && binds tighter than ||, so this is ((other valid && delegate) || range is null) &&
            // own valid. If props[1] failed its own check, the delegate is skipped, the range
            // stays null and the result is just props[0].IsValid. A false delegate result only
            // counts when it also outputs a range: with props[1] valid, false plus range [2, 5]
            // gives false, while false plus a null range gives props[0].IsValid.
            prop0IsValid = (props[1].IsValid &&
                               flyIngValidationProp0(props[0].Value, props[1].Value, props[2].Value, out prop0DynamicValidationRange) ||
                               prop0DynamicValidationRange is null)
                              && props[0].IsValid;

            // Mirror of the props[0] rule; props[2] is passed to the flying delegate as a third
            // value, but its own IsValid is not consulted.
            prop1IsValid = (props[0].IsValid &&
                               flyIngValidationProp1(props[0].Value, props[1].Value, props[2].Value, out prop1DynamicValidationRange) ||
                               prop1DynamicValidationRange is null)
                              && props[1].IsValid;

        }
        else if (profileType.Equals(ProfileType.Triangle) && triangleValidationProp0 != null && triangleValidationProp1 != null)
        {
            // Same expression shape as the stepwise branch, using the two-value triangle
            // delegates.
            prop0IsValid = (props[1].IsValid &&
                               triangleValidationProp0(props[0].Value, props[1].Value, out prop0DynamicValidationRange) ||
                               prop0DynamicValidationRange is null)
                              && props[0].IsValid;

            prop1IsValid = (props[0].IsValid &&
                               triangleValidationProp1(props[0].Value, props[1].Value, out prop1DynamicValidationRange) ||
                               prop1DynamicValidationRange is null)
                              && props[1].IsValid;
        }
        else
        {
            // Default branch, also taken for Stepwise when props has only two items.
            prop0IsValid = (props[1].IsValid &&
                               trapezeValidationProp0(props[0].Value, props[1].Value, out prop0DynamicValidationRange) ||
                               prop0DynamicValidationRange is null)
                              && props[0].IsValid;

            prop1IsValid = (props[0].IsValid &&
                               trapezeValidationProp1(props[0].Value, props[1].Value, out prop1DynamicValidationRange) ||
                               prop1DynamicValidationRange is null)
                              && props[1].IsValid;
        }

        // Only the first edited prop in index order receives its combination result; the other
        // keeps the single-value IsValid set above. When both are edited, only props[0] is
        // updated.
        if (props[0].IsEdited)
        {
            SetValidationToProps_2Pin(props, 0, prop0IsValid, prop0DynamicValidationRange);
        }
        else if (props[1].IsEdited)
        {
            SetValidationToProps_2Pin(props, 1, prop1IsValid, prop1DynamicValidationRange);
        }
        else // none of the props were edited by the user >> we check validation of both props
        {
            // With nothing edited, both props take their combined results, so either one can be
            // flagged.
            SetValidationToProps_2Pin(props, 0, prop0IsValid, prop0DynamicValidationRange);
            SetValidationToProps_2Pin(props, 1, prop1IsValid, prop1DynamicValidationRange);
        }


        // This runs after the edited handling, so it overrides anything written above; a prop
        // present in both arrays ends up valid and counts as valid in the return value.
        foreach (var pinableDouble in ignoredProps)
        {
            pinableDouble.IsValid = true;
        }

        // Computed after the ignored override, so shared entries count as valid here.
        var overallValidity = props[0].IsValid && props[1].IsValid;
        // Each non-null range is attached whether or not its prop passed or was the edited one; a
        // null range leaves the cleared property in place.
        props[0].ValidationProperty = prop0DynamicValidationRange ?? props[0].ValidationProperty;
        props[1].ValidationProperty = prop1DynamicValidationRange ?? props[1].ValidationProperty;
        return overallValidity;
    }

    /// <summary>
    /// Writes the combined result to props[editedPropNumber]; on failure it also stores the range
    /// when one exists, otherwise the cleared ValidationProperty stays.
    /// </summary>
    private static void SetValidationToProps_2Pin(PinableDouble[] props,
        int editedPropNumber,
        bool editedPropIsValid,
        CalculationValidationProperty? editedPropDynamicValidationRange)
    {
        var editedProp = props[editedPropNumber];
        
        editedProp.IsValid = editedPropIsValid;
        
        if (!editedPropIsValid)
        {
            editedProp.ValidationProperty = editedPropDynamicValidationRange ?? editedProp.ValidationProperty;
        }
    }

    /// <summary>
    /// Three-value form with no profile-type switch. Each combination delegate runs only when the
    /// other two props passed their single-value checks, and every delegate receives the values in
    /// index order 0, 1, 2. props must hold at least three items.
    /// </summary>
    public static bool ValidateTripleCombinations(PinableDouble[] props, PinableDouble[] ignoredProps,
        Func<double, bool> validateProp0, Func<double, bool> validateProp1, Func<double, bool> validateProp2,
        TripleCombinationFunc<double, double, double, CalculationValidationProperty, bool> calcValidationProp0,
        TripleCombinationFunc<double, double, double, CalculationValidationProperty, bool> calcValidationProp1,
        TripleCombinationFunc<double, double, double, CalculationValidationProperty, bool> calcValidationProp2)
    {
        foreach (var pinableDouble in props.Union(ignoredProps))
        {
            pinableDouble.ValidationProperty.Clear();
        }

        props[0].IsValid = validateProp0(props[0].Value);
        props[1].IsValid = validateProp1(props[1].Value);
        props[2].IsValid = validateProp2(props[2].Value);


        CalculationValidationProperty? prop0DynamicValidationRange = null;
        CalculationValidationProperty? prop1DynamicValidationRange = null;
        CalculationValidationProperty? prop2DynamicValidationRange = null;

        // Same shape as the pair case: ((both others valid && delegate) || range is null) && own
        // valid. For example, props[2] failing its own check skips the delegate and leaves
        // prop0IsValid equal to props[0].IsValid.
        var prop0IsValid = (props[1].IsValid &&
                                props[2].IsValid &&
                                calcValidationProp0(props[0].Value, props[1].Value, props[2].Value,
                                    out prop0DynamicValidationRange) || prop0DynamicValidationRange is null) &&
                           props[0].IsValid;

        var prop1IsValid = (props[0].IsValid &&
                                props[2].IsValid &&
                                calcValidationProp1(props[0].Value, props[1].Value, props[2].Value,
                                    out prop1DynamicValidationRange) || prop1DynamicValidationRange is null) &&
                           props[1].IsValid;

        var prop2IsValid = (props[0].IsValid &&
                                props[1].IsValid &&
                                calcValidationProp2(props[0].Value, props[1].Value, props[2].Value,
                                    out prop2DynamicValidationRange) || prop2DynamicValidationRange is null) &&
                           props[2].IsValid;

        // The first edited prop in index order wins; the remaining props keep their single-value
        // results.
        if (props[0].IsEdited)
        {
            SetValidationToProps_3Pin(props, 0, prop0IsValid, prop0DynamicValidationRange);
        }
        else if (props[1].IsEdited)
        {
            SetValidationToProps_3Pin(props, 1, prop1IsValid, prop1DynamicValidationRange);
        }
        else if (props[2].IsEdited)
        {
            SetValidationToProps_3Pin(props, 2, prop2IsValid, prop2DynamicValidationRange);
        }
        else // none of the props were edited by the user, we check validation of all the three props
        {
            SetValidationToProps_3Pin(props, 0, prop0IsValid, prop0DynamicValidationRange);
            SetValidationToProps_3Pin(props, 1, prop1IsValid, prop1DynamicValidationRange);
            SetValidationToProps_3Pin(props, 2, prop2IsValid, prop2DynamicValidationRange);
        }

        // ignoredProps are forced valid last, overriding any entry shared with props, as in the
        // pair method.
        foreach (var pinableDouble in ignoredProps)
        {
            pinableDouble.IsValid = true;
        }

        // The overall flag reads the post-override IsValid values; the non-null ranges are then
        // attached regardless of edit state.
        var overallValidity = props[0].IsValid && props[1].IsValid && props[2].IsValid;
        props[0].ValidationProperty = prop0DynamicValidationRange ?? props[0].ValidationProperty;
        props[1].ValidationProperty = prop1DynamicValidationRange ?? props[1].ValidationProperty;
        props[2].ValidationProperty = prop2DynamicValidationRange ?? props[2].ValidationProperty;
        return overallValidity;
    }

    /// <summary>
    /// Same steps as the pair helper, applied to the three-value path.
    /// </summary>
    private static void SetValidationToProps_3Pin(PinableDouble[] props,
        int editedPropNumber,
        bool editedPropIsValid,
        CalculationValidationProperty? editedPropDynamicValidationRange)
    {
        var editedProp = props[editedPropNumber];

        editedProp.IsValid = editedPropIsValid;

        if (!editedPropIsValid)
        {
            editedProp.ValidationProperty = editedPropDynamicValidationRange ?? editedProp.ValidationProperty;
        }
    }

    /// <summary>
    /// Four-value form: props must hold at least four items, and each delegate receives the values
    /// in index order 0 to 3.
    /// </summary>
    public static bool ValidateQuadCombinations(PinableDouble[] props, PinableDouble[] ignoredProps,
        Func<double, bool> validateProp0, Func<double, bool> validateProp1, Func<double, bool> validateProp2, Func<double, bool> validateProp3,
        QuadCombinationFunc<double, double, double, double, CalculationValidationProperty, bool> calcValidationProp0,
        QuadCombinationFunc<double, double, double, double, CalculationValidationProperty, bool> calcValidationProp1,
        QuadCombinationFunc<double, double, double, double, CalculationValidationProperty, bool> calcValidationProp2,
        QuadCombinationFunc<double, double, double, double, CalculationValidationProperty, bool> calcValidationProp3)
    {
        foreach (var pinableDouble in props.Union(ignoredProps))
        {
            pinableDouble.ValidationProperty.Clear();
        }

        props[0].IsValid = validateProp0(props[0].Value);
        props[1].IsValid = validateProp1(props[1].Value);
        props[2].IsValid = validateProp2(props[2].Value);
        props[3].IsValid = validateProp3(props[3].Value);


        CalculationValidationProperty? prop0DynamicValidationRange = null;
        CalculationValidationProperty? prop1DynamicValidationRange = null;
        CalculationValidationProperty? prop2DynamicValidationRange = null;
        CalculationValidationProperty? prop3DynamicValidationRange = null;


        // The prop0 and prop1 delegates are gated on all three other props passing their
        // single-value checks.
        var prop0IsValid = (props[1].IsValid &&
                                props[2].IsValid &&
                                props[3].IsValid &&
                                calcValidationProp0(props[0].Value, props[1].Value, props[2].Value, props[3].Value,
                                    out prop0DynamicValidationRange) || prop0DynamicValidationRange is null) &&
                           props[0].IsValid;

        var prop1IsValid = (props[0].IsValid &&
                                props[2].IsValid &&
                                props[3].IsValid &&
                                calcValidationProp1(props[0].Value, props[1].Value, props[2].Value, props[3].Value,
                                    out prop1DynamicValidationRange) || prop1DynamicValidationRange is null) &&
                           props[1].IsValid;

        // The gate here is props[0] and props[1] only, so props[3] failing its own check does not
        // stop this delegate from running; likewise props[2] does not gate the prop3 delegate
        // below.
        var prop2IsValid = (props[0].IsValid &&
                                props[1].IsValid &&
                                calcValidationProp2(props[0].Value, props[1].Value, props[2].Value, props[3].Value,
                                    out prop2DynamicValidationRange) || prop2DynamicValidationRange is null) &&
                           props[2].IsValid;

        var prop3IsValid = (props[0].IsValid &&
                                props[1].IsValid &&
                                calcValidationProp3(props[0].Value, props[1].Value, props[2].Value, props[3].Value,
                                    out prop3DynamicValidationRange) || prop3DynamicValidationRange is null) &&
                           props[3].IsValid;

        // Index order decides here too: an edited props[0] masks edits on props 1 to 3.
        if (props[0].IsEdited)
        {
            SetValidationToProps_3Pin_Plus(props, 0, prop0IsValid, prop0DynamicValidationRange);
        }
        else if (props[1].IsEdited)
        {
            SetValidationToProps_3Pin_Plus(props, 1, prop1IsValid, prop1DynamicValidationRange);
        }
        else if (props[2].IsEdited)
        {
            SetValidationToProps_3Pin_Plus(props, 2, prop2IsValid, prop2DynamicValidationRange);
        }
        else if (props[3].IsEdited)
        {
            SetValidationToProps_3Pin_Plus(props, 3, prop3IsValid, prop3DynamicValidationRange);
        }
        else // none of the props were edited by the user, we check validation of all the four props
        {
            SetValidationToProps_3Pin_Plus(props, 0, prop0IsValid, prop0DynamicValidationRange);
            SetValidationToProps_3Pin_Plus(props, 1, prop1IsValid, prop1DynamicValidationRange);
            SetValidationToProps_3Pin_Plus(props, 2, prop2IsValid, prop2DynamicValidationRange);
            SetValidationToProps_3Pin_Plus(props, 3, prop3IsValid, prop3DynamicValidationRange);
        }

        // Forced valid after the edited handling, overriding any entry shared with props.
        foreach (var pinableDouble in ignoredProps)
        {
            pinableDouble.IsValid = true;
        }


        // Uses all four post-override flags; each non-null range then replaces that prop's
        // ValidationProperty.
        var overallValidity = props[0].IsValid && props[1].IsValid && props[2].IsValid && props[3].IsValid;
        props[0].ValidationProperty = prop0DynamicValidationRange ?? props[0].ValidationProperty;
        props[1].ValidationProperty = prop1DynamicValidationRange ?? props[1].ValidationProperty;
        props[2].ValidationProperty = prop2DynamicValidationRange ?? props[2].ValidationProperty;
        props[3].ValidationProperty = prop3DynamicValidationRange ?? props[3].ValidationProperty;
        return overallValidity;
    }

    /// <summary>
    /// Same logic as the two- and three-value helpers.
    /// </summary>
    private static void SetValidationToProps_3Pin_Plus(PinableDouble[] props,
        int editedPropNumber,
        bool editedPropIsValid,
        CalculationValidationProperty? editedPropDynamicValidationRange)
    {
        var editedProp = props[editedPropNumber];

        editedProp.IsValid = editedPropIsValid;

        if (!editedPropIsValid)
        {
            editedProp.ValidationProperty = editedPropDynamicValidationRange ?? editedProp.ValidationProperty;
        }
    }
}
