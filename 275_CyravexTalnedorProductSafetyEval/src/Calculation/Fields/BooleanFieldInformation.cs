/*
 * Describes a calculation field holding a boolean value, passing the field and read-only flag
 * unchanged to the base FieldInformation.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields
{
    public class BooleanFieldInformation : FieldInformation
    {
        public BooleanFieldInformation(CalculationField field, bool readOnly)
            : base(field, readOnly)
        {
        }

        #region properties & fields

        public override FieldType FieldType => FieldType.Boolean;

        #endregion

    }
}
