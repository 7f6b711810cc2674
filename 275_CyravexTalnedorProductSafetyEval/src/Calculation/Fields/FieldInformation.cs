// Missing class (written from BooleanFieldInformation, RelevantFieldInstances and 276's option view models): what the form shows for one calculation field.
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields
{
    /// <summary>
    /// One field of the calculation form: which field it is, whether it is only displayed, and the
    /// kind of editor it takes.
    /// </summary>
    public abstract class FieldInformation
    {
        protected FieldInformation(CalculationField field, bool readOnly)
        {
            Field = field;
            ReadOnly = readOnly;
        }

        public CalculationField Field { get; }

        /// <summary>
        /// A read-only field shows a result; an editable one takes an input.
        /// </summary>
        public bool ReadOnly { get; }

        public abstract FieldType FieldType { get; }
    }

    /// <summary>
    /// A number field with its input range; read-only fields carry NaN bounds.
    /// </summary>
    public class NumberFieldInformation : FieldInformation
    {
        public NumberFieldInformation(CalculationField field, bool readOnly, double min, double max)
            : base(field, readOnly)
        {
            Min = min;
            Max = max;
        }

        public double Min { get; }

        public double Max { get; }

        /// <summary>
        /// The same field with another input range (e.g. the PFHd band of a required level).
        /// </summary>
        public NumberFieldInformation WithRange(double min, double max) => new(Field, ReadOnly, min, max);

        public override FieldType FieldType => FieldType.Number;
    }

    /// <summary>
    /// A choice field with the values it offers.
    /// </summary>
    public class ListFieldInformation : FieldInformation
    {
        public ListFieldInformation(CalculationField field, bool readOnly, IEnumerable<object> values)
            : base(field, readOnly)
        {
            Values = values.ToList();
        }

        public IReadOnlyList<object> Values { get; }

        public override FieldType FieldType => FieldType.List;
    }
}
