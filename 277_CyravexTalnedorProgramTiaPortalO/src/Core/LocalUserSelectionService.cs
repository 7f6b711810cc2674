/*
 * Provides a user-selection service bound to one device. The device passed to the constructor is
 * always returned as the selected business object, and every object is reported as existing. Both
 * Save overloads do nothing, and asking for a technical compare area throws NotSupportedException.
 */
using Cyravex.Base.AppComponents;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using System;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core
{
    public class LocalUserSelectionService : IUserSelectionService
    {
        private readonly Device _device;

        public LocalUserSelectionService(Device device)
        {
            _device = device;
        }

        /// <summary>
        /// Returns true for any argument, including null, without consulting the device.
        /// </summary>
        public bool Exists(IBusinessObject identifiable)
        {
            return true;
        }

        public IBusinessObject GetSelectedBusinessObject()
        {
            return _device;
        }

        public ITechnicalCompareArea GetTechnicalCompareArea(bool shouldArticleCompare,
            IEnumerable<object> additionalInfos, Action<string> itemSelectedAction)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Both overloads discard the MLFBs, selections and actions passed in.
        /// </summary>
        public void Save(IBusinessObject identifiable, IEnumerable<Tuple<string, int>> mlfbs,
            IEnumerable<string> mlfbsToKeep, string selections, string propertyKey)
        {
        }
        
        public void Save(IBusinessObject identifiable, IEnumerable<Tuple<string, int>> mlfbs,
            IEnumerable<string> mlfbsToKeep, string selections, string propertyKey, IEnumerable<Action> actions)
        {
        }
    }
}
