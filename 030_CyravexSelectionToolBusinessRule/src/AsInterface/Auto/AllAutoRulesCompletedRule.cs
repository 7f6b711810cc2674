namespace Cyravex.SelectionTool.Business.Rules.AsInterface.Auto
{
    using Cyravex.Rule;
    using Cyravex.Business.SelectionTool.Specific.AsInterface;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using SelectionTool.Business.Rules.Base;

    /// <summary>
    /// Marks the end of the automatic steps for "AsInterface" devices. It fires only after every
    /// rule checked below has been marked done.
    /// </summary>
    public class AllAutoRulesCompletedRule : BaseRule
    {
        public AllAutoRulesCompletedRule()
        {
            this.RuleType = "Auto";
        }

        public override void Then()
        {
            base.Then();
            // Other rules can wait for this mark through IsDone.
            this.MarkAsDone<AllAutoRulesCompletedRule>();
        }

        public override bool When()
        {
            // Zuerst alle Initialen Regeln
            if (!base.When())
            {
                return false;
            }

            // Artikel im falschen Gerätetyp prüfen
            if (!this.IsDone<Cyravex.SelectionTool.Business.Rules.GeneralInitial.ArticleInWrongDeviceTypeRule>())
            {
                return false;
            }

            // Rack und Slots anlegen, wenn noch nicht vorhanden
            if (!this.IsDone<NotExistsRackAutoRule>())
            {
                return false;
            }

            // Netzwerkschnittstelle auf Ports prüfen
            if (!this.IsDone<SetNetworkInterfaceAutoRule>())
            {
                return false;
            }

            // Wenn ein Rack, aber kein Modul im Rack ist, ein Modul einstecken
            if (!this.IsDone<PlugArticleInRackAutoRule>())
            {
                return false;
            }

            return true;
        }
    }
}
