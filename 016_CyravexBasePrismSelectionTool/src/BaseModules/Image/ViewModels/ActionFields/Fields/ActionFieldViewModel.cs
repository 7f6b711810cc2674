/*
 * Abstract base for regions (action fields) drawn over a product image. Each field carries its
 * meta info, absolute and relative position, size, background color and a usability flag, and each
 * of these raises a property-change notification for binding. A static helper finds the graphic
 * presenter for a slot, or for the module plugged into it, and returns that presenter's
 * action-field areas of one type, which subclasses read to place themselves. A field takes part in
 * drag and drop as both sender and receiver, but by default it rejects every drop and offers no
 * data.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Graph;
using Cyravex.Windows.DragAndDrop;
using Cyravex.Windows.Prism;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.ActionFields.Fields
{
    [DebuggerDisplay("X={X}, Y={Y}, Height={Height}, Width={Width}, ActionFieldBackground={ActionFieldBackground}")]
    public abstract class ActionFieldViewModel : ViewModelBase, IDataReceiver, IDataSender, IActionFieldPresenter
    {
        #region Events

        /// <summary>
        /// Raised with the field itself whenever XRelative or YRelative is assigned; assigning X or
        /// Y does not raise it.
        /// </summary>
        public event Action<ActionFieldViewModel> RelativePositionChanged;

        public event Action<object> StartAction;

        #endregion

        #region Fields

        string _actionFieldBackground = "#00000000";
        double _height;
        bool _isUserUsable;
        double _width;
        double _x;
        double _xRelative;
        double _y;
        double _yRelative;

        #endregion

        #region Constructors

        protected ActionFieldViewModel(ActionFieldMetaInfo metaInfo)
        {
            MetaInfo = metaInfo;
        }

        #endregion

        #region Properties

        public ActionFieldMetaInfo MetaInfo { get; private set; }

        #endregion

        #region Functions

        public static IEnumerable<IGraphicPresenterArea> GetActionFieldViewModelsOfType(ActionFieldMetaInfo metaInfo, ActionFieldsTypes fieldType)
        {
            // When a module is plugged into the slot, its article presenter is used; otherwise the
            // slot's own presenter is used. A plugged module that is not an Article becomes null
            // in the cast, and the result is then an empty list.
            Module techModule = metaInfo.Slot.PluggedModule(metaInfo.SolutionGraph);
            IGraphicPresenterArea graphicPresenter = null != techModule ? GetGraphicPresenter(techModule as Article, metaInfo) : GetGraphicPresenter(metaInfo.Slot, metaInfo);

            if (null == graphicPresenter)
            {
                // Empty when no presenter exists. This list's element type is
                // IGraphicPresenterArea, so casting it to List<ActionFieldAreaViewModel> gives
                // null rather than an empty list.
                return new List<IGraphicPresenterArea>();
            }

            // ToList builds a List<ActionFieldAreaViewModel>, which is returned through interface
            // covariance. Only areas whose ActionFieldType equals fieldType remain, in presenter
            // order.
            return graphicPresenter.ActionFields.OfType<ActionFieldAreaViewModel>().Where(item => item.ActionFieldType == fieldType).ToList();
        }

        private static IGraphicPresenterArea GetGraphicPresenter(Slot slot, ActionFieldMetaInfo metaInfo)
        {
            if (null == slot)
            {
                return null;
            }

            // Both overloads request the Overview image type, so the action-field areas always
            // come from the overview graphic.
            GraphicMetaInfos graphicMetaInfo = new GraphicMetaInfos(metaInfo.SolutionGraph, metaInfo.ProductService, ImageTypes.Overview);

            return GraphicPresenterFactory.GetGraphicPresenter(slot, graphicMetaInfo);
        }

        private static IGraphicPresenterArea GetGraphicPresenter(Article article, ActionFieldMetaInfo metaInfo)
        {
            if (null == article)
            {
                return null;
            }

            GraphicMetaInfos graphicMetaInfo = new GraphicMetaInfos(metaInfo.SolutionGraph, metaInfo.ProductService, ImageTypes.Overview);

            return GraphicPresenterFactory.GetGraphicPresenter(article, graphicMetaInfo);
        }

        protected abstract void DefineActionFieldProperties();

        internal void RaiseRelativPositionChanged()
        {
            if (null != RelativePositionChanged)
            {
                RelativePositionChanged(this);
            }
        }

        internal void RaiseStartAction(object obj)
        {
            if (null != StartAction)
            {
                StartAction(obj);
            }
        }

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

        /// <summary>
        /// Removes every subscriber from both events. Dispose calls this, so a subclass that
        /// overrides it should call the base to keep that behavior.
        /// </summary>
        internal virtual void UnregistEvents()
        {
            StartAction = null;
            RelativePositionChanged = null;
        }

        #endregion

        #region Implementation of IActionFieldPresenter

        public bool IsUserUsable
        {
            get { return _isUserUsable; }
            set
            {
                _isUserUsable = value;
                RaisePropertyChanged("IsUserUsable");
            }
        }
        public string ActionFieldName { get; set; }

        public string ActionFieldBackground
        {
            get { return _actionFieldBackground; }
            set
            {
                _actionFieldBackground = value;
                RaisePropertyChanged("ActionFieldBackground");
            }
        }
        public double Height
        {
            get { return _height; }
            set
            {
                _height = value;
                RaisePropertyChanged("Height");
            }
        }
        public double Width
        {
            get { return _width; }
            set
            {
                _width = value;
                RaisePropertyChanged("Width");
            }
        }
        public double X
        {
            get { return _x; }
            set
            {
                _x = value;
                RaisePropertyChanged("X");
            }
        }
        /// <summary>
        /// Setting both relative coordinates raises RelativePositionChanged twice, once per setter,
        /// each time after the PropertyChanged notification.
        /// </summary>
        public double XRelative
        {
            get { return _xRelative; }
            set
            {
                _xRelative = value;
                RaisePropertyChanged("XRelative");
                RaiseRelativPositionChanged();
            }
        }
        public double Y
        {
            get { return _y; }
            set
            {
                _y = value;
                RaisePropertyChanged("Y");
            }
        }
        public double YRelative
        {
            get { return _yRelative; }
            set
            {
                _yRelative = value;
                RaisePropertyChanged("YRelative");
                RaiseRelativPositionChanged();
            }
        }

        #endregion

        #region Implementation of IDisposable

        public override void Dispose()
        {
            base.Dispose();

            // Both hooks are virtual, so subclass overrides run here during disposal, after the
            // base cleanup and before MetaInfo is cleared.
            UnregistEvents();
            UnregistCommands();

            MetaInfo = null;
            StartAction = null;
            _actionFieldBackground = null;
        }

        #endregion

        #region IDataReceiver

        /// <summary>
        /// Returns false, so a plain action field rejects every drop until a subclass overrides
        /// this.
        /// </summary>
        public virtual bool CanReceiveData(ReceiverData data)
        {
            return false;
        }

        public virtual void ReceiveData(ReceiverData data)
        {
        }

        #endregion

        #region IDataSender

        /// <summary>
        /// Nothing in this class assigns these setters, so unless a subclass overrides them,
        /// HasData stays false and Data stays null.
        /// </summary>
        public virtual bool HasData { get; private set; }

        public virtual object Data { get; private set; }

        #endregion
    }
}
