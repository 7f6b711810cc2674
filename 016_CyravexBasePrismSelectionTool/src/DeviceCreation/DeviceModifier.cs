/*
 * Exposes the editing operations of a device factory as an IDeviceModifier by forwarding each call
 * to the wrapped factory, which must already be bound to a device. The modifier holds no state of
 * its own, so every result and side effect comes from the factory.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.DeviceCreation;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation
{
	internal class DeviceModifier : IDeviceModifier
	{
		/// <summary>
		/// Shared with nothing else here; the factory's device binding decides which device each
		/// call changes.
		/// </summary>
		private readonly IDeviceFactory _factory;

		public DeviceModifier(IDeviceFactory factory)
		{
			_factory = factory;
		}

		public void AddAccessories(Article article, IEnumerable<string> accessoryMlfbs)
		{
			_factory.AddAccessories(article, accessoryMlfbs);
		}

		public Article AddArticle(string mlfb)
		{
			return _factory.AddArticle(mlfb);
		}

		public Article AddArticle(string mlfb, Slot slot)
		{
			return _factory.AddArticle(mlfb, slot);
		}

		public Article PlugArticle(Article article)
		{
			return _factory.PlugArticle(article);
		}

		public Article PlugArticle(Article article, Slot slot)
		{
			return _factory.PlugArticle(article, slot);
		}

		public Article AddArticleWithAccessories(string mlfb, IEnumerable<string> accessoryMlfbs)
		{
			return _factory.AddArticleWithAccessories(mlfb, accessoryMlfbs);
		}

		/// <summary>
		/// Same call as AddArticle(string): the factory itself picks the slot.
		/// </summary>
		public Article AddArticleToAnySlot(string mlfb)
		{
			return _factory.AddArticle(mlfb);
		}

		/// <summary>
		/// The factory overload takes the rack first and the article number last, so the argument
		/// order changes here.
		/// </summary>
		public Article AddArticleToSpecificSlot(string mlfb, Rack rack, string slotName)
		{
			return _factory.AddArticle(rack, slotName, mlfb);
		}

		/// <summary>
		/// Passes the starting slot and count through unchanged; how slots are advanced and how
		/// many articles come back is up to the factory.
		/// </summary>
		public IEnumerable<Article> AddArticleWithAccessoriesMultiple(string mlfb, IEnumerable<string> accessoryMlfbs, Slot startingSlot, int count)
		{
			return _factory.AddArticleWithAccessoriesMultiple(mlfb, accessoryMlfbs, startingSlot, count);
		}

		public void AddDefaultAccessories(Article article)
		{
			_factory.AddDefaultAccessories(article);
		}

		public void AddRackWithSlots()
		{
			_factory.AddRackWithSlots();
		}

		public bool CanAddArticle(string mlfb)
		{
			return _factory.CanAddArticle(mlfb);
		}

		public void ClearSlot(Slot slot)
		{
			_factory.ClearSlot(slot);
		}

		public void Remove(Article article)
		{
			_factory.Remove(article);
		}

		public Connection CreateIncomingConnection(Device source, string connectionType)
		{
			return _factory.CreateIncomingConnection(source, connectionType);
		}

		public Connection CreateOutgoingConnection(Device target, string connectionType)
		{
			return _factory.CreateOutgoingConnection(target, connectionType);
		}

		public void CreateUserSelection()
		{
			_factory.CreateUserSelection();
		}

		public IPropertyInfo? GetProperty(string propertyInfoId)
		{
			return _factory.GetProperty(propertyInfoId);
		}

		public void SetProperty(IPropertyInfo propertyInfo)
		{
			_factory.SetProperty(propertyInfo);
		}
	}
}
