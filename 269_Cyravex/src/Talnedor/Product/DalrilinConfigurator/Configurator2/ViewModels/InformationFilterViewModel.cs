/*
 * Shows a filter as text. On construction and on every UpdateDefinition, it stores the definition
 * and resolves the definition's text id through ProgramText into TextId. A notification is raised
 * only when the resolved text changes.
 */
using System.Collections.ObjectModel;
using Cyravex.Plugin;
using Cyravex.Product.Dalrilin.Configurator;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Configurator2.ViewModels
{
    internal class InformationFilterViewModel : FilterViewModelBase
    {
        private string _textId;

        public ObservableCollection<FilterValueViewModel> Values { get; } = new();

        public InformationFilterViewModel(FilterDefinition definition) : base(definition)
        {
            Init(definition);
        }

        public string TextId
        {
            get => _textId;
            private set
            {
                if (_textId == value)
                {
                    return;
                }

                _textId = value;
                OnPropertyChanged();
            }
        }

        private void Init(FilterDefinition definition)
        {
            UpdateDefinition(definition);
        }

        public override void UpdateDefinition(FilterDefinition filter)
        {
            Definition = filter;
            // TextId holds the resolved text, not the id itself.
            TextId = new ProgramText(filter.TextId).Text;
        }
    }
}
