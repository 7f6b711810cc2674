/*
 * Do-nothing implementation of IAccessorySelection that the factory returns for articles whose
 * accessory type has no specific selection class, so callers can treat every article alike. It has
 * an empty page collection, an empty Result and an empty serialized selection, and its restore,
 * init, start and send methods do nothing. IsModifyingPluggedModule is always false,
 * ResolveActionForCachedSelection returns UseCached, and TargetSlot is never assigned, so it stays
 * null.
 */
using Cyravex.SelectionEngine.Core.Pages;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.ValueObjects.ModuleAccessories;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionEngine.Core;


namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection
{
    internal class EmptyAccessorySelection : IAccessorySelection
    {
        public IPageCollection PageCollection { get; } = new PageCollection();
        public bool IsModifyingPluggedModule => false;
        public string AccessoryType { get; }
        public IArticle? ForArticle { get; }
        public Slot TargetSlot { get; }
        
        
        public EmptyAccessorySelection(IArticle forArticle, string identifier)
        {
            ForArticle = forArticle;
            AccessoryType = identifier;
        }
        
        public void RestorePreviousSelection(string selectionAsBase64)
        {
        }

        public void RestorePreviousSelection()
        {
        }

        public string CurrentSelectionAsBase64()
        {
            return string.Empty;
        }

        public IEnumerable<Article> Result()
        {
            return Enumerable.Empty<Article>();
        }

        public void Init(IOptionViewModelFactory optionViewModelFactory)
        {
        }

        /// <summary>
        /// Both command methods return null rather than a command, so callers must handle null.
        /// </summary>
        public ReplaceAccessoriesCommand? ReplaceAccessoriesForPluggedModuleCommand(Device forDevice)
        {
            return null;
        }
        
        public void SendAccessoryChoiceToAccessoryTypeService()
        {
        }

        public AccessorySelectionContextAction ResolveActionForCachedSelection(AccessoriesSelectionItem cachedSelection)
        {
            return AccessorySelectionContextAction.UseCached();
        }

        public void ApplyChangedViewModels(IEnumerable<IOptionViewModel> forViewModels)
        {
        }

        public string SerializeViewModels(IEnumerable<IOptionViewModel> viewModels)
        {
            return string.Empty;
        }

        public IEnumerable<IOptionViewModel> DeserializeViewModels(string serialized)
        {
            // yield break makes an empty sequence rather than null.
            yield break;
        }

        public void Start(IOptionViewModelFactory viewModelFactory)
        {
        }

        public CreateModuleCommand CreateModuleCommand(string mlfb)
        {
            return null;
        }
    }
}
