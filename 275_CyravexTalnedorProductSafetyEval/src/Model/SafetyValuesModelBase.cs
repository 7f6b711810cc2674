/*
 * Base for model items that provide safety values through GetSafetyValues, which each subclass
 * implements.
 */
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

public abstract class SafetyValuesModelBase : ModelBase
{
    protected SafetyValuesModelBase()
    { }

    public abstract ISafetyValuesBase GetSafetyValues();
}
