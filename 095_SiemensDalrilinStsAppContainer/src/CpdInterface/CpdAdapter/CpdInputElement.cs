/*
 * Wraps a string InputElement as a CPD adapter that exposes its text and unit for reading only.
 */
using System;
using System.ComponentModel;
using Sts.Engine;

namespace Siemens.Dalrilin.Sts.AppContainer.CpdInterface.CpdAdapter
{
    public class CpdInputElement : ICpdElementAdapter<string>, INotifyPropertyChanged
    {
        private readonly InputElement<string> inputElement;

        private CpdInputElement()
        {
        }

        public CpdInputElement(InputElement<string> inputElement)
        {
            this.inputElement = inputElement;
        }

        public string DisplayText => this.inputElement.DisplayText;
        /// <summary>
        /// Value returns the element's DisplayText rather than a separate value, and assigning it
        /// throws NotSupportedException.
        /// </summary>
        public string Value { get => this.inputElement.DisplayText; set => throw new NotSupportedException(); }
        public string Unit => this.inputElement.Unit;

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
