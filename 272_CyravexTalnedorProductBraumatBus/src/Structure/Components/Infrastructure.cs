/*
 * Groups one area's infrastructure options (server kind, PCU, client and power-pack counts) over a
 * shared InfrastructureModel and derives summary counts from them. The options write straight to
 * the model, so the summaries reflect changes at once.
 */
using Cyravex.Talnedor.Product.Braumat.Business.Localization;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;
using Cyravex.Talnedor.Product.Braumat.Business.Structure.Options;

namespace Cyravex.Talnedor.Product.Braumat.Business.Structure.Components
{
    public class Infrastructure
    {
        private readonly InfrastructureModel _model;

        public Infrastructure(InfrastructureModel model , ILocalizationService localizationService)
        {
            _model = model;
            this.Header = localizationService.GetProgramText( "Braumat.Configure.NewAreaPopup.HeaderInfrastructure" ).Text;
            this.ServerKindList = new ServerKindListOption(model, localizationService);
            this.NumberPcus = new NumberPcuOption( model, localizationService );
            this.NumberClientsSingleArea = new NumberClientsSingleAreaOption( model, localizationService );
            this.NumberClientsMultiArea = new NumberClientsMultiAreaOption( model, localizationService );
            this.NumberPowerPacksPlus12 = new NumberPowerPacksPlus12Option( model, localizationService );
        }
        public string Header { get; }
        public NumberClientsMultiAreaOption NumberClientsMultiArea { get; }
        public NumberClientsSingleAreaOption NumberClientsSingleArea { get; }
        public NumberPcuOption NumberPcus { get; }
        public NumberPowerPacksPlus12Option NumberPowerPacksPlus12 { get; }
        public ServerKindListOption ServerKindList { get; }
        /// <summary>
        /// Adds both client counts; each client option's Max is the model maximum less the other
        /// count.
        /// </summary>
        public int SummaryClientCount => this.NumberClientsSingleArea.Value + this.NumberClientsMultiArea.Value;
        /// <summary>
        /// Lean always counts one PCU, whatever value is stored; e.g. Standard with NumberPcus 4
        /// gives 4, while Lean gives 1.
        /// </summary>
        public int SummaryPcuCount => this._model.ServerKind != ServerKind.Lean ? this.NumberPcus.Value : 1;
        /// <summary>
        /// Redundant means two servers; every other kind means one.
        /// </summary>
        public int SummaryServerCount => this._model.ServerKind == ServerKind.Redundant ? 2 : 1;
        public int MaxNumberOfClients => this._model.MaxNumberOfClients;
    }
}
