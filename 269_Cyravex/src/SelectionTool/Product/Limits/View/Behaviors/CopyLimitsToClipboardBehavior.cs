/*
 * Lets a DataGrid copy its selected rows to the clipboard as CSV by binding the Copy command when
 * the behavior attaches. On Copy, the selected items are read as DataRowView rows. The first row's
 * source table supplies the columns, with each name replaced by text from the text provider. Each
 * selected row then adds one row of CalculationResult values, and the built table is converted
 * with ToCsv and placed on the clipboard as text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using Cyravex.Data;
using Cyravex.Windows.Clipboard;
using Cyravex.ServiceLocation;
using Cyravex.Text;

namespace Cyravex.SelectionTool.Product.Limits.View.Behaviors
{
    /// <summary>
    /// Behavior to add key bindingns and functionality to an DataGrid
    /// </summary>
    public class CopyLimitsToClipboardBehavior : Behavior<DataGrid>
    {
        /// <summary>
        /// Copy is always reported as enabled here; an empty selection is handled in the executed
        /// handler instead.
        /// </summary>
        private static void CopyCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }

        private void CopyCommandExecuted(object sender, ExecutedRoutedEventArgs e) {
            var dataGrid = sender as DataGrid;

            var objects = dataGrid?.SelectedItems as IEnumerable<object>;
            // Stops when the sender is not a DataGrid or has no selection collection, so nothing
            // is written to the clipboard.
            if (objects is null) {
                return;
            }

            // Materialised once because the items are read twice, first for the header row and
            // then for every data row.
            var objectsList = objects.ToList();
            var dataRowView = objectsList.FirstOrDefault();
            if (dataRowView is null) {
                return;
            }

            var dataTableWithRows = CreateTableWithColumns(dataRowView as System.Data.DataRowView);

            PopulateDataTable(objectsList, dataTableWithRows);

            CopyDataTableToClipboard(dataTableWithRows);
        }
        
        private static void CopyDataTableToClipboard(System.Data.DataTable table) {
            var clipboard = ServiceLocator.Current.GetInstance<IClipboard>();
            clipboard?.SetData(ClipboardFormat.Text, table.ToCsv(true));
        }

        private static System.Data.DataTable CreateTableWithColumns(System.Data.DataRowView dataRowView)
        {
            var table = new System.Data.DataTable();
            var textProvider = ServiceLocator.Current.GetInstance<ITextProvider<string>>();
            // Headers are taken only from the first selected row's table, and each column name is
            // passed through GetText to get the header text.
            var columns = dataRowView.Row.Table.Columns.Cast<System.Data.DataColumn>().Select(column => textProvider.GetText(column.ColumnName));
            foreach (var column in columns)
            {
                table.Columns.Add(column);
            }
            return table;
        }

        protected override void OnAttached() {
            base.OnAttached();

            var commandBinding = new CommandBinding(ApplicationCommands.Copy, CopyCommandExecuted, CopyCommandCanExecute);
            AssociatedObject.CommandBindings.Add(commandBinding);
        }

        private static void PopulateDataTable(IEnumerable<object> dataRowViewItems, System.Data.DataTable table) {
            foreach (var item in dataRowViewItems) {
                var dataRowView = (System.Data.DataRowView) item;

                // Only cells holding a CalculationResult contribute. Their Value objects fill the
                // new row from the first column onward, and cells of other types are dropped.
                var values = dataRowView.Row.ItemArray.OfType<Cyravex.Business.SelectionTool.Model.ValueObjects.CalculationResult>().Select(calculationResultItem => (object) calculationResultItem.Value).ToArray();
                System.Data.DataRow row = table.NewRow();
                row.ItemArray = values;
                table.Rows.Add(row);
            }
        }
    }
}
