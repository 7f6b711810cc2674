using Desktop.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;

namespace Desktop.DCLink.Infrastructure.Adapter.EventHandling
{
    public class PowerGroupChangedEventArgs : GraphChangedEventArgs
    {
        public GroupChangeReason GroupChangeReason { get; }

        public int[] AffectedGroupIds { get; }

        /// <summary>
        /// Always starts with the Change graph reason (a power group edit); affectedGroupIds is stored as passed,
        /// without a copy or null check.
        /// </summary>
        public PowerGroupChangedEventArgs(GroupChangeReason groupChangeReason, int[] affectedGroupIds) :
            base(GraphChangeReason.Change)
        {
            GroupChangeReason = groupChangeReason;
            AffectedGroupIds = affectedGroupIds;
        }

        /// <summary>
        /// Lets a handler replace the Change reason set by the constructor.
        /// </summary>
        public void SetGraphChangeReason(GraphChangeReason graphChangeReason) => ChangeReason = graphChangeReason;
    }

    public enum GroupChangeReason
    {
        Created,
        Removed,
        Changed
    }
}
