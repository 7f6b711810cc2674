/*
 * Exposes one DRIVE-CLiQ additional article as an editable table row. The constructor copies the
 * article's id, description, comment, length, order number and custom flag into fields. Missing
 * article data falls back to defaults. Description, Comment, LengthValue and OrderNumber raise
 * PropertyChanged, and the parent list view model listens for that to write edits back. The row's
 * config and delete commands call back into delegates supplied by the parent.
 */
using System;
using System.Windows.Input;
using Desktop.Common.UI.Controls.SizerTable;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.DQ.DomainModel;

namespace Desktop.DQ.UI.Frontend.ViewModels.SubViewModels
{
    public class AdditionalArticleViewModel : BindableBase, ISizerIndexableComposition
    {
        private string _description;
        private string _comment;
        private double _lengthValue;
        /// <summary>
        /// Significant digits paired with LengthValue when the parent rebuilds the length as an
        /// SZDouble.
        /// </summary>
        private byte _lengthSigDigits;
        private string _orderNumber;
        private bool _isCustom;

        public int Index { get; set; }

        public string Id { get; }

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        public string Comment
        {
            get => _comment;
            set => SetProperty(ref _comment, value);
        }

        public double LengthValue
        {
            get => _lengthValue;
            set => SetProperty(ref _lengthValue, value);
        }

        public byte LengthSigDigits
        {
            get => _lengthSigDigits;
            // This setter raises no PropertyChanged, so setting it alone does not trigger the
            // parent's write-back.
            set => _lengthSigDigits = value;
        }

        public string OrderNumber
        {
            get => _orderNumber;
            set => SetProperty(ref _orderNumber, value);
        }

        public bool IsCustom
        {
            get => _isCustom;
            // This setter also raises no PropertyChanged.
            set => _isCustom = value;
        }

        public ICommand ConfigCommand { get; }

        public ICommand DeleteCommand { get; }

        public AdditionalArticleViewModel(DriveCliqAdditionalArticle additionalArticle, 
            Action<string> configCommandExecute,
            Action<string> deleteCommandExecute,
            int index)
        {
            // A null article, or an article without Data, gives null texts, length 0, 3
            // significant digits and IsCustom false.
            Id = additionalArticle?.Id;
            _description = additionalArticle?.Data?.Description;
            _lengthValue = additionalArticle?.Data?.CustomLength.Value ?? 0;
            _lengthSigDigits = additionalArticle?.Data?.CustomLength.SigDigits ?? 3;
            _orderNumber = additionalArticle?.OrderNumber;
            _comment = additionalArticle?.Data?.Comment;
            _isCustom = additionalArticle?.Data?.IsCustom ?? false;
            Index = index;
            // Both commands take the row id as their parameter; the parent's callbacks ignore a
            // null id.
            ConfigCommand = new DelegateCommand<string>(configCommandExecute);
            DeleteCommand = new DelegateCommand<string>(deleteCommandExecute);
        }
    }
}
