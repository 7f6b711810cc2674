/*
 * Pairs a required NormalizedAction with an optional NormalizedPredicate, and disposes both
 * together.
 */
using System;
using System.Diagnostics;

namespace Cyravex
{
    [DebuggerDisplay("NormalizedAction={NormalizedAction}, NormalizedPredicate={NormalizedPredicate}")]
    public class NormalizedActionSubscription : IDisposable
    {
        #region Constructors

        public NormalizedActionSubscription(NormalizedAction action)
        {
            // Only the action is required; with this constructor the predicate stays null.
            if (action == null) throw new ArgumentNullException("action");

            NormalizedAction = action;
        }

        public NormalizedActionSubscription(NormalizedAction action, NormalizedPredicate predicate)
            : this(action)
        {
            NormalizedPredicate = predicate;
        }

        #endregion

        #region Public Properties

        public NormalizedAction NormalizedAction { get; protected set; }

        public NormalizedPredicate NormalizedPredicate { get; protected set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Disposes the action first and clears its reference, then does the same for the predicate
        /// only when one was given.
        /// </summary>
        public void Dispose()
        {
            NormalizedAction.Dispose();
            NormalizedAction = null;

            if (NormalizedPredicate == null) return;

            NormalizedPredicate.Dispose();
            NormalizedPredicate = null;
        }

        #endregion
    }
}
