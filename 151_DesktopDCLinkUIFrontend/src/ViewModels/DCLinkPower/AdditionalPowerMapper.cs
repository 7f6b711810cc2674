/*
 * Converts additional power entries between the domain list and the editable view-model list, in
 * both directions. MapToViewModel wraps each entry's description and power values in editable
 * wrappers and sets deletability by position. MapFromViewModel rebuilds domain entries and folds
 * the view model's validity flags into one. Both methods hold no state and reject a null list with
 * InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.DCLink.DomainModel;

namespace Desktop.DCLink.UI.Frontend.ViewModels.DCLinkPower
{
    public static class AdditionalPowerMapper
    {
        /// <summary>
        /// Entries keep their input order, and an empty list yields an empty result.
        /// </summary>
        public static List<AdditionalPowerViewModel> MapToViewModel(List<AdditionalPower> additionalPowers)
        {
            if (additionalPowers == null)
            {
                throw new InvalidOperationException("additionalPowers is null in AdditionalPowerMapper.");
            }

            var viewModelList = new List<AdditionalPowerViewModel>();

            for (int i = 0; i < additionalPowers.Count; i++)
            {
                // The view model is keyed by the domain Id, which MapFromViewModel reads back as
                // Index. Every entry except the last is deletable: with three entries, indexes 0
                // and 1 get true and index 2 gets false. A missing ContinuousPower gives a null
                // value and a significance of 3.
                viewModelList.Add(new AdditionalPowerViewModel(additionalPowers[i].Id)
                {
                    Deletable = i != additionalPowers.Count - 1,
                    Description = new EditableString(additionalPowers[i].Description, true),
                    ContinuousPower = new NullablePinnableDouble(additionalPowers[i].ContinuousPower?.Value, true) 
                                      { Significance = additionalPowers[i].ContinuousPower?.SigDigits ?? 3},
                    MaxPower = new NullablePinnableDouble(additionalPowers[i].MaxPower?.Value, true) 
                               { Significance = additionalPowers[i].ContinuousPower?.SigDigits ?? 3}
                });
            }

            return viewModelList;
        }

        /// <summary>
        /// Output order matches input order, and IsValid is true only when the entry, its maximum
        /// power and its continuous power are all valid.
        /// </summary>
        public static List<AdditionalPower> MapFromViewModel(List<AdditionalPowerViewModel> additionalPowers)
        {
            if (additionalPowers == null)
            {
                throw new InvalidOperationException("additionalPowers is null in AdditionalPowerMapper.");
            }

            var modelList = new List<AdditionalPower>();

            foreach (var additionalPower in additionalPowers)
            {
                // A null power value maps to a null SZDouble rather than zero, so an empty field
                // stays empty in the model.
                modelList.Add(new AdditionalPower
                {
                    Id = additionalPower.Index,
                    Description = additionalPower.Description?.Value,
                    ContinuousPower = additionalPower.ContinuousPower.Value is null
                        ? null
                        : new Siemens.Sizer.Significance.SZDouble(additionalPower.ContinuousPower.Value.Value, additionalPower.ContinuousPower.Significance),
                    MaxPower = additionalPower.MaxPower.Value is null
                        ? null
                        : new Siemens.Sizer.Significance.SZDouble(additionalPower.MaxPower.Value.Value, additionalPower.ContinuousPower.Significance),
                    IsValid = additionalPower.IsValid && additionalPower.IsMaxPowerValid && additionalPower.IsContinuousPowerValid
                });
            }

            return modelList;
        }
    }
}
