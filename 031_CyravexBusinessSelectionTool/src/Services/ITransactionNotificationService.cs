using System;
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Services
{
    /// <summary>
    /// Provides methods for handling notification actions after a transaction.
    /// </summary>
    public interface ITransactionNotificationService
    {
        /// <summary>
        /// Attach an action to a transaction. It will be worked of after the transaction.
        /// </summary>
        /// <param name="target"></param>
        /// <param name="action"></param>
        void Attach(object target, Action<IList<IEnumerable<object>>> action);
        /// <summary>
        /// Detaches an action. Target has to the same as on Attach.
        /// </summary>
        /// <param name="target"></param>
        void Detach(object target);

        /// <summary>
        /// Returns all actions to be work of a completed transaction.
        /// </summary>
        /// <returns></returns>
        IEnumerable<Action<IList<IEnumerable<object>>>> GetActions();

        /// <summary>Attach a function whose result can roll the transaction back.</summary>
        void Attach(object target, Func<IList<IEnumerable<object>>, AbstractTransactionNotificationResult> func);

        /// <summary>Returns all functions to be worked off after a completed transaction.</summary>
        IEnumerable<Func<IList<IEnumerable<object>>, AbstractTransactionNotificationResult>> GetFunctions();
    }
}
