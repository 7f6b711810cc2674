using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using Desktop.Common.UI.AttachedBehaviors;
using Desktop.Common.UI.Extensions;
using Desktop.DQ.UI.Frontend.Commons.Enums;
using Desktop.DQ.UI.Frontend.Commons.ViewModels;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.DQ.UI.WiringEditor.Controls;

/// <summary>
/// Box for one endpoint device. Its identifying properties are copied from an EndpointViewModel
/// data context when the template is applied and are not kept in sync afterwards.
/// </summary>
[DebuggerDisplay("Id: {" + nameof(Id) + "}")]
public class EndpointDeviceControl : WiringEditorControlBase
{
    public static readonly DependencyProperty ContentMarginProperty;
    public static readonly DependencyProperty HasSafetyProperty;

    public string Id { get; private set; }
    public EndpointDevice EndpointType { get; private set; }
    public DriveCliqEncoderType EncoderType { get; private set; }
    public Visualization Visualization { get; private set; }
    public TypeOfConstruction TypeOfConstruction { get; private set; }

    public int Index => (int) GetValue(CollectionItemBehavior.IndexProperty);
    public bool HasSafety
    {
        get => (bool) GetValue(HasSafetyProperty);
        set => SetValue(HasSafetyProperty, value);
    }
    public Thickness ContentMargin
    {
        get => (Thickness) GetValue(ContentMarginProperty);
        set => SetValue(ContentMarginProperty, value);
    }

    static EndpointDeviceControl()
    {
        ContentMarginProperty  = DependencyProperty.Register(nameof(ContentMargin), typeof(Thickness), typeof(EndpointDeviceControl));
        HasSafetyProperty      = DependencyProperty.Register(nameof(HasSafety), typeof(bool), typeof(EndpointDeviceControl));
        DefaultStyleKeyProperty.OverrideMetadata(typeof(EndpointDeviceControl), new FrameworkPropertyMetadata(typeof(EndpointDeviceControl)));
    }

    /// <summary>
    /// Values are read once, here. If the DataContext is not an EndpointViewModel, Id stays null
    /// and the other properties keep their defaults.
    /// </summary>
    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();

        if (DataContext is EndpointViewModel endpoint)
        {
            Id = endpoint.Id;
            EndpointType = endpoint.Device;
            EncoderType = endpoint.EncoderType;
            TypeOfConstruction = endpoint.TypeOfConstruction;
            Visualization = endpoint.Visualization;
            SetValue(HasSafetyProperty, endpoint.HasSafety);

            // Only top-level devices set CollectionItemBehavior.ItemProperty
            // here; for any other visualization it is not set by this control.
            if (Visualization == Visualization.TopLevel)
            {
                SetValue(CollectionItemBehavior.ItemProperty, DataContext);
            }
        }
    }
    /// <summary>
    /// Visual parent of ports is the PortContainer, not the Device.
    /// This method enables to perform a search of a specific port as a child of this Device.
    /// </summary>
    public bool TryGetPort(Port port, [NotNullWhen(true)] out PortContainerControl? portContainerControl, [NotNullWhen(true)] out PortControl? portControl)
    {
        // Search throughout all child PortContainers
        foreach (PortContainerControl portContainer in this.FindVisualChildren<PortContainerControl>())
        {
            // Search the specific port inside the current PortContainer
            portControl = portContainer.FindVisualChildren<PortControl>().FirstOrDefault(x => x.Port == port);

            // If the port is in the current PortContainer, return it.
            if (portControl is not null)
            {
                portContainerControl = portContainer;
                return true;
            }
        }

        portContainerControl = null;
        portControl = null;
        return false;
    }
}
