// Missing type of this part, written from its callers (089's load-group breaker configurator and its report): the
// diagram of a load group's breaker, as the load-group diagram draws its upper part.
using System.Windows;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.IEC
{
    /// <summary>
    /// Incoming line, the load group's breaker, the cable below it with its warning, and the station of the group.
    /// </summary>
    public class LoadGroupIecCbConfigSldViewModel : SldConfigViewModel
    {
        public LoadGroupIecCbConfigSldViewModel(ICpdService cpdService, LoadGroupIecModel loadGroup, LoadGroupDataModel loadGroupData,
            IReadOnlyDevice loadGroupCbDevice = null)
        {
            // The breaker stands one breaker width from the left edge, centred on the incoming line.
            double lineX = SldConstants.CircuitBreakerWidth;
            var incoming = new ConnectionViewModel(new Point(lineX, 0), new Point(lineX, SldConstants.ConnectionLength));
            ConnectionCollection.Add(incoming);

            bool showProperties = LoadgroupSldHelper.ShowLoadGroupProtectionDeviceProperties(cpdService?.StatusCalculationService, loadGroup);
            var breaker = new LoadGroupIecCircuitBreakerViewModel(lineX - SldConstants.CircuitBreakerWidth / 2, incoming.B.Y,
                loadGroup?.LoadGroupProtector, cpdService, showProperties)
            {
                NavigateCommand = new DelegateCommand(() =>
                    cpdService?.Navigator?.Navigate((object)loadGroupCbDevice ?? loadGroup?.LoadGroupProtector)),
                PropertyDeviceConfigured = true
            };
            ComponentCollection.Add(breaker);

            var breakerToCable = new ConnectionViewModel(breaker.ConnectionPointOutput,
                Point.Add(breaker.ConnectionPointOutput, new Vector(0, SldConstants.ConnectionLength)));
            ConnectionCollection.Add(breakerToCable);
            CableViewModel cable = LoadgroupSldHelper.AddCableAndWarning(loadGroup?.LoadGroupProtector,
                lineX - SldConstants.CableWidth / 2, breakerToCable.B.Y, cpdService, ComponentCollection, showProperties);

            if (loadGroupData != null)
            {
                ComponentCollection.Add(new TextBlockViewModel(loadGroupData.ToString())
                {
                    Left = cable.ConnectionPointOutput.X + Constants.Const_Ten,
                    Top = cable.ConnectionPointOutput.Y + Constants.Const_One,
                    Width = SldConstants.DirectStarterWidth
                });
            }

            Width = SldConstants.SldWidth;
            Height = cable.ConnectionPointOutput.Y + SldConstants.ConnectionLength;
        }
    }
}
