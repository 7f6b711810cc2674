using System;
using System.Collections.Generic;
using System.Globalization;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons.ConfigContextMapper.Interfaces;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.MotorVoltage;
using Shared.Motor.DomainServices.UpdateArticles;
using Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder;
using Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder.DriveSystem;
using Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder.GearboxAdapter;
using Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder.Motor;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Motor.Infrastructure.UpdateArticles;
using Shared.Project.Infrastructure.Adapter.Interfaces;
namespace Desktop.Motor.Infrastructure.Factories;

/// <summary>
/// Main entry point for the new <see cref="IConfigInputCollector"/> in Configurator Desktop App.
/// Implements the <see cref="IConfigInputBuilderFactory"/> interface.
/// </summary>
public class ConfigInputBuilderFactory : IConfigInputBuilderFactory
{
    /// <summary>
    /// Read-only version of the project, including ALL settings to be configured.
    /// </summary>
    private readonly IReadOnlyProject _project;

    /// <summary>
    /// Gets the converter object data provider factory.
    /// </summary>
    /// <value>The converter object data provider factory.</value>
    private IConverterDataProviderFactory ConverterDataProviderFactory { get; }

    private IConverterDataProviderForDriveSystemFactory ConverterDataProviderForDriveSystemFactory { get; }

    /// <summary>
    /// Gets the adapter of the database of motors.
    /// </summary>
    /// <value>The adapter of the database of motors.</value>
    private IDBAdapterForMotors DbAdapterForMotors { get; }

    /// <summary>
    /// Gets the adapter of the database of linear motors.
    /// </summary>
    /// <value>The adapter of the database of linear motors.</value>
    private IDBAdapterForLinearMotors DbAdapterForLinearMotors { get; }

    /// <summary>
    /// Gets the motor config contexts.
    /// </summary>
    /// <value>The motor config contexts.</value>
    private IMotorConfigContextMapper MotorConfigContexts { get; }

    /// <summary>
    /// Gets the general inputs config contexts.
    /// </summary>
    /// <value>The general inputs config contexts.</value>
    private IGeneralInputsConfigContexts GeneralInputsConfigContexts { get; }

    /// <summary>
    /// Gets the motor voltage determinator.
    /// </summary>
    /// <value>The motor voltage determinator.</value>
    private IMotorVoltageDeterminator MotorVoltageDeterminator { get; }

    /// <summary>
    /// Gets the motor voltage determinator for linear motors.
    /// </summary>
    /// <value>The motor voltage determinator.</value>
    private IMotorVoltageDeterminator4Linear MotorVoltageDeterminator4Linear { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigInputBuilderFactory"/> class.
    /// </summary>
    /// <param name="project">The project.</param>
    /// <param name="converterDataProviderFactory">The converter data provider factory.</param>
    /// <param name="dbAdapterForMotors">The database adapter for motors.</param>
    /// <param name="dbAdapterForLinearMotors">The database adapter for linear motors.</param>
    /// <param name="motorConfigContexts">The motor configuration contexts.</param>
    /// <param name="generalInputsConfigContexts">The general inputs configuration contexts.</param>
    /// <param name="converterDataProviderForDriveSystemFactory">The converter data provider factory for drive systems.</param>
    /// <param name="motorVoltageDeterminator">The MotorVoltageDeterminator.</param>
    /// <param name="motorVoltageDeterminator4Linear">The MotorVoltageDeterminator4Linear.</param>
    public ConfigInputBuilderFactory(
        IReadOnlyProject project,
        IConverterDataProviderFactory converterDataProviderFactory,
        IDBAdapterForMotors dbAdapterForMotors,
        IDBAdapterForLinearMotors dbAdapterForLinearMotors,
        IMotorConfigContextMapper motorConfigContexts,
        IGeneralInputsConfigContexts generalInputsConfigContexts,
        IConverterDataProviderForDriveSystemFactory converterDataProviderForDriveSystemFactory,
        IMotorVoltageDeterminator motorVoltageDeterminator,
        IMotorVoltageDeterminator4Linear motorVoltageDeterminator4Linear)
    {
        // Dependencies are stored without null checks. A null factory or adapter surfaces only
        // later, when a builder is created or used.
        _project = project;
        ConverterDataProviderFactory = converterDataProviderFactory;
        DbAdapterForMotors = dbAdapterForMotors;
        DbAdapterForLinearMotors = dbAdapterForLinearMotors;
        MotorConfigContexts = motorConfigContexts;
        GeneralInputsConfigContexts = generalInputsConfigContexts;
        ConverterDataProviderForDriveSystemFactory = converterDataProviderForDriveSystemFactory;
        MotorVoltageDeterminator = motorVoltageDeterminator;
        MotorVoltageDeterminator4Linear = motorVoltageDeterminator4Linear;
    }

    /// <summary>Creates the <see cref="IConfigInputBuilder"/> for a rotary motor
    ///  to be used for <see cref="IUpdateArticleServices"/>.</summary>
    /// <param name="axisId">The ID of the axis to be configured.</param>
    /// <param name="input">The additional input.</param>
    /// <param name="cultureInfo">CultureInfo, which determines the language of the configured and reported configStrings.</param>
    /// <returns>
    /// Gets the <see cref="IConfigInputBuilder" />,
    /// or null if no sensible builder could be found.
    /// </returns>
    public IConfigInputBuilder CreateForMotor(string axisId, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo)
    {
        // Returning null instead of throwing is part of the contract. A missing project, an
        // unknown axis or an axis without a motor all end in the same null result.
        var axis = _project?.GetAxis(axisId);
        if (axis?.GetMotor() == null)
        {
            // Unified if to return null if the parameter is not valid
            return null;
        }

        // The data id comes from the base type currently selected on the motor. StartConfig
        // variants take it from the caller instead, because at that point the motor has no
        // selection yet.
        MotorProductDataId motorDataId2Use = axis.GetMotor().GetSelectedBaseTypeDataId();

        // A null converter series leaves the converter choice to the behaviour. Only the
        // 4SelectConverter variant forces a series.
        return CreateForMotorInternal(axisId, motorDataId2Use, null, input, false, cultureInfo);
    }

    /// <summary>Creates the <see cref="IConfigInputBuilder"/> for a rotary motor
    ///  to be used for <see cref="IUpdateArticleServices"/>(if also converter is standard).
    /// <param name="axisId">The ID of the axis to be configured.</param>
    /// <param name="converterSeriesIdToBeSelected">The converter series id that should be used.</param>
    /// <param name="input">The additional input.</param>
    /// <param name="cultureInfo">The culture information.</param>
    /// </summary>
    public IConfigInputBuilder CreateForMotor4SelectConverter(string axisId, int converterSeriesIdToBeSelected, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo)
    {
        var axis = _project?.GetAxis(axisId);
        if (axis?.GetMotor() == null)
        {
            // Unified if to return null if the parameter is not valid
            return null;
        }

        MotorProductDataId motorDataId2Use = axis.GetMotor().GetSelectedBaseTypeDataId();

        return CreateForMotorInternal(axisId, motorDataId2Use, converterSeriesIdToBeSelected, input, false, cultureInfo);
    }

    /// <summary>Creates the <see cref="IConfigInputBuilder"/> for a rotary motor
    ///  to be used for <see cref="IUpdateArticleServices"/>.(if also converter is standard)
    ///  Searching by orderNumber makes the motor-Axis read only. Therefore the the VDC, FC type and cooling could not be seleced. They will be selected automatically.
    ///   so that no VDC, FC type or cooling is asked.
    /// <param name="axisId">The ID of the axis to be configured.</param>
    /// <param name="input">The additional input.</param>
    /// <param name="cultureInfo">CultureInfo, which determines the language of the configured and reported configStrings.</param>
    /// </summary>
    /// <returns>
    /// Gets the <see cref="IConfigInputBuilder" />,
    /// or null if no sensible builder could be found.
    /// </returns>
    public IConfigInputBuilder CreateForMotor4FindByOrderNumber(string axisId, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo)
    {
        var axis = _project?.GetAxis(axisId);
        if (axis?.GetMotor() == null)
        {
            // Unified if to return null if the parameter is not valid
            return null;
        }

        MotorProductDataId motordataId2Use = axis.GetMotor().GetSelectedBaseTypeDataId();

        // Passing true makes the builder ignore the selected converter when the motor is not
        // available for it. Finding by order number leaves the VDC, converter type and cooling to
        // be chosen automatically.
        return CreateForMotorInternal(axisId, motordataId2Use, null, input, true, cultureInfo);
    }

    /// <summary>Creates the <see cref="IConfigInputBuilder"/> for a rotary motor
    ///  to be used for the *start*-configuration of an UpdateData-Process.
    /// <param name="axisId">The ID of the axis to be configured.</param>
    /// <param name="motorDataId">During the start configuration, the motor data are still not present. Therefore they have to be given of
    ///  from the caller. The normally read method to read the motor data from the project are no usable! </param>
    /// <param name="input">Not used for motors currently using a global swith!! Users of this methods should differntiate from where the required bahvior shoulb be called.</param>
    /// <param name="cultureInfo">CultureInfo, which determines the language of the configured and reported configStrings.</param>
    /// </summary>
    /// <returns>
    /// Gets the <see cref="IConfigInputBuilder" />,
    /// or null if no sensible builder could be found.
    /// </returns>
    public IConfigInputBuilder CreateForMotor4StartConfig(string axisId, MotorProductDataId motorDataId, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo)
    {
        // No motor check is made here because the axis may not have motor data yet.
        // CreateForMotorInternal still returns null when the axis or its motor is missing.
        return CreateForMotorInternal(axisId, motorDataId, null, input, false, cultureInfo);
    }

    private IConfigInputBuilder CreateForMotorInternal(string axisId, MotorProductDataId motorDataId2Use, int? converterSeriesIdToBeSelected, IEnumerable<IConfigInputFromController> input, bool ignoreSelectedFcIfMotorNotAvailableFor, CultureInfo cultureInfo)
    {
        // The axis and motor are checked again even though the public callers have already checked
        // them. The StartConfig entry points call this method without checking, so this check is
        // the one that makes them return null.
        var axis = _project?.GetAxis(axisId);
        if (axis?.GetMotor() == null)
        {
            // Unified if to return null if the parameter is not valid
            return null;
        }

        var configvalues = CollectPortfolioSettings(axis);
        // These dictionaries are built fresh on each call, so the builder receives the current
        // portfolio and motor settings of the axis at the time it is created.
        var dimSpecs = CollectDimSpecs4RotaryMotors(axis);
        var orderNumersFromConfig = axis.GetMotor().GetOrderNumbersForConfiguration();

        var serviceInputReader = new ServiceInputReaderFromAdapter(axis, axis.GetMotor());
        var dimensioningSpecifications = serviceInputReader.ReadDimensioningSpecifications();
        var portfolioSettings = serviceInputReader.ReadMotorPortfolioSettings();
        var standardSupplySystem = serviceInputReader.ReadStandardSupplySystem();

        var converterDataProvider2Use = GetConverterDataProvider2Use(axis);

        // A new MotorConfigContextMapper is created for each builder, and the injected
        // MotorConfigContexts is not used. The injected mapper is used only for the
        // MountingPosition value in the dim specs.
        return new ConfigInputBuilder(new ConfigInputMotorBuilderBehaviour(DbAdapterForMotors, MotorVoltageDeterminator, converterDataProvider2Use, converterSeriesIdToBeSelected, ignoreSelectedFcIfMotorNotAvailableFor, configvalues, dimSpecs, orderNumersFromConfig, motorDataId2Use, dimensioningSpecifications, portfolioSettings, standardSupplySystem, new MotorConfigContextMapper(), input, cultureInfo));
    }

    /// <summary>Creates the <see cref="IConfigInputBuilder"/> for a linear motor
    ///  to be used for the *start*-configuration of an UpdateData-Process.
    /// <param name="axisId">The ID of the axis to be configured.</param>
    /// <param name="input">Not used for motors currently using a global swith!! Users of this methods should differntiate from where the required bahvior shoulb be called.</param>
    /// </summary>
    /// <returns>
    /// Gets the <see cref="IConfigInputBuilder" />,
    /// or null if no sensible builder could be found.
    /// </returns>
    public IConfigInputBuilder CreateForLinearMotor4StartConfig(string axisId, LinearMotorProductDataId motorDataId, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo)
    {
        var axis = _project?.GetAxis(axisId);
        if (axis?.GetMotor() == null)
        {
            // Unified if to return null if the parameter is not valid
            return null;
        }

        var dimSpecs = axis.GetMotor().GetLinearMotorDimSpecs();
        var orderNumersFromConfig = axis.GetMotor().GetOrderNumbersForConfiguration();

        // The linear start configuration reads its dim specs and order numbers from the axis. Only
        // the product data id is supplied by the caller.
        return CreateForLinearMotorInternal(axisId, motorDataId, null, orderNumersFromConfig, dimSpecs, input, cultureInfo);
    }

    /// <summary>Creates the <see cref="IConfigInputBuilder" />.</summary>
    /// <param name="axisId">The ID of the axis to be configured.</param>
    /// <param name="linearMotorDimSpecs">The LinearMotorDimSpecs for the motorto be updated.</param>
    /// <param name="input">The additional input.</param>
    /// <param name="cultureInfo">CultureInfo, which determines the language of the configured and reported configStrings.</param>
    /// <returns>
    /// Gets the <see cref="IConfigInputBuilder" />,
    /// or null if no sensible builder could be found.
    /// </returns>
    public IConfigInputBuilder CreateForLinearMotor(string axisId, LinearMotorDimSpecs linearMotorDimSpecs, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo)
    {
        var axis = _project?.GetAxis(axisId);
        if (axis?.GetMotor() == null)
        {
            // Unified if to return null if the parameter is not valid
            return null;
        }

        // The linear base type id is used here, not the rotary one. The linear and rotary data ids
        // are separate types and cannot be swapped.
        LinearMotorProductDataId motordataId = axis.GetMotor().GetSelectedLinearBaseTypeDataId();
        var orderNumersFromConfig = axis.GetMotor().GetOrderNumbersForConfiguration();

        return CreateForLinearMotorInternal(axisId, motordataId, null, orderNumersFromConfig, linearMotorDimSpecs, input, cultureInfo);
    }

    /// <summary>Creates the <see cref="IConfigInputBuilder" /> for the function 'configure Current Config'.</summary>
    /// <param name="axisId">The ID of the axis to be configured.</param>
    /// <param name="motorDataId">The product data id of the linear motor.</param>
    /// <param name="orderNumbersFromConfig">The order numbers from the configuration.</param>
    /// <param name="cultureInfo">CultureInfo, which determines the language of the configured and reported configStrings.</param>
    /// <returns>
    /// Gets the <see cref="IConfigInputBuilder" />,
    /// or null if no sensible builder could be found.
    /// </returns>
    public IConfigInputBuilder CreateForLinearMotor4CurrentConfig(string axisId, LinearMotorProductDataId motorDataId, IOrderNumbers orderNumbersFromConfig, CultureInfo cultureInfo)
    {
        var axis = _project?.GetAxis(axisId);
        if (axis?.GetMotor() == null)
        {
            // Unified if to return null if the parameter is not valid
            return null;
        }

        var dimSpecs = axis.GetMotor().GetLinearMotorDimSpecs();
        // Without the input for the order number the linear motor will be searced again so the orderNumbers will be searched again.
        var input = new List<IConfigInputFromController> { new ConfigInput4NoInput() };

        return CreateForLinearMotorInternal(axisId, motorDataId, null, orderNumbersFromConfig, dimSpecs, input, cultureInfo);
    }

    /// <summary>Creates the <see cref="IConfigInputBuilder"/> for a linear motor
    ///  to be used for <see cref="IUpdateArticleServices"/>.(if also converter is standard)
    /// <param name="axisId">The ID of the axis to be configured.</param>
    /// <param name="linearMotorDimSpecs">The LinearMotorDimSpecs for the motorto be updated. </param>
    /// <param name="converterSeriesIdToBeSelected">The converter series id that should be used.</param>
    /// <param name="input">The additional input.</param>
    /// <param name="cultureInfo">CultureInfo, which determines the language of the configured and reported configStrings.</param>
    /// </summary>
    private IConfigInputBuilder CreateForLinearMotorInternal(string axisId, LinearMotorProductDataId motorDataId2Use, int? converterSeriesIdToBeSelected, IOrderNumbers orderNumbersFromConfig, LinearMotorDimSpecs linearMotorDimSpecs, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo)
    {
        var axis = _project?.GetAxis(axisId);
        if (axis?.GetMotor() == null)
        {
            // Unified if to return null if the parameter is not valid
            return null;
        }

        var configValues = CollectPortfolioSettings(axis);

        var converterDataProvider2Use = GetConverterDataProvider2Use(axis);

        // Linear motors get no dim specs dictionary or dimensioning specifications from the axis.
        // Their dimensioning comes only from the LinearMotorDimSpecs argument.
        return new ConfigInputBuilder(new ConfigInputLinearMotorBuilderBehaviour(DbAdapterForLinearMotors, MotorVoltageDeterminator4Linear, converterDataProvider2Use, converterSeriesIdToBeSelected, configValues, orderNumbersFromConfig, motorDataId2Use, linearMotorDimSpecs, new MotorConfigContextMapper(), input, cultureInfo));
    }

    /// Creates the <see cref="IConfigInputBuilder"/> for a rotary motor
    ///  with a gearbox.to be used for <see cref="IUpdateArticleServices"/>.
    /// <param name="axisId">The ID of the axis to be configured.</param>
    /// <param name="input">The additional input.</param>
    /// <param name="cultureInfo">CultureInfo, which determines the language of the configured and reported configStrings.</param>
    public IConfigInputBuilder CreateForGearedMotor(string axisId, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo)
    {
        var axis = _project?.GetAxis(axisId);
        if (axis?.GetMotor() == null)
        {
            // Unified if to return null if the parameter is not valid
            return null;
        }

        MotorProductDataId motorDataId2Use = axis.GetMotor().GetSelectedBaseTypeDataId();

        return CreateForGearedMotorInternal(axisId, motorDataId2Use, null, input, false, cultureInfo);
    }

    /// Creates the <see cref="IConfigInputBuilder"/> for a rotary motor
    ///  with a gearbox.to be used for <see cref="IUpdateArticleServices"/> with a given converter series.
    /// <param name="axisId">The ID of the axis to be configured.</param>
    /// <param name="converterSeriesIdToBeSelected">The converter series id that should be used.</param>
    /// <param name="input">The additional input.</param>
    /// <param name="cultureInfo">The culture information.</param>
    public IConfigInputBuilder CreateForGearedMotor4SelectConverter(string axisId, int converterSeriesIdToBeSelected, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo)
    {
        var axis = _project?.GetAxis(axisId);
        if (axis?.GetMotor() == null)
        {
            // Unified if to return null if the parameter is not valid
            return null;
        }

        MotorProductDataId motorDataId2Use = axis.GetMotor().GetSelectedBaseTypeDataId();

        return CreateForGearedMotorInternal(axisId, motorDataId2Use, converterSeriesIdToBeSelected, input, false, cultureInfo);
    }

    /// Creates the <see cref="IConfigInputBuilder"/> for a rotary motor
    ///  with a gearbox.to be used for <see cref="IUpdateArticleServices"/>.
    /// Searching by orderNumber makes the motor-Axis read only. Therefore the the VDC, FC type and cooling could not be seleced. They will be selected automatically.
    ///   so that no VDC, FC type or cooling is asked.
    /// <param name="axisId">The ID of the axis to be configured.</param>
    /// <param name="input">The additional input.</param>
    /// <param name="cultureInfo">CultureInfo, which determines the language of the configured and reported configStrings.</param>
    public IConfigInputBuilder CreateForGearedMotor4FindByOrderNumber(string axisId, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo)
    {
        var axis = _project?.GetAxis(axisId);
        if (axis?.GetMotor() == null)
        {
            // Unified if to return null if the parameter is not valid
            return null;
        }

        MotorProductDataId motorDataId2Use = axis.GetMotor().GetSelectedBaseTypeDataId();

        return CreateForGearedMotorInternal(axisId, motorDataId2Use, null, input, true, cultureInfo);
    }

    /// Creates the <see cref="IConfigInputBuilder"/> for a rotary motor
    ///  with a gearbox.to be used for the *start*-configuration of an UpdateData-Process.
    /// <param name="axisId">The ID of the axis to be configured.</param>
    /// <param name="motorDataId">During the start configuration, the motor data are still not present. Therefore they have to be given of
    ///  from the caller. The normally read method to read the motor data from the project are no usable! </param>
    /// <param name="input">Not used for motors currently using a global swith!! Users of this methods should differntiate from where the required bahvior shoulb be called.</param>
    /// <param name="cultureInfo">CultureInfo, which determines the language of the configured and reported configStrings.</param>
    public IConfigInputBuilder CreateForGearedMotor4StartConfig(string axisId, MotorProductDataId motorDataId, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo)
    {
        return CreateForGearedMotorInternal(axisId, motorDataId, null, input, false, cultureInfo);
    }

    private IConfigInputBuilder CreateForGearedMotorInternal(string axisId, MotorProductDataId motorDataId2Use, int? converterSeriesIdToBeSelected, IEnumerable<IConfigInputFromController> input, bool ignoreSelectedFcIfMotorNotAvailableFor, CultureInfo cultureInfo)
    {
        var axis = _project?.GetAxis(axisId);
        if (axis?.GetMotor() == null)
        {
            // Unified if to return null if the parameter is not valid
            return null;
        }

        var configValues = CollectPortfolioSettings(axis);
        var dimSpecs = CollectDimSpecs4RotaryMotors(axis);
        var orderNumersFromConfig = axis.GetMotor().GetOrderNumbersForConfiguration();

        var serviceInputReader = new ServiceInputReaderFromAdapter(axis, axis.GetMotor());
        var dimensioningSpecifications = serviceInputReader.ReadDimensioningSpecifications();
        // The geared path reads the motor solution directly from the portfolio settings instead of
        // through ServiceInputReaderFromAdapter. It also passes no standard supply system to its
        // behaviour.
        var portfolioSettings = axis.GetPortfolioSettings().GetMotorSolution();
        var converterDataProvider2Use = GetConverterDataProvider2Use(axis);

        return new ConfigInputBuilder(new ConfigInputGearedMotorBuilderBehaviour(DbAdapterForMotors, MotorVoltageDeterminator, converterDataProvider2Use, converterSeriesIdToBeSelected, ignoreSelectedFcIfMotorNotAvailableFor, configValues, dimSpecs, orderNumersFromConfig, motorDataId2Use, dimensioningSpecifications, portfolioSettings, new MotorConfigContextMapper(), input, cultureInfo));
    }

    /// Creates the <see cref="IConfigInputBuilder"/> for a rotary motor
    ///  with a gearboxadapter.to be used for <see cref="IUpdateArticleServices"/>.
    /// <param name="axisId">The ID of the axis to be configured.</param>
    /// <param name="input">The additional input.</param>
    /// <param name="cultureInfo">CultureInfo, which determines the language of the configured and reported configStrings.</param>
    public IConfigInputBuilder CreateForAdapterGearbox(string axisId, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo)
    {
        var axis = _project?.GetAxis(axisId);
        if (axis?.GetMotor() == null)
        {
            // Unified if to return null if the parameter is not valid
            return null;
        }

        var motorDataId2Use = axis.GetMotor().GetSelectedBaseTypeDataId();
        var motorBaseType2Use = axis.GetMotor().GetSelectedBaseTypeOrderNumber();

        return CreateForAdapterGearboxInternal(axisId, motorDataId2Use, motorBaseType2Use, null, input, false, cultureInfo);
    }

    /// Creates the <see cref="IConfigInputBuilder"/> for a rotary motor
    ///  with a gearboxadapter.to be used for <see cref="IUpdateArticleServices"/>.
    /// <param name="axisId">The ID of the axis to be configured.</param>
    /// <param name="converterSeriesIdToBeSelected">The converter series id that should be used.</param>
    /// <param name="input">The additional input.</param>
    /// <param name="cultureInfo">The culture information.</param>
    public IConfigInputBuilder CreateForAdapterGearbox4SelectConverter(string axisId, int converterSeriesIdToBeSelected, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo)
    {
        var axis = _project?.GetAxis(axisId);
        if (axis?.GetMotor() == null)
        {
            // Unified if to return null if the parameter is not valid
            return null;
        }

        MotorProductDataId motorDataId2Use = axis.GetMotor().GetSelectedBaseTypeDataId();
        var motorBaseType2Use = axis.GetMotor().GetSelectedBaseTypeOrderNumber();

        return CreateForAdapterGearboxInternal(axisId, motorDataId2Use, motorBaseType2Use, converterSeriesIdToBeSelected, input, false, cultureInfo);
    }

    /// <summary>Creates the <see cref="IConfigInputBuilder"/> for a rotary motor
    ///  with a gearboxadapter.to be used for <see cref="IUpdateArticleServices"/>.
    ///  Searching by orderNumber makes the motor-Axis read only. Therefore the the VDC, FC type and cooling could not be seleced. They will be selected automatically.
    ///   so that no VDC, FC type or cooling is asked.
    /// <param name="axisId">The ID of the axis to be configured.</param>
    /// <param name="input">The additional input.</param>
    /// <param name="cultureInfo">CultureInfo, which determines the language of the configured and reported configStrings.</param>
    /// </summary>
    public IConfigInputBuilder CreateForAdapterGearbox4FindByOrderNumber(string axisId, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo)
    {
        var axis = _project?.GetAxis(axisId);
        if (axis?.GetMotor() == null)
        {
            // Unified if to return null if the parameter is not valid
            return null;
        }

        MotorProductDataId motorDataId2Use = axis.GetMotor().GetSelectedBaseTypeDataId();
        var motorBaseType2Use = axis.GetMotor().GetSelectedBaseTypeOrderNumber();

        return CreateForAdapterGearboxInternal(axisId, motorDataId2Use, motorBaseType2Use, null, input, true, cultureInfo);
    }

    /// <summary>Creates the <see cref="IConfigInputBuilder"/> for a rotary motor
    ///  with a gearboxadapter.to be used for the *start*-configuration of an UpdateData-Process.
    /// <param name="axisId">The ID of the axis to be configured.</param>
    /// <param name="motorDataId">During the start configuration, the motor data are still not present. Therefore they have to be given of
    ///  from the caller. The normally read method to read the motor data from the project are no usable! </param>
    /// <param name="input">Not used for motors currently using a global swith!! Users of this methods should differntiate from where the required bahvior shoulb be called.</param>
    /// <param name="cultureInfo">The culture information.</param>
    /// </summary>
    /// <returns>
    /// Gets the <see cref="IConfigInputBuilder" />,
    /// or null if no sensible builder could be found.
    /// </returns>
    public IConfigInputBuilder CreateForAdapterGearbox4StartConfig(string axisId, MotorProductDataId motorDataId, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo)
    {
        // At start configuration the base type order number is derived from the given data id, not
        // read from the axis. The motor's selection is not available yet. A null motorDataId
        // yields a null base type, which is passed on as it is.
        var motorBaseType2Use = motorDataId?.GetBaseTypeOrderNumber();
        return CreateForAdapterGearboxInternal(axisId, motorDataId, motorBaseType2Use, null, input, false, cultureInfo);
    }

    private IConfigInputBuilder CreateForAdapterGearboxInternal(string axisId, MotorProductDataId motorDataId2Use, string motorBaseType2Use, int? converterSeriesIdToBeSelected, IEnumerable<IConfigInputFromController> input, bool ignoreSelectedFcIfMotorNotAvailableFor, CultureInfo cultureInfo)
    {
        var axis = _project?.GetAxis(axisId);
        if (axis?.GetMotor() == null)
        {
            // Unified if to return null if the parameter is not valid
            return null;
        }

        var configValues = CollectPortfolioSettings(axis);
        var dimSpecs = CollectDimSpecs4RotaryMotors(axis);
        // The gearbox adapter is the only rotary path that takes the gearbox order numbers. The
        // others use GetOrderNumbersForConfiguration.
        var orderNumersFromConfig = axis.GetMotor().GetGearBoxOrderNumbers();

        var serviceInputReader = new ServiceInputReaderFromAdapter(axis, axis.GetMotor());
        var dimensioningSpecifications = serviceInputReader.ReadDimensioningSpecifications();
        var portfolioSettings = serviceInputReader.ReadMotorPortfolioSettings();
        var standardSupplySystem = serviceInputReader.ReadStandardSupplySystem();

        var converterDataProvider2Use = GetConverterDataProvider2Use(axis);

        // Unlike the rotary and geared behaviours, this behaviour gets no
        // converterSeriesIdToBeSelected. The value passed to
        // CreateForAdapterGearbox4SelectConverter does not reach it.
        return new ConfigInputBuilder(new ConfigInputGearboxAdapterBuilderBehaviour(DbAdapterForMotors, MotorVoltageDeterminator, converterDataProvider2Use, ignoreSelectedFcIfMotorNotAvailableFor, configValues, dimSpecs, orderNumersFromConfig, motorDataId2Use, motorBaseType2Use, dimensioningSpecifications, portfolioSettings, standardSupplySystem, new MotorConfigContextMapper(), input, cultureInfo));
    }

    /// <summary>
    /// Creates Configurationsbuilder for Dreibusy PWR motor.
    /// </summary>
    public IConfigInputBuilder CreateForDriveSystem(string axisId, string baseTypeOrderNumber, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo)
    {
        var axis = _project?.GetAxis(axisId);
        if (axis?.GetMotor() == null)
        {
            // Unified if to return null if the parameter is not valid
            return null;
        }

        MotorProductDataId motorDataId2Use = axis.GetMotor().GetSelectedBaseTypeDataId();

        return CreateForDriveSystemInternal(axis, motorDataId2Use, baseTypeOrderNumber, input, cultureInfo);
    }

    /// <summary>
    ///  Creates the <see cref="IConfigInputBuilder" /> for a start configuration.
    /// </summary>
    public IConfigInputBuilder CreateForDriveSystem4StartConfig(string axisId, MotorProductDataId motorDataId, string baseTypeOrderNumber, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo)
    {
        // Unlike the other public entry points, there is no motor check here. Null handling is
        // left to CreateForDriveSystemInternal, which returns null for a missing axis or motor.
        var axis = _project?.GetAxis(axisId);

        return CreateForDriveSystemInternal(axis, motorDataId, baseTypeOrderNumber, input, cultureInfo);
    }

    private IConfigInputBuilder CreateForDriveSystemInternal(IReadOnlyAxis axis, MotorProductDataId motorDataId, string baseTypeOrderNumber, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo)
    {
        if (axis?.GetMotor() == null)
        {
            // Unified if to return null if the parameter is not valid
            return null;
        }

        // Drive systems use the converter-specific collector, which adds Default_VPM and an
        // optional PulseFrequency on top of the portfolio settings and rotary dim specs.
        var (portfolioConfigValues, dimSpecs) = CollectConfigContextValuesConverter(axis);
        // The drive-system inverter order numbers depend on the base type order number given by
        // the caller, not on the motor's selected base type.
        var orderNumbersFromConfig = axis.GetMotor().GetDriveSystemInverterOrderNumbers(baseTypeOrderNumber);
        var serviceInputReader = new ServiceInputReaderFromAdapter(axis, axis.GetMotor());
        var dimensioningSpecifications = serviceInputReader.ReadDimensioningSpecifications();
        var converterDataProvider2Use = GetConverterDataProvider2Use(axis);

        return new ConfigInputBuilder(new ConfigInputDriveSystemBuilderBehaviour(DbAdapterForMotors, converterDataProvider2Use, orderNumbersFromConfig, motorDataId, dimensioningSpecifications, portfolioConfigValues, dimSpecs, input, cultureInfo));
    }

    /// <summary>
    /// Gets the converter data provider to use.
    /// </summary>
    /// <param name="axis"></param>
    /// <returns></returns>
    private IConverterDataProvider GetConverterDataProvider2Use(IReadOnlyAxis axis)
    {
        // Drive-system axes take their provider from the drive-system factory, which creates one.
        // All other axes get theirs from the standard factory. Both are keyed by the axis id.
        return axis.IsAxis4DriveSystem()
            ? ConverterDataProviderForDriveSystemFactory.CreateConverterDataProvider(axis.Id)
            : ConverterDataProviderFactory.GetConverterDataProvider(axis.Id);
    }

    /// <summary>Collects portfolio settings for Configuration, which could be changes during the Updatedata-process.</summary>
    private Dictionary<string, object> CollectPortfolioSettings(IReadOnlyAxis axis)
    {
        var commonConditions = axis.GetPortfolioSettings().GetAmbientConditions4Motor();
        int frequency = axis.GetPortfolioSettings().GetFrequency();
        int mainsPhases = axis.GetPortfolioSettings().GetMainsPhases();
        // Convert.ToInt32 rounds to the nearest integer, with halves going to even, rather than
        // truncating. For example, 229.5 becomes 230 and 230.5 becomes 230. It throws
        // OverflowException for values outside the int range.
        var standardVoltageOfSupplySystem = Convert.ToInt32(axis.GetPortfolioSettings().GetStandardVoltageOfSupplySystem().Value);
        // The same rounding rules as for the standard voltage apply here. The result goes directly
        // into LowestSupplyVoltage without any mapping through GeneralInputsConfigContexts.
        var permanentlyDivergentSupplyVoltage = Convert.ToInt32(axis.GetPortfolioSettings().GetPermanentlyDivergentSupplyVoltage().Value);
        var gearboxPortfolio = axis.GetPortfolioSettings().GetGearBoxForPortfolio();
        // The nested conditional maps the gearbox coupling to a tri-state value. A disabled
        // gearbox gives null, flange (adapter) coupling gives 1, and any other coupling gives 0. Null is
        // stored deliberately, so the key is present but has no value when no gearbox is in the
        // portfolio.
        int? gearboxMotorCoupling = gearboxPortfolio.IsEnabled
            ? gearboxPortfolio.Coupling == GearboxCoupling.Flange
                ? 1
                : 0
            : null;

        // The collection initializer calls Add for each entry. Two entries with the same
        // ConfigContextList key would therefore throw ArgumentException when the dictionary is
        // built.
        var configValues = new Dictionary<string, object>
        {
            { ConfigContextList.FieldbusInterface, GeneralInputsConfigContexts.FieldbusInterface(axis.GetPortfolioSettings().GetPortfolioFieldbus()) },
            { ConfigContextList.SafetyFunctions, GeneralInputsConfigContexts.SafetyFunctions(axis.GetPortfolioSettings().GetSafetyFunctions()) },
            { ConfigContextList.SafetySIL, GeneralInputsConfigContexts.SafetyIntegrityLevel(axis.GetPortfolioSettings().GetSafetyIntegrityLevel()) },
            { ConfigContextList.SafetyActualValueSensing, GeneralInputsConfigContexts.SafetyActualValueSensing(axis.GetPortfolioSettings().GetSafetyActualValueSensing()) },
            { ConfigContextList.MotionControlRequirements, GeneralInputsConfigContexts.MotionControlRequirements(axis.GetPortfolioSettings().GetPortfolioMotionControl()) },
            { ConfigContextList.SpeedControlMode, GeneralInputsConfigContexts.SpeedControlMode(axis.GetPortfolioSettings().GetPortfolioSpeedControl()) },
            { ConfigContextList.InstallationAltituteMotor, commonConditions.CommonConditions.InstallationAltitude },
            { ConfigContextList.AmbientTemperatureMotor, commonConditions.CommonConditions.AmbientTemperature },
            { ConfigContextList.MinimalExplosionProtectionGas, GeneralInputsConfigContexts.MinimalExplosionProtectionGas(axis.GetPortfolioSettings().GetExplosionProtectionGas()) },
            { ConfigContextList.MinimalExplosionProtectionDust, GeneralInputsConfigContexts.MinimalExplosionProtectionDust(axis.GetPortfolioSettings().GetExplosionProtectionDust()) },
            { ConfigContextList.StandardSupplySystem, GeneralInputsConfigContexts.StandardSupplySystem(standardVoltageOfSupplySystem, mainsPhases, frequency) },
            { ConfigContextList.LowestSupplyVoltage, permanentlyDivergentSupplyVoltage },
            { ConfigContextList.Certificates, GeneralInputsConfigContexts.Certificates(axis.GetPortfolioSettings().GetProductCertificates()) },
            { ConfigContextList.GearboxMotorCoupling, gearboxMotorCoupling },
            { ConfigContextList.Installation, GeneralInputsConfigContexts.Installation(axis.GetPortfolioSettings().GetPortfolioInstallation(), axis.GetPortfolioSettings().GetPortfolioFcMounting(), axis.GetPortfolioSettings().GetAxisDriveType()) },
        };
        return configValues;
    }

    /// <summary>Collects input regarding dimension specs for Configuration, which could be changes during the Updatedata-process.</summary>
    private Dictionary<string, object> CollectDimSpecs4RotaryMotors(IReadOnlyAxis axis)
    {
        var motor = axis?.GetMotor();

        if (motor == null)
        {
            // When no motor is present, an empty dictionary is returned instead of null. Callers
            // can then add keys to the result, as CollectConfigContextValuesConverter does.
            return new Dictionary<string, object>();
        }

        // A brake counts as required for every value other than No. A null brake setting
        // is treated as No, so a missing value gives false and not an exception.
        bool hasBrake = motor.GetBrakeRequired().GetValueOrDefault(BrakeRequired.No) != BrakeRequired.No;

        var dimSpecs = new Dictionary<string, object>
        {
            { ConfigContextList.MountingPosition,       MotorConfigContexts.MountingPosition(motor.GetMountingPosition(), motor.GetOutputSide()) },
            { ConfigContextList.MotorBrakeRequired,     hasBrake },
            { ConfigContextList.EncoderTypeRough,       null },
            { ConfigContextList.GearLubricant,          motor.GetRequiredGearLubricant().GetValueOrDefault().GetValueForConfigurator() },
        };
        return dimSpecs;
    }

    /// <summary>
    /// Collects the portfolio settings and dimension specs for converter actualisation.
    /// </summary>
    private (Dictionary<string, object>, Dictionary<string, object>) CollectConfigContextValuesConverter(IReadOnlyAxis axis)
    {
        // This repeats the choice made in GetConverterDataProvider2Use. If the rule for picking
        // the drive-system provider changes, both places must change together, or the VPM default
        // will be read from a different provider than the builder uses.
        IConverterDataProvider converterDataProvider2Use = axis.IsAxis4DriveSystem()
            ? ConverterDataProviderForDriveSystemFactory.CreateConverterDataProvider(axis.Id)
            : ConverterDataProviderFactory.GetConverterDataProvider(axis.Id);

        var commonPortfolioConfigValues = CollectPortfolioSettings(axis);
        var specificConfigValues = CollectDimSpecs4RotaryMotors(axis);

        // The null-conditional guards only against a missing provider.
        // GetSelectedConverterSeriesId is evaluated on the same provider, so the series id and the
        // voltage come from one source. If the provider is null, maxDCLinkVoltage is null and no
        // VPM flag is read.
        var maxDCLinkVoltage = converterDataProvider2Use?.GetMaxDCLinkVoltage(converterDataProvider2Use.GetSelectedConverterSeriesId());
        var pulseFrequency = axis.GetSelectedPulseFrequency();

        var vpm = axis.GetDefaultVPM();
        bool defaultVPM = false;
        if (maxDCLinkVoltage != null && vpm != null)
        {
            // Only a maximum DC link voltage equal to 410 or 820 selects a flag from the default
            // VPM. Any other value, a missing converter provider or a missing VPM leaves
            // Default_VPM false. Equality goes through a tolerant double compare rather than ==,
            // so a stored value such as 409.9999999 still matches.
            if (Siemens.Sizer.Significance.Compare.Double.IsEqual(maxDCLinkVoltage.Value, 410))
            {
                defaultVPM = vpm.VPM410;
            }
            else if (Siemens.Sizer.Significance.Compare.Double.IsEqual(maxDCLinkVoltage.Value, 820))
            {
                defaultVPM = vpm.VPM820;
            }
        }

        // Add throws if the key is already present. This is safe only because
        // CollectDimSpecs4RotaryMotors never puts Default_VPM or PulseFrequency into its
        // dictionary. Adding either key there would make this method throw.
        specificConfigValues.Add(ConfigContextList.Default_VPM, defaultVPM);

        // A null or non-positive pulse frequency leaves the PulseFrequency key out entirely rather
        // than passing 0. A configurator reading this dictionary therefore has to cope with the
        // key being absent.
        if (pulseFrequency != null && (int)pulseFrequency > 0)
        {
            specificConfigValues.Add(ConfigContextList.PulseFrequency, (int)pulseFrequency);
        }

        return (commonPortfolioConfigValues, specificConfigValues);
    }
}
