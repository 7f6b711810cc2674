/*
 * Exposes a transmission medium's id, name and kind (wireless or cable) for property editing, and
 * keeps pointing at the right medium as the graph changes. Refresh swaps in a medium with a
 * different id, or only re-notifies for the same id. RefreshIfSameObject forwards only media with
 * the current id, Reset drops the medium, and IsIdentifiableStillInGraph reports whether it still
 * exists in the solution graph.
 */
using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation.Properties
{
    public class TransmissionMediumPropertiesViewModel : InformationBaseViewModel
    {
        #region constructor

        public TransmissionMediumPropertiesViewModel(ConfiguratorCore configuratorCore,
            ITransmissionMedium transmissionMedium)
            : base(configuratorCore, string.Empty)
        {
            _transmissionMedium = transmissionMedium;
        }

        #endregion

        #region properties

        public string MediumId => _transmissionMedium.Id;

        /// <summary>
        /// Null or empty names are ignored so the medium keeps its stored name, but the change
        /// notification still fires so a bound view rereads that name.
        /// </summary>
        public string MediumName
        {
            get => _transmissionMedium.Name;

            set
            {
                //id is defined with creation and will never change
                if (_transmissionMedium == null)
                    return;

                if (!string.IsNullOrEmpty(value))
                    _transmissionMedium.Name = value;

                RaisePropertyChanged("MediumName");
            }
        }

        /// <summary>
        /// Only WirelessLan and Cable are mapped; any other implementation throws.
        /// </summary>
        public TransmissionMediumTypes MediumType
        {
            get
            {
                if (_transmissionMedium is WirelessLan)
                    return TransmissionMediumTypes.Wireless;

                if (_transmissionMedium is Cable)
                    return TransmissionMediumTypes.Cable;

                throw new NetworkConfiguratorException("unknown type of transmission medium.");
            }
        }

        #endregion

        private ITransmissionMedium _transmissionMedium;

        #region methods

        /// <summary>
        /// Check if the input ITransmissionMedium is still in the graph
        /// </summary>
        public override bool IsIdentifiableStillInGraph()
        {
            if (_transmissionMedium == null) return false;

            return ConfiguratorCore.SolutionGraph.ExistsIdentifiable(_transmissionMedium);
        }

        /// <summary>
        /// A medium with the same id as the current one is kept, so only the notifications refresh
        /// the view. A medium with a new id, or any medium after Reset, replaces the current one.
        /// Other objects go only to the base refresh and still trigger the notifications.
        /// </summary>
        public override void Refresh(object newObject)
        {
            base.Refresh(newObject);
            if (newObject is ITransmissionMedium)
            {
                var medium = newObject as ITransmissionMedium;
                if (_transmissionMedium == null || medium.Id != _transmissionMedium.Id)
                    _transmissionMedium = (ITransmissionMedium)newObject;
            }
            RaisePropertyChanged("MediumType");
            RaisePropertyChanged("MediumName");
        }

        /// <summary>
        /// Objects of other types, or media with another id, are ignored.
        /// </summary>
        public override void RefreshIfSameObject(object newObject)
        {
            //defined refresh method to also refresh if another ITransmissionMedium with our id has been created
            if (newObject is ITransmissionMedium newMedium && MediumId == newMedium.Id)
                this.Refresh(newMedium);
        }


        /// <summary>
        /// Afterwards IsIdentifiableStillInGraph returns false and the MediumName setter does
        /// nothing until Refresh supplies a medium.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            _transmissionMedium = null;
        }

        #endregion
    }
}
