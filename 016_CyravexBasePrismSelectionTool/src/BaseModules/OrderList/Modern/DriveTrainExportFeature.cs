/*
 * Declares a singleton feature with a fixed Id and two static modes, each built by Feature.Create
 * from its own constant Guid; the private constructor leaves Instance as the only object.
 */
using Cyravex.Shared.FeatureFlag;

using System;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern
{
	public class DriveTrainExportFeature : Feature
	{
		public override Guid Id { get; } = Guid.Parse("66399541-2A61-4BF0-8184-EFF8C348E510");

		private DriveTrainExportFeature()
		{ }

		public static DriveTrainExportFeature Instance { get; } = new DriveTrainExportFeature();

		public static FeatureMode DefaultMode { get; } = Feature.Create(new Guid("C107DC25-16BE-413F-9109-8D91D45138E6"));

		public static FeatureMode EnabledMode { get; } = Feature.Create(new Guid("0B3965EB-FAA9-4D5F-B6EB-6F0CD9816B71"));
	}
}
