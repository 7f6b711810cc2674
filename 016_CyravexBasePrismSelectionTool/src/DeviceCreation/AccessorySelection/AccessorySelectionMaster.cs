/*
 * Base for the concrete accessory selections: it carries the device, article, optional target slot
 * and accessory type, and persists the user's choices. Choices are serialized from the first-level
 * view models to text, UTF-8 encoded and stored as Base64 under the accessory type key. They go
 * either onto a plugged module's properties or into the accessory type service's cached choice for
 * the device type, and restoring reads the same key back. Subclasses supply Result, the chosen
 * accessory articles, and ConfigureOptionsToPersist. The module commands bundle the Result article
 * numbers with the serialized selection.
 */
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel;
using System.Linq;
using System;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Logging;
using Cyravex.Base.SelectionEngine;
using Newtonsoft.Json;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Base.ValueObjects.ModuleAccessories;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model.Extensions;

using System.Text;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection
{
    internal abstract class AccessorySelectionMaster<TConfiguration, TPageReferrer> : TstSelectionMaster<TConfiguration, TPageReferrer>, IAccessorySelection
        where TConfiguration : AccessorySelectionConfiguration, new()
        where TPageReferrer : AccessorySelectionPageReferrer<TConfiguration>, new()
    {
        protected abstract void ConfigureOptionsToPersist(TConfiguration configuration);
        public abstract IEnumerable<Article> Result();

        public Device Device { get; set; }
        public IArticle? ForArticle { get; }
        public Slot? TargetSlot { get; }
        public string AccessoryType { get; }

        /// <summary>
        /// True only when a target slot is set and the module plugged into it lists this accessory
        /// type among its types in the accessory type service. It decides whether restore reads the
        /// module's stored properties or the global cache.
        /// </summary>
        public bool IsModifyingPluggedModule =>
                     TargetSlot != null
                     && HasModuleInSlotAccessoryType(TargetSlot.PluggedModule(TstServiceWrapper.SolutionGraph),
                                                     AccessoryType);

        protected AccessorySelectionMaster(ITstServiceWrapper tstServiceWrapper,
                                       IArticle? forArticle,
                                       Device device,
                                       Slot? targetSlot,
                                       string accessoryType) : base(tstServiceWrapper)
        {
            Device = device;
            ForArticle = forArticle;
            TargetSlot = targetSlot;
            AccessoryType = accessoryType;
        }

        /// <summary>
        /// Reverses CurrentSelectionAsBase64: Base64 to bytes, bytes to UTF-8 text, text to view
        /// models, which are then applied. Any exception, such as a FormatException for text that
        /// is not valid Base64, is logged and swallowed, so callers never see it.
        /// </summary>
        public void RestorePreviousSelection(string selectionAsBase64)
        {
            try
            {
                var bytes = Convert.FromBase64String(selectionAsBase64);
                var decoded = Encoding.UTF8.GetString(bytes);
                var forViewModels = DeserializeViewModels(decoded);
                ApplyChangedViewModels(forViewModels);

                 forViewModels = DeserializeViewModels(decoded);
                ApplyChangedViewModels(forViewModels);
            }
            catch (Exception e)
            {
                GLog.Error(this,e);
            }
        }

        /// <summary>
        /// Serializes only first-level view models whose CanBePersisted is true, so other options
        /// are never restored later.
        /// </summary>
        public string CurrentSelectionAsBase64()
        {
            var serialized = SerializeViewModels(FirstLevelViewModels.Where(vm=>vm.CanBePersisted));
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(serialized));
        }

        /// <summary>
        /// Copies the master's context into the configuration before FilterSelectionByContext,
        /// which reads AccessoryType and the device type.
        /// </summary>
        protected override void InitializeConfigurationInternal(TConfiguration configuration,
                                                                ITstServiceWrapper serviceWrapper)
        {
            configuration.Init(Device, ForArticle, TargetSlot, AccessoryType, TstServiceWrapper);
            configuration.FilterSelectionByContext();
        }

        #region Initialisation

        /// <summary>
        /// ConfigureOptionsToPersist runs only after the base step has returned.
        /// </summary>
        protected override void InitializeConfiguration(TConfiguration configuration)
        {
            base.InitializeConfiguration(configuration);

            ConfigureOptionsToPersist(configuration);
        }

        public void Init(IOptionViewModelFactory optionViewModelFactory)
        {
            Start(optionViewModelFactory);
        }

        #endregion Initialisation

        /// <summary>
        /// A plugged module's own stored selection takes precedence; the cached choice for the
        /// device type is used only when no matching module sits in the target slot.
        /// </summary>
        public void RestorePreviousSelection()
        {
            if (IsModifyingPluggedModule)
            {
                RestoreSelectionFromSelectedModule();
                return;
            }

            RestoreSelectionFromGlobal();
        }

        /// <summary>
        /// Reads the serialized selection stored under the accessory type key in the cached choice
        /// for this device type. No choice, no properties or no such key leaves the options
        /// unchanged.
        /// </summary>
        private void RestoreSelectionFromGlobal()
        {
            var existingChoice = TstServiceWrapper.AccessoryTypeService.GetExistingAccessoryChoice(AccessoryType, Device.DeviceTypeId);
            if (existingChoice?.Properties?.Any() != true)
            {
                return;
            }

            if (existingChoice.Properties.TryGetValue(AccessoryType, out var serializedSelection))
            {
                RestorePreviousSelection(serializedSelection);
            }
        }

        /// <summary>
        /// Looks up the plugged module again and repeats the type check before reading the property
        /// named after the accessory type; a null property value means nothing is restored.
        /// </summary>
        private void RestoreSelectionFromSelectedModule()
        {
            var module = TargetSlot.PluggedModule(TstServiceWrapper.SolutionGraph);
            if (module == null || !HasModuleInSlotAccessoryType(module, AccessoryType))
            {
                return;
            }

            var serializedSelection = module.GetProperty(AccessoryType)?.ToString();
            if (serializedSelection is not null)
            {
                RestorePreviousSelection(serializedSelection);
            }
        }


        /// <summary>
        /// A module with no article number counts as not having the type; otherwise the service's
        /// type list for that single article number must contain the exact id.
        /// </summary>
        private bool HasModuleInSlotAccessoryType(IArticle? module, string accessoryType)
        {
            if (string.IsNullOrEmpty(module?.Mlfb))
            {
                return false;
            }

            return TstServiceWrapper.AccessoryTypeService.GetAccessoriesTypes(new[] { module.Mlfb }).Contains(accessoryType);
        }

        /// <summary>
        /// Builds a command that creates one instance (Multiplier 1) of the given article in
        /// TargetSlot, which may be null. The command carries the chosen accessory article numbers
        /// and the serialized selection under the accessory type key, the key that
        /// RestoreSelectionFromSelectedModule reads.
        /// </summary>
        public CreateModuleCommand CreateModuleCommand(string mlfb)
        {
            var command = new CreateModuleCommand();
            var articleMetaInfo = new ArticleMetaInfo
            {
                Mlfb = mlfb,
                Properties = new Dictionary<string, object>
                {
                    { AccessoryType, CurrentSelectionAsBase64() }
                },
                Multiplier = 1,
                Accessories = ResultMlfbs()
            };

            command.ArticleMetaInfos.Add(articleMetaInfo);
            command.Slot = TargetSlot;

            return command;
        }

        /// <summary>
        /// Returns null when there is no target slot. Otherwise one entry pairs the plugged module
        /// with the current accessory article numbers and the serialized selection under the
        /// accessory type key.
        /// </summary>
        public ReplaceAccessoriesCommand ReplaceAccessoriesForPluggedModuleCommand(Device forDevice)
        {
            if (TargetSlot == null)
            {
                return null;
            }

            var command = new ReplaceAccessoriesCommand();

            var moduleAccessories = new Dictionary<string, string>
            {
                { AccessoryType, CurrentSelectionAsBase64() }
            };
            var pluggedModule = TargetSlot.PluggedModule(TstServiceWrapper.SolutionGraph);
            
            var moduleAccessoriesStructure = new ModuleAccessories
            {
                Accessories = ResultMlfbs(),
                Target = pluggedModule,
                Properties = moduleAccessories
            };

            command.Accessories.Add(moduleAccessoriesStructure);

            if (!command.Accessories.Any())
            {
                return null;
            }

            command.Device = forDevice;

            return command;
        }

        /// <summary>
        /// Calls Result again on every use, so each command gets a freshly built list.
        /// </summary>
        private List<string> ResultMlfbs()
        {
            return Result().Select(a => a.Mlfb).ToList();
        }


        /// <summary>
        /// Updates the cached choice in place: the catalog list becomes only ForArticle's number,
        /// so ForArticle must not be null here, and the group id is cleared.
        /// </summary>
        public void SendAccessoryChoiceToAccessoryTypeService()
        {
            var choice = GetOrCreateAccessoryChoice();

            choice.CatalogMlfbs = new List<string> { ForArticle.Mlfb };
            choice.SelectedGroupId = string.Empty;
            // Select is deferred: AccessoryMlfbs holds a query, and Result is called again each
            // time a consumer enumerates it.
            choice.AccessoryMlfbs = Result().Select(a => a.Mlfb);

            choice.Properties[AccessoryType] = CurrentSelectionAsBase64();
        }
        
        /// <summary>
        /// The default keeps the cached selection; subclasses override it to return UseSpecific or
        /// OpenConfigurator for particular cached items.
        /// </summary>
        public virtual AccessorySelectionContextAction ResolveActionForCachedSelection(AccessoriesSelectionItem cachedSelection)
        {
            return AccessorySelectionContextAction.UseCached();
        }

        /// <summary>
        /// When the product property "DontCacheAccessoriesSelection" for the accessory type is true
        /// (default false), the existing choice is ignored, so each call creates a new item and
        /// adds it to the service. Otherwise a new item is added only when none exists yet.
        /// </summary>
        private AccessoriesSelectionItem GetOrCreateAccessoryChoice()
        {
            var choice = TstServiceWrapper.AccessoryTypeService.GetExistingAccessoryChoice(AccessoryType, Device.DeviceTypeId);
            
            if (TstServiceWrapper.ProductService.GetPropertyValueById(AccessoryType, "DontCacheAccessoriesSelection", false).AsBool())
            {
                choice = null;
            }

            if (choice == null)
            {
                choice = new AccessoriesSelectionItem(AccessoryType, Device.DeviceTypeId);
                TstServiceWrapper.AccessoryTypeService.AddAccessoriesSelection (choice);
            }

            return choice;
        }
    }
}
