/*
 * Maps each pair of a configurator composition and copy number to the project created for it, so
 * copies of the same composition resolve to separate projects.
 */
using System;
using System.Collections.Generic;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.DeviceBuilder
{
    public class CompositionToProjectMapping
    {
        private readonly IDictionary<Tuple<UserSelectionConfiguratorComposition, int>, Project>
            _unitToProjectMapping = new Dictionary<Tuple<UserSelectionConfiguratorComposition, int>, Project>();

        public void Add(UserSelectionConfiguratorComposition unit, int copyNumber, Project project)
        {
            // Tuples compare by value, so a later lookup with an equal composition and copy number
            // finds this entry. Adding the same pair twice throws, because Dictionary.Add rejects
            // duplicate keys.
            var composition = Tuple.Create(unit, copyNumber);
            _unitToProjectMapping.Add(composition, project);
        }

        public void Clear()
        {
            _unitToProjectMapping.Clear();
        }

        public Project GetProject(UserSelectionConfiguratorComposition unit, int copyNumber)
        {
            var composition = Tuple.Create(unit, copyNumber);
            // Returns null for an unknown pair instead of throwing.
            if (!_unitToProjectMapping.ContainsKey(composition))
            {
                return null;
            }

            return _unitToProjectMapping[composition];
        }
    }
}
