/*
 * Wraps one repair step, either a plain action or a function that produces a popup to show. Repair
 * always runs RepairInternal first, then the popup function if one was given, and returns that
 * popup in a RepairActionResult.
 */
using System;
using JetBrains.Annotations;

namespace Cyravex.Base.Prism.SelectionTool.Services
{
    /// <summary>
    /// Aktion, die beim Beheben von Problemen ausgeführt wird.
    /// </summary>
    internal class RepairAction
    {

        private readonly Action _action;
        private readonly Func<PopupToShow> _popupRepairFunction;


        /// <summary>
        /// Leaves both fields null, so subclasses supply their behaviour by overriding
        /// RepairInternal.
        /// </summary>
        protected RepairAction()
        {
            
        }

        public RepairAction([NotNull] Action action)
        {
            this._action = action;
        }

        public RepairAction([NotNull] Func<PopupToShow> popupRepairFunction)
        {
            _popupRepairFunction = popupRepairFunction;
        }

        /// <summary>
        /// Führt die Aktion aus.
        /// </summary>
        public RepairActionResult Repair()
        {
            RepairInternal();
            PopupToShow popupToShow = null;
            // Instances built from an action have no popup function, so their result carries a
            // null popup.
            if (_popupRepairFunction != null)
            {
                popupToShow = _popupRepairFunction.Invoke();
            }

            return new RepairActionResult(popupToShow);
        }

        protected virtual void RepairInternal()
        {
            // The null check covers popup-based instances, which have no action.
            _action?.Invoke();
        }
    }
}
