/*
 * Keeps a wizard's controller models and equipment unit and location tag lists for a view to bind
 * to, with the controller count held by the manager. The constructor stores the manager, update
 * handler and tag provider, then builds the controller list and both tag lists. After the count
 * changes, UpdateControllers adds or removes controller models at the end of the list so it
 * matches.
 */
using Cyravex.ApplicationWizard.Data.EquipmentIdentifier;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.ViewModels;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;


namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Models
{
    internal class ApplicationWizardModel
    {
        private readonly IUpdateHandler _updateHandler;
        private readonly EquipmentTagProvider _provider;
        private readonly Logic.Manager _manager;
        /// <summary>
        /// Each entry is created from the manager's controller id at the same position, and entries
        /// that already exist are kept across resizes.
        /// </summary>
        private readonly List<ControllerModel> _controllers = new();
        private List<EquipmentTagModel> _equipmentUnits = new List<EquipmentTagModel>();
        private List<EquipmentTagModel> _equipmentLocations = new List<EquipmentTagModel>();

        public ApplicationWizardModel(IUpdateHandler updateHandler, EquipmentTagProvider provider, Manager manager)
        {
            _manager = manager;
            _updateHandler = updateHandler;
            _provider = provider;

            // This runs after the fields are assigned, because UpdateControllers reads
            // NumberOfControllers from _manager.
            UpdateControllers();
            InitializeEquipmentUnits();
            InitializeEquipmentLocations();
        }

        public int NumberOfControllers
        {
            get => _manager.GetControllerCount();
            // The setter only tells the manager and the update handler, so UpdateControllers must
            // be called afterwards for GetControllers to match the new count.
            set
            {
                _manager.SetControllerCount(value);
                _updateHandler.Updated();
            }
        }

        // Index in to list of controller ids and return a model.
        private ControllerModel ControllerModel(int index)
        {
            // First throws InvalidOperationException if index is not below the number of ids the
            // manager returns.
            var controllerId = _manager.GetControllers().Skip(index).First();

            return new ControllerModel(_updateHandler, _manager, controllerId);
        }

        public IEnumerable<ControllerModel> GetControllers()
        {
            return _controllers;
        }

        public IEnumerable<EquipmentTagModel> GetEquipmentUnits()
        {
            return _equipmentUnits;
        }

        public IEnumerable<EquipmentTagModel> GetEquipmentLocations()
        {
            return _equipmentLocations;
        }

        public void UpdateControllers()
        {
            // With 2 models and a count of 5, Range(2, 3) yields indices 2, 3 and 4, and Max stops
            // a negative length when the count has dropped.
            IEnumerable<int> toAdd = Enumerable.Range(_controllers.Count, System.Math.Max(NumberOfControllers - _controllers.Count, 0));
            _controllers.AddRange(toAdd.Select(ControllerModel));
            // With 3 models and a count of 1, the call removes 2 from index 1; when nothing was
            // removed, the length is 0.
            _controllers.RemoveRange(NumberOfControllers, System.Math.Max(_controllers.Count - NumberOfControllers, 0));

            foreach (var controller in _controllers)
            {
                controller.UpdateMlfbs();
            }
        }

        private void InitializeEquipmentUnits()
        {
            var none = new EquipmentTag()
            {
                Guid = EquipmentTagProvider.NoneUnitTag.Guid,
                Identifier = new ProgramText( EquipmentTagProvider.NoneUnitTag.Identifier).Text
            };

            _equipmentUnits = _provider.GetUnitTags().Select(t => new EquipmentTagModel(t, _updateHandler, _manager))
                .ToList();

            // A "none" entry always goes first, before the provider's tags.
            _equipmentUnits.Insert(0, new EquipmentTagModel(none, _updateHandler, _manager));
        }

        private void InitializeEquipmentLocations()
        {
            var none = new EquipmentTag()
            {
                Guid = EquipmentTagProvider.NoneLocationTag.Guid,
                Identifier = new ProgramText(EquipmentTagProvider.NoneLocationTag.Identifier).Text
            };

            _equipmentLocations = _provider.GetLocationTags().Select(t => new EquipmentTagModel(t, _updateHandler, _manager)).ToList();

            _equipmentLocations.Insert(0, new EquipmentTagModel(none, _updateHandler, _manager));
        }
    }
}
