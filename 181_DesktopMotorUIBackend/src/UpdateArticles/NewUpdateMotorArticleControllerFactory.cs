/*
 * Builds INewUpdateArticleController instances for five axis layouts: linear, non-geared, geared,
 * adapter-geared motors and drive systems. Every Create method follows the same path. It rejects a
 * null axis and builds an UpdateArticlesControllerStrategy from the axis's motor and converter
 * plus the shared configurator. It then creates one or two IConfigInputBuilder objects for the
 * axis id and the current culture, places them as the single article input on the strategy, and
 * wraps the strategy with the update-articles service and logger. The factory holds only the
 * injected services and shares them across every controller it creates.
 */
namespace Desktop.Motor.UI.Backend.UpdateArticles
{
    using System.Collections.Generic;
    using Desktop.Common.UI.Backend.Controller.UpdateArticles;
    using Shared.Axis.Infrastructure.Adapter.Interfaces;
    using Shared.Axis.Infrastructure.Factories;
    using Shared.Common.ApplicationServices.General.SS_UpdateArticles;
    using Shared.Common.DomainServices.Commons.UpdateArticle;
    using Shared.Common.Infrastructure.Globalization;
    using Shared.Motor.DomainModel.LinearMotor;
    using Shared.Motor.DomainServices.UpdateArticles;
    using Shared.Motor.Infrastructure.Interfaces.Factories;
    using Siemens.Sizer.ConfigurationEngineInterface;

    using ArgumentNullException = System.ArgumentNullException;
    using Siemens.Sizer.Logging.Interfaces;

    /// <summary>
    /// Factory to create a <see cref="INewUpdateArticleController"/>
    /// </summary>
    public class NewUpdateMotorArticleControllerFactory : INewUpdateMotorArticleControllerFactory
    {
        /// <summary>
        /// Supplies the culture handed to every config input builder; it is read once per Create
        /// call.
        /// </summary>
        public ISizerGlobalization Globalization { get; }

        public ISS_UpdateArticles UpdateArticles { get; }

        public IConfigurator Configurator { get; }

        public IConfigInputBuilderFactory ConfigInputBuilderFactory { get; }

        public IMotorDataProviderForAxisFactory MotorDataProviderForAxisFactory { get; }

        private ISizerLogger Logger { get; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="updateArticles">SS_UpdateArticles</param>
        /// <param name="configurator"></param>
        /// <param name="configInputBuilderFactory"></param>
        /// <param name="motorDataProviderForAxisFactory"></param>
        public NewUpdateMotorArticleControllerFactory(
            ISS_UpdateArticles updateArticles,
            IConfigurator configurator,
            IConfigInputBuilderFactory configInputBuilderFactory,
            IMotorDataProviderForAxisFactory motorDataProviderForAxisFactory,
            ISizerGlobalization globalization,
            ISizerLogging logging)
        {
            // No argument is null-checked here. A null builder factory or globalization service
            // fails only when a Create method calls it.
            this.UpdateArticles = updateArticles;
            this.Configurator = configurator;
            this.ConfigInputBuilderFactory = configInputBuilderFactory;
            this.MotorDataProviderForAxisFactory = motorDataProviderForAxisFactory;
            this.Globalization = globalization;
            // The null-conditional call leaves Logger null when logging is null, and that null is
            // passed on to every created controller.
            this.Logger = logging?.GetLogger("Controller");
        }

        /// <summary>
        /// Create a <see cref="INewUpdateArticleController"/> for motor and converter from axis
        /// </summary>
        /// <param name="axis">used for configuration</param>
        /// <param name="linearMotorDimSpecs">LinearMotorDimSpecs</param>
        /// <param name="inputFromController">inputFromController</param>
        /// <returns>Controller</returns>
        public INewUpdateArticleController CreateForLinearMotor(
            IReadOnlyAxis axis,
            LinearMotorDimSpecs linearMotorDimSpecs,
            IEnumerable<IConfigInputFromController> inputFromController)
        {
            // Only axis is checked; linearMotorDimSpecs and inputFromController go to the builder
            // factory unchecked.
            if (axis == null)
            {
                throw new ArgumentNullException(nameof(axis));
            }

            // Motor and converter are read from the axis when the controller is created, not when
            // it later runs.
            UpdateArticlesControllerStrategy updateArticlesControllerStrategy = new UpdateArticlesControllerStrategy(
                axis.GetMotor(),
                axis.GetConverter(),
                this.Configurator);
            
            // The linear builder is the only one that also receives dimensioning specs.
            IConfigInputBuilder configInputBuilder = this.ConfigInputBuilderFactory.CreateForLinearMotor(
                axis.Id,
                linearMotorDimSpecs,
                inputFromController,
                this.Globalization.GetCurrentCulture());

            // A one-element array holding a motor-only input. The non-geared and geared variants
            // use the same shape with a different builder.
            updateArticlesControllerStrategy.MotorArticleInput = new ICreateUpdateableArticleInput[]
                                                                     {
                                                                         new CreateUpdateableArticleInputForMotor(configInputBuilder)
                                                                     };
            
            return new NewUpdateArticleController(
                this.UpdateArticles,
                updateArticlesControllerStrategy,
                Logger);
        }

        /// <summary>
        /// Create a <see cref="INewUpdateArticleController"/> for only motor and no converter from axis
        /// </summary>
        /// <param name="axis">used for configuration</param>
        /// <param name="inputFromController">inputFromController</param>
        /// <returns>Controller</returns>
        public INewUpdateArticleController CreateForNonGearedMotor(
            IReadOnlyAxis axis,
            IEnumerable<IConfigInputFromController> inputFromController)
        {
            if (axis == null)
            {
                throw new ArgumentNullException(nameof(axis));
            }

            // The axis converter is still handed to the strategy here; how a missing converter is
            // treated is decided by the strategy.
            UpdateArticlesControllerStrategy updateArticlesControllerStrategy = new UpdateArticlesControllerStrategy(
                axis.GetMotor(),
                axis.GetConverter(),
                this.Configurator);


            // Same as the linear case, except the builder comes from CreateForMotor and no
            // dimensioning specs are passed.
            IConfigInputBuilder configInputBuilder = this.ConfigInputBuilderFactory.CreateForMotor(
                axis.Id,
                inputFromController,
                this.Globalization.GetCurrentCulture());

            updateArticlesControllerStrategy.MotorArticleInput = new ICreateUpdateableArticleInput[]
                                                                     {
                                                                         new CreateUpdateableArticleInputForMotor(configInputBuilder)
                                                                     };
            return new NewUpdateArticleController(
                this.UpdateArticles,
                updateArticlesControllerStrategy,
                Logger);
        }

        /// <summary>
        /// Create a <see cref="INewUpdateArticleController"/> for gearedMotor and no converter, but not adapter from axis
        /// </summary>
        /// <param name="axis">used for configuration</param>
        /// <param name="inputFromController">inputFromController</param>
        /// <returns>Controller</returns>
        public INewUpdateArticleController CreateForGearedMotor(IReadOnlyAxis axis, IEnumerable<IConfigInputFromController> inputFromController)
        {
            if (axis == null)
            {
                throw new ArgumentNullException(nameof(axis));
            }

            UpdateArticlesControllerStrategy updateArticlesControllerStrategy = new UpdateArticlesControllerStrategy(
                axis.GetMotor(),
                axis.GetConverter(),
                this.Configurator);

            // Uses the geared-motor builder but the same motor-only article input as the
            // non-geared case.
            IConfigInputBuilder configInputBuilder = this.ConfigInputBuilderFactory.CreateForGearedMotor(
                axis.Id,
                inputFromController,
                this.Globalization.GetCurrentCulture());

            updateArticlesControllerStrategy.MotorArticleInput = new ICreateUpdateableArticleInput[]
                                                                     {
                                                                         new CreateUpdateableArticleInputForMotor(configInputBuilder)
                                                                     };
            return new NewUpdateArticleController(
                this.UpdateArticles,
                updateArticlesControllerStrategy,
                Logger);
        }

        /// <summary>
        /// Create a <see cref="INewUpdateArticleController"/> for motor and gearbox, but no converter from axis
        /// </summary>
        /// <param name="axis">used for configuration</param>
        /// <param name="inputFromController">inputFromController</param>
        /// <returns>Controller</returns>
        public INewUpdateArticleController CreateForAdapterGearedMotor(IReadOnlyAxis axis, IEnumerable<IConfigInputFromController> inputFromController)
        {
            if (axis == null)
            {
                throw new ArgumentNullException(nameof(axis));
            }

            // The only method that also rejects a null input list, which it does before any
            // builder is created.
            if (inputFromController == null)
            {
                throw new ArgumentNullException(nameof(inputFromController));
            }

                // The two trailing flags are false and true here. CreateForDriveSystem passes them
                // the other way round, and the remaining methods use the three-argument overload.
                UpdateArticlesControllerStrategy updateArticlesControllerStrategy = new UpdateArticlesControllerStrategy(
                axis.GetMotor(),
                axis.GetConverter(),
                this.Configurator,
                false,
                true);
            
            IConfigInputBuilder configInputBuilder = this.ConfigInputBuilderFactory.CreateForGearedMotor(
                axis.Id,
                inputFromController,
                this.Globalization.GetCurrentCulture());                

            // Reads the same axis id and controller inputs as the geared-motor builder above, but
            // builds input for the adapter gearbox.
            IConfigInputBuilder adapterConfigInputBuilder = this.ConfigInputBuilderFactory.CreateForAdapterGearbox(
                axis.Id,
                inputFromController,
                this.Globalization.GetCurrentCulture());  

            // One drive-train input carries both builders, so motor and adapter go through a
            // single array entry rather than two.
            updateArticlesControllerStrategy.MotorArticleInput = new ICreateUpdateableArticleInput[]
                                                                     {
                                                                         new CreateUpdateableArticleInputForDriveTrain(
                                                                             configInputBuilder, 
                                                                         adapterConfigInputBuilder)
                                                                     };
            return new NewUpdateArticleController(
                this.UpdateArticles,
                updateArticlesControllerStrategy,
                Logger);
        }

        /// <summary>
        /// Create a <see cref="INewUpdateArticleController"/> for a drive system (motor with its converter) from axis
        /// </summary>
        /// <param name="axis">used for configuration</param>
        /// <param name="inputFromController">inputFromController</param>
        /// <returns>Controller</returns>
        public INewUpdateArticleController CreateForDriveSystem(IReadOnlyAxis axis, IEnumerable<IConfigInputFromController> inputFromController)
        {
            if (axis == null)
            {
                throw new ArgumentNullException(nameof(axis));
            }

            UpdateArticlesControllerStrategy updateArticlesControllerStrategy = new UpdateArticlesControllerStrategy(
                axis.GetMotor(),
                axis.GetConverter(),
                this.Configurator,
                true,
                false);

            // Motor and converter builders are joined in one drive system input, as the motor data
            // factory builds it for a drive system axis.
            IConfigInputBuilder configInputBuilder = this.ConfigInputBuilderFactory.CreateForMotor(
                axis.Id,
                inputFromController,
                this.Globalization.GetCurrentCulture());

            IConfigInputBuilder driveSystemConfigInputBuilder = this.ConfigInputBuilderFactory.CreateForDriveSystem(
                axis.Id,
                string.Empty,
                inputFromController,
                this.Globalization.GetCurrentCulture());

            // GetMotor() is dereferenced here, so the axis must hold a motor. A null inverter
            // mounting falls back to the default value of its type.
            updateArticlesControllerStrategy.MotorArticleInput = new ICreateUpdateableArticleInput[]
                                                                     {
                                                                         new CreateUpdateableArticleInputForDriveSystem(
                                                                             configInputBuilder,
                                                                             driveSystemConfigInputBuilder,
                                                                             axis.GetMotor().GetInverterMounting() ?? default)
                                                                     };
            // Nothing is cached: each call yields a new controller with its own strategy and
            // builders.
            return new NewUpdateArticleController(
                this.UpdateArticles,
                updateArticlesControllerStrategy,
                Logger);
        }
    }
}
