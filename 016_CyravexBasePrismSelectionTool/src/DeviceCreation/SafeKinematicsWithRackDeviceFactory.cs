/*
 * Abstract rack-based factory that records on the device, as a string property, whether any
 * accessory belongs to the SafeKinematics article group. It attaches accessories only to modules,
 * copying the device's order flag and setting network interfaces and ports.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation
{
    internal abstract class SafeKinematicsWithRackDeviceFactory : WithRackDeviceFactory
    {
        protected SafeKinematicsWithRackDeviceFactory(ITstServiceWrapper tstServiceWrapper, ISolutionGraph solutionGraph, bool modifyExistingDevice)
            : base(tstServiceWrapper, solutionGraph, modifyExistingDevice)
        {
        }

        public override void AddAccessories(Article article, IEnumerable<string> accessoryMlfbs)
        {
            // Materialized once, so the base call and the group check below read the same items
            // without enumerating a lazy sequence twice.
            accessoryMlfbs = accessoryMlfbs.ToList();
            base.AddAccessories(article, accessoryMlfbs);
            Device.SetProperty("SimaticSafeKinematics", accessoryMlfbs.Any(mlfb => ProductService.IsMemberOfArticleGroup(mlfb, "SafeKinematics")) ? true.ToString() : false.ToString(), true);
        }

        protected override void AddAccessory(Article parent, string mlfb, string deviceType)
        {
            // Accessories whose parent is not a Module are dropped without error.
            if (parent is not Module module)
            {
                return;
            }
            var accessory = (Article)SolutionGraph.CreateAccessory(module, mlfb);
            accessory.IsOrder = Device.IsOrder;
            SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(accessory, SolutionGraph, ProductService);
        }

        public override IEnumerable<Article> AddArticleWithAccessoriesMultiple(string mlfb, IEnumerable<string> accessoryMlfbs, Slot slot, int count)
        {
            accessoryMlfbs = accessoryMlfbs.ToList();
            // This path only ever sets the property to true; unlike AddAccessories, it never
            // resets it to false.
            if (accessoryMlfbs.Any(accessoryMlfb => ProductService.IsMemberOfArticleGroup(accessoryMlfb, "SafeKinematics")))
            {
                Device.SetProperty("SimaticSafeKinematics", true.ToString(), true);
            }
            return base.AddArticleWithAccessoriesMultiple(mlfb, accessoryMlfbs, slot, count);
        }
    }
}
