/*
 * Exception carrying an MlfbFehler code and an optional cause; Message is the code's beschreibung,
 * and MessagePlusUrsache appends the cause when one was given.
 */
using System;

namespace stroweichware.mlfbvorbehandlung
{
    public class MlfbException : Exception
    {
        private const long serialVersionUID = 1L;
        private MlfbFehler fehler;
        private string ursache;

        public MlfbException(MlfbFehler fehler)
        {
            this.fehler = fehler;
        }

        public MlfbException(MlfbFehler fehler, string ursache)
        {
            this.fehler = fehler;
            this.ursache = ursache;
        }

        public virtual MlfbFehler Fehler
        {
            get
            {
                return fehler;
            }
        }

        public virtual string Ursache
        {
            get
            {
                return ursache;
            }
        }

        public override string Message
        {
            get
            {
                return fehler.beschreibung;
            }
        }

        /// <summary>
        /// With cause "ABC" the text is beschreibung followed by ". Ursache: ABC", and without a
        /// cause it is beschreibung alone; a null fehler makes this getter and Message throw
        /// NullReferenceException.
        /// </summary>
        public virtual string MessagePlusUrsache
        {
            get
            {
                string zusatz = "";
                if (ursache != null)
                {
                    zusatz = ". Ursache: " + ursache;
                }
                return fehler.beschreibung + zusatz;
            }
        }
    }
}
