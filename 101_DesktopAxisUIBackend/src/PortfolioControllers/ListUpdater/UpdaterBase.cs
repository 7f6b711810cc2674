/*
 * Drives one step of keeping two option lists consistent through a series compatibility table, and
 * forwards its own changes to the next updater in a chain. Subclasses name the changed list and
 * the dependent list, and say how the allowed dependent series follow from the ticked changed
 * options. UpdateList either rebuilds all dependents (null argument) or only unticks those that
 * have become forbidden. Each change is passed on, null after a rebuild and per item after an
 * untick, so one change can ripple through several lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Axis.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tools;

namespace Desktop.Axis.UI.Backend.PortfolioControllers.ListUpdater
{
    public abstract class UpdaterBase : IListUpdater
    {
        private readonly IListUpdater _listUpdater;

        protected UpdaterBase() : this(null)
        {
        }

        protected UpdaterBase(IListUpdater listUpdater)
        {
            // A null object here means the forwarding calls below never need a null check.
            _listUpdater = listUpdater ?? new NullUpdater();
        }

        public void UpdateList(PossibleOption modifiedOption)
        {
            if (IsCombinationListNull())
            {
                return;
            }

            // A null option means the whole changed list may have moved, so dependents are rebuilt
            // rather than trimmed.
            if (modifiedOption == null)
            {
                HandleAllChanged();
                return;
            }

            // When nothing on the changed side is ticked, single-item mode leaves the dependents
            // as they are; an empty list counts as nothing ticked.
            if (ChangedOptions.All(x => !x.IsChecked))
            {
                return;
            }

            // This only unticks: ticking a changed option never ticks a dependent in this mode,
            // and the modified option is not used beyond the null check.
            DeselectForbiddenDependentItems();
        }

        private void HandleAllChanged()
        {
            // Unlike single-item mode, nothing ticked here clears every dependent.
            if (ChangedOptions.All(option => !option.IsChecked))
            {
                UpdateDependents(false);
                return;
            }

            var _ = ChangedOptions.Select(option => option.Name)
                .Distinct()
                .Count();

            var alreadySelected = AlreadySelected();

            // In bulk mode every dependent the table allows is ticked and the rest are cleared.
            string[] allowedSeries = GetAllowedSeries();
            Dependents.ForEach(dependent => dependent.IsChecked = allowedSeries.Contains(dependent.Name));
            _listUpdater.UpdateList(null);
        }


        private void UpdateDependents(bool value)
        {
            Dependents.ForEach(dependent => dependent.IsChecked = value);

            _listUpdater.UpdateList(null);
        }

        protected IEnumerable<string> GetSelectedDependentNames()
        {
            return Dependents.Where(option => option.IsChecked).Select(option => option.Name);
        }

        protected abstract IReadOnlyList<PossibleOption> ChangedOptions { get; }
        protected abstract IReadOnlyList<PossibleOption> Dependents { get; }
        protected abstract bool IsCombinationListNull();
        protected abstract IEnumerable<string> AlreadySelected();
        protected abstract string[] GetAllowedSeries();
        protected abstract string[] GetAllowedSeries(PossibleOption modifiedOption);

        private void DeselectForbiddenDependentItems()
        {
            string[] allowedSeries = GetAllowedSeries();
            var itemsToDeselect = GetForbiddenDependentItems(allowedSeries);
            foreach (var item in itemsToDeselect)
            {
                item.IsChecked = false;
                // Each unticked dependent is forwarded as soon as it changes, so the next list is
                // trimmed once per removed item.
                _listUpdater.UpdateList(item);
            }
        }

        private IEnumerable<PossibleOption> GetForbiddenDependentItems(string[] allowedSeries)
        {
            return Dependents.Where(dependent => dependent.IsChecked && !allowedSeries.Contains(dependent.Name));
        }

        private sealed class NullUpdater : IListUpdater
        {
            public void UpdateList(PossibleOption modifiedOption)
            {
            }
        }
    }
}
