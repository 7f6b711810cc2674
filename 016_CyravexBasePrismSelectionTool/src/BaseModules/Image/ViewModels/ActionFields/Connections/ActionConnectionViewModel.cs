/*
 * Abstract base for view models of a drawn connection between action fields. It holds start and
 * end coordinates, path geometry data and a background color, and raises a property-change
 * notification on each assignment so bound views redraw. Subclasses supply the geometry through
 * DefineActionConnectionProperties and Resize, and may override the empty command and event
 * registration hooks. Dispose runs the base cleanup first and then drops the path, meta info and
 * color references.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Windows.Prism;
using System;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.ActionFields.Connections
{
    [System.Diagnostics.DebuggerDisplay("StartX={StartX}, StartY={StartY}, EndX={EndX}, EndY={EndY}, PathData={PathData}, ConnectionBackground={Background}")]
    public abstract class ActionConnectionViewModel : ViewModelBase, IActionConnectionPresenter
    {
        #region Fields

        /// <summary>
        /// Starts as a fully transparent ARGB color string, so a connection stays invisible until a
        /// subclass assigns a color.
        /// </summary>
        string _connectionBackground = "#00000000";
        double _endX;
        double _endY;
        string _pathData;
        double _startX;
        double _startY;

        #endregion

        #region Properties

        public string ConnectionBackground
        {
            get { return _connectionBackground; }
            set
            {
                // Every setter notifies even when the new value equals the old one, so a repeated
                // assignment still triggers binding updates.
                _connectionBackground = value; 
                RaisePropertyChanged("ConnectionBackground");
            }
        }
        public double EndX
        {
            get { return _endX; }
            set
            {
                _endX = value;
                RaisePropertyChanged("EndX");
            }
        }
        public double EndY
        {
            get { return _endY; }
            set
            {
                _endY = value;
                RaisePropertyChanged("EndY");
            }
        }
        public ActionFieldMetaInfo MetaInfo { get; set; }
        /// <summary>
        /// Path markup string for the drawn line; it is null until a subclass sets it, and null
        /// again after Dispose.
        /// </summary>
        public string PathData
        {
            get { return _pathData; }
            set
            {
                _pathData = value;
                RaisePropertyChanged("PathData");
            }
        }
        public double StartX
        {
            get { return _startX; }
            set
            {
                _startX = value;
                RaisePropertyChanged("StartX");
            }
        }
        public double StartY
        {
            get { return _startY; }
            set
            {
                _startY = value;
                RaisePropertyChanged("StartY");
            }
        }
        #endregion

        #region Constructors

        protected ActionConnectionViewModel(ActionFieldMetaInfo metaInfo)
        {
            MetaInfo = metaInfo;
        }

        #endregion

        #region Functions

        protected abstract void DefineActionConnectionProperties();
        internal abstract void Resize();

        #endregion

        #region Implementation of IDisposable

        /// <summary>
        /// The Unregist hooks are not called here, so a subclass that registers anything has to
        /// undo it itself or override Dispose.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            _pathData = null;
            MetaInfo = null;
            _connectionBackground = null;
        }

        #endregion

        #region command

        /// <summary>
        /// These hooks are empty by default, so a subclass overrides only the ones it needs.
        /// </summary>
        internal virtual void RefreshCommand()
        {
        }

        internal virtual void RegistCommands()
        {
        }

        internal virtual void RegistEvents()
        {
        }

        internal virtual void UnregistCommands()
        {
        }

        internal virtual void UnregistEvents()
        {
        }

        #endregion
    }
}
