using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager
{
    public class UserSelectorAccessoryChooserPersistenceManager : UserSelectionPersistenceManager
    {
        public IEnumerable<Tuple<string, int>> Mlfbs { get; private set; }
        public IGraph Model { get; private set; }

        public UserSelectorAccessoryChooserPersistenceManager(Identifiable identifiable, IUserSelectionService userSelectionService) : base(identifiable, userSelectionService) { }

        public override bool Load(IGraph model, IModelInitializer modelInitializer)
        {
            // With no Identifiable there is nothing stored to restore, so loading counts as
            // successful.
            return this.Identifiable == null || LoadSaveHelper.UpdateUserSelections(model, Identifiable, modelInitializer, UserSelectionsKey);
        }

        public override void Save(IGraph model, IEnumerable<Tuple<string, int>> mlfbs)
        {
            // Save only keeps the model and part numbers in memory and sends nothing to the
            // service.
            Model = model;
            Mlfbs = mlfbs.ToList();
        }

        /// <summary>
        /// Users want to keep selections (e.g. chosen accessories like clips) if the base item/selection used in the page changes
        /// because in most cases a change in the base selections will not change the child selection.
        /// </summary>
        public override bool Update(IGraph model, IModelInitializer modelInitializer)
        {
            if (this.Identifiable != null)
            {
                // Stored selections are reapplied on top of the changed model; the helper's result
                // is ignored, so an update always reports success.
                LoadSaveHelper.UpdateUserSelections(model, Identifiable, modelInitializer, UserSelectionsKey);
            }
            return true;
        }

        /// <summary>
        /// Load results are held the same way as in Save.
        /// </summary>
        public override void SetMlfbsFromLoad(IGraph model, IEnumerable<Tuple<string, int>> mlfbs)
        {
            Model = model;
            Mlfbs = mlfbs.ToList();
        }
    }
}
