/*
 * Exposes the software package held in the 828D filter model as an enum option that is always
 * enabled and visible. A read returns the field from the current filter model. A write updates
 * that field and then commits the same model through TransactionCompleted.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Structure.Options
{
    internal class SoftwarePackageOption : EnumOption<SoftwarePackage>
    {
        private readonly IUpdateHandler _updateHandler;

        public SoftwarePackageOption(ILocalizationService localizationService,
                                     IUpdateHandler updateHandler) : base(localizationService)
        {
            _updateHandler = updateHandler;
        }

        public override bool Enabled => true;

        protected override string HeaderId => "Sinumerik.MotionControl.SoftwarePackage.Header";

        public override bool Visible => true;

        protected override SoftwarePackage GetValue()
        {
            return _updateHandler.GetFilterModel828D().SoftwarePackage;
        }

        /// <summary>
        /// The value is stored before TransactionCompleted so that the handler receives the updated
        /// model.
        /// </summary>
        protected override void SetValue(SoftwarePackage value)
        {
            var filterModels828D = _updateHandler.GetFilterModel828D();

            filterModels828D.SoftwarePackage = value;
            _updateHandler.TransactionCompleted(filterModels828D);
        }
    }
}
