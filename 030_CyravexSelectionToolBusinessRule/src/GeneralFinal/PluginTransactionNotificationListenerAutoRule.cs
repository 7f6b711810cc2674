/*
 * Calls each registered plugin notification function with the objects recorded by the current
 * transaction, and turns a rollback result into properties on the solution element. When requires
 * at least one function. Then evaluates the functions in turn. The rollback flag, source id,
 * message, details and resolution are stored under ForcedRollbackRule's property keys.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Logging;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Transaction;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal
{
    public sealed class PluginTransactionNotificationListenerAutoRule : BaseRule
    {
        #region Constructors

        public PluginTransactionNotificationListenerAutoRule()
        {
            RuleType = "Auto";
        }

        #endregion

        #region properties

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

            foreach (var func in TransactionNotification.GetFunctions())
            {
                // A TransactionRunningException is skipped silently and any other exception is
                // logged. In either case the remaining functions still run.
                try
                {
                    // A new list is built for each function, so no function sees another's changes
                    // to its list.
                    var recordedObjects = ChangeTracking.Manager.Transaction.RecordingStrategy.RecordedObjects.ToList();
                    var notificationResult = func?.Invoke(recordedObjects);
                    // Only a RollbackTransactionNotificationResult has an effect. A null result
                    // from a null function, or any other result, is ignored. If several functions
                    // ask for a rollback, the last one's values remain, because each writes the
                    // same keys.
                    if (notificationResult is RollbackTransactionNotificationResult rollbackTransactionNotificationResult)
                    {
                        // If the solution is not a GraphElement, the cast throws and the general
                        // catch below only logs it.
                        var solution = (Cyravex.Graph.GraphElement) SolutionGraph.GetSolution();
                        solution.SetProperty(ForcedRollbackRule.PropertyKey, true, true);
                        solution.SetProperty(ForcedRollbackRule.SourceIdPropertyKey, rollbackTransactionNotificationResult.SourceId, true);
                        solution.SetProperty(ForcedRollbackRule.MessagePropertyKey, rollbackTransactionNotificationResult.Message, true);
                        solution.SetProperty(ForcedRollbackRule.DetailsPropertyKey, rollbackTransactionNotificationResult.Details, true);
                        solution.SetProperty(ForcedRollbackRule.ResolutionPropertyKey, rollbackTransactionNotificationResult.Resolution, true);
                    }
                } catch (TransactionRunningException)
                {
                } catch (System.Exception ex)
                {
                    GLog.Error(this, ex);
                }
            }

            MarkAsDone<PluginTransactionNotificationListenerAutoRule>();
        }

        #endregion

        #region when

        public override bool When()
        {
            return base.When() && TransactionNotification.GetFunctions().Any();
        }

        #endregion
    }
}
