/*
 * Base view model for one page of a composition-driven selection UI. It builds the page's text ids
 * from a prefix plus the composition model's name, and decides whether the header shows by looking
 * the title up in a text provider. IsSelected calls the overridable OnIsSelectedChanged hook only
 * on a real change, so subclasses can react when the page becomes active or inactive. When the
 * composition object reports a change, the page re-raises notifications for the properties derived
 * from that model.
 */
using System.Diagnostics.CodeAnalysis;

using Cyravex.Base.SelectionTool.Globalization;
using Cyravex.ComponentModel;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Text;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels
{
    public abstract class PageViewModel : CompositionViewModel
    {
        private readonly string _iconPath;
        private readonly string _textIdPrefix;
        protected readonly ITextProvider<string> TextProvider;
        private bool _isSelected;
        private bool _showDescription;

        /// <summary>
        /// A page without an icon.
        /// </summary>
        protected PageViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel, string textIdPrefix)
            : this(core, compositionModel, textIdPrefix, null)
        {
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected PageViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel, string textIdPrefix, string iconPath, ITextProvider<string> textProvider = null)
            : base(core, compositionModel)
        {
            _textIdPrefix = textIdPrefix;
            _iconPath = iconPath;
            // When no text provider is passed, the core's TextAppComponent is used, so all title
            // lookups go through one of the two.
            TextProvider = textProvider ?? core.TextAppComponent;
        }

        /// <summary>
        /// Falls back to the base id when there is no composition model or the model's id is null.
        /// </summary>
        public override string AutomationId => CompositionModel?.AutomationId ?? base.AutomationId;

        public virtual bool CloudStyle => false;
        /// <summary>
        /// Example: prefix "Cfg" and model name "Drive" give "Cfg.Page.Drive.Description"; Name
        /// gives "Cfg.Page.Drive" and Title gives "Cfg.Drive.Header", without ".Page.".
        /// </summary>
        public virtual string Description => string.Concat(_textIdPrefix, ".Page.", CompositionModel.Name, ".Description");

        public virtual bool DisableIfInvisible => true;

        /// <summary>
        /// _iconPath acts as a prefix that gets the model name and ".png" appended, e.g. "Icons/"
        /// and "Drive" give "Icons/Drive.png"; the constructor without an icon leaves it null, so
        /// this returns null.
        /// </summary>
        public virtual string IconPath => _iconPath != null ? string.Format(_iconPath + "{0}.png", CompositionModel.Name) : null;

        public bool IsHeaderVisible
        {
            get
            {
                // The header counts as visible only when the provider returns real text; an empty
                // result, or the id echoed back unchanged, is treated as no text for this title.
                string headerText = TextProvider.GetText(Title);
                return !(string.IsNullOrEmpty(headerText) || headerText == Title);
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Skipping equal values keeps the hook from firing twice, which matters because
                // result pages start or cancel a calculation in it.
                if (_isSelected == value)
                {
                    return;
                }
                _isSelected = value;
                OnIsSelectedChanged();
            }
        }

        public virtual string Name => _textIdPrefix + ".Page." + CompositionModel.Name;
        public string PageModelName => CompositionModel.Name;

        public bool Selectable => CompositionModel.Visible;

        public virtual bool ShowDescription
        {
            get
            {
                return _showDescription;
            }

            set
            {
                // Unlike IsSelected, this raises a change on every set, even when the value is
                // unchanged.
                _showDescription = value;
                OnPropertyChanged("ShowDescription");
            }
        }

        public virtual string Title => string.Concat(_textIdPrefix, ".", CompositionModel.Name, ".Header");

        /// <summary>
        /// Because DisableIfInvisible is true by default, a page stays visible; only a subclass
        /// returning false makes visibility follow CompositionModel.Visible.
        /// </summary>
        public override bool Visible => DisableIfInvisible || Selectable;

        protected UserSelectionConfiguratorComposition GetOptionGroup(string groupName)
        {
            // Looks up the named child of this page's composition model through the core; the cast
            // throws if the child is of another type.
            return (UserSelectionConfiguratorComposition)Core.GetCompositionChild(CompositionModel, groupName);
        }

        protected override void OnCompositionObjectChanged(object sender, ObjectChangedEventArgs e)
        {
            base.OnCompositionObjectChanged(sender, e);

            // These properties read the composition model, so they are re-announced after the base
            // class has handled the change.
            OnPropertyChanged(nameof(Selectable));
            OnPropertyChanged(nameof(Visible));
            OnPropertyChanged(nameof(HasErrors));
            OnPropertyChanged(nameof(HasWarnings));
        }

        /// <summary>
        /// Empty by default; IsSelected calls it after the field has already been updated.
        /// </summary>
        protected virtual void OnIsSelectedChanged()
        {
        }
    }
}
