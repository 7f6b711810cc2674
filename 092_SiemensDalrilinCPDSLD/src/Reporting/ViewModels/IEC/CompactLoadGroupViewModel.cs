/*
 * Builds the heading part of a compact load group diagram and then hands the group's feeders to
 * the inherited infeed layout. InitView first places the group title, its underline, any warning
 * that LoadgroupSldHelper adds and a vertical line down towards the infeed, and only then calls
 * CreateInfeedView with Infeed.LoadFeederGroups. On the first page the title, underline and lines
 * are drawn; on later pages an inward arrow takes their place and the infeed line is shifted
 * right.
 */
using System.Windows;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using static Siemens.Dalrilin.CPD.Common.Constants;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.Reporting.ViewModels.Common;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using Size = System.Windows.Size;

namespace Siemens.Dalrilin.CPD.SLD.Reporting.ViewModels.IEC
{
    public class CompactLoadGroupViewModel : CompactInfeedIecViewModel
    {
        private readonly LoadGroupIecModel m_LoadGroupModel;
        #region Constructor

        /// <summary>
        /// The base is placed at the origin, and the true flag is passed through unchanged; the
        /// load group model itself is kept only for its warning.
        /// </summary>
        public CompactLoadGroupViewModel(InfeedIecModel infeedIecModel, LoadGroupIecModel loadGroupModel,
            ICpdService cpdService, bool isFirstPage, bool isLastPage)
            : base(0, 0, infeedIecModel, cpdService, true, isFirstPage, isLastPage)
        {
            m_LoadGroupModel = loadGroupModel;
        }

        /// <summary>
        /// CreateLoadGroupComponents runs first so that CbToInfeedLine, InfeedLineLeft and Height
        /// are already set when CreateInfeedView runs.
        /// </summary>
        public override void InitView()
        {
            CreateLoadGroupComponents();
            CreateInfeedView(Infeed.LoadFeederGroups);
        }
        #endregion

        /// <summary>
        /// Create load group components
        /// </summary>
        private void CreateLoadGroupComponents()
        {
            // Horizontal start of the title: InfeedSourceWidth less InfeedSourceWidth divided by
            // Const_Two.
            var titlewidth = (SldConstants.InfeedSourceWidth - SldConstants.InfeedSourceWidth / Const_Two);
            // The localized "From" text and the group name form the title; a null CpdService or
            // TextProvider leaves only the group name.
            var titleLabel = new TextBlockViewModel(CpdService?.TextProvider?.GetText("From") + " " + Infeed.GroupName)
                { Left = titlewidth, Top = SldConstants.CircuitBreakerHeight, Width = int.MaxValue, Height = SldConstants.OverloadRelayHeight };

            // The underline runs along the bottom edge of the title, from just right of its left
            // edge to LoadViewHeight plus Const_Ten.
            var titleLine = new ConnectionViewModel(
                new Point(titlewidth + Const_Two, titleLabel.Top + titleLabel.Height),
                new Point(SldConstants.LoadViewHeight + Const_Ten, titleLabel.Top + titleLabel.Height),
                Const_Four);


            // The warning sits 20 below the title top and 20 right of where the underline ends.
            double txtTop = titleLabel.Top + 20;
            double txtLeft = titleLine.B.X + 20;
            LoadgroupSldHelper.AddLoadgroupWarning(m_LoadGroupModel.Group,txtTop, txtLeft, CpdService, ComponentCollection, true);
            // A vertical line that starts at the underline's start shifted right by titlewidth
            // times Const_Three and runs down by ContactorWidth; its lower end sets the page
            // height below.
            CbToInfeedLine = new ConnectionViewModel(
                Point.Add(titleLine.A, new Vector(titlewidth * Const_Three, Const_Zero)),
                Point.Add(titleLine.A,
                new Vector(titlewidth * Const_Three, SldConstants.ContactorWidth)));

            InfeedLineLeft = Const_Zero;

            // The warning above is added on every page, while the title, underline and connecting
            // lines appear only on the first.
            if (IsFirstPage)
            {
                ComponentCollection.Add(titleLabel);
                ConnectionCollection.Add(titleLine);
                ConnectionCollection.Add(CbToInfeedLine);
                // A short vertical stroke at x = 0, centred on the lower end of CbToInfeedLine and
                // reaching Const_Ten times Const_OneAndHalf above and below it.
                var verticalLine = new ConnectionViewModel(
                    new Point(Const_Zero, CbToInfeedLine.B.Y - Const_Ten * Const_OneAndHalf),
                    new Point(Const_Zero, CbToInfeedLine.B.Y + Const_Ten * Const_OneAndHalf),
                    Const_Four);
                ConnectionCollection.Add(verticalLine);                
            }
            else
            {
                // On continuation pages the infeed line is moved right by Const_Ten and an inward
                // arrow is drawn just above the lower end of CbToInfeedLine.
                InfeedLineLeft = Const_Ten;
                double inArrowTop = CbToInfeedLine.B.Y - Const_Ten;
                var inArrowViewModel = new ArrowViewModel(ArrowType.Inward) { Top = inArrowTop };
                ComponentCollection.Add(inArrowViewModel);                
            }
            // The height ends at the foot of CbToInfeedLine whether or not that line was added.
            Height = CbToInfeedLine.B.Y;
        }
    }
}
