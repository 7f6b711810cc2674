/*
 * Result of the article chooser: the main MLFB, the accessory MLFBs and a multiplier, all set only
 * by the constructor.
 */
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ValueObjects
{

    public class ArticleChooserResult
    {



        public ArticleChooserResult(string mainArticleMlfb, IEnumerable<string> accessoryMlfbs, int multiplier)
        {
            MainArticleMlfb = mainArticleMlfb;
            // Stores the caller's sequence reference as given, so a lazy query is evaluated again
            // on each enumeration.
            AccessoryMlfbs = accessoryMlfbs;
            Multiplier = multiplier;
        }
        public IEnumerable<string> AccessoryMlfbs { get; private set; }
        public string MainArticleMlfb { get; private set; }
        public int Multiplier { get; private set; }


    }
}
