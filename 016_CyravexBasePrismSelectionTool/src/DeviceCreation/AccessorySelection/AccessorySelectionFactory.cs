/*
 * Maps an article to the accessory selection that matches its accessory type. The type is read
 * from the product service as the article property "AccessoryTypeSelectionEngine" and compared by
 * exact string in a switch. Several type ids share one selection class, and any unknown or empty
 * type falls through to EmptyAccessorySelection, so ProduceAccessorySelection never returns null.
 * HasAccessorySelection uses the same lookup to tell callers whether a type exists at all.
 */
using Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection.Specific.IoSystems;
using Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection.Specific.IoSystems.ET200SP;
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;


namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection
{
    public class AccessorySelectionFactory
    {
        private readonly ITstServiceWrapper _tstServiceWrapper;


        public AccessorySelectionFactory(ITstServiceWrapper tstServiceWrapper)
        {
            _tstServiceWrapper = tstServiceWrapper;
        }

        /// <summary>
        /// Wraps the bare article number in a new Article and delegates to the IArticle overload.
        /// </summary>
        public virtual IAccessorySelection ProduceAccessorySelection(string forArticleMlfb, Device device, Slot targetSlot)
        {
            var forArticle = new Article(forArticleMlfb);
            return ProduceAccessorySelection(forArticle, device, targetSlot);
        }

        public virtual IAccessorySelection ProduceAccessorySelection(IArticle forArticle, Device device, Slot? targetSlot)
        {
            var accessoryType = AccessoryType(forArticle);
          
            // Case-sensitive match: a type id that differs only in letter case goes to the default
            // branch.
            switch (accessoryType)
            {
                case "ET200SP_PotDis":
                    return new PotDisAccessorySelection(_tstServiceWrapper, forArticle, device, targetSlot, accessoryType);
                case "ET200SP_Ex_Powermodule":
                    return new PowerModuleAccessorySelection(_tstServiceWrapper, forArticle, device, targetSlot, accessoryType);
                case "ET200SP_Ex_ElectronicModule":
                    return new ExElectronicModuleAccessorySelection(_tstServiceWrapper, forArticle, device, targetSlot, accessoryType);
                case "ET200SP_BaseUnitCover_15mm":
                case "ET200SP_BaseUnitCover_20mm":
                case "ET200SP_BaseUnitCover_30mm":
                    return new BaseUnitCoverAccessorySelection(_tstServiceWrapper, forArticle, device, targetSlot, accessoryType);
                case "ET200SP_MotorStarter":
                case "ET200SP_MotorStarter_FailSafe":
                    return new MotorStarterAccessorySelection(_tstServiceWrapper, forArticle, device, targetSlot, accessoryType);
                case "ET200SP_InterfaceModule_St":
                case "ET200SP_InterfaceModule_Hs":
                case "ET200SP_InterfaceModule_Hf":
                case "ET200SP_InterfaceModule_Ha":
                case "ET200SP_InterfaceModule_Hf2Ba":
                case "ET200SP_InterfaceModule_StSr":
                case "ET200SP_InterfaceModule_HfBa":
                case "ET200MP_InterfaceModule_MfHf":
                case "ET200SP_InterfaceModule_Redundancy":
                case "ET200SP_InterfaceModule_Bundle":
                    return new InterfaceModuleAccessorySelection(_tstServiceWrapper, forArticle, device, targetSlot, accessoryType);
                
                // The empty selection receives the article and type but neither the device nor the
                // slot.
                default:
                    return new EmptyAccessorySelection(forArticle, accessoryType);
            }
        }

        /// <summary>
        /// True for any non-empty type, including types the switch sends to the empty default, so
        /// true here does not mean a specific selection class exists.
        /// </summary>
        public bool HasAccessorySelection(IArticle article)
        {
            return !string.IsNullOrEmpty(AccessoryType(article));
        }

        public bool HasAccessorySelection(string mlfb)
        {
            return !string.IsNullOrEmpty(AccessoryType(mlfb));
        }
        
        private string AccessoryType(IArticle? forArticle)
        {
            return AccessoryType(forArticle?.Mlfb ?? string.Empty);
        }

        /// <summary>
        /// Returns an empty string when the article number is null, empty or whitespace, when the
        /// product service is null, or when the property has no value; otherwise it returns the
        /// value's ToString result. Example: a blank mlfb gives an empty string without calling the
        /// service.
        /// </summary>
        private string AccessoryType(string mlfb)
        {
            return string.IsNullOrWhiteSpace(mlfb)
                ? string.Empty
                : _tstServiceWrapper.ProductService?.GetArticlePropertyValue(mlfb, "AccessoryTypeSelectionEngine")
                    ?.ToString() ?? string.Empty;
        }
    }
}
