/*
 * Builds the print model for a PDF of an IPC configuration, not a table. DefineIpcPdfHeaderContent
 * fills device data, a device image, order number, prices and warranty texts on the
 * IpcPrintObject. DefineIpcPdfContent creates a fresh IpcConfigurationPrintObject through
 * DefineIpcPdfContentHeader, then adds one IpcGroupObject per group that has a selected option.
 * Each expanded group also gets its option rows, and each non-fixed group gets an MLFB position
 * text. The price printing state taken from the print meta info decides which labels and prices
 * are set, and prices are formatted with the master's currency.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Cyravex.Business.ProductDefinition.Helper.Ipc;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Prices;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Printing.ValueObjects;
using Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.ValueObjects;
using Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Windows;

namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Core
{
    internal class ExportIpcHelperPdf : ExportIpcHelperBase
    {
        #region Implementation of IExportIpcHelper

        /// <summary>
        /// Returns early if the print object or meta infos are null; since
        /// DefineIpcPdfContentHeader replaces IpcConfigurationPrintObject, any earlier group list
        /// is discarded on each call.
        /// </summary>
        public static void DefineIpcPdfContent(IpcPrintObject printObject, IEnumerable<IpcOptionViewModel> ipcOptions, MasterViewModel master, IpcConfiguratorMetaInfos ipcMetaInfos,
                                               IpcConfiguratorPrintMetaInfo ipcConfiguratorPrintMetaInfo)
        {
            if (null == printObject)
                return;

            var ipcOptionItems = ipcOptions.ToList();
            if (null == ipcMetaInfos)
                return;

            var printWithPrice = GetPrintWithPrice(ipcConfiguratorPrintMetaInfo);

            // The discount flag is passed as false, so the header gets only the plain price delta
            // label.
            DefineIpcPdfContentHeader(printObject, false, ipcMetaInfos, ipcConfiguratorPrintMetaInfo);

            if (null == printObject.IpcConfigurationPrintObject)
                return;

            var ipcGroups = ipcOptionItems.GroupBy(item => item.ParentOption);
            // A new list is assigned before the loop, so groups from earlier calls never
            // accumulate.
            printObject.IpcConfigurationPrintObject.Groups = new List<IpcGroupObject>();

            foreach (var groupingIpcOption in ipcGroups)
            {
                // Groups with no selected option are left out of the print.
                var selectedOption = groupingIpcOption.FirstOrDefault(item => item.IsSelected);
                if (null == selectedOption)
                    continue;

                var                groupRow          = new IpcGroupObject {Header = selectedOption.ParentOptionText};

                // The group delta is printed only in the WithPrice mode and never for
                // fixed-content groups.
                if (!selectedOption.OptionIsFixContent && printWithPrice == IpcPricePrintingStates.WithPrice)
                {
                    var l2Price = selectedOption.L2OptionPrice;
                    // The group's L2 price is formatted without the L2 prefix, e.g. 1234.5 prints
                    // as "1,234.50" followed by the currency under an English culture.
                    groupRow.Price = GetFormatedPrice(master, false, l2Price);
                }

                // Optionen bzw. Gruppen, die nicht alle Optionen anzeigen dürfen, sind nicht Expanded.
                // Ist eine solche Gruppe selektiert (enabled) dann darf für diesen Export nicht alle Optionen gezeigt werden!
                bool isExpanded = master.ExpandIpcGroupsStatus.Any(expandIpcGroupStatus => expandIpcGroupStatus.Key.Equals(groupingIpcOption.Key) && expandIpcGroupStatus.Value);
                // A group counts as expanded only if the status map holds its key with the value
                // true; a missing key means collapsed and prints just the selected option's text.
                if (!isExpanded)
                {
                    groupRow.SelectedOption = selectedOption.OptionText;
                }
                else
                {
                    if (groupingIpcOption.Any())
                        groupRow.IpcOptions = new List<IpcOptionObject>();

                    foreach (var iPcOptionViewModel in groupingIpcOption)
                    {
                        string optionName = string.Empty;

                        // Fixed-content options get no MLFB characters, so their marker shows the
                        // selection state only.
                        if (!iPcOptionViewModel.OptionIsFixContent)
                        {
                            var mlfbCharacters = IpcHelper.GetMlfbCharactersSetByConfigurableIpcOption(ipcMetaInfos.IpcTypeStructure as IProductDefinitionGraph, iPcOptionViewModel.Option);
                            // Characters set by this option are joined with ", "; Aggregate
                            // without a seed expects at least one character.
                            optionName = mlfbCharacters.Aggregate((a, b) => a + ", " + b);
                        }

                        // E.g. a selected option setting "A" and "B" gives "(X)  A, B", an
                        // unselected one "(  )  A, B".
                        string mlfbSign = string.Format("({0})  {1}", iPcOptionViewModel.IsSelected ? "X" : "  ", optionName);
                        var    ipcOptionRow = new IpcOptionObject();
                        ipcOptionRow.MlfbDigit = mlfbSign;
                        ipcOptionRow.Option = iPcOptionViewModel.OptionText;

                        if (printWithPrice == IpcPricePrintingStates.WithPrice)
                        {
                            var discount = iPcOptionViewModel.DiscountedPrice;
                            // The choice is made by the group's selected option: in a
                            // fixed-content group every option row shows the device base price
                            // instead of its own discounted price.
                            if (selectedOption.OptionIsFixContent)
                            {
                                ipcOptionRow.Price = GetFormatedPrice(master, false, master.IpcBasePrice);
                            }
                            else
                            {
                                ipcOptionRow.Price = GetFormatedPrice(master, false, discount);
                            }
                        }

                        groupRow.IpcOptions.Add(ipcOptionRow);
                    }
                }

                // Only the first option of the group is passed, and only its parent's name is used
                // to find the configurable group.
                if (!selectedOption.OptionIsFixContent)
                    GetMlfbPositionRow(groupRow, groupingIpcOption.First(), master, ipcMetaInfos);

                printObject.IpcConfigurationPrintObject.Groups.Add(groupRow);
            }
        }

        #endregion

        #region Methodes

        /// <summary>
        /// Always replaces IpcConfigurationPrintObject, so it must run before any groups are added
        /// to it.
        /// </summary>
        private static void DefineIpcPdfContentHeader(IpcPrintObject printObject, bool discountExist, IpcConfiguratorMetaInfos ipcMetaInfos,
                                                      IpcConfiguratorPrintMetaInfo ipcConfiguratorPrintMetaInfo)
        {
            ArgumentNullException.ThrowIfNull(printObject);
            ArgumentNullException.ThrowIfNull(ipcMetaInfos);
            printObject.IpcConfigurationPrintObject         = new IpcConfigurationPrintObject();
            printObject.IpcConfigurationPrintObject.GroupText = ipcMetaInfos.IpcService.GetLocaleText("Export.Header.IpcGroup");
            printObject.IpcConfigurationPrintObject.OptionText = ipcMetaInfos.IpcService.GetLocaleText("Export.Header.OptionName");

            var printWithPrice = GetPrintWithPrice(ipcConfiguratorPrintMetaInfo);
            // Price column labels are set only in the WithPrice mode. Other modes leave
            // them unset.
            if (printWithPrice != IpcPricePrintingStates.WithPrice)
                return;

            // Wenn kein Rabatt gefunden wurde, muss keine Spalte für diesen hinzugefügt werden.
            if (discountExist)
            {
                printObject.IpcConfigurationPrintObject.PriceWithDiscountText = ipcMetaInfos.IpcService.GetLocaleText("Export.Header.PriceDelta");
                printObject.IpcConfigurationPrintObject.PriceText             = ipcMetaInfos.IpcService.GetLocaleText("Export.Header.PriceDeltaWithDiscount");
            }
            else
            {
                printObject.IpcConfigurationPrintObject.PriceText = ipcMetaInfos.IpcService.GetLocaleText("Export.Header.PriceDelta");
            }
        }

        /// <summary>
        /// Definiert die Informationen zu der <see cref="MasterViewModel"/> im Export.
        /// </summary>
        /// <param name="printObject"> Die zu befüllende <see cref="IpcPrintObject" />.</param>>
        /// <param name="master"> Das Masterviewmodel. </param>
        /// <param name="ipcMetaInfos"> Die <see cref="IpcConfiguratorMetaInfos"/>. </param>
        public static void DefineIpcPdfHeaderContent(IpcPrintObject printObject, MasterViewModel master, IpcConfiguratorMetaInfos ipcMetaInfos,
                                                     IpcConfiguratorPrintMetaInfo ipcConfiguratorPrintMetaInfo)
        {
            // Returns early if the print object or master is null; ipcMetaInfos is used without a
            // check.
            if (null == printObject)
                return;

            if (null == master)
                return;

            var printWithPrice = GetPrintWithPrice(ipcConfiguratorPrintMetaInfo);

            var deviceImage = new GraphicMetaInfos(ipcMetaInfos.SolutionGraph, ipcMetaInfos.ProductService, ImageTypes.Export);
            var ipcView     = GraphicPresenterFactory.GetGraphicPresenter(ipcMetaInfos.Device, deviceImage);
            // The device graphic is exported as a colour PNG (with 96 passed to ExportImage) and
            // stored as bytes; a result that is not a byte array leaves DeviceImage null.
            printObject.DeviceImage = ipcView.ExportImage(ImageEncoders.Png, ImageExportFormats.Color, 96) as byte[];
            printObject.DeviceType = master.IpcTypeName;
            printObject.Mlfb = master.CurrentMlfb;
            printObject.MlfbText = ipcMetaInfos.IpcService.GetLocaleText("Export.Ipc.Mlfb");
            // Any mode except WithoutPrice prints a device price: the edited price if the user changed
            // it, otherwise the original.
            if (printWithPrice != IpcPricePrintingStates.WithoutPrice)
            {
                // Not edited: the original price is set. Edited: the edited price is set, and the
                // original is added below only in the WithPrice mode.
                if (master.IsUserEditIpcPrice)
                {
                    printObject.EditIpcPriceText = ipcMetaInfos.IpcService.GetLocaleText("IpcConfigurator.IpcPrice.Edit");
                    printObject.EditIpcPrice = GetFormatedPrice(master, false, master.EditIpcPrice);
                }
                else
                {
                    printObject.DevicePriceText = ipcMetaInfos.IpcService.GetLocaleText("IpcConfigurator.IpcPrice.Original");
                    printObject.DevicePrice = GetFormatedPrice(master, false, master.OriginalIpcPrice);
                }
            }

            // In the WithPrice mode an edited price is printed together with the original
            // price.
            if (printWithPrice == IpcPricePrintingStates.WithPrice
                && master.IsUserEditIpcPrice)
            {
                printObject.DevicePriceText = ipcMetaInfos.IpcService.GetLocaleText("IpcConfigurator.IpcPrice.Original");
                printObject.DevicePrice = GetFormatedPrice(master, false, master.OriginalIpcPrice);
            }

            // Warranty header and text come from the text provider rather than the IPC service's
            // locale texts.
            printObject.WarrentyHeaderText = ipcMetaInfos.TextProvider.GetText("PDF.EXP.DIS1");
            printObject.WarrentyText = ipcMetaInfos.TextProvider.GetText("PDF.EXP.DIS2");
        }

        /// <summary>
        /// A null price yields an empty string, so the price field prints blank instead of showing
        /// a bare currency.
        /// </summary>
        private static string GetFormatedPrice(MasterViewModel master, bool isDiscount, double? price)
        {
            if (null == price)
                return string.Empty;

            var currency = master.Currency;
            // N without precision uses the current culture's group separator and its default
            // decimal count.
            return string.Format(
                isDiscount
                    ? "(L2: {0:N} {1})"
                    : "{0:N} {1}",
                price, currency);
        }

        /// <summary>
        /// Marks the MLFB digits that this group's choice changes by enclosing them in parentheses,
        /// and stores the result as the group's position text.
        /// </summary>
        private static void GetMlfbPositionRow(IpcGroupObject ipcGroupObject, IpcOptionViewModel groupingIpcOption, MasterViewModel master, IpcConfiguratorMetaInfos ipcMetaInfos)
        {
            var ipcType = ipcMetaInfos.IpcService.GetIpcType(ipcMetaInfos.IpcTypeStructure);
            var allConfigurableGroups = IpcHelper.GetConfigurableIpcComponents(ipcMetaInfos.IpcTypeStructure as IProductDefinitionGraph, ipcType as Group);
            // SingleOrDefault throws if more than one configurable group has the same name as the
            // parent option.
            var selectedConfigurableGroup = allConfigurableGroups.OrderBy(group => group.Sorting).SingleOrDefault(cC => cC.Name == groupingIpcOption.ParentOption.Name);

            // Unknown groups and Z-option groups get no position text.
            if (null == selectedConfigurableGroup || IpcZOptionsHelper.IsZOptionsGroup(selectedConfigurableGroup))
                return;
            var changedDigits = IpcHelper.GetMlfbDigitsChangedByConfigurableIpcComponent(ipcMetaInfos.ProdDefGraphService, ipcMetaInfos.IpcTypeStructure as IProductDefinitionGraph, selectedConfigurableGroup);
            // The changed digits are treated as one run starting at the lowest index, e.g. MLFB
            // "ABCDEFG" with digits {3, 4} gives "ABC(DE)FG".
            var mlfbFront = master.CurrentMlfb.Substring(0, changedDigits.Min());
            var mlfbChanged = master.CurrentMlfb.Substring(changedDigits.Min(), changedDigits.Count);
            var mlfbRest = master.CurrentMlfb.Substring(changedDigits.Min() + changedDigits.Count);
            var mlfbPositionString = ipcMetaInfos.IpcService.GetLocaleText("Export.Header.MlfbPosition") + " " + string.Format("{0}({1}){2}", mlfbFront, mlfbChanged, mlfbRest);
            ipcGroupObject.MlfbPositionsText = mlfbPositionString;
        }

        #endregion
    }

    /// <summary>
    /// Container for related values.
    /// </summary>
    public class IpcConstants
    {
        /// <summary>
        /// Repräsentiert den ungültigen Ziffern Wert für die Mlfb Referenz zum Ausnahmefall.
        /// </summary>
        public const string InvalidMlfbCharacter = "#";
    }
}
