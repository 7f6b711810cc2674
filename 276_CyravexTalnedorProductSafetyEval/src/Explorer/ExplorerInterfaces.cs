/*
 * Declares the contracts between the explorer and its wizards. ISafetyEvaluationExplorer exposes
 * the Root and the collection, selection, listener registration, wizard starts, saving, import and
 * export, and load and update events. Each internal wizard interface returns a dialog view model
 * for a new area, or for a function in a given root and area.
 */
using System;
using System.Collections.Generic;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.ViewModels;


namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer
{
    internal interface ISafetyAreaWizard
    {
        NewSafetyAreaDialogViewModel GetNewSafetyArea();
    }

    public interface ISafetyEvaluationExplorer
    {
        Root Root { get; }
        IVdmaCollection VdmaCollection { get; }
        bool TrackAutoRemoveChanges { get; set; }

        void Register(ISelectionListener listener);
        void RegisterModule(PluginModule module);
        /// <summary>
        /// Select is overloaded per model type, so the overload is chosen at compile time from the
        /// argument's static type.
        /// </summary>
        void Select(Area area);
        void Select(Function function);
        void Select(Group group);
        void Select(TwoChannelGroup group);
        void StartFunctionWizard(Area area);
        void StartSafetyAreaWizard();
        void Unregister(ISelectionListener listener);
        void Updated();

        event EventHandler OnLoaded;
        event EventHandler OnUpdated;
        void Save();
        bool SafexpertExport(IEnumerable<Area> areasToExport, IEnumerable<Function> functionsToExport);
        bool ShowSafexpertExport();
        bool ShowSafexpertImport();
        void ShowViolations();
    }

    internal interface ISafetyFunctionWizard
    {
        NewFunctionDialogViewModel GetNewSafetyFunction(Root root, Area area);
    }
}
