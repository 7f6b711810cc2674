/*
 * Holds one article as a bindable record: its identifier, text, price, accessory flags and a tree
 * of accessory records of the same type. Most property setters raise PropertyChanged with the
 * property's name so bound views refresh. ArticleImage, AccessoriesDefineBySlot and the privately
 * set identifier and text raise nothing, so an image change has to be announced through
 * PublishArticleImageChanged. GetAllMlfb and GetAllMlfbAsComposite walk the accessory tree
 * recursively, and Dispose clears the record and disposes the accessories down the tree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.ValueObjects
{
    public class InformationValueObject : INotifyPropertyChanged, IDisposable
    {
        private IEnumerable<InformationValueObject> _accessories;
        private string _articlePrize;

        private int _identityAccessoryMlfbsCount;
        private bool _isAccessoriesNeeded;
        private bool _isAccessoriesUndefined;
        private bool _isForeignProduct;
        private bool _needCertificate;
        private PriceMode? _priceMode;

        public InformationValueObject(string mlfb, string articleText)
        {
            ArticleMlfb = mlfb;
            ArticleText = articleText;
            // Goes through the setter, but no handler can be attached yet, so the event is not
            // heard by anyone.
            PriceMode = null;
        }

        public IEnumerable<InformationValueObject> Accessories
        {
            get { return _accessories; }
            set
            {
                _accessories = value;
                PublishPropertyChanged("Accessories");
            }
        }

        public bool AccessoriesDefineBySlot { get; set; }
        public object ArticleImage { get; set; }

        public string ArticleMlfb { get; private set; }

        public PriceMode? PriceMode
        {
            get { return _priceMode; }
            set
            {
                _priceMode = value;
                PublishPropertyChanged("PriceMode");
            }
        }

        public string ArticlePrize
        {
            get { return _articlePrize; }
            set
            {
                _articlePrize = value;
                PublishPropertyChanged("ArticlePrize");
            }
        }

        public string ArticleText { get; private set; }

        public int IdentityAccessoryMlfbsCount
        {
            get { return _identityAccessoryMlfbsCount; }
            set
            {
                _identityAccessoryMlfbsCount = value;
                PublishPropertyChanged("IdentityAccessoryMlfbsCount");
            }
        }

        public bool IsAccessoriesNeeded
        {
            get { return _isAccessoriesNeeded; }
            set
            {
                _isAccessoriesNeeded = value;
                PublishPropertyChanged("IsAccessoriesNeeded");
            }
        }

        public bool IsAccessoriesUndefined
        {
            get { return _isAccessoriesUndefined; }
            set
            {
                _isAccessoriesUndefined = value;
                PublishPropertyChanged("IsAccessoriesUndefined");
            }
        }

        public bool IsForeignProduct
        {
            get { return _isForeignProduct; }
            set
            {
                _isForeignProduct = value;
                PublishPropertyChanged("IsForeignProduct");
            }
        }

        public bool NeedCertificate
        {
            get { return _needCertificate; }
            set
            {
                _needCertificate = value;
                PublishPropertyChanged("NeedCertificate");
            }
        }

        /// <summary>
        /// Collects depth first with the parent ahead of its accessories: A with accessories B
        /// (itself holding C) and D yields A, B, C, D. Duplicates are kept, and a null or empty
        /// accessory list gives just this article's identifier.
        /// </summary>
        public IEnumerable<string> GetAllMlfb()
        {
            if (Accessories == null || !Accessories.Any()) return new List<string> { ArticleMlfb };
            var tmp = new List<string> { ArticleMlfb };
            foreach (var item in Accessories)
            {
                tmp.AddRange(item.GetAllMlfb());
            }
            return tmp;
        }

        /// <summary>
        /// Same walk as GetAllMlfb but keeps the nesting, one composite per record. SubIds is
        /// assigned only when accessories exist, so on a leaf it stays as IdentifierComposite sets
        /// it.
        /// </summary>
        public IdentifierComposite GetAllMlfbAsComposite()
        {
            var tmp = new IdentifierComposite(ArticleMlfb);
            if (Accessories == null || !Accessories.Any()) return tmp;
            tmp.SubIds = Accessories.Select(item => item.GetAllMlfbAsComposite()).ToList();
            return tmp;
        }

        /// <summary>
        /// The ArticleImage setter raises no notification, so callers invoke this after assigning a
        /// new image.
        /// </summary>
        public void PublishArticleImageChanged()
        {
            PublishPropertyChanged("ArticleImage");
        }


        private void PublishPropertyChanged(string propertyName)
        {
            // With no subscribers the null-conditional call makes this a no-op.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Clears through the setters, so subscribers that are still attached get change
        /// notifications for the price, accessories and count. Each accessory is disposed before
        /// the list is dropped, which spreads the clearing through the whole tree. Event handlers
        /// stay attached.
        /// </summary>
        public void Dispose()
        {
            ArticleMlfb = null;
            ArticleText = null;
            ArticlePrize = null;
            ArticleImage = null;
            Accessories?.ForEach(item => item.Dispose());
            Accessories = null;
            IdentityAccessoryMlfbsCount = 0;
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
