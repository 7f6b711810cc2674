/*
 * Builds a DataGrid that compares items side by side: each row is a PropertyViewModel, the first
 * column shows the property name, and each further column is one CompareItemViewModel. Each load
 * and any change to CompareItems or CompareProperties call UpdateCompare. It clears the grid,
 * snapshots both bound collections into private fields, adds columns from XAML templates and sets
 * the property list as ItemsSource. The cell and header converters read values back through
 * GetCompareItemProperty and GetCompareItems by row and column index, so column order must match
 * the order of the items snapshot. ToTable exports the same layout as a DataTable of display
 * strings.
 */
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ViewModels.Details;
using Cyravex.Collections;
using System;
using System.Data;
using Cyravex.Logging;
using Cyravex.ServiceLocation;
using Cyravex.Text;


namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Views.Controls {
   using Cyravex.Shared.Units;

   /// <summary>
   /// Interaction logic for CompareGridView.xaml.
   /// </summary>
   public partial class CompareGridView {
      /// <summary>
      /// Changing the value runs ComparePropertiesChanged, which rebuilds the grid. The empty
      /// default means no columns are built until the property is set.
      /// </summary>
      public static readonly DependencyProperty CompareItemsProperty =
         DependencyProperty.Register(
            "CompareItems",
            typeof(IEnumerable),
            typeof(CompareGridView),
            new PropertyMetadata(Enumerable.Empty<object>(), ComparePropertiesChanged));

      /// <summary>
      /// Shares the change callback with CompareItems, so a change to either collection rebuilds
      /// the whole grid.
      /// </summary>
      public static readonly DependencyProperty ComparePropertiesProperty =
         DependencyProperty.Register(
            "CompareProperties",
            typeof(IEnumerable),
            typeof(CompareGridView),
            new PropertyMetadata(Enumerable.Empty<object>(), ComparePropertiesChanged));

      public static readonly DependencyProperty IsBusyIndicatorEnabledProperty =
          DependencyProperty.Register("IsBusyIndicatorEnabled",
                                       typeof(bool),
                                       typeof(CompareGridView),
                                       new PropertyMetadata(true));

      /// <summary>
      /// UpdateCompare sets this to the combined width of all compare item columns.
      /// </summary>
      public static readonly DependencyProperty ContentAboveHeaderWidthProperty =
   DependencyProperty.Register("ContentAboveHeaderWidth",
                               typeof(double),
                               typeof(CompareGridView),
                               new PropertyMetadata(0.0));

      /// <summary>
      /// Text key resolved through ITextProvider in ToTable to title the first table column.
      /// </summary>
      private const string PropertiesColumnNameId = "ArticleComparer.Properties";

      // ReSharper disable CommentTypo
      // ReSharper disable UnusedMember.Local
      // ReSharper disable InconsistentNaming

      // Xaml-Resources
      private const string HeaderTemplateProperties = "HeaderTemplate_Properties";
      /// <summary>
      /// These resource keys are looked up in Resources by GetDataTemplate. A key that is missing
      /// or is not a DataTemplate throws ComparePresenterException while columns are built.
      /// </summary>
      private const string HeaderTemplateArticle = "HeaderTemplate_Article";
      private const string HeaderTemplateDeviceType = "HeaderTemplate_DeviceType";
      private const string CellTemplateProperties = "CellTemplate_Properties";
      private const string CellTemplateCompareItem = "CellTemplate_CompareItem";

      // ReSharper restore InconsistentNaming
      // ReSharper restore UnusedMember.Local
      // ReSharper restore CommentTypo

      private const double ColumnWidthProperties = 200;
      /// <summary>
      /// Width of every compare item column. UpdateCompare multiplies it by the item count, so 3
      /// items give a ContentAboveHeaderWidth of 750.
      /// </summary>
      public const double ColumnWidthCompareItem = 250;
      public double ColumnWidthCompareItemAsProperty => ColumnWidthProperties;
      public const double ColumnWidthCompareItemMinusMargin = 240;

      /// <summary>
      /// Snapshot read by the converters and ToTable. UpdateCompare replaces it from the dependency
      /// property and falls back to an empty list when the value is not an
      /// ICollection&lt;CompareItemViewModel&gt;.
      /// </summary>
      private ICollection<CompareItemViewModel> _internalCompareItems = new List<CompareItemViewModel>();
      /// <summary>
      /// Row source of the grid and of ToTable, refilled by UpdateCompare in the same way as the
      /// items snapshot.
      /// </summary>
      private ICollection<PropertyViewModel> _internalCompareProperties = new List<PropertyViewModel>();

      public CompareGridView() {
         InitializeComponent();

         // Attaching here makes the first load build the grid. The handlers below detach and
         // reattach it so it runs once per load.
         Loaded += OnCompareGridViewLoaded;
         Unloaded += OnCompareGridViewUnloaded;
      }

      [System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1305:Specify IFormatProvider")]
      [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1031:Do not catch general exception types")]
      public System.Data.DataTable ToTable() {
         // Create DataTable
         if ( CompareGrid == null ) {
            // Null is returned only when the named grid is missing. Otherwise a table is returned
            // even if filling it fails.
            return null;
         }

         var data = new DataTable();
         // Any exception in here is logged through GLog and the partly filled table is still
         // returned, so a caller may get fewer columns or rows than expected.
         try {
            // Needs an ITextProvider<string> registered in the service locator. If none can be
            // resolved, the failure ends up in the catch below.
            string propertiesColumnTitle = ServiceLocator.Current.GetInstance<ITextProvider<string>>().GetText(
               CompareGridView.PropertiesColumnNameId);

            data.Columns.Add(new DataColumn(propertiesColumnTitle, typeof(string)));

            // One column per compare item, in snapshot order, so each row's values line up with
            // the headers. DataTable column names must be unique, so a repeated header throws and
            // ends the export in the outer catch.
            foreach ( CompareItemViewModel compareItem in _internalCompareItems ) {
               if ( compareItem is ArticleViewModel article ) {
                  data.Columns.Add(new DataColumn(article.Text + Environment.NewLine + article.ArticleNumber, typeof(string)));
                  continue;
               }

               switch ( compareItem ) {
                  case DeviceTypeViewModel asDeviceType:
                     data.Columns.Add(new DataColumn(asDeviceType.Text, typeof(string)));
                     break;
                  default: {
                     try {
                        CompareItemViewModel compareAsMlfb = compareItem;
                        // Items that are neither articles nor device types use Text plus
                        // CompareItem.Mlfb. A failure here is rethrown as an ArgumentException
                        // naming the runtime type, which the outer catch then logs.
                        data.Columns.Add(new DataColumn(compareAsMlfb.Text + Environment.NewLine + compareAsMlfb.CompareItem.Mlfb, typeof(string)));
                     }
                     catch ( Exception ex ) {
                        throw new ArgumentException(
                        String.Format("Unknown type of compare (VALUE: {0})", compareItem.GetType()),
                        "compareItem",
                        ex.InnerException);
                     }
                     break;
                  }
               }
            }

            // Add properties too
            var tableData = new List<List<string>>();
            // One row per property. The first cell is the property text indented by one space per
            // Indentation level, so Indentation 2 gives two leading spaces.
            for ( int p = 0; p < _internalCompareProperties.Count; p++ ) {
               var rowData = new List<string>();
               var compareProperty = _internalCompareProperties.ElementAt(p);
               rowData.Add(StringExtensions.Repeat(" ", compareProperty.Indentation) + compareProperty.Text);

               foreach ( CompareItemViewModel compareItem in _internalCompareItems ) {
                  PropertyViewModel actProperty;
                  // Range properties merge several item properties into one value. All other
                  // properties take the item's first property with the same Key.
                  if ( compareProperty.NumericRangeItemKeys != null && compareProperty.NumericRangeItemKeys.Any() ) {
                     actProperty = AsNumericRangeProperty(compareProperty, compareItem);
                  }
                  else {
                     actProperty = compareItem.Properties.FirstOrDefault(prop => prop.Key == compareProperty.Key);
                  }
                  // A missing property becomes an empty string, so each row keeps one cell per
                  // item column.
                  rowData.Add(actProperty == null ? string.Empty : actProperty.DisplayValue);
               }

               tableData.Add(rowData);
            }

            foreach ( List<string> rowFromTableData in tableData ) {
               DataRow row = data.NewRow();
               // Each list holds 1 + item count strings, matching the columns added above.
               row.ItemArray = rowFromTableData.Cast<object>().ToArray();
               data.Rows.Add(row);
            }
         }
         catch ( Exception ex ) {
            GLog.Error(this, new Exception("Create compare data table failed." +
                                            $"Look at inner exception: {ex}", ex));
         }

         return data;
      }

      /// <summary>
      /// Looks up the DisplayValue for each range key in order, drops missing or empty ones and
      /// joins the rest with " ... ". Values "10" and "20" give "10 ... 20", a single hit gives
      /// that value alone, and none gives a null string value. The result keeps the range
      /// property's Key.
      /// </summary>
      private PropertyViewModel AsNumericRangeProperty(PropertyViewModel property, CompareItemViewModel compareItem) {
         ArgumentNullException.ThrowIfNull(property);

         List<string> allNumericRangeItems = property.NumericRangeItemKeys.Select(numericRangeItem =>
                  compareItem.Properties.FirstOrDefault(p => p.Key == numericRangeItem)?.DisplayValue!).ToList();

         allNumericRangeItems = allNumericRangeItems.Where(s => !string.IsNullOrEmpty(s)).ToList();

         ValueWithUnit concatedValue = allNumericRangeItems.Any() ?
                                          ValueWithUnit.Create(string.Join(" ... ", allNumericRangeItems), Unit.String) :
                                          ValueWithUnit.CreateNull(Unit.String);

         return new PropertyViewModel(property.Key, concatedValue);
      }

      private void OnCompareGridViewUnloaded(object sender, RoutedEventArgs args) {
         var compareGridView = sender as CompareGridView;
         if ( compareGridView == null ) {
            return;
         }

         // Every unload clears the grid and attaches the Loaded handler again, so the next load
         // rebuilds it.
         compareGridView.Loaded -= OnCompareGridViewLoaded;
         compareGridView.Loaded += OnCompareGridViewLoaded;
         // Removes the ItemsSource and columns so no stale layout is shown before the next load
         // rebuilds it.
         ClearCompareGrid(CompareGrid);
      }

      private void OnCompareGridViewLoaded(object sender, RoutedEventArgs args) {
         var compareGridView = sender as CompareGridView;
         if ( compareGridView == null ) {
            return;
         }

         // The handler runs once per load, being attached again on unload; other rebuilds come from
         // property changes or explicit calls.
         compareGridView.Loaded -= OnCompareGridViewLoaded;
         // IsLoaded is true at this point, so UpdateCompare builds without force.
         compareGridView.UpdateCompare();
      }

      /// <summary>
      /// Used by the header converter with the column display index minus one, so display column 1
      /// maps to item 0. Returns null when there are no items or the index is past the end.
      /// </summary>
      internal CompareItemViewModel GetCompareItems(int index) {
         if (!_internalCompareItems.Any()) {
            return null;
         }

         if (_internalCompareItems.Count <= index) {
            return null;
         }

         return _internalCompareItems.ElementAt(index);
      }

      /// <summary>
      /// propertyIndex is the grid row index, because ItemsSource is the property snapshot.
      /// itemIndex is the column display index minus one. Returns null when either snapshot is
      /// empty.
      /// </summary>
      internal PropertyViewModel GetCompareItemProperty(int propertyIndex, int itemIndex) {
         if (!_internalCompareItems.Any()) {
            return null;
         }

         if (!_internalCompareProperties.Any()) {
            return null;
         }

         PropertyViewModel property = _internalCompareProperties.ElementAt(propertyIndex);
         if (property == null) {
            return null;
         }

         CompareItemViewModel compareItem = _internalCompareItems.ElementAt(itemIndex);
         if (property.NumericRangeItemKeys != null && property.NumericRangeItemKeys.Any()) {
            return AsNumericRangeProperty(property, compareItem);
         }

         // The first property of the item with the same Key, or null when the item has none.
         return compareItem?.Properties.FirstOrDefault(prop => prop.Key == property.Key);
      }

      /// <summary>
      /// Fetches a template by key from the given resources, throwing when the key is empty,
      /// missing or not a DataTemplate.
      /// </summary>
      private DataTemplate GetDataTemplate(ResourceDictionary resources, string templateKey) {
         ArgumentNullException.ThrowIfNull(resources);

         if (string.IsNullOrEmpty(templateKey)) {
            throw new ArgumentNullException("templateKey");
         }

         object templateAsObject = resources[templateKey];
         if (templateAsObject == null) {
            throw new ComparePresenterException(
               $"XAML-Resource with name '{templateKey}' could not be find in '{nameof(CompareGridView)}'.");
         }

         if (!(templateAsObject is DataTemplate)) {
            throw new ComparePresenterException(
               $"XAML-Resource with name '{templateKey}' is not of type '{nameof(DataTemplate)}'.");
         }

         return templateAsObject as DataTemplate;
      }

      /// <summary>
      /// Device types get their own header template, while articles and any other type use the
      /// article header. All columns share the cell template and ColumnWidthCompareItem. Columns
      /// are appended in call order, so item n lands at display index n + 1.
      /// </summary>
      private void AddCompareItemColumn(DataGrid compareGrid, CompareItemViewModel compareItem) {
         ArgumentNullException.ThrowIfNull(compareGrid);
         ArgumentNullException.ThrowIfNull(compareItem);

         switch (compareItem) {
            case ArticleViewModel article:
               {
                  var newCompareColumn = new DataGridTemplateColumn{ HeaderTemplate = GetDataTemplate(Resources, HeaderTemplateArticle), CellTemplate = GetDataTemplate(Resources, CellTemplateCompareItem), Width = new DataGridLength(ColumnWidthCompareItem) };

                  compareGrid.Columns.Add(newCompareColumn);
                  break;
               }
            case DeviceTypeViewModel:
               {
                  var newCompareColumn = new DataGridTemplateColumn{ HeaderTemplate = GetDataTemplate(Resources, HeaderTemplateDeviceType), CellTemplate = GetDataTemplate(Resources, CellTemplateCompareItem), Width = new DataGridLength(ColumnWidthCompareItem) };

                  compareGrid.Columns.Add(newCompareColumn);
                  break;
               }
            default:
               {
                  var newCompareColumn = new DataGridTemplateColumn{ HeaderTemplate = GetDataTemplate(Resources, HeaderTemplateArticle), CellTemplate = GetDataTemplate(Resources, CellTemplateCompareItem), Width = new DataGridLength(ColumnWidthCompareItem) };

                  compareGrid.Columns.Add(newCompareColumn);
                  break;
               }
         }
      }

      /// <summary>
      /// Must be added before the item columns so it gets display index 0, which
      /// CellDataContextConverter treats as the property name column.
      /// </summary>
      private void AddPropertiesColumn(DataGrid compareGrid) {
         ArgumentNullException.ThrowIfNull(compareGrid);

         var newCompareColumn = new DataGridTemplateColumn{ HeaderTemplate = GetDataTemplate(Resources, HeaderTemplateProperties), CellTemplate = GetDataTemplate(Resources, CellTemplateProperties), Width = new DataGridLength(ColumnWidthProperties) };
         compareGrid.Columns.Add(newCompareColumn);
      }

      private void ClearCompareGrid(DataGrid compareGrid) {
         ArgumentNullException.ThrowIfNull(compareGrid);

         // Removes the ItemsSource that UpdateCompare sets, so the rows go along with the columns.
         compareGrid.ClearValue(ItemsControl.ItemsSourceProperty);
         compareGrid.Columns.Clear();
      }

      /// <summary>
      /// Updates the compare.
      /// You may clear all rows/columns in the grid and/or change the DataSource.
      /// You can delete the grid and add a new one but I the reusing of the grid boost UI-performance.
      /// </summary>
      public void UpdateCompare(bool force = false) {
         // While not loaded, nothing is built unless force is set. The Loaded handler builds the
         // grid later.
         if (!IsLoaded && !force) {
            return;
         }

         // Clearing first means an empty property or item collection leaves an empty grid rather
         // than stale columns.
         ClearCompareGrid(CompareGrid);

         // The dependency property is re-read on each update, because values set through bindings
         // never pass the CLR setters below.
         _internalCompareProperties = CompareProperties as ICollection<PropertyViewModel> ??
                       new List<PropertyViewModel>();

         if (!_internalCompareProperties.Any()) {
            return;
         }

         _internalCompareItems = CompareItems as ICollection<CompareItemViewModel> ??
                          new List<CompareItemViewModel>();

         if (!_internalCompareItems.Any()) {
            return;
         }

         // The properties column goes first, then one column per item in snapshot order, matching
         // the index arithmetic in the converters.
         AddPropertiesColumn(CompareGrid);
         _internalCompareItems.ForEach(item => AddCompareItemColumn(CompareGrid, item));

         // Each row's DataContext is a PropertyViewModel, which the first column shows directly.
         CompareGrid.ItemsSource = _internalCompareProperties;

         // For example, 4 items give 4 × 250 = 1000.
         ContentAboveHeaderWidth = _internalCompareItems.Count * ColumnWidthCompareItem;
      }

      /// <summary>
      /// DependencyProperty for the <see cref="CompareItems"/> property.
      /// </summary>
      public IEnumerable CompareItems {
         get => (IEnumerable)GetValue(CompareItemsProperty);
         set {
            // Set from code, this also replaces the snapshot, which becomes null for a value of
            // another type. UpdateCompare, triggered by SetValue, re-reads the property either
            // way.
            SetValue(CompareItemsProperty, value);
            _internalCompareItems = value as ICollection<CompareItemViewModel>;
         }
      }

      /// <summary>
      /// DependencyProperty for the <see cref="CompareProperties"/> property.
      /// </summary>
      public IEnumerable CompareProperties {
         get => (IEnumerable)GetValue(ComparePropertiesProperty);
         set {
            // Same pattern as CompareItems: the snapshot set here is overwritten when the change
            // callback runs UpdateCompare.
            SetValue(ComparePropertiesProperty, value);
            _internalCompareProperties = value as ICollection<PropertyViewModel>;
         }
      }

      public double ContentAboveHeaderWidth {
         get => (double)GetValue(ContentAboveHeaderWidthProperty);
         set => SetValue(ContentAboveHeaderWidthProperty, value);
      }

      public bool IsBusyIndicatorEnabled {
         get => (bool)GetValue(IsBusyIndicatorEnabledProperty);
         set => SetValue(IsBusyIndicatorEnabledProperty, value);
      }

      /// <summary>
      /// Callback for both collection properties. It does nothing when the object is not a
      /// CompareGridView, and UpdateCompare itself skips work until the view is loaded.
      /// </summary>
      private static void ComparePropertiesChanged(DependencyObject depObject, DependencyPropertyChangedEventArgs args) {
         var compareDataGrid = depObject as CompareGridView;
         compareDataGrid?.UpdateCompare();
      }
   }
}
