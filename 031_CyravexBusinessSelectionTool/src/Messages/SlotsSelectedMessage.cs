/*
 * Selection message for slots; a single slot is wrapped in a one-element list so both constructors
 * share the base path.
 */
namespace Cyravex.Business.SelectionTool.Messages
{
    using System.Collections.Generic;
    using System.Linq;

    using Cyravex.Business.SelectionTool.Model;

    public class SlotsSelectedMessage : IdentifiableSelectedMessage
    {



        #region Constructors

        public SlotsSelectedMessage(object sender, Slot slot)
            : this(sender, new List<Slot> { slot })
        {
        }

        public SlotsSelectedMessage(object sender, IEnumerable<Slot> slots)
            : base(sender, slots)
        {
        }

        #endregion



        #region Public Properties

        /// <summary>
        /// Throws on an empty selection and gives null if the first item is not a Slot.
        /// </summary>
        public Slot Slot => Identifiables.First() as Slot;

        public IEnumerable<Slot> Slots => Identifiables.OfType<Slot>();

        #endregion
    }
}
