/*
 * View model for one numbered backplane bus port on a module slot, placed over the matching
 * bus-port area of the overview graphic. The constructor sizes the port from that area and
 * decides, from the plugged module's article groups, whether the port can send and accept drags.
 * It then creates the remove-connection command. A drag carries the module article and the port
 * number; on a drop, whichever side is an interface module supplies the port number to
 * ConnectBackplaneBusCommand.
 */
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Windows.DragAndDrop;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Logging;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.ActionFields.Fields
{
    internal class BackplaneBusPortViewModel : ActionFieldViewModel
    {
        #region Fields

        /// <summary>
        /// Slot name of the interface-module position; a module whose predecessor slot has this
        /// name gets an active port 0.
        /// </summary>
        public const string InterfaceModuleSlotName = "0";
        private Module _busPortArticle;
        private bool _canReceiveData;
        /// <summary>
        /// Filled by OnRemoveConnectionCommandCanExecute and read by
        /// OnRemoveConnectionCommandExecute, so execution relies on a can-execute check having run
        /// first.
        /// </summary>
        private List<Connection> _existingConnection;
        private bool _hasData;
        private int _portNumber;

        #endregion

        #region Constructors

        public BackplaneBusPortViewModel(ActionFieldMetaInfo metaInfo, int portNumber) : base(metaInfo)
        {
            // Stored before DefineActionFieldProperties runs, because that method uses it to index
            // the bus-port areas.
            _portNumber = portNumber;
            DefineActionFieldProperties();
            DefineDragAndDropInfos();
            RegistCommands();
        }

        #endregion

        #region Properties

        internal Article BusPortArticle
        {
            get { return _busPortArticle; }
        }
        /// <summary>
        /// Drag payload: the plugged article followed by the port number. ReceiveData on the drop
        /// target picks these out by type.
        /// </summary>
        public override object Data
        {
            get { return new object[] {_busPortArticle, _portNumber}; }
        }
        public override bool HasData
        {
            get { return _hasData; }
        }
        internal int PortNumber
        {
            get { return _portNumber; }
        }
        public DelegateCommand RemoveConnectionCommand { get; set; }

        #endregion

        #region Functions
        
        public override bool CanReceiveData(ReceiverData data)
        {
                // Rejects drops on ports that DefineDragAndDropInfos did not activate, and drops
                // of a module onto its own port.
                if(!_canReceiveData)
                {
                    return false;
                }

            object[] dragData = data.Datas.FirstOrDefault() as object[];

            if (null == dragData)
            {
                return false;
            }

            Article draggedModule = dragData.OfType<Article>().FirstOrDefault();

            return null != draggedModule && draggedModule != _busPortArticle;
        }

        protected sealed override void DefineActionFieldProperties()
        {
            // A null here also covers the empty fallback list, whose element type makes this cast
            // fail.
            List<ActionFieldAreaViewModel> backplaneBusPorts = GetActionFieldViewModelsOfType(MetaInfo, ActionFieldsTypes.BackplaneBusPort) as List<ActionFieldAreaViewModel>;

            if (null == backplaneBusPorts)
            {
                return;
            }

            // Guards the index. For example, with two bus-port areas, port 2 gives 2 < 3, so the
            // method returns and position and size keep their defaults.
            if (backplaneBusPorts.Count < _portNumber + 1)
            {
                return;
            }
            ActionFieldAreaViewModel backplaneBusPort = backplaneBusPorts[_portNumber];

            DefinePortSize(backplaneBusPort);
        }

        private void DefineDragAndDropInfos()
        {
            // When no module is plugged in, both flags stay false, so the port neither sends nor
            // accepts drags.
            _busPortArticle = MetaInfo.Slot.PluggedModule(MetaInfo.SolutionGraph);

            if (null != _busPortArticle)
            {
                if (MetaInfo.ProductService.GetArticleGroupNames(_busPortArticle.Mlfb).Contains("Interfacemodule"))
                {
                    _hasData = true;
                    _canReceiveData = true;
                }
                else
                {
                    // For other modules only port 0 is active, and only when there is no
                    // predecessor slot or the predecessor is the interface-module slot.
                    Slot predecessor = MetaInfo.Slot.GetPredecessorSlot(MetaInfo.SolutionGraph, true);

                    if (null == predecessor || predecessor.Name == InterfaceModuleSlotName)
                    {
                        if (_portNumber == 0)
                        {
                            _hasData = true;
                            _canReceiveData = true;
                        }
                    }
                }
            }
        }

        private void DefinePortSize(ActionFieldAreaViewModel backplaneBusPort)
        {
            X = backplaneBusPort.AreaPosition.Item1;
            Y = backplaneBusPort.AreaPosition.Item2;
            Height = backplaneBusPort.AreaSize.Item2;
            Width = backplaneBusPort.AreaSize.Item1;
            ActionFieldBackground = backplaneBusPort.ActionFieldHexColor;
            IsUserUsable = backplaneBusPort.IsUserUsable;
        }

        /// <summary>
        /// base.Dispose runs the UnregistCommands override, which clears RemoveConnectionCommand,
        /// before these fields reset; -1 lies outside every area index.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            _busPortArticle = null;
            _hasData = false;
            _canReceiveData = false;
            _portNumber = -1;
        }

        private bool OnRemoveConnectionCommandCanExecute()
        {
            if (null == _busPortArticle
                || string.IsNullOrEmpty(_busPortArticle.Mlfb))
            {
                return false;
            }

            if (MetaInfo.ProductService.GetArticleGroupNames(_busPortArticle.Mlfb).Contains("Interfacemodule"))
            {
                // Interface modules match connections by SubSourceId, using argument false; other
                // modules match by SubTargetId, using true. The port number is compared as an
                // invariant-culture string, so port 1 matches "1".
                _existingConnection = ConnectionHelper.GetConnections(MetaInfo.SolutionGraph, _busPortArticle, false).ToList();
                return _existingConnection.Any(item => item.GetStringProperty("SubSourceId") == _portNumber.ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                _existingConnection = ConnectionHelper.GetConnections(MetaInfo.SolutionGraph, _busPortArticle, true).ToList();
                return _existingConnection.Any(item => item.GetStringProperty("SubTargetId") == _portNumber.ToString(CultureInfo.InvariantCulture));
            }
        }

        private void OnRemoveConnectionCommandExecute()
        {
            ConnectBackplaneBusCommand command = new ConnectBackplaneBusCommand();

            if (MetaInfo.ProductService.GetArticleGroupNames(_busPortArticle.Mlfb).Contains("Interfacemodule"))
            {
                command.InterfaceModulePortNumber = _portNumber;
                command.InterfaceModule = _busPortArticle;
            }
            else
            {
                // For a non-interface module, the interface side comes from the first cached
                // connection, and that list is not filtered by this port number.
                Connection firstExistingConnection = _existingConnection.FirstOrDefault();

                if (null == firstExistingConnection)
                {
                    return;
                }
                
                // Convert.ToInt32 returns 0 for a null string and throws FormatException on
                // non-numeric text.
                command.InterfaceModulePortNumber = Convert.ToInt32(firstExistingConnection.GetStringProperty("SubSourceId"));
                command.InterfaceModule = firstExistingConnection.Source as Article;
            }

            // The null TargetModule is what separates this call from the connecting calls in
            // ReceiveData.
            command.TargetModule = null;
            command.Execute(null);
        }

        public override void ReceiveData(ReceiverData data)
        {
            object[] dragData = data.Datas.FirstOrDefault() as object[];

            if (null == dragData)
            {
                return;
            }

            // The sender's port number is the first int in the payload, and the dragged module is
            // its first Article.
            object portNumberObject = dragData.FirstOrDefault(item => item is int);

            if (null == portNumberObject)
            {
                return;
            }

            Article draggedModule = dragData.OfType<Article>().FirstOrDefault();

            if (null == draggedModule)
            {
                return;
            }

            // When the dragged module is an interface module, its port connects to this module.
            // Otherwise this port connects to the dragged module if this port belongs to an
            // interface module. When neither is an interface module, nothing happens.
            if (MetaInfo.ProductService.GetArticleGroupNames(draggedModule.Mlfb).Contains("Interfacemodule"))
            {
                new ConnectBackplaneBusCommand {InterfaceModulePortNumber = Convert.ToInt32(portNumberObject), InterfaceModule = draggedModule, TargetModule = _busPortArticle}.Execute(null);
                return;
            }
                if (MetaInfo.ProductService.GetArticleGroupNames(_busPortArticle.Mlfb).Contains("Interfacemodule"))
                {
                    new ConnectBackplaneBusCommand { InterfaceModulePortNumber = _portNumber, InterfaceModule = _busPortArticle, TargetModule = draggedModule }.Execute(null);
                }
        }

        internal sealed override void RegistCommands()
        {
            base.RegistCommands();
            RemoveConnectionCommand = new DelegateCommand(OnRemoveConnectionCommandExecute, OnRemoveConnectionCommandCanExecute);
        }

        internal override void UnregistCommands()
        {
            base.UnregistCommands();
            RemoveConnectionCommand = null;
        }

        #endregion
    }
}
