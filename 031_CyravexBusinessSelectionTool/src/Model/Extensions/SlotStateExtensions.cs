namespace Cyravex.Business.SelectionTool.Model.Extensions
{
    /// <summary>
    /// The state of a slot as rules and importers ask for it (<c>slot.IsEmpty()</c>): a slot is empty while its
    /// Target is its Source, the rack or module that owns it (see <see cref="SlotExtensions"/>).
    /// </summary>
    public static class SlotStateExtensions
    {
        public static bool IsEmpty(this Slot slot)
        {
            return slot.Source == slot.Target;
        }
    }
}
