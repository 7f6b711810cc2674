/*
 * Accessory selection for an article in a target slot: it saves and restores its choice as a
 * Base64 string, returns the chosen articles, and builds commands to replace a plugged module's
 * accessories or to create a module.
 */
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel;
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.ValueObjects.ModuleAccessories;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionEngine.Core;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection
{
    public interface IAccessorySelection : IMaster
    {
        public string AccessoryType { get; }
        public IArticle ForArticle { get; }
        public Slot TargetSlot { get; }
        public bool IsModifyingPluggedModule { get; }

        /// <summary>
        /// This overload restores from a given Base64 string, such as one produced by
        /// CurrentSelectionAsBase64; the overload below takes no argument.
        /// </summary>
        public void RestorePreviousSelection(string selectionAsBase64);
        public void RestorePreviousSelection();
        public string CurrentSelectionAsBase64();
        public IEnumerable<Article> Result();

        public void Init(IOptionViewModelFactory optionViewModelFactory);

        public ReplaceAccessoriesCommand ReplaceAccessoriesForPluggedModuleCommand(Device forDevice);
        public CreateModuleCommand CreateModuleCommand(string mlfb);

        void SendAccessoryChoiceToAccessoryTypeService();
        /// <summary>
        /// Turns a cached selection item into an AccessorySelectionContextAction.
        /// </summary>
        AccessorySelectionContextAction ResolveActionForCachedSelection(AccessoriesSelectionItem cachedSelection);
    }
}
