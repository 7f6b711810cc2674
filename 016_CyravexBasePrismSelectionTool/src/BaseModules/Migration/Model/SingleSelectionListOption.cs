/*
 * Keeps a list of selection options of which at most one is selected. Each added option is
 * subscribed to, so that a change to its IsSelected clears the others. The list then forwards the
 * child's event as its own ObjectChanged. SetSelection is the shared path used by the setter, by
 * AddValues and by the child handler. It silences the other options while clearing them, so the
 * handler is not re-entered for each of them.
 */
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model
{
    public class SingleSelectionListOption : ValuesOption<ISelectionOption>
    {
        public SingleSelectionListOption(Ids id, string textId) : base(id, textId)
        {
            ShowTechnicalCompare = false;
        }

        public ISelectionOption SelectedOption
        {
            // Returns the first selected entry, or null when none is selected.
            get => InternalValues.FirstOrDefault(iV => iV.IsSelected);
            set => SetSelection(value);
        }

        public bool ShowExpanded { get; set; }
        public bool ShowTechnicalCompare { get; set; }

        public override void AddValues(params ISelectionOption[] values)
        {
            // Except skips values already held and duplicates within the argument. ToList
            // materializes the result first, because base.AddValues changes InternalValues while
            // it is being enumerated.
            foreach(var value in values.Except(InternalValues).ToList())
            {
                value.ObjectChanged += OnSelectionOptionChanged;
                base.AddValues(value);
            }

            // If any held option is already selected, SetSelection clears all the others. If none
            // is selected, the list is left with no selection.
            var preselect = InternalValues.FirstOrDefault(o => o.IsSelected);
            if(preselect == null)
            {
                return;
            }

            SetSelection(preselect);
        }

        protected virtual void OnSelectionOptionChanged(object sender, ComponentModel.ObjectChangedEventArgs e)
        {
            var senderObj = (ISelectionOption)sender;
            if(e.Action == ComponentModel.ObjectChangedAction.ObjectChanged &&
                nameof(ISelectionOption.IsSelected) == e.PropertyChangedEventArgs.PropertyName)
            {
                // Selecting a child deselects its siblings. Clearing the child itself also passes
                // through here, but that leaves the others untouched, since they stay cleared.
                SetSelection(senderObj, false);
            }

            OnObjectChanged(sender, e);
        }

        /// <summary>
        /// Each non-matching option is cleared with its RaiseEvents switched off, and the earlier
        /// setting is restored afterwards. This keeps the cleared options from calling back into
        /// OnSelectionOptionChanged.
        /// </summary>
        protected void SetSelection(ISelectionOption option, bool fireEvent = true)
        {
            foreach(var internalValue in InternalValues)
            {
                if(internalValue.Equals(option))
                {
                    continue;
                }

                var raiseEventsOldValue = internalValue.RaiseEvents;
                internalValue.RaiseEvents = false;
                internalValue.IsSelected = false;
                internalValue.RaiseEvents = raiseEventsOldValue;
            }

            if(option.IsSelected)
            {
                return;
            }

            // The target is set while its events are still on. Its change therefore runs
            // OnSelectionOptionChanged once, which calls SetSelection again; that call finds the
            // option already selected and returns early.
            var raiseEventsOldValueFinal = option.RaiseEvents;
            option.IsSelected = true;
            option.RaiseEvents = raiseEventsOldValueFinal;
        }

        private struct PropertyNames
        {
            public const string IsSelected = nameof(ISelectionOption.IsSelected);
        }
    }
}
