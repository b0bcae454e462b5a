/*
 * Manuscript expression that opens the "faceTutorialBox" tutorial box; it overrides only window
 * creation, making a FaceTutorialBox, and create() returns a fresh instance for each use.
 */
using dracula.ui;
using dracula.ui.d9;
using ni.game.based;
using ni.game.logic;
using ni.manuscript.expressions;
using ni.manuscript.expressions.functions;
using ni.utils.math;
using ni.utils.str;

namespace dracula.manuscript
{
    public class OpenFaceTutorialBox : OpenTutorialBox
    {
        public OpenFaceTutorialBox() : base("faceTutorialBox")
        {
        }

        override public IManuscriptExpression create()
        {
            return new OpenFaceTutorialBox();
        }

        protected override void createMessageBox()
        {
            myMessageWindow = BaseObject.createObject<FaceTutorialBox>(null, true);
        }
    }
}
