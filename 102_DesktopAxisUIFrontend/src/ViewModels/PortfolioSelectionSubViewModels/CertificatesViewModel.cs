/*
 * Exposes each product certificate as a bool for binding and keeps them in sync with a
 * ProductCertificates flag set held by an ICertificatesController. A controller DataChanged event
 * loads the flags into the backing fields; a user toggle of any property rebuilds the whole flag
 * set from all fields and sends it to the controller. Initialize and Deinitialize attach and
 * detach the handler around starting and stopping the controller.
 */
using Desktop.Axis.UI.Backend.PortfolioControllers.Interfaces;
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.DomainModel.Commons.Enums;
using System;

namespace Desktop.Axis.UI.Frontend.ViewModels.PortfolioSelectionSubViewModels
{

    public class CertificatesViewModel : BindableBase, IViewModel
    {
        private readonly ICertificatesController _controller;
        /// <summary>
        /// One field per flag; GetCertificates reads these fields, not the properties.
        /// </summary>
        private bool _ce;
        private bool _ccc_cel;
        private bool _eac;
        private bool _ulr_CSA;
        private bool _kc;

        #region Constructor, Initialize, Deinitialize

        public CertificatesViewModel(ICertificatesController controller)
        {
            _controller = controller;
        }

        public void Initialize()
        {
            // Attached before the controller starts so a DataChanged raised during its Initialize
            // is not missed.
            _controller.DataChanged += OnDataChanged;
            _controller.Initialize();
        }

        public void Deinitialize()
        {
            _controller.DataChanged -= OnDataChanged;
            _controller.Deinitialize();
        }

        #endregion

        #region Event Handler
        void OnDataChanged(object sender, EventArgs e)
        {
            // Loads into fields without going through the property setters, so nothing is sent
            // back to the controller.
            SetCertificates(_controller.ProductCertificates);
        }

        #endregion

        #region CE Property
        public bool CE {
            get => _ce;

            set {
                // Only a real change sends the full set; for example, turning CE on while KC is
                // already set sends CE | KC.
                if (SetProperty(ref _ce, value))
                {
                    _controller.SetProductCertificates(GetCertificates());
                }
            }
        }
        #endregion


        #region CCC_CEL Property

        public bool CCC_CEL {
            get => _ccc_cel;

            set {
                if (SetProperty(ref _ccc_cel, value))
                {
                    _controller.SetProductCertificates(GetCertificates());
                }
            }
        }

        #endregion

        #region EAC Property
        public bool EAC {
            get => _eac;

            set {
                if (SetProperty(ref _eac, value))
                {
                    _controller.SetProductCertificates(GetCertificates());
                }
            }
        }
        
        #endregion

        #region ULR_CSA Property

        public bool ULR_CSA {
            get => _ulr_CSA;

            set {
                if (SetProperty(ref _ulr_CSA, value))
                {
                    _controller.SetProductCertificates(GetCertificates());
                }
            }
        }

        #endregion

        #region KC Property

        public bool KC {
            get => _kc;

            set {
                if (SetProperty(ref _kc, value))
                {
                    _controller.SetProductCertificates(GetCertificates());
                }
            }
        }

        #endregion

        /// <summary>
        /// Builds the flag value from all five fields at once, so each setter sends the complete
        /// set rather than a single flag.
        /// </summary>
        public ProductCertificates GetCertificates()
        {
            // Starts with no flags set; if every field is false the result stays 0.
            ProductCertificates productCertificates = 0;
            
            if (_ulr_CSA)
            {
                productCertificates |= ProductCertificates.ULR_CSA;
            }
            
            if (_eac)
            {
                productCertificates |= ProductCertificates.EAC;
            }
           
            if (_ccc_cel)
            {
                productCertificates |= ProductCertificates.CCC_CEL;
            }
          
            if (_ce)
            {
                productCertificates |= ProductCertificates.CE;
            }

            if (_kc)
            {
                productCertificates |= ProductCertificates.KC;
            }

            return productCertificates;
        }

        public void SetCertificates(ProductCertificates certificates)
        {
            // Each flag is tested independently, so any combination of set bits maps onto the
            // matching fields.
            _ce = certificates.HasFlag(ProductCertificates.CE);
            _ccc_cel = certificates.HasFlag(ProductCertificates.CCC_CEL);
            _eac = certificates.HasFlag(ProductCertificates.EAC);
            _ulr_CSA = certificates.HasFlag(ProductCertificates.ULR_CSA);
            _kc = certificates.HasFlag(ProductCertificates.KC);

            // An empty property name tells bindings that every property may have changed, since
            // the fields above were written directly.
            OnPropertyChanged(string.Empty);
        }
    }
}
