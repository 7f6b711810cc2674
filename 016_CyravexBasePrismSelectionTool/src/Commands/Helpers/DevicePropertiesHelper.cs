/*
 * Copies article traits from the product catalogue onto a device factory as string device
 * properties: failsafe, SIPLUS catalogue, SIPLUS extreme rail with its classification and
 * temperatures, redundancy and high availability. The product service is resolved once through the
 * service locator and shared by every call. The public single-property setters write fixed true
 * values. SetDeviceProperties looks each trait up by article number and sets only the ones that
 * apply, except the rail property, which is written as Yes or No in every case.
 */
#nullable enable
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Helpers
{
    public static class DevicePropertiesHelper
    {
        /// <summary>
        /// Resolved during type initialisation, so the locator must be configured before any member
        /// of this class is used.
        /// </summary>
        private static readonly IProductService ProductService = ServiceLocator.Current.GetInstance<IProductService>();

        public static void SetFailsafeProperty(IDeviceFactory factory)
        {
            factory.SetDeviceProperty("Failsafe", bool.TrueString);
        }

        public static void SetDeviceProperties(string articleMlfb, IDeviceFactory factory)
        {
            SetFailsafeProperty(articleMlfb, factory);
            SetSiplusProperty(articleMlfb, factory);
            SetSiplusRailProperty(articleMlfb, factory);
            SetRedundancyProperty(articleMlfb, factory);
            SetHighAvailability(articleMlfb, factory);
        }

        private static void SetFailsafeProperty(string articleMlfb, IDeviceFactory factory)
        {
            var isFailsafe = ProductService.GetArticlePropertyValue(articleMlfb, "IsFailsafe").AsBool();
            if (isFailsafe)
            {
                SetFailsafeProperty(factory);
            }
        }

        private static void SetRedundancyProperty(string articleMlfb, IDeviceFactory factory)
        {
            var isRedundant = ProductService.IsMemberOfArticleGroup(articleMlfb, "Redundant");
            var isInterfaceModule = ProductService.IsMemberOfArticleGroup(articleMlfb, "Interfacemodule");

            // Redundancy needs both groups; a redundant article that is not an interface module
            // gets no redundancy property.
            if (isRedundant && isInterfaceModule)
            {
                factory.SetDeviceProperty("Redundancy", bool.TrueString);
            }
        }

        private static void SetHighAvailability(string articleMlfb, IDeviceFactory factory)
        {
            if (!ProductService.GetArticlePropertyValue(articleMlfb, "HighAvailability").AsBool())
            {
                return;
            }

            // Non-CPU articles get both the IO and the CPU flag, while CPUs get only the CPU flag.
            if (!ProductService.IsMemberOfArticleGroup(articleMlfb, "Cpu"))
            {
                factory.SetDeviceProperty("HighlyAvailable.Io.S7_400H", bool.TrueString);
            }

            factory.SetDeviceProperty("HighlyAvailable.Cpu.S7_400H", bool.TrueString);
        }

        private static void SetSiplusProperty(string articleMlfb, IDeviceFactory factory)
        {
            var isSiplusArticle = ProductService.IsMemberOfArticleGroup(articleMlfb, "Siplus");
            if (!isSiplusArticle)
            {
                return;
            }

            SetSiplusProperty(factory);
        }

        private static void SetSiplusRailProperty(string articleMlfb, IDeviceFactory factory)
        {
            if (!HasRailApproval(articleMlfb))
            {
                // Unlike the other traits, the rail property is set explicitly to No for articles
                // without approval.
                factory.SetDeviceProperty("SiplusExtremeRail", "No");
                return;
            }

            factory.SetDeviceProperty("SiplusExtremeRail", "Yes");

            var en50155Class = ProductService.GetArticlePropertyValue(articleMlfb, "EN50155EnvironmentalTemperatureClass");
            // Without a temperature class the rail details are skipped, except for ET200_M
            // articles, which still get the classification and temperatures.
            if (en50155Class.IsNull && !ProductService.IsMemberOfDeviceType(articleMlfb, "ET200_M"))
            {
                return;
            }

            factory.SetDeviceProperty(
                "SiplusExtremeRail.Classification",
                en50155Class.AsString());
            // The limits are taken from the horizontal-installation values.
            var temperatureMin = ProductService.GetArticlePropertyValue(articleMlfb, "TemperatureMinHorizontalInstallation").AsString();
            factory.SetDeviceProperty("TemperatureMin", temperatureMin);
            var temperatureMax = ProductService.GetArticlePropertyValue(articleMlfb, "TemperatureMaxHorizontalInstallation").AsString();
            factory.SetDeviceProperty("TemperatureMax", temperatureMax);
        }

        public static void SetSiplusProperty(IDeviceFactory factory)
        {
            factory.SetDeviceProperty("SiplusCatalog", bool.TrueString);
        }

        public static void SetHrProperty(IDeviceFactory factory)
        {
            factory.SetDeviceProperty("HighAvailabilityAndRedundancy", bool.TrueString);
        }

        public static bool HasRailApproval(string articleMlfb)
        {
            // Approval follows from either the SiplusExtremeRail or the EN50155 article property
            // being true.
            return ProductService.GetArticlePropertyValue(articleMlfb, "SiplusExtremeRail").AsBool()
                   || ProductService.GetArticlePropertyValue(articleMlfb, "EN50155").AsBool();
        }
    }
}
