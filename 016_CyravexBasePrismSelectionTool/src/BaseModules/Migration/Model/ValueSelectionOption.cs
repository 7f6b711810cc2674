/*
 * A value option that can be selected. It implements ISelectionOption, which lets it take part in
 * single-selection lists.
 */
using System;
using System.Diagnostics;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model
{
    [DebuggerDisplay("Id={Id}, TextId={TextId}, Value={Value}, IsSelected={IsSelected}")]
    public class ValueSelectionOption<T> : ValueOption<T>, ISelectionOption
    {
        private bool _isSelected;
        /// <summary>
        /// IsSelected starts as false.
        /// </summary>
        public ValueSelectionOption(Ids id, string textId, T value, string descriptionTextId) : base(id, textId, value)
        {
            DescriptionTextId = descriptionTextId;
        }

        public bool IsArticleOption { get; set; }
        public string DescriptionTextId { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                var oldValue = _isSelected;
                _isSelected = value;
                NotifyPropertyChanged<T>(oldValue);
                // Selected is raised on every assignment and does not check RaiseEvents. It still
                // fires when a list clears this option with its events silenced.
                Selected?.Invoke(this);
            }
        }

        public event Action<Cyravex.ISelectable> Selected;
    }
}
