/*
 * Lets plugins create devices of a given type in a group's project, optionally with articles and
 * initial properties, and then adjust the properties of the last created device. Each creation
 * resolves a device-type factory from the factory service and keeps it in _factory for SetProperty
 * and LockProperty; before any creation, those calls do nothing. Invalid arguments are logged and
 * return null rather than throwing. The new model device is handed back as a writable accessor.
 */
using System.Collections.Generic;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Base.Services;
using Cyravex.Plugin.DeviceCreation;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Cyravex.ServiceLocation;
using System.Linq;
using DeviceType = Cyravex.Plugin.DeviceType;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    public class DeviceFactory : Cyravex.Plugin.IDeviceFactory
    {
        private readonly IPluginGraphAccessorFactory _accessorFactory;
        private readonly IDeviceFactoryService _deviceFactoryService;
        private readonly ISolutionGraph _solutionGraph;
        /// <summary>
        /// Factory from the most recent creation that passed validation. Each such creation
        /// replaces it, so property calls target the device created last.
        /// </summary>
        private Business.SelectionTool.Services.IDeviceFactory _factory;

        public DeviceFactory(IDeviceFactoryService deviceFactoryService, ISolutionGraph solutionGraph, IPluginGraphAccessorFactory accessorFactory)
        {
            _deviceFactoryService = deviceFactoryService;
            _solutionGraph = solutionGraph;
            _accessorFactory = accessorFactory;
        }



        /// <summary>
        /// Same checks and steps as the five-argument CreateDevice, except that each article also
        /// gets its default accessories right after it is added.
        /// </summary>
        public IDevice CreateDeviceWithDefaultAccessoriesForArticles(DeviceType deviceType, string name, IGroup group, IEnumerable<string> articles, IEnumerable<Cyravex.Plugin.DeviceCreation.PropertyInfo> propertyInfos)
        {
            if (deviceType == null)
            {
                GLog.Error(this, new System.ArgumentNullException(nameof(deviceType)));
                return null;
            }


            if (string.IsNullOrEmpty(name))
            {
                GLog.Error(this, new System.ArgumentNullException(nameof(name)));
                return null;
            }


            if (group == null)
            {
                GLog.Error(this, new System.ArgumentNullException(nameof(group)));
                return null;
            }


            // A null article list is rejected, while a null property list is treated as empty
            // below.
            if (articles == null)
            {
                GLog.Error(this, new System.ArgumentNullException(nameof(articles)));
                return null;
            }

            _factory = _deviceFactoryService.GetFactory(deviceType.DeviceTypeId, _solutionGraph);

            var localGroup = group as IReadOnlyGroupImplementation;

            var project = localGroup.Project;

            var localDevice = _factory.CreateDevice(project, name);

            // Properties are put on the device before any article is added; each value is stored
            // as the string from AsString(null, false).
            foreach (var propertyInfo in propertyInfos ?? System.Array.Empty<Cyravex.Plugin.DeviceCreation.PropertyInfo>())
            {
                localDevice.AddProperty(propertyInfo.Id, propertyInfo.Value.AsString(null, false));
            }

            foreach (var mlfb in articles)
            {
                // Example: articles [A, B] add A, then A's default accessories, then B, then B's
                // default accessories.
                var article = _factory.AddArticle(mlfb);

                _factory.AddDefaultAccessories(article);
            }

            return _accessorFactory.CreateWritableAccessor(localDevice) as IDevice;
        }

        public IDevice CreateDevice(DeviceType deviceType, string name, IGroup group, IEnumerable<string> articles)
        {
            return CreateDevice(deviceType, name, group, articles, System.Array.Empty<Cyravex.Plugin.DeviceCreation.PropertyInfo>());
        }

        public IDevice CreateDevice(DeviceType deviceType, string name, IGroup group, IEnumerable<string> articles, IEnumerable<Cyravex.Plugin.DeviceCreation.PropertyInfo> propertyInfos)
        {
            if (deviceType == null)
            {
                GLog.Error(this, new System.ArgumentNullException(nameof(deviceType)));
                return null;
            }


            if (string.IsNullOrEmpty(name))
            {
                GLog.Error(this, new System.ArgumentNullException(nameof(name)));
                return null;
            }


            if (group == null)
            {
                GLog.Error(this, new System.ArgumentNullException(nameof(group)));
                return null;
            }


            if (articles == null)
            {
                GLog.Error(this, new System.ArgumentNullException(nameof(articles)));
                return null;
            }

            _factory = _deviceFactoryService.GetFactory(deviceType.DeviceTypeId, _solutionGraph);

            var localGroup = group as IReadOnlyGroupImplementation;

            var project = localGroup.Project;

            var localDevice = _factory.CreateDevice(project, name);

            foreach (var propertyInfo in propertyInfos ?? System.Array.Empty<Cyravex.Plugin.DeviceCreation.PropertyInfo>())
            {
                localDevice.AddProperty(propertyInfo.Id, propertyInfo.Value.AsString(null, false));
            }

            foreach (var mlfb in articles)
            {
                // Articles are added in input order without default accessories, and every entry,
                // repeats included, is passed to AddArticle.
                _factory.AddArticle(mlfb);
            }

            return _accessorFactory.CreateWritableAccessor(localDevice) as IDevice;
        }

        public IDevice CreateDevice(DeviceType deviceType, string name, IGroup group)
        {
            // Uses an empty article list, so the device is created with no articles and no
            // properties.
            return CreateDevice(deviceType, name, group, []);
        }

        public void SetProperty(Cyravex.Plugin.DeviceCreation.PropertyInfo propertyInfo)
        {
            // Without a prior creation there is no factory, so the call is ignored.
            if (_factory == null) return;

            // The mapped value is always set first. Number properties then also get their min and
            // max, list properties get their allowed values, and other kinds set only the value.
            _factory.SetProperty(propertyInfo.Id, propertyInfo.GetMappedValue());

            if (propertyInfo is NumberPropertyInfo numberPropertyInfo)
            {
                _factory.SetPropertyMinMax(propertyInfo.Id, numberPropertyInfo.Min, numberPropertyInfo.Max);
            }
            else if (propertyInfo is ListPropertyInfo listPropertyInfo)
            {
                _factory.SetPropertyAvailableValues(propertyInfo.Id, listPropertyInfo.AvailableValues);
            }
        }

        public void SetProperties(IEnumerable<Cyravex.Plugin.DeviceCreation.PropertyInfo> propertyInfos)
        {
            // Applies the entries in order through SetProperty, so before any creation every entry
            // is ignored.
            foreach (var item in propertyInfos)
                SetProperty(item);
        }

        public void LockProperty(Cyravex.Plugin.DeviceCreation.PropertyInfo propertyInfo, bool locked)
        {
            // Likewise ignored when no device has been created yet.
            _factory?.LockProperty(propertyInfo.Id, locked);
        }

        public void LockProperties(IEnumerable<Cyravex.Plugin.DeviceCreation.PropertyInfo> propertyInfos, bool locked)
        {
            foreach (var item in propertyInfos)
                LockProperty(item, locked);
        }
    }
}
