/*
 * Pairs an address with its IO-Link articles. Both are set only by the constructor, and the
 * sequence is kept as the reference it was given.
 */
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects
{
    public class IoLinkDevice
    {
        public int Address { get; private set; }

        public IoLinkDevice(int address, IEnumerable<IoLinkArticle> ioLinkArticles)
        {
            Address = address;
            IoLinkArticles = ioLinkArticles;
        }

        public IEnumerable<IoLinkArticle> IoLinkArticles { get; private set; }
    }
}
