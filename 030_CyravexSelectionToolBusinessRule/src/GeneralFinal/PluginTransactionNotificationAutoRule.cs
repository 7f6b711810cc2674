/*
 * Passes the objects recorded by the current change-tracking transaction to each registered plugin
 * notification action. When fires only if at least one action is registered. Then calls the
 * actions one by one and marks the rule done.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Logging;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Transaction;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal
{
    public sealed class PluginTransactionNotificationAutoRule : BaseRule
    {
        #region Constructors

        public PluginTransactionNotificationAutoRule()
        {
            RuleType = "Auto";
        }

        #endregion

        #region properties

        /// <summary>
        /// Both services are resolved from the fact locator on every access rather than cached.
        /// </summary>
        private Cyravex.ComponentModel.IChangeTrackingService ChangeTracking
        {
            get { return FactLocator.ResolveGlobal<Cyravex.ComponentModel.IChangeTrackingService>(); }
        }

        private ITransactionNotificationService TransactionNotification
        {
            get { return FactLocator.ResolveGlobal<ITransactionNotificationService>(); }
        }

        #endregion

        #region then

        public override void Then()
        {
            base.Then();

            foreach (var action in TransactionNotification.GetActions())
            {
                // A TransactionRunningException is skipped silently and any other exception is
                // logged. In either case the remaining actions still run.
                try
                {
                    // A new list is built for each action, so changes one action makes to its list
                    // do not reach the next.
                    var recordedObjects = ChangeTracking.Manager.Transaction.RecordingStrategy.RecordedObjects.ToList();
                    action?.Invoke(recordedObjects);
                } catch (TransactionRunningException)
                {
                }
                catch (System.Exception ex)
                {
                    GLog.Error(this, ex);
                }
            }

            MarkAsDone<PluginTransactionNotificationAutoRule>();
        }

        #endregion

        #region when

        public override bool When()
        {
            return base.When() && TransactionNotification.GetActions().Any();
        }

        #endregion
    }
}
