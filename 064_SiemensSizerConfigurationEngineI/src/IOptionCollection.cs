using System.Collections.Generic;

namespace Siemens.Sizer.ConfigurationEngineInterface
{
    /// <summary>
    /// Group of options tied to a single order number, so one configuration can hold separate
    /// groups for the primary and secondary order numbers.
    /// </summary>
    public interface IOptionCollection
    {
        /// <summary>
        /// Name of the collection group.
        /// </summary>
        string CollectionName { get; }

        /// <summary>
        /// The list of options in this group.
        /// </summary>
        IReadOnlyList<IOption> OptionList { get; }

        /// <summary>
        /// The order number this collection is connected to.
        /// </summary>
        string ConnectedOrderNumber { get; }

        /// <summary>
        /// Creates a complete copy of the group containing options.
        /// </summary>
        IOptionCollection Clone();

        /// <summary>
        /// Returns true if the given  option collection is equal to this one.
        /// </summary>
        bool Equals(IOptionCollection other);
    }
}
