/*
 * Builds IUpdateableArticle objects from a config-input builder, choosing the article kind from
 * the device type and flags. Converter and plain motor requests go through Create, which takes one
 * config input of the given type; drive-system motors combine motor and converter inputs with the
 * inverter mounting, and drive-train motors combine motor and gearbox inputs. The configurator
 * given to the constructor is passed to every article created. A null builder yields null rather
 * than an exception on the converter and motor entry points.
 */
using System;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainServices.UpdateArticles;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Common.UI.Backend.Controller.UpdateArticles
{
    public sealed class UpdateableArticleFactory
    {
        private readonly IConfigurator _configurator;

        public UpdateableArticleFactory(IConfigurator configurator)
        {
            _configurator = configurator;
        }

        /// <summary>
        /// The converter's Id becomes the article's device id; a null builder is handled inside
        /// Create.
        /// </summary>
        public IUpdateableArticle? CreateUpdateableArticleConverter(ICreateUpdateableArticleInput configInputBuilder, IReadOnlyConverter converter, string axisName)
        {
            string deviceId = converter.Id;
            return Create(
                configInputBuilder,
                deviceId,
                ConfigType.Converter,
                axisName);
        }

        public IUpdateableArticle? CreateUpdateableArticleMotor(ICreateUpdateableArticleInput configInputBuilder, IReadOnlyMotor motor, string axisName, bool isDriveSystem, bool isDriveTrain)
        {
            // This single null check also covers the drive-system and drive-train builders below,
            // which do not return null for a missing builder themselves.
            if (configInputBuilder is null)
                return null;
            // isDriveSystem wins when both flags are true; with both false the plain motor article
            // is built.
            if (isDriveSystem)
            {
                return BuildDriveSystemUpdateable(motor, configInputBuilder);
            }
            else if (isDriveTrain)
            {
                return BuildDriveTrainUpdateable(motor.Id, configInputBuilder);
            }
                
            return BuildMotorUpdateable(motor.Id, configInputBuilder, axisName);
        }

        private IUpdateableArticle? BuildDriveSystemUpdateable(IReadOnlyMotor motor, ICreateUpdateableArticleInput createUpdateableArticleInputForDriveSystem)
        {
            Precondition.IsNotNull(createUpdateableArticleInputForDriveSystem, nameof(createUpdateableArticleInputForDriveSystem));
            IUpdateableArticle? driveSystem = null;
            // Null is returned when the motor reports no mounting or a mounting other than
            // MotorMounted or WallMounted, via the default arm below.
            InverterMounting? inverterMounting = motor.GetInverterMounting();
            if (inverterMounting is not null)
                driveSystem = inverterMounting switch
                    {
                        InverterMounting.MotorMounted => BuildDriveSystemArticle(createUpdateableArticleInputForDriveSystem, motor.Id, InverterMounting.MotorMounted),
                        InverterMounting.WallMounted => BuildDriveSystemArticle(createUpdateableArticleInputForDriveSystem, motor.Id, InverterMounting.WallMounted),
                        _ => driveSystem
                    };
            return driveSystem;
        }

        private IUpdateableArticle BuildDriveSystemArticle(ICreateUpdateableArticleInput configInputBuilder, string deviceId, InverterMounting mounting)
        {
            // Motor and converter inputs are both taken from the same builder, and the motor's Id
            // becomes the device id.
            var motorConfigInput = configInputBuilder.GetConfigInput(ConfigType.Motor);
            var inverterConfigInput = configInputBuilder.GetConfigInput(ConfigType.Converter);
            return new UpdateableDriveSystemArticle(motorConfigInput, inverterConfigInput, mounting, deviceId, _configurator);
        }

        private IUpdateableArticle? BuildDriveTrainUpdateable(string deviceId, ICreateUpdateableArticleInput createUpdateableArticleInputForDriveTrain)
        {
            var motorConfigInput = createUpdateableArticleInputForDriveTrain.GetConfigInput(ConfigType.Motor);
            var gearboxConfigInput = createUpdateableArticleInputForDriveTrain.GetConfigInput(ConfigType.Gearbox);
            // The gearbox input is passed before the motor input here, unlike the
            // motor-then-converter order of the drive-system article.
            return new UpdateableDriveTrainArticle(gearboxConfigInput, motorConfigInput, deviceId, _configurator);
        }
        private IUpdateableArticle? BuildMotorUpdateable(string deviceId, ICreateUpdateableArticleInput configInputBuilders, string axisName)
        {
            return Create(
                configInputBuilders,
                deviceId,
                ConfigType.Motor,
                axisName);
        }

        private IUpdateableArticle? Create(
            ICreateUpdateableArticleInput? configInputBuilder,
            string deviceId,
            ConfigType configType,
            string axisName)
        {
            // Returning null here lets callers treat a missing builder as "no article" instead of
            // failing.
            if (configInputBuilder is null)
                return null;
            return new UpdateableArticle(
                configInputBuilder.GetConfigInput(configType),
                deviceId,
                _configurator,
                axisName);
        }
    }
}
