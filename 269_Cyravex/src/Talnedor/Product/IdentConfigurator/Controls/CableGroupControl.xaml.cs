using System.Windows;
using System.Windows.Controls;
using Cyravex.Talnedor.Product.IdentConfigurator.ViewModels;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Controls;

/// <summary>
/// Interaction logic for CableGroupControl.xaml
/// </summary>
public partial class CableGroupControl : UserControl
{
    #region Fields

    /// <summary>
    /// The <see cref="DependencyProperty"/> for the <see cref="HeaderText"/>.
    /// </summary>
    public static readonly DependencyProperty HeaderTextProperty =
        DependencyProperty.Register("HeaderText", typeof(string), typeof(CableGroupControl), new PropertyMetadata(null));

    /// <summary>
    /// The <see cref="DependencyProperty"/> for the <see cref="HeaderDescription"/>.
    /// </summary>
    public static readonly DependencyProperty HeaderDescriptionProperty = DependencyProperty.Register("HeaderDescription", typeof(string), typeof(CableGroupControl), new PropertyMetadata(null));

    /// <summary>
    /// The <see cref="DependencyProperty"/> for the <see cref="CableGroup"/> model.
    /// </summary>
    public static readonly DependencyProperty CableGroupProperty =
        DependencyProperty.Register("CableGroup", typeof(CableGroupViewModel), typeof(CableGroupControl), new PropertyMetadata(null));

    /// <summary>
    /// The <see cref="DependencyProperty"/> for the <see cref="HeaderImageName"/>.
    /// </summary>
    public static readonly DependencyProperty HeaderImageNameProperty =
        DependencyProperty.Register(nameof(HeaderImageName), typeof(string), typeof(CableGroupControl), new PropertyMetadata(null));

    #endregion Fields

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="CableGroupControl" /> class.
    /// </summary>
    public CableGroupControl()
    {
        // Must stay first: the named elements from the markup, and the bindings they hold to these
        // properties, exist only after this call.
        InitializeComponent();
    }

    #endregion Constructor

    #region Properties

    /// <summary>
    ///     Gets or sets the cable group.
    /// </summary>
    /// <value>
    ///     The cable group.
    /// </value>
    public CableGroupViewModel CableGroup
    {
        // The cast never fails on null, since every property is registered with a null default; a
        // value of another type cannot reach here because the registration rejects it.
        get { return (CableGroupViewModel)GetValue(CableGroupProperty); }
        // Writing a local value here replaces any binding set on the property in XAML, so bind
        // from outside rather than assign in code when the value should follow the view model.
        set { SetValue(CableGroupProperty, value); }
    }

    /// <summary>
    ///     Gets or sets the header description.
    /// </summary>
    /// <value>
    ///     The header description.
    /// </value>
    public string HeaderDescription
    {
        // Null by default, like the header text.
        get { return (string)GetValue(HeaderDescriptionProperty); }
        set { SetValue(HeaderDescriptionProperty, value); }
    }

    /// <summary>
    ///     Gets or sets the name of the header image.
    /// </summary>
    /// <value>
    ///     The name of the header image.
    /// </value>
    public string HeaderImageName
    {
        // Only the name is kept; turning it into an image is left to the bindings in the markup,
        // and null until set.
        get { return (string)GetValue(HeaderImageNameProperty); }
        set { SetValue(HeaderImageNameProperty, value); }
    }

    /// <summary>
    ///     Gets or sets the header text.
    /// </summary>
    /// <value>
    ///     The header text.
    /// </value>
    public string HeaderText
    {
        get { return (string)GetValue(HeaderTextProperty); }
        set { SetValue(HeaderTextProperty, value); }
    }

    #endregion Properties
}
