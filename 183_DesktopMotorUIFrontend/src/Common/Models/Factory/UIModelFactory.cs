/*
 * Turns the different motor data and detail result objects into a UIBaseTypeModel. CreateFactory
 * looks at the runtime type of the data object and builds one of three concrete factories: motor,
 * geared, or adapter geared. Each factory takes the data along with the access flags, the
 * efficiency class and the globalization service. CreateModelWith combines that choice with the
 * factory's CreateMotorModel call. HasSuccessorProduct reads the successor flag separately, from
 * detail result types only.
 */
using System;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.UI.Frontend.Common.Models.Factory.Product;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.ApplicationServices.SS_GetMotorDetails;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetDriveSystemDetails;
using Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDetails;
using Shared.Motor.DomainModel.GearedMotor.Adapter;

namespace Desktop.Motor.UI.Frontend.Common.Models.Factory
{
    public abstract class UIModelFactory
    {
        /// <summary>
        /// Each concrete factory builds the model from the data it was given in its constructor, so
        /// this takes no arguments.
        /// </summary>
        public abstract UIBaseTypeModel CreateMotorModel();

        public static UIBaseTypeModel CreateModelWith(object motorData, IConverterDataProvider converterDataProvider, UIModelAccessFlags itemsFlags, 
            ISizerGlobalization globalization, IFeatureToggleState featureToggleState, EfficiencyClass dimSpecEfficiencyClass)
        {

            // This throws the ArgumentException from CreateFactory when motorData is of an
            // unsupported type, before any model is built.
            return CreateFactory(motorData, converterDataProvider, itemsFlags, globalization, featureToggleState, dimSpecEfficiencyClass).CreateMotorModel();
        }

        public static UIModelFactory CreateFactory(object motorData, IConverterDataProvider converterDataProvider, UIModelAccessFlags itemsFlags,
            ISizerGlobalization globalization, IFeatureToggleState featureToggleState, EfficiencyClass dimSpecEfficiencyClass)
        {
            // Cases are tested top to bottom, and the first matching type pattern chooses the
            // factory. The two geared-motor inputs also receive featureToggleState, while the
            // drive system result does not.
            switch (motorData)
            {
                case GetMotorDetailsResult result:
                    return new MotorModelFactory(result, itemsFlags, dimSpecEfficiencyClass, globalization);

                case MotorBaseTypeData data:
                    return new MotorModelFactory(data, itemsFlags, dimSpecEfficiencyClass, globalization);

                case GearedMotorOrDriveSystemData gearedMotorOrDriveSystemData:
                    return new GearedModelFactory(gearedMotorOrDriveSystemData, itemsFlags, dimSpecEfficiencyClass, globalization, featureToggleState);

                case GetGearedMotorDetailsResult gearedMotorResult:
                    return new GearedModelFactory(gearedMotorResult, itemsFlags, dimSpecEfficiencyClass, globalization, featureToggleState);

                case GetDriveSystemDetailsResult driveSystemResult:
                    return new GearedModelFactory(driveSystemResult, itemsFlags, dimSpecEfficiencyClass, globalization);


                case AdapterGearedMotorData data:
                    return new AdapterGearedModelFactory(data, itemsFlags, dimSpecEfficiencyClass, globalization);
                
                case AdapterGearedMotorBasetype data:
                    return new AdapterGearedModelFactory(data, itemsFlags, dimSpecEfficiencyClass, globalization);
                
                case GetAdapterGearedMotorDetailsResult adapterGearedMotorResult:
                    return new AdapterGearedModelFactory(adapterGearedMotorResult, itemsFlags, dimSpecEfficiencyClass, globalization);
                // Type patterns never match null, so a null motorData also ends up here and
                // throws.
                default:
                    throw new ArgumentException("The first argument was not one of the allowed types.", nameof(motorData));
            }
        }

        /// <summary>
        /// Only the three detail result types carry the flag. List data, drive system results,
        /// other types and null all give false.
        /// </summary>
        public static bool HasSuccessorProduct(object motorData)
        {
            return motorData switch
            {
                GetMotorDetailsResult result => result.HasSuccessorProduct,
                GetGearedMotorDetailsResult gearedMotorResult => gearedMotorResult.HasSuccessorProduct,
                GetAdapterGearedMotorDetailsResult adapterGearedMotorResult => adapterGearedMotorResult.HasSuccessorProduct,
                _ => false
            };
        }
    }
}
