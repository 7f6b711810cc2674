/*
 * Keeps a license option in step with an axis count from the configuration context and with the
 * order numbers it produces. Choices whose Value is longer than three characters each get their
 * own order number keyed "EcolLicense.{option id}.{choice id}", while a shorter selected Value
 * becomes an article part of the option's own order number. ParseEvaluateOption reads the
 * selection back from those order numbers, PostEvaluateOption trims the enabled choices and then
 * adds or strips per-choice order numbers, and ParseSecondaryOrderNumber builds one per-choice
 * order number from an order string and quantity.
 */
using Siemens.Sizer.ConfigurationEngineInterface;
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.Infrastructure.ConfigurationEngine.DataObject;
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Def;
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Enum;
using Shared.Common.Infrastructure.ConfigurationEngine.Interface;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Extension.S220
{
    internal sealed class ControlUnitEcolLicense : IOptionExtension
    {
        /// <summary>
        /// Caps the count read from the context, and is also the index gap between the two groups
        /// of choices UpdateChoices disables, so choice i pairs with choice i + 9.
        /// </summary>
        private const int MaxLicenseCount = 9;

        public string Id { get; } = "S220.ControlUnitEcolLicense";

        public IEnumerable<string> DependsOnOptionIds { get; } = Array.Empty<string>();

        public bool OptionVisible(IInputConfigData inputConfig, IActualConfigData actualConfig)
        {
            return true;
        }

        /// <summary>
        /// Restores the selection: the first enabled order-number choice whose per-choice order
        /// number carries an article part equal to the choice's Value becomes Selected; if none
        /// matches, Selected is left as it was.
        /// </summary>
        public void ParseEvaluateOption(IInputConfigData inputConfig, IActualConfigData actualConfig,
            IOptionData optionData)
        {
            foreach (ChoiceDef c in optionData.EnabledChoices().Where(c =>
                !string.IsNullOrEmpty(c.Value) && ControlUnitEcolLicense.IsOrderNumber(c)).ToArray())
            {
                var fakeOrderNumberId = ControlUnitEcolLicense.CreateFakeOrderNumberId(optionData.Option, c);
                IOrderNumberData fakeOrderNumber = actualConfig.OrderNumbers.GetOrderNumber(fakeOrderNumberId);
                var fakeOption = ControlUnitEcolLicense.CreateFakeOptionDef(optionData.Option.Id);

                // A missing order number or article part makes the comparison false instead of
                // throwing.
                if (fakeOrderNumber?.GetArticlePart(fakeOption)?.Value == c.Value)
                {
                    optionData.Selected = c;
                    break;
                }
            }
        }

        public void PostEvaluateOption(IInputConfigData inputConfig, IActualConfigData actualConfig,
            IOptionData optionData, IPostEvaluateOptionConfig postEvaluateOptionConfig)
        {
            // Set false because this method edits the order numbers itself below.
            postEvaluateOptionConfig.UpdateOrderNumberData = false;
            // Runs first so the order numbers below follow the selection after it has been moved
            // off any disabled choice.
            ControlUnitEcolLicense.UpdateChoices(inputConfig, optionData);

            // Walks all choices, enabled or not, so a disabled order-number choice still has its
            // article part removed.
            ChoiceDef[] validChoices = optionData.Option.Choices.Where(c => !string.IsNullOrEmpty(c.Value)).ToArray();
            IArticlePart articlePart = null;
            foreach (ChoiceDef c in validChoices)
            {
                if (c.Id == optionData.Selected?.Id)
                {
                    if (ControlUnitEcolLicense.IsOrderNumber(c))
                    {
                        ControlUnitEcolLicense.AddOrderNumbers(c, inputConfig, actualConfig, optionData);
                    }
                    else
                    {
                        articlePart = new ArticlePart(c, inputConfig.TranslationHelper);
                    }
                }
                else if (ControlUnitEcolLicense.IsOrderNumber(c))
                {
                    ControlUnitEcolLicense.RemoveOrderNumbers(c, actualConfig, optionData);
                }
            }

            // articlePart is still null when the selected choice is an order-number choice or
            // nothing is selected; the option's own order number must exist, since the result is
            // used without a null check.
            actualConfig.OrderNumbers.GetOrderNumber(optionData.Option.OrderNumber.Id)
                .AddArticlePart(optionData.Option, articlePart);
        }

        /// <summary>
        /// Disables choices by the context count, then moves a selection that landed on a disabled
        /// choice. Example: a count of 3 disables choices 0, 1, 10, 2 and 11; a count of 12 is
        /// capped to 9 and disables 0 to 8 and 10 to 17, so Choices then needs at least 18 entries.
        /// </summary>
        private static void UpdateChoices(IInputConfigData inputConfig, IOptionData optionData)
        {
            // The cast needs ContextDictionary to be a Dictionary<string, object> and a stored
            // value to be a boxed int; a missing key yields null, which becomes 0 below.
            int? necessaryCount = (int?)((Dictionary<string, object>)inputConfig.ConfigContext.ContextDictionary)
                .GetValueOrDefault(ConfigContextList.NumberOfNecessaryAxisExtension);
            var availableCount = Math.Min(necessaryCount ?? 0, MaxLicenseCount);

            if (availableCount <= 0)
            {
                return;
            }

            optionData.DisableChoice(optionData.Option.Choices[0]);
            for (var i = 1; i < availableCount; i++)
            {
                optionData.DisableChoice(optionData.Option.Choices[i]);
                optionData.DisableChoice(optionData.Option.Choices[i + MaxLicenseCount]);
            }

            if (optionData.Selected != null &&
                !optionData.EnabledChoices().Any(x => x.Id == optionData.Selected.Id))
            {
                // Selected is not null here, so IsOrderNumber can read choice.Value.
                var isOrderNumber = ControlUnitEcolLicense.IsOrderNumber(optionData.Selected);

                // Keeps the kind of the old selection: an order-number choice is replaced by the
                // first enabled order-number choice, any other by the first enabled choice, and
                // Selected becomes null if none exists.
                optionData.Selected = isOrderNumber
                    ? optionData.EnabledChoices().FirstOrDefault(ControlUnitEcolLicense.IsOrderNumber)
                    : optionData.EnabledChoices().FirstOrDefault();
            }
        }

        /// <summary>
        /// Gets or creates the per-choice order number and adds the choice as its article part; a
        /// new one takes the choice's Quantity and is registered through SetOrderNumber, while an
        /// existing one keeps its quantity.
        /// </summary>
        private static void AddOrderNumbers(ChoiceDef choice, IInputConfigData inputConfig,
            IActualConfigData actualConfig, IOptionData optionData)
        {
            var fakeOrderNumberId = ControlUnitEcolLicense.CreateFakeOrderNumberId(optionData.Option, choice);
            IOrderNumberData fakeOrderNumber = actualConfig.OrderNumbers.GetOrderNumber(fakeOrderNumberId);
            OptionDef fakeOption = ControlUnitEcolLicense.CreateFakeOptionDef(optionData.Option.Id);

            if (fakeOrderNumber == null)
            {
                fakeOrderNumber = new OrderNumberData(
                    ControlUnitEcolLicense.CreateFakeOrderNumberDef(fakeOrderNumberId, fakeOption),
                    choice.Quantity);
                actualConfig.OrderNumbers.SetOrderNumber(fakeOrderNumber);
            }

            IArticlePart articlePart = new ArticlePart(choice, inputConfig.TranslationHelper);
            fakeOrderNumber.AddArticlePart(fakeOption, articlePart);
        }

        /// <summary>
        /// Removes the choice's article part from its per-choice order number when that exists; the
        /// order number itself stays in actualConfig.
        /// </summary>
        private static void RemoveOrderNumbers(ChoiceDef choice, IActualConfigData actualConfig,
            IOptionData optionData)
        {
            var fakeOrderNumberId = ControlUnitEcolLicense.CreateFakeOrderNumberId(optionData.Option, choice);
            IOrderNumberData fakeOrderNumber = actualConfig.OrderNumbers.GetOrderNumber(fakeOrderNumberId);
            OptionDef fakeOption = ControlUnitEcolLicense.CreateFakeOptionDef(optionData.Option.Id);

            if (fakeOrderNumber == null)
            {
                return;
            }

            fakeOrderNumber.RemoveArticlePart(fakeOption);
        }

        public void PostEvaluateConfiguration(IInputConfigData inputConfig, IActualConfigData actualConfig)
        {
        }

        /// <summary>
        /// Returns a new per-choice order number for the first choice, across options extended by
        /// this Id, whose Value and Quantity both match; the result is not registered in
        /// actualConfig, and null means no match.
        /// </summary>
        public IOrderNumberData ParseSecondaryOrderNumber(IInputConfigData inputConfig,
            IActualConfigData actualConfig, IOrderNumberWithQuantity secondaryOrderNumber)
        {
            foreach (OptionDef option in actualConfig.ConfigDef.GetExtendedOptions(this.Id))
            {
                foreach (ChoiceDef choice in option.Choices)
                {
                    if (choice.Value == secondaryOrderNumber.OrderNumber &&
                        choice.Quantity == secondaryOrderNumber.Quantity)
                    {
                        var fakeOrderNumberId = ControlUnitEcolLicense.CreateFakeOrderNumberId(option, choice);
                        OptionDef fakeOption = ControlUnitEcolLicense.CreateFakeOptionDef(option.Id);
                        IOrderNumberData fakeOrderNumber = new OrderNumberData(
                            ControlUnitEcolLicense.CreateFakeOrderNumberDef(fakeOrderNumberId, fakeOption),
                            choice.Quantity);
                        IArticlePart articlePart = new ArticlePart(choice, inputConfig.TranslationHelper);
                        fakeOrderNumber.AddArticlePart(fakeOption, articlePart);

                        return fakeOrderNumber;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// A null Value makes the comparison false, so such a choice is not treated as an order
        /// number.
        /// </summary>
        private static bool IsOrderNumber(ChoiceDef choice)
        {
            return choice.Value?.Length > 3;
        }

        private static OptionDef CreateFakeOptionDef(string id)
        {
            return new OptionDef(id, OutputType.Digit, null, RenderType.Combobox, false, null,
                new List<ConditionDef>(), new List<ChoiceDef>(), new List<IOptionExtension>(), null, null, -1,
                false);
        }

        private static OrderNumberDef CreateFakeOrderNumberDef(string id, OptionDef option)
        {
            OrderNumberDef orderNumberDef = new OrderNumberDef(id, false, OrderNumberType.MLFB, null, -1);
            orderNumberDef.Options.Add(option);

            return orderNumberDef;
        }

        /// <summary>
        /// Example: option id "A" and choice id "B" give "EcolLicense.A.B", the same key every
        /// method builds for that pair.
        /// </summary>
        private static string CreateFakeOrderNumberId(OptionDef option, ChoiceDef choice)
        {
            return $"EcolLicense.{option.Id}.{choice.Id}";
        }
    }
}
