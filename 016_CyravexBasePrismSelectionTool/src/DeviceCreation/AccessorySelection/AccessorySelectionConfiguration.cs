/*
 * Holds the context that an accessory selection works in: the device, the article being equipped,
 * an optional target slot and the accessory type id. It also offers helpers that derived
 * configurations use to build their options. Init must run before anything reads DeviceType,
 * because DeviceType reads Device directly and throws while Device is still null. ShowInfoOption
 * is one instance per configuration, and the page referrer hands it to every page it builds.
 */
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.SingleSelection;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Annotations;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Base.SelectionEngine;
using Cyravex.Base.SelectionEngine.Options;
using Cyravex.Business.Model;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection;

using System.Collections.Generic;


namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection
{
    internal abstract class AccessorySelectionConfiguration : BaseTstConfiguration
    {
        internal delegate void PropertyChangedEventHandler();

        public Device Device { get;internal set; }
        public string DeviceType { get => Device.DeviceTypeId; }
        public IArticle? ForArticle { get;internal set; }
        [CanBeNull] public Slot? TargetSlot { get;internal set; }
        public string AccessoryType { get;internal set; }

        /// <summary>
        /// Hands the service wrapper to the base Init, then stores the context values; forArticle
        /// and targetSlot may be null.
        /// </summary>
        public virtual void Init(Device device, IArticle? forArticle, [CanBeNull] Slot? targetSlot, string accessoryType, ITstServiceWrapper tstServiceWrapper)
        {
            base.Init(tstServiceWrapper);

            Device = device;
            ForArticle = forArticle;
            TargetSlot = targetSlot;
            AccessoryType = accessoryType;
        }

        /// <summary>
        /// Looks up the cached choice for this accessory type and device type and empties its
        /// property bag, which is where serialized selections are kept under the accessory type
        /// key. A missing choice or bag is skipped, and overrides can replace this step.
        /// </summary>
        internal virtual void FilterSelectionByContext()
        {
            var existingChoice = TstServiceWrapper.AccessoryTypeService.GetExistingAccessoryChoice (AccessoryType, DeviceType);
            existingChoice?.Properties?.Clear();
        }
        /// <summary>
        /// Builds a radio-button group with one entry per option id: the label is the localized
        /// text for the id, DisplayName keeps the raw id, and any change to an entry's IsSelected
        /// calls updateSelection. An empty sequence yields a group with no entries.
        /// </summary>
        internal SingleSelectionListOption<SelectableStringOption> CreateRadioButtonSelection(IEnumerable<string> options, PropertyChangedEventHandler updateSelection, string displayName = "")
        {
            var listOption = new ListOption<SelectableStringOption>("");
         
            foreach (var option in options)
            {
                var selectableOption = new SelectableStringOption(TstServiceWrapper.ProgramTextProvider.GetText(option))
                {
                    DisplayName = option
                };

                selectableOption.IsSelected.PropertyChanged += (_, _) => updateSelection();
                listOption.Add(selectableOption);
            }

            return listOption.AsRadioButtons(x => x.IsSelected, displayName);
        }

        public BoolOption ShowInfoOption { get; } = new();
    }
}
