using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Cyravex.Shared.Units;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Business.SelectionTool.DeviceCreation
{
    /// <summary>
    /// Factory class which is used to simplify the device selection.
    /// Each device needs a factory which implements this class. The factory should contain the logic to create the different parts of the device structure.<br />
    /// Example: Create the structure which is defined in the MicroProcessorTypes for the Siemens devices.
    /// </summary>
    public abstract class DeviceFactoryBase : IDeviceFactory, IDeviceFactoryModifier
    {
        protected DeviceFactoryBase(ISolutionGraph solutionGraph, bool modifyExistingDevice)
        {
            SolutionGraph = solutionGraph;
            ModifyExistingDevice = modifyExistingDevice;
        }

        /// <summary>
        /// Device is null until CreateDevice or SetDevice is called. Members that use Device!
        /// assume that one of them has run first.
        /// </summary>
        protected Device? Device { get; set; }

        protected bool ModifyExistingDevice { get; }

        protected ISolutionGraph SolutionGraph { get; }

        protected abstract string DeviceType { get; }

        /// <summary>
        /// This throws when no device is set. The device's DeviceTypeId is passed on to
        /// AddAccessory, not the factory's DeviceType.
        /// </summary>
        public virtual void AddAccessories(Article article, IEnumerable<string> accessoryMlfbs)
        {
            FactoryHasDevice();
            foreach (var accessoryMlfb in accessoryMlfbs)
            {
                AddAccessory(article, accessoryMlfb, Device!.DeviceTypeId);
            }
        }

        protected abstract void AddAccessory(Article parent, string mlfb, string deviceType);

        public abstract Article AddArticle(string mlfb);

        /// <summary>
        /// Factories of devices without racks add the article to the device itself; rack factories override this.
        /// </summary>
        public virtual Article AddArticle(Rack rack, string slotName, string mlfb) => AddArticle(mlfb);

        /// <summary>
        /// The base returns null, so callers must handle null unless a subclass overrides this.
        /// </summary>
        public virtual Article AddArticleIntoModule(Article article, string slotName, string mlfb)
            => null;

        public virtual void AddAuxiliarySwitch(string auxiliarySwitchMlfb, string allowedSlot)
        {
        }

        public virtual void AddDefaultAccessories(Article article)
        {
        }

        public virtual void AddRackWithSlots()
        {
        }

        public abstract bool CanAddArticle(string articleMlfb);

        public virtual Connection CreateConnectionInternal(Device source, Device target, string connectionType)
        {
            var connection = SolutionFactory.CreateConnection();
            connection.ConnectionType = connectionType;
            ConnectionHelper.Add(SolutionGraph, connection, source, target);

            return connection;
        }

        public Device CreateDevice(Project project, string name)
        {
            // A factory builds at most one device. A second call throws instead of replacing it,
            // but SetDevice still overwrites Device without any check.
            if (Device != null)
                throw new Exception("Factory already has a Device");

            Device = CreateDeviceInternal(project, name);
            return Device;
        }

        public virtual Device CreateDeviceInternal(Project project, string name)
        {
            var device = SolutionFactory.CreateDevice(name, DeviceType);
            ProjectHelper.AddDevice(SolutionGraph, project, device);
            // New devices are always marked as order devices. The order-only article queries in
            // the network providers depend on this flag.
            device.IsOrder = true;
            return device;
        }

        /// <summary>
        /// These have no FactoryHasDevice check, so a missing device is passed on as null to
        /// ConnectionHelper.
        /// </summary>
        public Connection CreateIncomingConnection(Device source, string connectionType)
            => CreateConnectionInternal(source, Device!, connectionType);

        public Connection CreateOutgoingConnection(Device target, string connectionType)
            => CreateConnectionInternal(Device!, target, connectionType);

        public virtual void CreateUserSelection()
        {
        }

        protected abstract Article CreateArticle(string mlfb, string deviceType);

        protected void FactoryHasDevice()
        {
            if (Device == null)
                throw new Exception("Factory has no Device");
        }

        protected Article? GetCreatedArticle(string mlfb)
            => SolutionGraph.GetArticles(Device!).FirstOrDefault(art => art.Mlfb == mlfb);

        /// <summary>
        /// A device without racks has no slots: the article goes to the device itself. Rack factories override this.
        /// </summary>
        public virtual Article AddArticle(string mlfb, Slot slot) => AddArticle(mlfb);

        public virtual Article PlugArticle(Article article) => PlugArticle(article, NextFreeSlot(null, article?.Mlfb));

        /// <summary>
        /// Plugs an existing article into the slot; without a slot (devices without racks) the article stays where it is.
        /// </summary>
        public virtual Article PlugArticle(Article article, Slot slot)
        {
            FactoryHasDevice();
            slot?.Plug(article, SolutionGraph);
            return article;
        }

        /// <summary>
        /// Removes what is plugged in the slot from the graph and frees the slot.
        /// </summary>
        public virtual void ClearSlot(Slot slot)
        {
            var plugged = slot?.PluggedArticle(SolutionGraph);
            if (plugged == null) return;

            slot.Unplug();
            Remove(plugged);
        }

        public virtual void Remove(Article article)
        {
            if (article == null) return;

            SolutionGraphHelper.Remove(SolutionGraph, article);
        }

        public virtual Article AddArticleWithAccessories(string mlfb, IEnumerable<string> accessoryMlfbs)
        {
            var article = AddArticle(mlfb);
            if (article != null) AddAccessories(article, accessoryMlfbs ?? Enumerable.Empty<string>());
            return article;
        }

        public virtual Article AddArticleWithAccessories(string mlfb, IEnumerable<string> accessoryMlfbs, Slot slot)
        {
            var article = AddArticle(mlfb, slot);
            if (article != null) AddAccessories(article, accessoryMlfbs ?? Enumerable.Empty<string>());
            return article;
        }

        public virtual IEnumerable<Article> AddArticleWithAccessoriesMultiple(string mlfb, IEnumerable<string> accessoryMlfbs, int count)
        {
            var accessories = accessoryMlfbs?.ToList() ?? new List<string>();
            return Enumerable.Range(0, count).Select(_ => AddArticleWithAccessories(mlfb, accessories)).ToList();
        }

        /// <summary>
        /// The first article goes into the given slot, each further one into the next free slot after the previous one.
        /// </summary>
        public virtual IEnumerable<Article> AddArticleWithAccessoriesMultiple(string mlfb, IEnumerable<string> accessoryMlfbs, Slot slot, int count)
        {
            var accessories = accessoryMlfbs?.ToList() ?? new List<string>();
            var articles = new List<Article>(count);
            for (var i = 0; i < count; i++)
            {
                articles.Add(slot == null ? AddArticleWithAccessories(mlfb, accessories) : AddArticleWithAccessories(mlfb, accessories, slot));
                slot = slot == null ? null : NextFreeSlot(slot, mlfb);
            }

            return articles;
        }

        /// <summary>
        /// The next slot after the given one that takes the article; devices without racks have none.
        /// </summary>
        protected virtual Slot NextFreeSlot(Slot afterSlot, string forMlfb) => null;

        /// <summary>
        /// The property info of the device with this id; a factory whose device has none returns null.
        /// </summary>
        public virtual IPropertyInfo GetProperty(string propertyInfoId) => null;

        public virtual void SetProperty(IPropertyInfo propertyInfo)
        {
            throw new ArgumentException("Invalid PropertyInfo.");
        }

        /// <summary>
        /// Stores the value as the device property of that key (invariant text); null removes it.
        /// </summary>
        public virtual void SetProperty(string propertyKey, ValueWithUnit propertyValue)
        {
            if (propertyValue == null)
            {
                FactoryHasDevice();
                Device!.RemoveProperty(propertyKey);
                return;
            }

            SetDeviceProperty(propertyKey, propertyValue.AsString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Stores the bounds as the device properties "&lt;id&gt;_min" and "&lt;id&gt;_max"; a bound given as null keeps
        /// its stored value.
        /// </summary>
        public virtual void SetPropertyMinMax(string propertyInfoId, ValueWithUnit min, ValueWithUnit max)
        {
            if (min != null)
            {
                SetDeviceProperty(propertyInfoId + "_min", min.AsString(CultureInfo.InvariantCulture));
            }

            if (max != null)
            {
                SetDeviceProperty(propertyInfoId + "_max", max.AsString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Stores the allowed values as the device property "&lt;id&gt;_values", a JSON array of their invariant texts;
        /// null leaves it unchanged.
        /// </summary>
        public virtual void SetPropertyAvailableValues(string propertyInfoId, IEnumerable<ValueWithUnit> values)
        {
            if (values == null)
            {
                return;
            }

            var texts = values.Select(value => value?.AsString(CultureInfo.InvariantCulture) ?? string.Empty);
            SetDeviceProperty(propertyInfoId + "_values", System.Text.Json.JsonSerializer.Serialize(texts));
        }

        /// <summary>
        /// Stores the lock as the device property "&lt;key&gt;_locked" (bool.TrueString or bool.FalseString).
        /// </summary>
        public virtual void LockProperty(string propertyKey, bool locked)
        {
            SetDeviceProperty(propertyKey + "_locked", locked ? bool.TrueString : bool.FalseString);
        }

        public virtual void SetDevice(Device device)
        {
            Device = device;
        }

        public void SetDeviceProperty(string propertyKey, string propertyValue)
        {
            FactoryHasDevice();
            // An existing key is removed first, so the property ends up with exactly one value:
            // the new one.
            if (Device!.ContainsKey(propertyKey))
                Device.RemoveProperty(propertyKey);
            Device!.AddProperty(propertyKey, propertyValue);
        }
    }
}
