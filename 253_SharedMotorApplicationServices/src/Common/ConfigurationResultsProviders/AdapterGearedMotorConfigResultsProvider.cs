/*
 * Runs the configurator twice, first for an optional gearbox input and then for an optional motor
 * input, and returns both results as a pair. The gearbox result sets the IsDriveTrain entry in the
 * motor's configuration context, so the motor query always comes after the gearbox query. A
 * missing builder leaves its status null, and that null is still passed to
 * ConfigurationEngineServiceResult.CreateFrom. GetConfigurationConsequences merges the two results
 * into one dictionary. Clones get copies of both builders but keep the same configurator, and
 * equality and hashing look only at the two builders.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Motor.DomainServices.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders
{
	public class AdapterGearedMotorConfigResultsProvider : EqualityComparerBase<AdapterGearedMotorConfigResultsProvider>, IAdapterGearedMotorConfigurationResultsProvider, ICloneable<AdapterGearedMotorConfigResultsProvider>, IMotorConfigConsequenceProvider, ICloneable<IMotorConfigConsequenceProvider>
	{
		public IConfigurator Configurator { get; }
		public IConfigInputBuilder? ConfigInputBuilderForGearbox { get; }
		public IConfigInputBuilder? ConfigInputBuilderForMotor { get; }

		public AdapterGearedMotorConfigResultsProvider(IConfigurator configurator, IConfigInputBuilder? configInputBuilderForGearbox, IConfigInputBuilder? configInputBuilderForMotor)
		{
			// Only the configurator is required; either builder may be null and is handled by
			// null-conditional calls throughout.
			Precondition.IsNotNull(configurator, nameof(configurator));

			this.Configurator = configurator;
			ConfigInputBuilderForGearbox = configInputBuilderForGearbox;
			ConfigInputBuilderForMotor = configInputBuilderForMotor;
		}

		public (ConfigurationEngineServiceResult confResultForGearbox, ConfigurationEngineServiceResult confResultForMotor) GetConfigurationResults(CancellationToken cancelToken)
		{
			var configInputGearbox = ConfigInputBuilderForGearbox?.CreateConfigInput();

			IConfigurationStatus status4Gearbox = null;
			if(configInputGearbox is not null)
			{
				status4Gearbox = Configurator.GetStatus(configInputGearbox.OrderNumbers, configInputGearbox.ConfigContext, configInputGearbox.CultureInfo, cancelToken);
			}

			// Cancellation is checked between the two queries, so a cancelled token stops the work
			// before the motor input is built and queried.
			cancelToken.ThrowIfCancellationRequested();

			var configInputMotor = ConfigInputBuilderForMotor?.CreateConfigInput();

			// The flag is read even when no gearbox status exists; in that case GetBoolLimit
			// receives a null consequence.
			var isDriveTrain = CommonConfigurationConsequenceFunctions.GetBoolLimit(status4Gearbox?.ConfigurationConsequence, ConfigurationConsequenceList.IsDriveTrain);
			// This must run before the motor GetStatus call below, because the motor query reads
			// the flag from the same context dictionary.
			UpdateIsDriveTrainValue(configInputMotor, isDriveTrain);

			IConfigurationStatus status4Motor = null;
			if(configInputMotor is not null)
			{
				status4Motor = Configurator.GetStatus(configInputMotor.OrderNumbers, configInputMotor.ConfigContext, configInputMotor.CultureInfo, cancelToken);
			}

			cancelToken.ThrowIfCancellationRequested();

			return (ConfigurationEngineServiceResult.CreateFrom(status4Gearbox), ConfigurationEngineServiceResult.CreateFrom(status4Motor));
		}

		/// <summary>
		/// Writes the flag into the motor context, overwriting an existing entry or adding a new
		/// one, so Add never meets a duplicate key; if the input, its context or its dictionary is
		/// null, nothing happens.
		/// </summary>
		private static void UpdateIsDriveTrainValue(ConfigInput configInputMotor, bool isDriveTrain)
		{
			// The ?? false makes any null along the chain take the else branch, where the
			// null-conditional Add then does nothing.
			if(configInputMotor?.ConfigContext?.ContextDictionary?.ContainsKey(ConfigContextList.IsDriveTrain) ?? false)
			{
				configInputMotor.ConfigContext.ContextDictionary[ConfigContextList.IsDriveTrain] = isDriveTrain;
			}
			else
			{
				configInputMotor?.ConfigContext?.ContextDictionary?.Add(ConfigContextList.IsDriveTrain, isDriveTrain);
			}
		}

		public string MotorPrimaryOrderNumber
		{
			get
			{
				return ConfigInputBuilderForMotor?.GetPrimaryOrderNumber() ?? string.Empty;
			}
		}

		public string GearboxPrimaryOrderNumber
		{
			get
			{
				return ConfigInputBuilderForGearbox?.GetPrimaryOrderNumber() ?? string.Empty;
			}
		}

		public AdapterGearedMotorConfigResultsProvider Clone()
		{
			// The builders are cloned, so changing the clone's context does not touch this
			// instance, but the configurator is passed on unchanged.
			return new(Configurator, ConfigInputBuilderForGearbox?.Clone(), ConfigInputBuilderForMotor?.Clone());
		}

		IMotorConfigConsequenceProvider ICloneable<IMotorConfigConsequenceProvider>.Clone()
		{
			return Clone();
		}

		public override bool Equals(object obj)
		{
			if(this == obj)
			{
				return true;
			}

			if(obj is null)
			{
				return false;
			}

			if(obj is not AdapterGearedMotorConfigResultsProvider o)
			{
				return false;
			}

			// The configurator is not compared, so two providers with different configurators but
			// equal builders are equal; GetHashCode uses the same two builders and stays
			// consistent with this.
			if(!EqualityComparer<IConfigInputBuilder>.Default.Equals(ConfigInputBuilderForGearbox, o.ConfigInputBuilderForGearbox))
			{
				return false;
			}
			if(!EqualityComparer<IConfigInputBuilder>.Default.Equals(ConfigInputBuilderForMotor, o.ConfigInputBuilderForMotor))
			{
				return false;
			}

			return true;
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(ConfigInputBuilderForGearbox, ConfigInputBuilderForMotor);
		}

		public IDictionary<string, object> GetConfigurationConsequences(CancellationToken cancelToken)
		{
			// Both configurator queries run again on every call; no results are cached.
			var (confResult4Gearbox, confResult4Motor) = GetConfigurationResults(cancelToken);

			var merger = new ConfigurationMerger(confResult4Gearbox, confResult4Motor, null);

			return merger.MergedConsequences;
		}
	}
}
