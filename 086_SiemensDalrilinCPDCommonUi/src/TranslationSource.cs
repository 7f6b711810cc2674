/*
 * A singleton whose indexer looks up text for an ID through ProgramText. When the held ProgramText
 * raises PropertyChanged, it tells bindings to refresh.
 */
using Cyravex.Plugin;
using System.ComponentModel;

namespace Siemens.Dalrilin.CPD.Common.Ui
{
    internal class TranslationSource : PropertyChangedBase
    {
        private readonly ProgramText m_TextUpdater = new ProgramText("");

        private TranslationSource()
        {
            m_TextUpdater.PropertyChanged += OnCultureChanged;
        }

        public string this[string textId] => new ProgramText(textId).Text;

        private void OnCultureChanged(object sender, PropertyChangedEventArgs e)
        {
            // An empty property name tells WPF that all properties, indexer bindings included,
            // have changed.
            OnPropertyChanged(string.Empty);
        }

        public static TranslationSource Instance { get; } = new TranslationSource();
    }
}
