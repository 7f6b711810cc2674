/*
 * Three kinds of field value; Boolean is 0 and so is the default.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields
{
    public enum FieldType
    {
        Boolean,
        Number,
        List,
    }
}
