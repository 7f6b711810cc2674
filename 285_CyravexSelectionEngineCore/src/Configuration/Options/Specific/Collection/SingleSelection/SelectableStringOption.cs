// SelectableStringOption: one text entry of a radio-button list; its IsSelected flag is what the list keeps single
// (missing from the first commit).
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.Checklist;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.SingleSelection
{
    public class SelectableStringOption : DisplayOption, IWrappingOption
    {
        public SelectableStringOption(string text, bool isSelected = false) : base(text)
        {
            Text = text;
            IsSelected = new SelectedFlag(isSelected);
            IsSelected.PropertyChanged += (_, _) => OnPropertyChanged(nameof(IsChecked));
        }

        public string Text { get; }

        public SelectedFlag IsSelected { get; }

        /// <summary>The option that the entry stands for: a plain text entry stands for itself.</summary>
        public IConfigurationPart Target => this;

        public bool IsChecked
        {
            get => IsSelected.Value;
            set => IsSelected.Value = value;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) IsSelected.Dispose();
            base.Dispose(disposing);
        }
    }
}
