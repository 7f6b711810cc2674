/*
 * Extends the engine's PageViewModel for accessory pages. Subclasses supply validity and text ids.
 * While the page is refreshed, the base turns the core's ModelChanged into a SelectionChanged
 * event.
 */
using System;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.ViewModels
{
    public abstract class AccessorySelectorPageViewModelBase : PageViewModel
    {
        protected AccessorySelectorPageViewModelBase(IUserSelectionConfiguratorCore core,
            UserSelectionConfiguratorComposition compositionModel,
            bool isNavigationAreaVisible = true,
            string textIdPrefix = null)
            : base(core, compositionModel, textIdPrefix)
        {
            // The property is getter-only, so this constructor value is the default that a
            // subclass override can replace.
            IsNavigationAreaVisible = isNavigationAreaVisible;
        }

        public event Action SelectionChanged;

        public virtual bool IsNavigationAreaVisible { get; }
        public abstract bool IsSelectionValid { get; }
        public abstract string PageTitleTextId { get; }
        public abstract string PageDescriptionTextId { get; }

        public override void Refresh()
        {
            // Removing first keeps exactly one subscription across repeated Refresh calls. Reset
            // removes it, so after Reset model changes no longer raise SelectionChanged.
            Core.ModelChanged -= OnModelChanged;
            base.Refresh();
            Core.ModelChanged += OnModelChanged;
        }

        public override void Reset()
        {
            Core.ModelChanged -= OnModelChanged;
            base.Reset();
        }
        
        private void OnModelChanged()
        {
            SelectionChanged?.Invoke();
        }
    }
}
