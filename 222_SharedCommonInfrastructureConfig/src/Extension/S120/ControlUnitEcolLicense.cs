/*
 * Handles an option whose choices are either short codes, which become an article part of the
 * option's own order number, or longer values, which are kept as separate order-number entries
 * with ids of the form "EcolLicense.<optionId>.<choiceId>". ParseSecondaryOrderNumber turns an
 * incoming secondary order number into such an entry by matching it against choice values.
 * ParseEvaluateOption reads those entries back to select the matching choice. PostEvaluateOption
 * writes the current selection out again. All three paths rebuild the entry id and its one-option
 * definition with the same helpers, so every lookup relies on those helpers staying consistent.
 */
using System.Collections.Generic;

using Shared.Common.Infrastructure.ConfigurationEngine.DataObject;
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Def;
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Enum;
using Shared.Common.Infrastructure.ConfigurationEngine.Interface;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Extension.S120
{
    /// <summary>
    /// CU320-2 eCoL license extension:
    /// When selecting optionally available order numbers in an option, they shall just be added as additional configuration.
    /// From sales perspective it is part of the control unit configuration, but technically it is merged into a order number.
    /// (This is recommended practice to create client extensions when the order number of the extension is unknown .)
    /// </summary>
    class ControlUnitEcolLicense : IOptionExtension
    {
        /// <summary>
        /// Interface identification
        /// </summary>
        public string Id { get; } = "S120.ControlUnitEcolLicense";

        /// <summary>
        /// Part ArticlePartnumbers: Dependent option identifier list.
        /// </summary>
        public IEnumerable<string> DependsOnOptionIds { get; } = new List<string>(); // No dependent options for order number extensions

        /// <summary>
        /// Part ArticlePartnumbers: Check if option is visible for current configuration state.
        /// </summary>
        public bool OptionVisible(IInputConfigData inputConfig, IActualConfigData actualConfig) => true;

        /// <summary>
        /// Part ArticlePartnumbers: Query for all secondary order numbers that this extension can process.
        /// </summary>
        public IOrderNumberData? ParseSecondaryOrderNumber(IInputConfigData inputConfig, IActualConfigData actualConfig, Siemens.Sizer.ConfigurationEngineInterface.IOrderNumberWithQuantity secondaryOrderNumber)
        {
            // Only options whose definition lists this extension's Id are searched, and the first
            // choice whose Value equals the secondary order number wins.
            foreach (OptionDef option in actualConfig.ConfigDef.GetExtendedOptions(Id))
            {
                foreach (ChoiceDef choice in option.Choices)
                {
                    if (choice.Value == secondaryOrderNumber.OrderNumber)
                    {
                        string fakeId = CreateFakeOrderNumberId(option, choice);
                        OptionDef fakeOption = CreateFakeOptionDef(option.Id);
                        // The entry's definition holds only the one-option definition, so the
                        // entry carries exactly one article part, which is added next.
                        OrderNumberData fakeOrderNumberData = new OrderNumberData(CreateFakeOrderNumberDef(fakeId, fakeOption), -1);
                        // The article part wraps the matched choice itself, so ParseEvaluateOption
                        // can later compare its Value with the choice's Value.
                        ArticlePart fakeArticlePart = new ArticlePart(choice, inputConfig.TranslationHelper);
                        fakeOrderNumberData.AddArticlePart(fakeOption, fakeArticlePart);
                        return fakeOrderNumberData;
                    }
                }
            }
            // Null tells the caller that no extended option has a choice with this value.
            return null;
        }

        /// <summary>
        /// Part times: Option calculations (default, selected)
        /// </summary>
        public void ParseEvaluateOption(IInputConfigData inputConfig, IActualConfigData actualConfig, IOptionData optionData)
        {
            foreach (ChoiceDef choice in optionData.EnabledChoices())
            {
                // Only non-empty values longer than three characters are looked up as separate
                // entries; short codes are not handled here.
                if (!string.IsNullOrEmpty(choice.Value) && IsOrderNumber(choice))
                {
                    string fakeId = CreateFakeOrderNumberId(optionData.Option, choice);
                    IOrderNumberData? fakeOrderNumberData = actualConfig.OrderNumbers.GetOrderNumber(fakeId);
                    OptionDef fakeOption = CreateFakeOptionDef(optionData.Option.Id);
                    // The null-conditional chain turns a missing entry or a missing article part
                    // into "no match". If several choices match, the last one enumerated ends up
                    // selected.
                    if (fakeOrderNumberData?.GetArticlePart(fakeOption)?.Value == choice.Value)
                    {
                        optionData.Selected = choice;
                    }
                }
            }
        }

        /// <summary>
        /// Part times: Option calculations (selected)
        /// </summary>
        public void PostEvaluateOption(IInputConfigData inputConfig, IActualConfigData actualConfig, IOptionData optionData, IPostEvaluateOptionConfig postEvaluateOptionConfig)
        {
            // The flag is cleared before this method writes the order number data itself further
            // down.
            postEvaluateOptionConfig.UpdateOrderNumberData = false;

            // This stays null unless the selected choice has a short value, so a long-valued
            // selection or no selection passes null to the main order number at the end.
            IArticlePart? articlePart = null;
            foreach (ChoiceDef choice in optionData.Option.Choices)
            {
                if (!string.IsNullOrEmpty(choice.Value))
                {
                    // When Selected is null, no choice matches here, so every long-valued choice
                    // takes the else branch and loses its article part.
                    if (choice.Id == optionData.Selected?.Id)
                    {
                        if (IsOrderNumber(choice))
                        {
                            string fakeId = CreateFakeOrderNumberId(optionData.Option, choice);
                            IOrderNumberData? fakeOrderNumberData = actualConfig.OrderNumbers.GetOrderNumber(fakeId);
                            OptionDef fakeOption = CreateFakeOptionDef(optionData.Option.Id);
                            // The entry is created and registered only the first time a long
                            // choice is selected; later passes find it under the same id and reuse
                            // it.
                            if (fakeOrderNumberData == null)
                            {
                                fakeOrderNumberData = new OrderNumberData(CreateFakeOrderNumberDef(fakeId, fakeOption), -1);
                                actualConfig.OrderNumbers.SetOrderNumber(fakeOrderNumberData);
                            }
                            ArticlePart fakeArticlePart = new ArticlePart(choice, inputConfig.TranslationHelper);
                            fakeOrderNumberData.AddArticlePart(fakeOption, fakeArticlePart);
                        }
                        else
                        {
                            articlePart = new ArticlePart(choice, inputConfig.TranslationHelper);
                        }
                    }
                    else
                    {
                        if (IsOrderNumber(choice))
                        {
                            string fakeId = CreateFakeOrderNumberId(optionData.Option, choice);
                            IOrderNumberData? fakeOrderNumberData = actualConfig.OrderNumbers.GetOrderNumber(fakeId);
                            OptionDef fakeOption = CreateFakeOptionDef(optionData.Option.Id);
                            // For a long choice that is not selected, its entry is kept but its
                            // article part is removed; a missing entry is skipped.
                            fakeOrderNumberData?.RemoveArticlePart(fakeOption);
                        }
                    }
                }
            }

            // For example, a selected value "X1" (two characters) puts that choice's article part
            // on the option's order number, while a selected value "ABCDEF" passes null.
            actualConfig.OrderNumbers.GetOrderNumber(optionData.Option.OrderNumber.Id).AddArticlePart(optionData.Option, articlePart);
        }

        /// <summary>
        /// Part times: Configuration calculations
        /// </summary>
        public void PostEvaluateConfiguration(IInputConfigData inputConfig, IActualConfigData actualConfig)
        {
        }

        /* Auxiliary Methods */

        private static bool IsOrderNumber(ChoiceDef choice)
        {
            // For example, "ABCD" has length 4 and counts as an order number, while "ABC" does
            // not. Both callers test for null or empty first.
            return choice.Value.Length > 3;
        }

        private OptionDef CreateFakeOptionDef(string id)
        {
            // Builds a bare option definition that carries only the given id, with empty
            // condition, choice and extension lists; a new instance is made on every call.
            return new OptionDef(id, OutputType.Digit, null, RenderType.Combobox, false, null, new List<ConditionDef>(), new List<ChoiceDef>(), new List<IOptionExtension>(), null, null, -1, false);
        }

        private OrderNumberDef CreateFakeOrderNumberDef(string id, OptionDef option)
        {
            // The option is attached through the collection initializer, so the order number
            // definition lists exactly that one option.
            return new OrderNumberDef(id, false, OrderNumberType.MLFB, null, -1)
            {
                Options = { option }
            };
        }

        private string CreateFakeOrderNumberId(OptionDef option, ChoiceDef choice)
        {
            // For example, option "Opt" and choice "C1" give "EcolLicense.Opt.C1", so each choice
            // of each option maps to its own entry.
            return "EcolLicense." + option.Id + "." + choice.Id;
        }
    }
}
