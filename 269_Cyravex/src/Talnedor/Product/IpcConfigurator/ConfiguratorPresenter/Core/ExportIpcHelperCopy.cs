/*
 * Fills a DataTable with the configured options of an IPC device, laid out for copying, one fixed
 * column per value. DefineIpcHeaderContent writes the device name, order number (MLFB) and price
 * rows. DefineIpcContent writes a localized header row, then for each group that has a selected
 * option it writes a group row, the group's option rows and a blank separator row. Both methods
 * use the shared ColumnIndexs layout. The discount factor from the price group decides whether the
 * header and group rows fill one price column or two.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Cyravex.Business.ProductDefinition.Helper.Ipc;
using Cyravex.Business.ProductDefinition.Model.Prices;
using Cyravex.Collections.Generic;
using Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.ValueObjects;
using Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.ViewModels;

namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Core
{
    /// <summary>
    /// Static helpers only; columns are addressed by index, so the target table must already have
    /// at least six columns.
    /// </summary>
    internal class ExportIpcHelperCopy : ExportIpcHelperBase
    {
        #region Implementation of IExportIpcHelper

        /// <summary>
        /// Returns without writing anything if the table, the meta infos or the price group is
        /// null, or if the options are not a List. The header row and its blank row are written
        /// before any group.
        /// </summary>
        public static void DefineIpcContent(DataTable exportTable, IEnumerable<IpcOptionViewModel> ipcOptions, MasterViewModel master, IpcConfiguratorMetaInfos ipcMetaInfos,
                                            PriceGroup ipcPriceGroup)
        {
            if (null == exportTable) 
                return;

            // Any other IEnumerable, such as a LINQ query or an array, is rejected here and the
            // table stays untouched.
            if (!(ipcOptions is List<IpcOptionViewModel> ipcOptionItems)) 
                return;

            if (null == ipcMetaInfos) 
                return;

            if (null == ipcPriceGroup) 
                return;

            double dicountValue = ipcMetaInfos.IpcService.GetDiscountFactor(ipcPriceGroup);
            // A factor that differs from 1 counts as a discount, and this one flag sets the column
            // layout of the header, group and option rows alike.
            bool discountExist = Math.Abs(dicountValue - 1) > double.Epsilon;
            DefineIpcContentHeader(exportTable, discountExist, ipcMetaInfos);

            // Options are grouped by their ParentOption reference, and groups appear in the order
            // in which each parent first occurs in the list.
            foreach (var groupingIpcOption in ipcOptionItems.GroupBy(item => item.ParentOption))
            {
                // Groups with no selected option produce no rows at all, not even a separator.
                var selectedOption = groupingIpcOption.FirstOrDefault(item => item.IsSelected);
                if (null == selectedOption) 
                    continue;

                var groupRow = exportTable.NewRow();
                groupRow[ColumnIndexs.GroupHeader] = selectedOption.ParentOptionText;
                if (!selectedOption.OptionIsFixContent)
                {
                    // Fixed-content groups get only their header text and no price delta.
                    var l2Price = selectedOption.L2OptionPrice;
                    if (discountExist)
                    {
                        // The undiscounted value is recovered by dividing by the factor, e.g. L2
                        // price 80 and factor 0.8 give 100 here and 80 in the delta column.
                        groupRow[ColumnIndexs.OptionDeltaWithoutDiscount] = l2Price / dicountValue;
                        groupRow[ColumnIndexs.OptionDelta] = l2Price;
                    }
                    else
                    {
                        groupRow[ColumnIndexs.OptionDelta] = l2Price;
                    }
                }

                exportTable.Rows.Add(groupRow);

                // Optionen bzw. Gruppen, die nicht alle Optionen anzeigen dürfen, sind nicht Expanded.
                // Ist eine solche Gruppe selektiert (enabled) dann darf für diesen Export nicht alle Optionen gezeigt werden!
                var isExpanded = true;
                // A group missing from the status map counts as expanded and lists every option.
                if (master.ExpandIpcGroupsStatus.ContainsKey(groupingIpcOption.Key))
                    isExpanded = master.ExpandIpcGroupsStatus.GetKeyValue(groupingIpcOption.Key);

                if (isExpanded)
                {
                    DefineAllIpcOption(exportTable, groupingIpcOption, discountExist);
                }
                else
                {
                    DefineSelectedIpcOption(exportTable, groupingIpcOption, discountExist);
                }

                // A blank row closes each group so groups stay visually apart when pasted.
                var emptyRow = exportTable.NewRow();
                exportTable.Rows.Add(emptyRow);
            }
        }

        /// <summary>
        /// Definiert die Informationen zu der <see cref="MasterViewModel"/> im Export.
        /// </summary>
        /// <param name="exportTable"> Die zu exportierende Tabelle. </param>
        /// <param name="masterViewModel"> Das Masterviewmodel. </param>
        /// <param name="ipcMetaInfos"> Die <see cref="IpcConfiguratorMetaInfos"/>. </param>
        public static void DefineIpcHeaderContent(DataTable exportTable, MasterViewModel masterViewModel, IpcConfiguratorMetaInfos ipcMetaInfos)
        {
            // ipcMetaInfos is not checked here; only the table and master view model guard the
            // method.
            if (null == exportTable)
                return;

            if (null == masterViewModel)
                return;

            var ipcNameRow = exportTable.NewRow();
            ipcNameRow[ColumnIndexs.BaseInfoText] = ipcMetaInfos.IpcService.GetLocaleText("Export.Ipc.Name");
            ipcNameRow[ColumnIndexs.BaseInfoProperty] = masterViewModel.IpcTypeName;
            // The name row shows the edited price if the user changed it, otherwise the original
            // price.
            if (masterViewModel.IsUserEditIpcPrice)
            {
                ipcNameRow[ColumnIndexs.BaseInfo2Text] = ipcMetaInfos.IpcService.GetLocaleText("IpcConfigurator.IpcPrice.Edit");
                ipcNameRow[ColumnIndexs.BaseInfo2Property] = masterViewModel.EditIpcPrice;
            }
            else
            {
                ipcNameRow[ColumnIndexs.BaseInfo2Text] = ipcMetaInfos.IpcService.GetLocaleText("IpcConfigurator.IpcPrice.Original");
                ipcNameRow[ColumnIndexs.BaseInfo2Property] = masterViewModel.OriginalIpcPrice;
            }

            exportTable.Rows.Add(ipcNameRow);

            var ipcMlfbRow = exportTable.NewRow();
            ipcMlfbRow[ColumnIndexs.BaseInfoText] = ipcMetaInfos.IpcService.GetLocaleText("Export.Ipc.Mlfb");
            ipcMlfbRow[ColumnIndexs.BaseInfoProperty] = masterViewModel.CurrentMlfb;
            // When the price was edited, the original price moves to the MLFB row so that both
            // values appear.
            if (masterViewModel.IsUserEditIpcPrice)
            {
                ipcMlfbRow[ColumnIndexs.BaseInfo2Text] = ipcMetaInfos.IpcService.GetLocaleText("IpcConfigurator.IpcPrice.Original");
                ipcMlfbRow[ColumnIndexs.BaseInfo2Property] = masterViewModel.OriginalIpcPrice;
            }

            exportTable.Rows.Add(ipcMlfbRow);

            // The base price row fills only the second label/value pair and leaves columns 0 and 1
            // empty.
            var ipcPriceRow = exportTable.NewRow();
            ipcPriceRow[ColumnIndexs.BaseInfo2Text] = ipcMetaInfos.IpcService.GetLocaleText("IpcConfigurator.IpcPrice.Base");
            ipcPriceRow[ColumnIndexs.BaseInfo2Property] = masterViewModel.IpcBasePrice;
            exportTable.Rows.Add(ipcPriceRow);
        }

        #endregion

        #region Methodes

        /// <summary>
        /// Two layouts share one table: the base info rows use columns 0, 1, 4 and 5, and the
        /// option rows use columns 1 to 5, so columns 4 and 5 hold prices in both.
        /// </summary>
        private struct ColumnIndexs
        {
            public const int BaseInfoText = 0;
            public const int BaseInfoProperty = 1;
            public const int BaseInfo2Text = 4;
            public const int BaseInfo2Property = 5;

            public const int GroupHeader = 1;
            public const int OptionSelectionState = 2;
            public const int OptionName = 3;
            public const int OptionDeltaWithoutDiscount = 4;
            public const int OptionDelta = 5;
        }

        /// <summary>
        /// Writes one row per option, in input order, marking selected options with "X" and putting
        /// each option's discounted price in the delta column.
        /// </summary>
        private static void DefineAllIpcOption(DataTable exportTable, IEnumerable<IpcOptionViewModel> ipcOptions, bool foundDiscountPrices)
        {
            foreach (var ipcOption in ipcOptions)
            {
                var row = exportTable.NewRow();
                row[ColumnIndexs.OptionSelectionState] = ipcOption.IsSelected ? "X" : string.Empty;
                // Windows line breaks are stripped so that a multi-line option text stays in one
                // cell.
                row[ColumnIndexs.OptionName] = ipcOption.OptionText.Replace("\r\n", string.Empty);

                var discountedPrice = ipcOption.DiscountedPrice;
                if (foundDiscountPrices)
                {
                    // With a discount layout, the undiscounted column is set to an empty string
                    // rather than left as DBNull.
                    row[ColumnIndexs.OptionDeltaWithoutDiscount] = string.Empty;
                    row[ColumnIndexs.OptionDelta] = discountedPrice;
                }
                else
                {
                    row[ColumnIndexs.OptionDelta] = discountedPrice;
                }

                exportTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// Used for collapsed groups: the same row format, but only for the selected options.
        /// </summary>
        private static void DefineSelectedIpcOption(DataTable exportTable, IEnumerable<IpcOptionViewModel> ipcOptions, bool foundDiscountPrices)
        {
            DefineAllIpcOption(exportTable, ipcOptions.Where(option => option.IsSelected), foundDiscountPrices);
        }

        private static void DefineIpcContentHeader(DataTable exportTable, bool discountExist, IpcConfiguratorMetaInfos ipcMetaInfos)
        {
            // Unlike the public methods, null arguments here throw instead of returning silently.
            ArgumentNullException.ThrowIfNull(exportTable);
            ArgumentNullException.ThrowIfNull(ipcMetaInfos);

            var headerRow = exportTable.NewRow();
            // Column 0 is left empty so the header lines up with the group and option columns.
            headerRow[ColumnIndexs.GroupHeader] = ipcMetaInfos.IpcService.GetLocaleText("Export.Header.IpcGroup");
            headerRow[ColumnIndexs.OptionName] = ipcMetaInfos.IpcService.GetLocaleText("Export.Header.OptionName");

            // Wenn kein Rabatt gefunden wurde, muss keine Spalte für diesen hinzugefügt werden.
            if (discountExist)
            {
                headerRow[ColumnIndexs.OptionDeltaWithoutDiscount] = ipcMetaInfos.IpcService.GetLocaleText("Export.Header.PriceDelta");
                headerRow[ColumnIndexs.OptionDelta] = ipcMetaInfos.IpcService.GetLocaleText("Export.Header.PriceDeltaWithDiscount");
            }
            else
            {
                headerRow[ColumnIndexs.OptionDelta] = ipcMetaInfos.IpcService.GetLocaleText("Export.Header.PriceDelta");
            }

            exportTable.Rows.Add(headerRow);
            var emptyRow = exportTable.NewRow();
            exportTable.Rows.Add(emptyRow);
        }

        #endregion
    }
}
