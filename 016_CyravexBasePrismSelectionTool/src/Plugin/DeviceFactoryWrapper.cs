/*
 * Exposes a plugin-supplied device factory through the business-layer device factory interface,
 * with the plugin taking part in device creation. CreateDevice wraps the model project as a
 * writable group accessor built on the shared graph accessor services. It then lets the plugin
 * factory create the device in that group and unwraps the model device from the accessor the
 * plugin returns.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Business.SelectionTool.DeviceCreation;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using Cyravex.Shared.Units;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    internal class DeviceFactoryWrapper : Business.SelectionTool.Services.IDeviceFactory
    {
        private readonly PluginDeviceFactory _factory;
        /// <summary>
        /// Graph accessor services used to wrap model objects for the plugin;
        /// DeviceFactoryPluginWrapper creates them for the solution graph it is asked about.
        /// </summary>
        private readonly IGraphAccessorServices _graphServices;

        public DeviceFactoryWrapper(IGraphAccessorServices graphServices, PluginDeviceFactory factory)
        {
            _graphServices = graphServices;
            _factory = factory;
        }

        public void AddAccessories(Article article, IEnumerable<string> accessoryMlfbs)
        {
        }

        public Article AddArticle(string mlfb)
        {
            return null;
        }

        public Article AddArticle(string mlfb, Slot slot)
        {
            return null;
        }

        public Article PlugArticle(Article article)
        {
            return null;
        }

        public Article PlugArticle(Article article, Slot slot)
        {
            return null;
        }

        public Article AddArticle(Rack rack, string slotName, string mlfb)
        {
            return null;
        }

        public Article AddArticleIntoModule(Article article, string slotName, string mlfb)
        {
            return null;
        }

        public void AddAuxiliarySwitch(string auxiliarySwitchMlfb, string allowedSlot)
        {
        }

        public void AddDefaultAccessories(Article article)
        {
        }


        public void AddRackWithSlots()
        {
        }

        public bool CanAddArticle(string articleMlfb)
        {
            return false;
        }

        public void ClearSlot(Slot slot)
        {
        }

        public void Remove(Article article)
        {
        }

        public Device CreateDevice(Project project, string name)
        {
            // The plugin works only with accessors, so the model project is wrapped before the
            // call.
            var project2 = GroupAccessorFactory.Writable(_graphServices, project);

            // The plugin's result must be a ReadOnlyDeviceAccessor or a subclass; its Device
            // property is the model device the business layer continues with.
            return ((ReadOnlyDeviceAccessor)_factory.CreateDevice(project2, name)).Device;
        }

        public Connection CreateIncomingConnection(Device source, string connectionType)
        {
            return null;
        }

        public Connection CreateOutgoingConnection(Device target, string connectionType)
        {
            return null;
        }

        public void CreateUserSelection()
        {
        }

        public IPropertyInfo GetProperty(string propertyInfoId)
        {
            return null;
        }

        public void SetProperty(IPropertyInfo propertyInfo)
        {
            throw new System.ArgumentException("Invalid PropertyInfo.");
        }

        public void SetDeviceProperty(string propertyKey, string propertyValue)
        {
        }

        public void SetProperty(string propertyKey, ValueWithUnit propertyValue)
        {
        }

        public void SetPropertyMinMax(string propertyInfoId, ValueWithUnit min, ValueWithUnit max)
        {
        }


        public void SetPropertyAvailableValues(string propertyInfoId, IEnumerable<ValueWithUnit> values)
        {
        }


        public void LockProperty(string propertyKey, bool locked)
        {
        }


        public void RemoveDeviceProperty(string propertyKey)
        {
        }

        public Article AddArticleWithAccessories(string mlfb, IEnumerable<string> accessoryMlfbs)
        {
            return null;
        }

        public IEnumerable<Article> AddArticleWithAccessoriesMultiple(string mlfb, IEnumerable<string> accessoryMlfbs, int count)
        {
            return [];
        }

        public Article AddArticleWithAccessories(string mlfb, IEnumerable<string> accessoryMlfbs, Slot slot)
        {
            return null;
        }

        public IEnumerable<Article> AddArticleWithAccessoriesMultiple(string mlfb, IEnumerable<string> accessoryMlfbs,
            Slot slot, int count)
        {
            return [];
        }
    }
}
