/*
 * Passes every status query, result update and listener registration straight through to the
 * assignable StatusCalculationService. One object thereby serves the host interface and both
 * plugin status interfaces. No caching, filtering or translation is added: message sequences come
 * back exactly as the host returns them, and object ids, rule GUIDs, results and handlers reach
 * the host unchanged.
 */
using Desktop.Common.Infrastructure.Commons;

namespace Desktop.Plugin
{
    public class SizerStatusCalculationService : Cyravex.Plugin.IStatusCalculationService, ISizerStatusCalculationService, IStatusCalculationService
    {
        public Cyravex.Plugin.IStatusCalculationService StatusCalculationService { get; set; }

        public System.Collections.Generic.IEnumerable<Cyravex.Plugin.StatusMessage> GetMessages(string objectId)
        {
            return StatusCalculationService.GetMessages(objectId);
        }

        public System.Collections.Generic.IEnumerable<Cyravex.Plugin.StatusMessage> GetMessages(Cyravex.Plugin.IReadOnlyDevice device)
        {
            return StatusCalculationService.GetMessages(device);
        }

        public System.Collections.Generic.IEnumerable<Cyravex.Plugin.StatusMessage> GetMessages(Cyravex.Plugin.IReadOnlyGroup group)
        {
            return StatusCalculationService.GetMessages(group);
        }

        public System.Collections.Generic.IEnumerable<Cyravex.Plugin.StatusMessage> GetMessagesDirect(string objectId)
        {
            return StatusCalculationService.GetMessagesDirect(objectId);
        }

        public System.Collections.Generic.IEnumerable<Cyravex.Plugin.StatusMessage> GetMessagesDirect(Cyravex.Plugin.IReadOnlyDevice device)
        {
            return StatusCalculationService.GetMessagesDirect(device);
        }

        public System.Collections.Generic.IEnumerable<Cyravex.Plugin.StatusMessage> GetMessagesDirect(Cyravex.Plugin.IReadOnlyGroup group)
        {
            return StatusCalculationService.GetMessagesDirect(group);
        }

        public Cyravex.Plugin.CalculationResultType GetStatus(Cyravex.Plugin.IReadOnlyDevice device)
        {
            return StatusCalculationService.GetStatus(device);
        }

        public Cyravex.Plugin.CalculationResultType GetStatus(Cyravex.Plugin.IReadOnlyGroup group)
        {
            return StatusCalculationService.GetStatus(group);
        }

        /// <summary>
        /// Both UpdateResult and SetPending identify an entry by an object id plus a rule GUID, and
        /// the pair is handed to the host untouched.
        /// </summary>
        public void UpdateResult(string objectId, System.Guid ruleId, Cyravex.Plugin.CalculationResult result)
        {
            StatusCalculationService.UpdateResult(objectId, ruleId, result);
        }

        public void SetPending(string objectId, System.Guid ruleId)
        {
            StatusCalculationService.SetPending(objectId, ruleId);
        }

        /// <summary>
        /// This class stores no listeners or handlers; the host service holds them. Replacing
        /// StatusCalculationService after registering leaves those registrations with the old
        /// instance, and unregistering through this object then reaches the new one.
        /// </summary>
        public void RegisterListener(Cyravex.Plugin.IStatusUpdateListener listener)
        {
            StatusCalculationService.RegisterListener(listener);
        }

        public void UnregisterListener(Cyravex.Plugin.IStatusUpdateListener listener)
        {
            StatusCalculationService.UnregisterListener(listener);
        }

        public void RegisterWeak<TEventArgs>(System.EventHandler<TEventArgs> handler) where TEventArgs : System.EventArgs
        {
            StatusCalculationService.RegisterWeak(handler);
        }

        public void UnregisterWeak<TEventArgs>(System.EventHandler<TEventArgs> handler) where TEventArgs : System.EventArgs
        {
            StatusCalculationService.UnregisterWeak(handler);
        }
    }
}
