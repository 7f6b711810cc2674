/*
 * Exception carrying an MlfbFehler2 code and an optional cause string; Message is the code's
 * beschreibung, and the cause is available only through Ursache.
 */
using System;

namespace com.siemens.pridarex.logikleser.mlfbvorbehandlung2
{
    public class MlfbException2 : Exception
    {
        private const long serialVersionUID = 1L;
        private MlfbFehler2 fehler;
        private string ursache;

        public MlfbException2(MlfbFehler2 fehler)
        {
            this.fehler = fehler;
        }

        public MlfbException2(MlfbFehler2 fehler, string ursache)
        {
            this.fehler = fehler;
            this.ursache = ursache;
        }

        public virtual MlfbFehler2 Fehler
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
                // A null fehler makes this getter throw NullReferenceException.
                return fehler.beschreibung;
            }
        }
    }
}
