namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.Configurator
{
    using System.Collections.Generic;
    using Cyravex.Base.Prism.SelectionTool.Helper;
    using Cyravex.Talnedor.Product.NetworkConfigurator.Core;
    using Cyravex.Windows.Prism;

    /// <summary>
    /// The base class for all configurator items.
    /// </summary>
    public abstract class ConfiguratorBaseViewModel : ViewModelBase
    {
        private double _height;
        private bool _isSelected;
        private double _width;
        private double _x;
        private double _y;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfiguratorBaseViewModel"/> class.
        /// </summary>
        /// <param name="configuratorCore">The configurator core.</param>
        protected ConfiguratorBaseViewModel(ConfiguratorCore configuratorCore)
        {
            this.ConfiguratorCore = configuratorCore;
            // Every item listens to selection changes of the core until Dispose removes the
            // handler.
            this.ConfiguratorCore.SelectedObjectsChanged += this.OnSelectedObjectsChanged;
        }

        /// <summary>
        /// Gets the configurator core.
        /// </summary>
        public ConfiguratorCore ConfiguratorCore { get; }

        /// <summary>
        /// Gets the configurator position.
        /// </summary>
        /// <value>
        /// The configurator position.
        /// </value>
        public virtual GloablePosition ConfiguratorPosition
        {
            get
            {
                // A new position object is built on each read from the current X and Y.
                return new GloablePosition(this.X, this.Y);
            }
        }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        public double Height
        {
            get
            {
                return this._height;
            }
            set
            {
                this._height = value;
                this.RaisePropertyChanged("Height");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return this._isSelected;
            }

            set
            {
                this._isSelected = value;
                this.RaisePropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Lets derived items keep negative Y values, which the Y setter otherwise clamps to 0.
        /// </summary>
        protected bool AllowNegativeY { get; set; }

        /// <summary>
        /// Gets a value indicating whether notification should be done once the position changes.
        /// </summary>
        public bool NotifyPositionChanged { get; set; }

        /// <summary>
        /// Gets a value indicating whether notification should be done once the visibility changes.
        /// </summary>
        public bool NotifyVisibilityChanged { get; set; }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        public double Width
        {
            get
            {
                return this._width;
            }
            set
            {
                this._width = value;
                this.RaisePropertyChanged("Width");
            }
        }

        /// <summary>
        /// Gets or sets the x position.
        /// </summary>
        public double X
        {
            get
            {
                return this._x;
            }
            set
            {
                // An unchanged value returns early, so no change notification and no layout update
                // is raised.
                if (this._x.Equals(value))
                {
                    return;
                }

                // Negative X is always clamped to 0, for example -5 is stored as 0.
                if (value < 0)
                {
                    value = 0;
                }

                this._x = value;
                this.RaisePropertyChanged("X");
                // The position notifications run only after the stored value and X have been
                // updated.
                this.PositionChanged();
            }
        }

        /// <summary>
        /// Gets or sets the y position.
        /// </summary>
        public double Y
        {
            get
            {
                return this._y;
            }

            set
            {
                if (this._y.Equals(value))
                {
                    return;
                }

                // Without AllowNegativeY, -12 is stored as 0; with it, -12 is kept.
                if (value < 0 && !AllowNegativeY)
                {
                    value = 0;
                }

                this._y = value;
                this.RaisePropertyChanged("Y");
                this.PositionChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the visibility is visible or not.
        /// </summary>
        /// <value>
        ///   <c>true</c> if visibility value is true; otherwise, <c>false</c>.
        /// </value>
        public abstract bool Visibility { get; protected internal set; }

        /// <summary>
        /// Gets the network component.
        /// </summary>
        /// <returns>The network component this instance is representing.</returns>
        public abstract object GetNetworkComponent();
        
        /// <summary>
        /// Called from outside if the objects in the configurator is changed.
        /// </summary>
        /// <param name="selectedObjects">The selected objects.</param>
        public abstract void OnSelectedObjectsChanged(IEnumerable<object> selectedObjects);
        
        /// <summary>
        /// Refreshes the initial properies for networkcomponent.
        /// </summary>
        public abstract void Refresh();

        /// <summary>
        /// Refreshes the networking properties.
        /// </summary>
        public abstract void RefreshNetworkingProperties();

        /// <summary>
        /// Registers the commands.
        /// </summary>
        public abstract void RegistCommands();

        /// <summary>
        /// Unregists the commands.
        /// </summary>
        public abstract void UnregistCommands();

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            // Commands are unregistered before the selection handler is removed.
            this.UnregistCommands();
            this.ConfiguratorCore.SelectedObjectsChanged -= this.OnSelectedObjectsChanged;
        }

        /// <summary>
        /// Position changed in the view.
        /// </summary>
        private void PositionChanged()
        {
            this.RaisePropertyChanged("ConfiguratorPosition");

            // The layout helper is told only when NotifyPositionChanged is set, while the
            // ConfiguratorPosition notification is always raised.
            if (this.NotifyPositionChanged)
            {
                this.RaisePositionChange();
            }
        }

        /// <summary>
        /// Raises the position change.
        /// </summary>
        public void RaisePositionChange()
        {
            ConfiguratorLayoutHelper.PositionChanged(this.GetNetworkComponent());
        }
    }
}
