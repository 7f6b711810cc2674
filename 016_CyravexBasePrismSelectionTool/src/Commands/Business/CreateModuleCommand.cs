/*
 * Adds articles to the device that owns a given slot, one batch per entry in ArticleMetaInfos, and
 * reports the modules among them. CheckExecuteParameter requires the slot to sit under a Device in
 * the solution graph. ExecuteInternal first removes whatever is plugged into the slot, then asks
 * the device modifier for each info's articles and copies the info's properties onto them. The
 * result names the device as the fact and carries a creation message with no removal message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
	public class CreateModuleCommand : BusinessCommand
	{
		private const string ModuleCreate = "SGA.ModuleCreate";

		/// <summary>
		/// Created on first read of ArticleMetaInfos, so callers can add entries to the list
		/// without assigning one.
		/// </summary>
		private IList<ArticleMetaInfo>? _articleMetaInfos;

		public IList<ArticleMetaInfo> ArticleMetaInfos => _articleMetaInfos ??= [];
		protected override string CommandActionContext => ModuleCreate;

		/// <summary>
		/// Null until ExecuteInternal runs; it then holds only the Module instances among all
		/// created articles, so accessories and other article types are left out.
		/// </summary>
		public Module[] CreatedModules { get; private set; } = null!;

		public Slot Slot { get; set; } = null!;

		protected override void ActionAfterTransactionContextAction() { }

		protected override bool CanExecuteInternal(object? parameter) => true;

		protected override bool CheckExecuteParameter(object? parameter)
		{
			if (Slot == null)
			{
				throw new CommandException("slot not set as command property");
			}

			if (ArticleMetaInfos == null)
			{
				throw new CommandException("ArticleMetaInfos not set as command property");
			}

			// ExecuteInternal looks this parent up again and needs it to get the device modifier.
			if (SolutionGraph.GetParent<Device>(Slot) == null)
			{
				throw new CommandException("Device for Slot not found");
			}

			return true;
		}

		private IEnumerable<Article> CreateModules(ArticleMetaInfo info, IDeviceModifier deviceModifier)
		{
			// Once an earlier info has filled the slot, the device places the articles in a free slot.
			var createdArticles = deviceModifier.AddArticleWithAccessoriesMultiple(info.Mlfb, info.Accessories ?? Array.Empty<string>(), Slot.IsEmpty() ? Slot : null, info.Multiplier)
				.ToList();
			// Properties go onto every article returned for this info, accessories included.
			AddProperties(info.Properties, createdArticles);
			return createdArticles;
		}

		/// <summary>
		/// Copies each entry except the "Id" key onto each article; an empty dictionary or an empty
		/// article sequence adds nothing.
		/// </summary>
		private static void AddProperties(Dictionary<string, object> properties, IEnumerable<Article> articles)
		{
			foreach (var createdArticle in articles)
			{
				foreach (var property in properties)
				{
					if (property.Key != "Id")
					{
						createdArticle.AddProperty(property.Key, property.Value);
					}
				}
			}
		}

		protected override CommandResult ExecuteInternal(object? parameter)
		{
			var targetDevice = SolutionGraph.GetParent<Device>(Slot);
			ArgumentNullException.ThrowIfNull(targetDevice, nameof(targetDevice));
			var deviceModifier = DeviceFactoryService.GetDeviceModifier(SolutionGraph, targetDevice);

			// The slot is cleared once, before any info is created.
			if (ArticleMetaInfos.Count > 0)
			{
				EnsureSlotIsEmpty();
			}

			// The query is lazy: each CreateModules call runs only when
			// the OfType/ToArray below enumerates it, in list order.
			var articles = ArticleMetaInfos.SelectMany(ai => CreateModules(ai, deviceModifier));

			// ToArray is what runs the lazy query, so all articles are created here, and OfType
			// keeps only the modules for the message and the property.
			CreatedModules = articles.OfType<Module>().ToArray();
			var createMessage = new ModuleCreatedMessage(this, CreatedModules);
			// The removal message is null, unlike the article commands, which pass an
			// ArticleRemovedMessage for the same articles.
			var transactionContext = new TransactionContext(ModuleCreate, createMessage, null);
			return new CommandResult { Facts = new[] { targetDevice }, TransactionContext = transactionContext };
		}

		/// <summary>
		/// Leaves an empty slot as it is; otherwise the plugged article is removed from the
		/// solution graph so the first info can be placed in this slot.
		/// </summary>
		private void EnsureSlotIsEmpty()
		{
			if (Slot.IsEmpty())
			{
				return;
			}

			var article = Slot.PluggedArticle(SolutionGraph);

			SolutionGraph.Remove(article);
		}
	}
}
