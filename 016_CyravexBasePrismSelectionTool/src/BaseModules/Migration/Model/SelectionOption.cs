/*
 * Models a selectable option with an optional description text id. Every assignment to IsSelected
 * raises two property-change notifications and then the Selected event, in that fixed order.
 */
using Cyravex.Business.ProductDefinition.Model.Structure;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Cyravex.Annotations;
using Cyravex.ComponentModel;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model
{
    [System.Diagnostics.DebuggerDisplay("Id={Id}, TextId={TextId}, Value={Value}, IsSelected={IsSelected}")]
    public class SelectionOption : Option, ISelectionOption
    {
        private bool _isSelected;

        public SelectionOption(Ids id, string textId) : base(id, textId)
        {
        }

        /// <summary>
        /// This is the only constructor that sets DescriptionTextId; with the two-argument
        /// constructor it stays null.
        /// </summary>
        public SelectionOption(Ids id, string textId, string descriptionTextId) : this(id, textId)
        {
            DescriptionTextId = descriptionTextId;
        }

        public string? DescriptionTextId { get; }

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        public bool IsArticleOption { get; set; }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // The value is not compared with the old one, so assigning the same value still
                // raises every notification below.
                bool oldValue = _isSelected;
                _isSelected = value;
                // The previous value is passed along with the property name to the
                // NotifyPropertyChanged extension.
                this.NotifyPropertyChanged<bool>(oldValue, nameof(IsSelected));
                OnPropertyChanged(nameof(IsSelected));
                // Selected fires last, with this option as its argument.
                Selected?.Invoke(this);
            }
        }

        public event Action<ISelectable>? Selected;
    }
}
