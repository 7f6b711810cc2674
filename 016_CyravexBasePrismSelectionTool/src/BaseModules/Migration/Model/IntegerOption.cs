
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model
{
    /// <summary>
    /// Ganzahlige Wert in der Migration welche von den Anwendern im Wertebereich anpasst werden kann
    /// </summary>
    public class IntegerOption : RangeOption<int?>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IntegerOption"/> class.
        /// </summary>
        public IntegerOption(Ids id, string textId, int value)
                : base(id, textId, int.MinValue, int.MaxValue, value)
        {
        }

        /// <inheritdoc />
        public IntegerOption(Ids id, string textId, int min, int max, int? value)
                : base(id, textId, min, max, value)
        {
            // Only this constructor sets a step of 1; the unbounded one leaves Interval at
            // whatever the base class sets.
            Interval = 1;
        }
    }
}
