/*
 * Adds racks to Device, one per unit of Multiplier for each ArticleMetaInfo entry, and reports the
 * created racks in a RackCreatedMessage. CheckExecuteParameter throws CommandException for a
 * missing Device or any entry with Multiplier below 1, an empty Mlfb or null Properties.
 * CreateRacks repeats these checks but returns an empty list instead of throwing. Each copy is
 * placed through the device modifier, receives the entry's properties and a generated name, and is
 * kept only if it is a Rack. The result lists only Device as its fact.
 */
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Transaction;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    public class CreateRacksCommand : BusinessCommand
    {
        private const string RackCreate = "SGA.RackCreate";
        /// <summary>
        /// Created lazily on first access; ArticleMetaInfos has no setter, so callers fill the
        /// existing list.
        /// </summary>
        private IList<ArticleMetaInfo> _articleMetaInfos;

        /// <summary>
        /// Gibt die zu erzeugenden Artikel zurück
        /// </summary>
        public IList<ArticleMetaInfo> ArticleMetaInfos => _articleMetaInfos ??= new List<ArticleMetaInfo>();


        /// <summary>
        /// Context-Action für Ablaufanalyse
        /// </summary>
        protected override string CommandActionContext => "CreateButton racks";


        /// <summary>
        /// Gets the device.
        /// </summary>
        public Device Device { get; set; }


        /// <summary>
        /// Führt Aktionen nach der <see cref="BusinessCommand.ExecuteInternal"/> aus.
        /// </summary>
        protected override void ActionAfterTransactionContextAction()
        {

        }


        /// <summary>
        /// CanExecute-Methode des Commands
        /// </summary>
        /// <param name="parameter">Command-Parameter</param>
        /// <returns>True, wenn Command ausgeführt werden kann</returns>
        protected override bool CanExecuteInternal(object parameter)
        {
            // Always executable; all validation happens in CheckExecuteParameter.
            return true;
        }


        /// <summary>
        /// Prüft, ob der Command-Parameter gesetzt ist
        /// </summary>
        /// <param name="parameter">Command-Parameter</param>
        /// <returns>True, wenn Parameter gesetzt ist</returns>
        protected override bool CheckExecuteParameter(object parameter)
        {
            if (default == (Device)Device)
            {
                throw new CommandException("device not set as command property");
            }

            // An empty list or a single invalid entry rejects the whole command.
            if (ArticleMetaInfos == null || !ArticleMetaInfos.Any() || ArticleMetaInfos.Any(a => a.Multiplier < 1 || string.IsNullOrEmpty(a.Mlfb) || a.Properties == null))
            {
                throw new CommandException("ArticleMetaInfos not set as command property");
            }

            return true;
        }

        /// <summary>
        /// Example: with the base text R and existing racks named R_1 and R_2 in that order, R_1
        /// matches at j = 0 and becomes R_2, which matches at j = 1 and becomes R_3.
        /// </summary>
        private string CreateRackName()
        {
            var rackName = TextAppComponent.GetText("SGA.CR.1");
            // The names are compared only against the racks that GetArticlesUnplugged returns for
            // Device.
            var existingRacks = Device.GetArticlesUnplugged<Rack>(SolutionGraph).ToList();
            var tempRackName = rackName + "_1";
            var count = 1;
            for (var j = 0; j < existingRacks.Count(); j++)
            {
                if (tempRackName == existingRacks[j].Name)
                {
                    count++;
                    tempRackName = rackName + "_" + count;
                }
            }

            return tempRackName;
        }

        private IEnumerable<Rack> CreateRacks(ArticleMetaInfo rackMetaInfo)
        {
            // Mirrors the checks in CheckExecuteParameter; an empty list makes this entry
            // contribute nothing to SelectMany.
            if (default == (Device)Device || string.IsNullOrEmpty(rackMetaInfo.Mlfb) || rackMetaInfo.Properties == null || rackMetaInfo.Multiplier < 1)
            {
                return new List<Rack>();
            }

            // One modifier is fetched per entry and reused for all of its copies.
            var deviceModifier = DeviceFactoryService.GetDeviceModifier(SolutionGraph, Device);

            var racks = new List<Rack>();
            for (var i = 0; i < rackMetaInfo.Multiplier; i++)
            {
                var newArticle = deviceModifier.AddArticleToAnySlot(rackMetaInfo.Mlfb);
                // Every key/value pair except the one keyed Id is copied onto each copy.
                foreach (var property in rackMetaInfo.Properties.Where(property => property.Key != "Id"))
                {
                    newArticle.AddProperty(property.Key, property.Value);
                }

                // The name is set on every new article, including ones that are not a Rack; only
                // Rack instances reach the returned list and the message.
                newArticle.Name = CreateRackName();
                if (newArticle is Rack rack)
                {
                    racks.Add(rack);
                }
            }

            // Runs once per entry, after all of its copies have been added.
            BusinessCommandHelper.UpdateLastWriteTime(SolutionGraph, Device);

            return racks;
        }


        /// <summary>
        /// Führt den Command aus
        /// </summary>
        /// <param name="parameter">Command-Parameter</param>
        protected override CommandResult ExecuteInternal(object parameter)
        {
            // Flattens the racks of all entries; for example, two entries with Multiplier 2 and 3
            // give at most five racks.
            var racks = ArticleMetaInfos.SelectMany(CreateRacks).ToList();

            // The message carries the created racks, while Facts holds only Device.
            var createdMessage = new RackCreatedMessage(this, racks);
            var transactionContext = new TransactionContext(RackCreate, createdMessage);
            return new CommandResult
            {
                TransactionContext = transactionContext,
                Facts = new[] { Device }
            };
        }
    }
}
