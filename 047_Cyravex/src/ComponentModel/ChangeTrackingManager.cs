using Cyravex.DesignPatterns;
using Cyravex.Transaction;

namespace Cyravex.ComponentModel
{
    /// <summary>
    /// Records the changes of its registered subjects into the running transaction and, on commit,
    /// hands the recorded changes to its attached observers (each through its filter, if it has one).
    /// </summary>
    public class ChangeTrackingManager<TContext, TRec>
    {
        private readonly List<INotifyObjectChanged> _subjects = new List<INotifyObjectChanged>();
        private readonly List<KeyValuePair<IObserver, Func<object, object, IEnumerable<TRec>>>> _observers =
            new List<KeyValuePair<IObserver, Func<object, object, IEnumerable<TRec>>>>();

        public Transaction<TContext, TRec> Transaction { get; set; }

        /// <summary>
        /// True once a registered subject has changed; the program clears it when the solution is saved or replaced and
        /// sets it when a loaded solution must be saved again.
        /// </summary>
        public bool HasSubjectChanged { get; set; }

        public void RegisterSubject(INotifyObjectChanged subject)
        {
            if (subject == null)
            {
                throw new ArgumentNullException(nameof(subject));
            }

            if (_subjects.Contains(subject))
            {
                return;
            }

            _subjects.Add(subject);
            subject.ObjectChanged += OnSubjectChanged;
        }

        public void UnregisterSubject(INotifyObjectChanged subject)
        {
            if (subject != null && _subjects.Remove(subject))
            {
                subject.ObjectChanged -= OnSubjectChanged;
            }
        }

        public void UnregisterAllSubjects()
        {
            foreach (var subject in _subjects.ToList())
            {
                UnregisterSubject(subject);
            }
        }

        public void Attach(IObserver observer, Func<object, object, IEnumerable<TRec>> filter = null)
        {
            if (observer == null)
            {
                throw new ArgumentNullException(nameof(observer));
            }

            Detach(observer);
            _observers.Add(new KeyValuePair<IObserver, Func<object, object, IEnumerable<TRec>>>(observer, filter));
        }

        public void Detach(IObserver observer)
        {
            _observers.RemoveAll(o => o.Key == observer);
        }

        /// <summary>
        /// Completes the running transaction with the given context and tells the observers what
        /// it recorded.
        /// </summary>
        public void Commit(TContext context)
        {
            Transaction.Commit(context);

            var recorded = Transaction.RecordingStrategy?.RecordedObjects.ToList() ?? new List<TRec>();
            foreach (var observer in _observers.ToList())
            {
                IEnumerable<TRec> changes = recorded;
                if (observer.Value != null)
                {
                    changes = observer.Value(recorded, context);
                    if (changes == null)
                    {
                        continue;
                    }
                }

                observer.Key.ObserverSubjectUpdated(changes, context);
            }
        }

        /// <summary>
        /// Completes the running transaction without a context.
        /// </summary>
        public void Commit()
        {
            Commit(default(TContext));
        }

        private void OnSubjectChanged(object sender, ObjectChangedEventArgs e)
        {
            HasSubjectChanged = true;
            if (Transaction?.RecordingStrategy != null && Transaction.State == TransactionState.Started)
            {
                Transaction.RecordingStrategy.AddObject(sender, e);
            }
        }
    }
}
