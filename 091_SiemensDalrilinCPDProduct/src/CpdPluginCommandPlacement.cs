// A command placement of the designer: the host's placement whose command, text and visibility come from the subclass.
using System;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product
{
    /// <summary>
    /// A <see cref="PluginCommandPlacement"/> that is its own command logic: the command is made by the
    /// plug-in's command factory from this object, the text and the visibility are asked each time the
    /// host reads them.
    /// </summary>
    public abstract class CpdPluginCommandPlacement : PluginCommandPlacement, IPluginCommandAbstraction
    {
        protected CpdPluginCommandPlacement(IPluginCommandFactory pluginCommandFactory)
            : this(pluginCommandFactory, new Owner())
        {
        }

        private CpdPluginCommandPlacement(IPluginCommandFactory pluginCommandFactory, Owner owner)
            : base(null, Guid.Empty, () => owner.Placement.GetText(), () => owner.Placement.IsVisible())
        {
            owner.Placement = this;
            base.Location = Location;
            Command = (PluginCommand)pluginCommandFactory.CreateCommand(this);
        }

        public abstract string TransactionTextId { get; }

        public new abstract Guid Location { get; }

        public abstract string GetText();

        public new abstract bool IsVisible();

        public virtual bool CanExecute(IReadOnlyGraph accessor, object parameter) => IsVisible();

        public abstract void Execute(IGraph accessor, object parameter);

        private sealed class Owner
        {
            public CpdPluginCommandPlacement Placement { get; set; }
        }
    }
}
