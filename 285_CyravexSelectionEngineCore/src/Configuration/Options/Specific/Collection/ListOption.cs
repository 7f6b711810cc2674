using System.Collections.ObjectModel;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection
{
    /// <summary>
    /// A list of parts of one kind; the list notifies its changes and disposes its parts with it.
    /// </summary>
    public class ListOption<T> : ConfigurationPart, ICollectionOption, IEnumerable<T>, System.Collections.Specialized.INotifyCollectionChanged where T : IConfigurationPart
    {
        /// <summary>The changes of <see cref="Values" />, which a list's view model follows.</summary>
        public event System.Collections.Specialized.NotifyCollectionChangedEventHandler CollectionChanged
        {
            add => Values.CollectionChanged += value;
            remove => Values.CollectionChanged -= value;
        }

        public ListOption(string textId = "") : base(textId)
        {
        }

        public ObservableCollection<T> Values { get; } = new();

        IEnumerable<IConfigurationPart> ICollectionOption.Parts => Values.Cast<IConfigurationPart>();

        /// <summary>Adds one entry (also what a collection initializer calls).</summary>
        public void Add(T value) => Values.Add(value);

        public IEnumerator<T> GetEnumerator() => Values.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

        public void AddValues(params T[] values)
        {
            foreach (var value in values)
            {
                Values.Add(value);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var value in Values)
                {
                    value.Dispose();
                }

                Values.Clear();
            }

            base.Dispose(disposing);
        }
    }
}
