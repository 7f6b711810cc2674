using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Desktop.Common.UI.Controls.TranslatedText;

namespace Desktop.Common.UI.Controls
{
  /// <summary>
  /// Grouped list of the load/mechanics types offered by the load selector (174 SelectLoadView).
  /// Binds to the selector view model of its data context: MechanicsDeviceTypesList (items with
  /// Image, DisplayName text id and GroupName text id, grouped by the collection's default view),
  /// SelectedMechanic (two-way) and MechanicsSelected (run on double click / Enter).
  /// </summary>
  public class LoadSelectorListView : ListView
  {
    public LoadSelectorListView()
    {
      SelectionMode = SelectionMode.Single;
      SetBinding(ItemsSourceProperty, new Binding("MechanicsDeviceTypesList"));
      SetBinding(SelectedItemProperty, new Binding("SelectedMechanic") { Mode = BindingMode.TwoWay });
      SetBinding(SelectCommandProperty, new Binding("MechanicsSelected"));

      var item = new FrameworkElementFactory(typeof(StackPanel));
      item.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
      var image = new FrameworkElementFactory(typeof(Image));
      image.SetBinding(Image.SourceProperty, new Binding("Image"));
      image.SetValue(WidthProperty, 48.0);
      image.SetValue(HeightProperty, 48.0);
      item.AppendChild(image);
      item.AppendChild(TranslatedText("DisplayName"));
      ItemTemplate = new DataTemplate { VisualTree = item };

      // group headers show the translation of the group's text id (CollectionViewGroup.Name)
      GroupStyle.Add(new GroupStyle { HeaderTemplate = new DataTemplate { VisualTree = TranslatedText("Name") } });
    }

    public static readonly DependencyProperty SelectCommandProperty = DependencyProperty.Register(
      "SelectCommand", typeof(ICommand), typeof(LoadSelectorListView), new PropertyMetadata(null));

    /// <summary>Command run when an entry is chosen by double click or Enter.</summary>
    public ICommand SelectCommand
    {
      get { return (ICommand)GetValue(SelectCommandProperty); }
      set { SetValue(SelectCommandProperty, value); }
    }

    private static FrameworkElementFactory TranslatedText(string textIdPath)
    {
      var text = new FrameworkElementFactory(typeof(TranslatedTextControl));
      text.SetBinding(TranslatedTextControl.TextIdProperty, new Binding(textIdPath));
      text.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);
      return text;
    }

    protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
    {
      base.OnMouseDoubleClick(e);
      if (SelectedItem != null && ItemsControl.ContainerFromElement(this, e.OriginalSource as DependencyObject) != null)
        ExecuteSelect();
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
      base.OnKeyDown(e);
      if (e.Key == Key.Enter && SelectedItem != null)
        ExecuteSelect();
    }

    private void ExecuteSelect()
    {
      if (SelectCommand?.CanExecute(null) == true)
        SelectCommand.Execute(null);
    }
  }
}
