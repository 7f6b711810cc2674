/*
 * Base bindable tree node that carries display text, an image, tooltip and info texts, and
 * selection and check state. Each text setter keeps a matching Has flag in step so the view can
 * hide empty parts. Selecting a node runs its select command with the node itself. The commands
 * passed to the constructor decide whether the node is selectable and checkable by default.
 */
using System.Diagnostics;
using System.Windows.Input;
using Microsoft.Practices.Prism.Mvvm;

namespace Desktop.Common.UI.DataTypes.TreeNodes
{
    /// <summary>
    /// Abstract view model of a tree node.
    /// </summary>
    [DebuggerDisplay("{" + nameof(Name) + "}")]
    public class NodeViewModel : BindableBase
    {
        /// <summary>
        /// Named null for clearing ImageId or ImageSource; assigning it turns HasImage off if the
        /// value changed.
        /// </summary>
        public const string NoImage = null;

        private string _name;
        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        private bool _isNameBold;
        public bool IsNameBold
        {
            get => _isNameBold;
            set => SetProperty(ref _isNameBold, value);
        }

        private string _id;
        public string Id
        {
            get => _id;
            set => SetProperty(ref _id, value);
        }

        private string _imageId;

        /// <summary>
        /// Gets or sets the image ID.
        /// </summary>
        /// <value>The image ID for the image to be used. Or null for not using any image.</value>
        public string ImageId
        {
            get => _imageId;
            set
            {
                // ImageId and ImageSource share HasImage, so the last one that changed decides it:
                // setting ImageSource to a path and then ImageId from a value to null leaves
                // HasImage false.
                if (SetProperty(ref _imageId, value))
                {
                    // An empty string counts as no image, the same as null.
                    HasImage = !string.IsNullOrEmpty(value);
                }
            }
        }

        private string _imageSource;
        public string ImageSource
        {
            get => _imageSource;
            set
            {
                if (SetProperty(ref _imageSource, value))
                {
                    HasImage = !string.IsNullOrEmpty(value);
                }
            }
        }

        private bool _hasImage;
        public bool HasImage
        {
            get => _hasImage;
            // Private setter: HasImage is derived only from the two image properties.
            private set => SetProperty(ref _hasImage, value);
        }

        private string _imageTooltipText;
        public string ImageTooltipText
        {
            get => _imageTooltipText;
            set
            {
                if (SetProperty(ref _imageTooltipText, value))
                {
                    HasImageTooltipText = !string.IsNullOrEmpty(value);
                }
            }
        }

        private bool _hasImageTooltipText;
        public bool HasImageTooltipText
        {
            get => _hasImageTooltipText;
            private set => SetProperty(ref _hasImageTooltipText, value);
        }

        private string _tooltipText;
        public string TooltipText
        {
            get => _tooltipText;
            set
            {
                if (SetProperty(ref _tooltipText, value))
                {
                    // Each Has flag changes only together with a real change of its text, so the
                    // initial null texts match the initial false flags.
                    HasTooltipText = !string.IsNullOrEmpty(value);
                }
            }
        }

        private bool _hasTooltipText;
        public bool HasTooltipText
        {
            get => _hasTooltipText;
            private set => SetProperty(ref _hasTooltipText, value);
        }

        private string _infoText;
        public string InfoText
        {
            get => _infoText;
            set
            {
                if (SetProperty(ref _infoText, value))
                {
                    HasInfoText = !string.IsNullOrEmpty(value);
                }
            }
        }

        private bool _hasInfoText;
        public bool HasInfoText
        {
            get => _hasInfoText;
            private set => SetProperty(ref _hasInfoText, value);
        }

        public ICommand SelectCommand { get; }

        private bool _isSelectable;
        public bool IsSelectable
        {
            get => _isSelectable;
            set => SetProperty(ref _isSelectable, value);
        }

        private bool _isSelected;

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // Runs only on a change to true; deselecting, or setting true again, runs nothing.
                if (SetProperty(ref _isSelected, value) && value)
                {
                    // Execute is called without checking CanExecute, and IsSelectable is not
                    // consulted here.
                    SelectCommand?.Execute(this);
                }
            }
        }

        public ICommand CheckCommand { get; }

        private bool _isCheckEnabled;
        public bool IsCheckEnabled
        {
            get => _isCheckEnabled;
            set => SetProperty(ref _isCheckEnabled, value);
        }

        private bool _isChecked;

        public bool IsChecked
        {
            get => _isChecked;
            // Checking does not run CheckCommand; this class never executes that command.
            set => SetProperty(ref _isChecked, value);
        }

        private bool _isCheckVisible;
        public bool IsCheckVisible
        {
            get => _isCheckVisible;
            set => SetProperty(ref _isCheckVisible, value);
        }

        private int? _textWidth;

        public int? TextWidth
        {
            get => _textWidth;
            // Only this class and derived classes can set the width.
            protected set => SetProperty(ref _textWidth, value);
        }


        public NodeViewModel(ICommand selectCommand = null, ICommand checkCommand = null)
        {
            SelectCommand = selectCommand;
            // The select and check abilities follow from whether a command was passed; both can be
            // changed later through their public setters.
            IsSelectable = selectCommand != null;
            CheckCommand = checkCommand;
            IsCheckEnabled = checkCommand != null;
            IsCheckVisible = checkCommand != null;
        }
    }
}
