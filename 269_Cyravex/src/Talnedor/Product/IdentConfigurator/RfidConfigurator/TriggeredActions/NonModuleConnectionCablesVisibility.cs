/*
 * Adapts the shared non-module cable visibility action to the RFID configurator: it also runs when
 * the reader selection changes, and it supplies the base class with the reader mlfb read from the
 * RFID reader option.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions
{
    internal class NonModuleConnectionCablesVisibility : NonModuleConnectionCablesVisibilityBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NonModuleConnectionCablesVisibility"/> class.
        /// </summary>
        /// <param name="serviceWrapper">The ServiceWrapper instance.</param>
        /// <param name="modelInitializer">The model initializer.</param>
        public NonModuleConnectionCablesVisibility(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(serviceWrapper, modelInitializer) //ctor
        {
        }

        /// <summary>
        /// Properties wich triggers the action.
        /// </summary>
        public override IEnumerable<string> Triggers
        {
            get
            {
                // ReaderMlfb is yielded before the base trigger names, so if the base also lists
                // it, the name appears twice.
                yield return "ReaderMlfb";
                foreach (string trigger in base.Triggers)
                {
                    yield return trigger;
                }
            }
        }

        #region IDENTSB-521

        /// <inheritdoc />
        protected override string GetReaderMlfb(IGraph model)
        {
            var readerMlfbOption = RfidStructureHelper.GetReaderMlfbOption(model);
            // A hidden reader option counts as no selection even when it still holds a value, so a
            // leftover value is not passed on and null is returned instead.
            if (!readerMlfbOption.Visible || !readerMlfbOption.HasValue)
            {
                return null;
            }

            return readerMlfbOption.Value;
        }

        #endregion
    }
}
