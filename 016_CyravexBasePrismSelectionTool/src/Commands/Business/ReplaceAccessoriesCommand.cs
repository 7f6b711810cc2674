using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using Cyravex.Transaction;


namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    /// <summary>
    /// Command to replace the accessories of the module.
    /// </summary>
    public class ReplaceAccessoriesCommand : BusinessCommand
    {
        /// <summary>
        /// The actioncontext for created accessories after deleting old accessories
        /// </summary>
        private const string AccessoryCreate = "SGA.AccessoryCreate";

        /// <summary>
        /// Created lazily on first access, so Accessories never returns null and callers can add
        /// entries before execution.
        /// </summary>
        private IList<ModuleAccessories> _articleMetaInfos;

        /// <summary>
        /// Gets the couple of module and accessories mapping.
        /// </summary>
        /// <value>
        /// Contains a meta info object for every selected article with additional accessories
        /// </value>
        public IList<ModuleAccessories> Accessories => _articleMetaInfos ?? (_articleMetaInfos = new List<ModuleAccessories>());


        /// <summary>
        /// Context of the command. Used for better logging when executing many transaction processes.
        /// </summary>
        protected override string CommandActionContext => "Replace.Accessories";


        /// <summary>
        /// Gets or sets the device containing the modules whose accessories shall be replaced <see cref="Accessories"/>
        /// </summary>
        public Device Device { get; set; }


        /// <summary>
        /// Defines an action that should be executed after finishing calling TransactionContextActionsAfterTransaction.
        /// </summary>
        protected override void ActionAfterTransactionContextAction()
        {
        }


        /// <summary>
        /// Can be overridden by derived classes to define the condition on which this BaseCommand can be executed.
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns>
        /// A System.Boolean value.
        /// </returns>
        protected override bool CanExecuteInternal(object parameter)
        {
            return true;
        }


        /// <summary>
        /// Checks if the parameter, delivered by <see cref="M:System.Windows.Input.ICommand.Execute(System.Object)"/> is the right one to execute this command.
        /// </summary>
        /// <returns>
        /// A bool value; true if useable, false if not
        /// </returns>
        protected override bool CheckExecuteParameter(object parameter)
        {
            if (null == Device)
            {
                throw new CommandException("device is null");
            }
            return true;
        }


        /// <summary>
        /// Should be overridden by derived classes to execute business logic related stuff.
        /// </summary>
        protected override CommandResult ExecuteInternal(object parameter)
        {
            // One modifier is shared by every module so all removals and additions go through the
            // same device.
            var deviceModifier = DeviceFactoryService.GetDeviceModifier(SolutionGraph, Device);
            // ToList forces every replacement to run now, inside the command, instead of when the
            // message later enumerates the sequence.
            var createdAccessories = Accessories.SelectMany(moduleAccessories => ReplaceAccessories(moduleAccessories, deviceModifier)).ToList();
            var accessoryCreatedMessage = new AccessoryCreatedMessage(this, createdAccessories);


            // The message carries the accessories as they are after replacement, so listeners only
            // see the new set.
            var transactionContext = new TransactionContext(AccessoryCreate, accessoryCreatedMessage);

            return new CommandResult { TransactionContext = transactionContext, Facts = new[] { Device } };
        }


        /// <summary>
        /// The extension is recognised as the association whose source and target are both the
        /// module itself; the first match is taken.
        /// </summary>
        private static IdentifiableAssociation GetExtension(Module module, ISolutionGraph graph)
        {
            ArgumentNullException.ThrowIfNull(module);
            ArgumentNullException.ThrowIfNull(graph);
            return
                graph.GetIdentifiableAssociations(
                    e => e.Source as Module == module && e.Target as Module == module).FirstOrDefault();
        }

        /// <summary>
        /// The accessories are copied to a list first because removing them changes the collection
        /// being enumerated.
        /// </summary>
        private static void RemoveAccessories(Article module, ISolutionGraph graph, IDeviceModifier deviceModifier)
        {
            ArgumentNullException.ThrowIfNull(module);
            ArgumentNullException.ThrowIfNull(graph);
            var accessories = module.GetAccessories(graph).ToList();
            foreach (var accessory in accessories)
            {
                deviceModifier.Remove(accessory);
            }
        }

        /// <summary>
        /// The old accessories are removed before the new ones are added; reversing the order would
        /// delete the accessories just added.
        /// </summary>
        private IEnumerable<Accessory> ReplaceAccessories(ModuleAccessories metaInfo, IDeviceModifier deviceModifier)
        {
            var article = metaInfo.Target;
            RemoveAccessories(article, SolutionGraph, deviceModifier);
            deviceModifier.AddAccessories(article, metaInfo.Accessories);
            // Properties and graph path values are optional; a null collection skips that step.
            if (metaInfo.Properties != null)
            {
                foreach (var item in metaInfo.Properties)
                {
                    article.SetProperty(item.Key, item.Value);
                }
            }

            if (metaInfo.GraphPathValues != null)
            {
                SetModuleGraphPathValues(metaInfo, article);
            }
            // The accessories are read back from the graph, so the result reflects what the
            // modifier actually created.
            return article.GetAccessories(SolutionGraph);
        }

        private void SetModuleGraphPathValues(ModuleAccessories metaInfo, Module module)
        {
            var mlfb = module.Mlfb;
            ValueWithUnit valueWithUnit = ProductService.GetArticlePropertyValue(mlfb, "AccessoryType");
            // Modules without an AccessoryType value keep no graph path values.
            if (valueWithUnit.IsNull)
            {
                return;
            }

            var accessoryType = valueWithUnit.AsString();
            var result = ProductService.GetPropertyValueById(accessoryType, "SaveGraphPathValues");
            // The accessory type itself decides whether graph paths are stored; a false flag
            // leaves the module untouched.
            if (!result.AsBool())
            {
                return;
            }

            var extension = GetExtension(module, SolutionGraph);
            if (null == extension)
            {
                // A self-association is created on first use so the later steps always have an
                // extension to write to.
                extension = SolutionFactory.CreateIdentifiableAssociation(module, module);
                module.AddExtension(extension, SolutionGraph);
            }

            // Old extension properties are cleared before writing, so values from an earlier
            // configuration do not linger.
            IdentifiableAssociationHelper.ClearModuleExtensionProperties(SolutionGraph, extension);

            var serializer = new GraphPathSerializer();
            string serializedGraphPath = serializer.Serialize(metaInfo.GraphPathValues);
            // The property key is the accessory type value, and the serialized path is stored
            // alongside the extension properties.
            module.SetProperty(valueWithUnit.AsString(), serializedGraphPath);
            extension.SetGraphPathProperties(metaInfo.GraphPathValues);
        }
    }
}
