/*
 * Turns the user's selection model into devices and articles in the result solution graph. Create
 * first adds the Braridex product rows, then for each network unit row adds as many devices as its
 * factor, each with its main article, ordered accessories and antenna accessories. Every read goes
 * through ResultCalculator.CurrentModel, and every write goes through device factories bound to
 * ResultCalculator.ResultSolutionGraph. If the graph holds no device afterwards, an error key is
 * recorded.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Helpers;

namespace Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Core.DeviceCreators
{
	public class RemoteNetworksDeviceCreator
	{
		public RemoteNetworksDeviceCreator( ResultCalculatorBase resultCalculator )
		{
			ResultCalculator = resultCalculator;
		}

		protected ResultCalculatorBase ResultCalculator { get; }

		public void Create( BackgroundWorker worker )
		{
			// Cancellation is checked only here, before anything is added; once past this point
			// the whole selection is built.
			if ( worker.CancellationPending )
				return;

			CreateBraridexRemoteConnects();

			var networkUnits = StructureHelper.GetNetworkUnitsList(ResultCalculator.CurrentModel);

			foreach ( var unit in UserSelectionConfiguratorListHelper.GetOrderedChildren(ResultCalculator.CurrentModel, networkUnits).ToList() )
				CreateNetworkComponents( unit );

			// The check covers the whole graph, not just what this call added, so devices already
			// in the graph also keep the error from being recorded.
			if ( !ResultCalculator.ResultSolutionGraph.GetIdentifiables<Device>().Any() )
				ResultCalculator.ErrorMessages.Add( "RemoteNetworksConfigurator.NoDevices" );
		}

		private void CreateAccessories( IDeviceFactory factory, Device device, IEnumerable<string> orderedAccessoriesMlfbs )
		{
			foreach ( var mlfb in orderedAccessoriesMlfbs )
				CreateArticle( factory, device, mlfb );
		}

		private void CreateAntennaAccessories( UserSelectionConfiguratorListElement element, Device device, IDeviceFactory factory )
		{
			var antennaAccessoriesUnitList = StructureHelper.GetAntennaAccessoriesUnitList( ResultCalculator.CurrentModel, element );

			if ( !antennaAccessoriesUnitList.Visible )
				return;

			foreach ( var antennaAccessoryElement in UserSelectionConfiguratorListHelper.GetOrderedChildren( ResultCalculator.CurrentModel, antennaAccessoriesUnitList ).ToList() )
			{
				var antennaAiccessoriesUnitFactor = StructureHelper.GetAntennaAccessoriesUnitFactorOption( ResultCalculator.CurrentModel, antennaAccessoryElement );
				var antennaAccessoriesMlfb = StructureHelper.GetAntennaAccessoriesMlfbOption( ResultCalculator.CurrentModel, antennaAccessoryElement );

				var accessories = StructureHelper.GetAntennaAccessoriesAccessoriesOption( ResultCalculator.CurrentModel, antennaAccessoryElement );
				var accessoriesOrderedMlfbs = UserSelectionConfiguratorListHelper.GetOrderedChildren( ResultCalculator.CurrentModel, accessories )
					.ToList().Select( item => StructureHelper.GetAntennaAccessoryMlfbOption( ResultCalculator.CurrentModel, item ).Value ).ToList();

				// Each pass adds the antenna accessory's own MLFB and then its child MLFBs: factor
				// 2, MLFB A and children B and C add A, B, C, A, B, C. Unlike the unit
				// accessories, these children are not filtered by an ordered flag.
				for ( int i = 0; i < antennaAiccessoriesUnitFactor.Value; i++ )
				{
					CreateArticle( factory, device, antennaAccessoriesMlfb.Value );
					CreateAccessories( factory, device, accessoriesOrderedMlfbs );
				}
			}
		}

		protected Article CreateArticle( IDeviceFactory deviceFactory, Device device, string mlfb )
		{
			// A null or empty MLFB adds nothing and returns null, so rows without a product
			// selection are skipped without error.
			if( !string.IsNullOrEmpty( mlfb ) )
				return deviceFactory.AddArticle( mlfb );

			return null;
		}

		protected Device CreateDevice( IDeviceFactory deviceFactory, string deviceType )
		{
			// The device type key is turned into its text before the device is created under the
			// main project.
			var deviceTypeText = ResultCalculator.ServiceWrapper.GetDeviceTypeText( deviceType );
			Device device = deviceFactory.CreateDevice( ResultCalculator.MainProject, deviceTypeText );
			return device;
		}

		private void CreateNetworkComponents( UserSelectionConfiguratorListElement unit )
		{
			var unitSize = StructureHelper.GetUnitFactorOption( ResultCalculator.CurrentModel, unit );
			var device = StructureHelper.GetDeviceOption( ResultCalculator.CurrentModel, unit );
			var accessories = StructureHelper.GetAccessoriesList( ResultCalculator.CurrentModel, unit );
			// Worked out once per unit and reused for every device the loop below creates.
			var orderedAccessoriesMlfbs = GetOrderedAccessoriesMlfbs( accessories ).ToList();

			// One device per unit of the factor. A factor of 3 with two ordered accessories gives
			// three devices, each with the main article plus those two accessory articles. A
			// factor of 0 creates none.
			for ( int i = 0; i < unitSize.Value; i++ )
			{
				// A new factory is requested for each device, and that same factory is used for
				// all of that device's articles.
				var deviceFactory = ResultCalculator.ServiceWrapper.DeviceFactoryService.GetFactory( "RemoteNetworksDevice", ResultCalculator.ResultSolutionGraph );

				var deviceGraphElement = CreateDevice( deviceFactory, "RemoteNetworksDevice" );
				CreateArticle( deviceFactory, deviceGraphElement, device.Value );

				CreateAccessories( deviceFactory, deviceGraphElement, orderedAccessoriesMlfbs );

				CreateAntennaAccessories( unit, deviceGraphElement, deviceFactory );
			}
		}

		private void CreateBraridexRemoteConnects()
		{
			var braridexProductUnitsList = StructureHelper.GetBraridexProductUnitsList( ResultCalculator.CurrentModel );
			foreach ( var unit in UserSelectionConfiguratorListHelper.GetOrderedChildren( ResultCalculator.CurrentModel, braridexProductUnitsList ).ToList() )
			{
				var unitSize = StructureHelper.GetBraridexUnitFactorOption( ResultCalculator.CurrentModel, unit );
				var device = StructureHelper.GetBraridexUnitProductsOption( ResultCalculator.CurrentModel, unit );

				CreateBraridexUnit( unitSize.Value, device.Value );
			}
		}

		private void CreateBraridexUnit( int articleCount, string mlfb )
		{
			// Here the factor is an article count on a single device: a factor of 4 gives one
			// device holding four copies of the MLFB, and a factor of 0 still creates the device
			// with no articles.
			var deviceFactory = ResultCalculator.ServiceWrapper.DeviceFactoryService.GetFactory( "BraridexRemoteConnect", ResultCalculator.ResultSolutionGraph );
			var device = CreateDevice( deviceFactory, "BraridexRemoteConnect" );

			for ( int i = 0; i < articleCount; i++ )
				CreateArticle( deviceFactory, device, mlfb );
		}

		/// <summary>
		/// The result is a lazy sequence; the caller calls ToList on it, so the model is read once
		/// per unit.
		/// </summary>
		private IEnumerable<string> GetOrderedAccessoriesMlfbs( UserSelectionConfiguratorList accessories )
		{
			return UserSelectionConfiguratorListHelper.GetOrderedChildren( ResultCalculator.CurrentModel, accessories )
				.ToList().Where( accessory =>
			{
				var accessoriesOrdered = StructureHelper.GetAccessoryOrderedOption( ResultCalculator.CurrentModel, accessory );
				// An unset ordered flag counts as not ordered, so only accessories explicitly
				// marked true add their MLFB.
				return accessoriesOrdered.HasValue && accessoriesOrdered.Value;

			} ).Select( accessory => StructureHelper.GetAccessoryMlfbOption( ResultCalculator.CurrentModel, accessory ).Value );
		}
	}
}
