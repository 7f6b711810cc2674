/*
 * Creates update-article controllers for each motor kind: linear, non-geared, geared and
 * adapter-geared, plus a drive system. Every method takes a read-only axis and a sequence of
 * configuration inputs from controllers.
 */
using System.Collections.Generic;

using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Motor.DomainModel.LinearMotor;

using Shared.Common.DomainServices.Commons.UpdateArticle;

namespace Desktop.Motor.UI.Backend.UpdateArticles
{
    public interface INewUpdateMotorArticleControllerFactory
    {
        /// <summary>
        /// Only the linear variant also needs the motor's dimension specs, passed as
        /// LinearMotorDimSpecs.
        /// </summary>
        INewUpdateArticleController CreateForLinearMotor(IReadOnlyAxis axis, LinearMotorDimSpecs linearMotorDimSpecs, IEnumerable<IConfigInputFromController> inputFromController);
        INewUpdateArticleController CreateForNonGearedMotor(IReadOnlyAxis axis, IEnumerable<IConfigInputFromController> inputFromController);
        INewUpdateArticleController CreateForGearedMotor(IReadOnlyAxis axis, IEnumerable<IConfigInputFromController> inputFromController);
        INewUpdateArticleController CreateForAdapterGearedMotor(IReadOnlyAxis axis, IEnumerable<IConfigInputFromController> inputFromController);
        INewUpdateArticleController CreateForDriveSystem(IReadOnlyAxis axis, IEnumerable<IConfigInputFromController> inputFromController);
    }
}
