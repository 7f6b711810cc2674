using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using Shared.Common.DomainModel.Commons.Annotations;

using JetBrains.Annotations;
namespace Desktop.Motor.UI.Frontend.Common.Views
{
    /// <summary>
    /// This Control is used to define the Dataview for the Baseypelist.
    /// Here is the cleanway defined to create a Datatemplate in a independet file.
    /// </summary>
    /// <remarks>
    /// Please implament this Controls in the same directory as the Item!
    /// Please do not remove the column defination in the xaml. Thanks.
    /// </remarks>
    public partial class BaseTypeListItem : UserControl, INotifyPropertyChanged
    {
        public BaseTypeListItem()
        {
            InitializeComponent();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills propertyName with the calling member's name, so a property setter
        /// can call OnPropertyChanged() with no argument.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // With no subscribers the null-conditional call raises nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
