/*
 * Base for the action classes: it holds the ControllerManager given at construction and an
 * ActionsHAL that stays null until something assigns it.
 */
using Pridevex.PCController.Controllers;
using Pridevex.ZWave.ZWaveHAL.Actions;

namespace Pridevex.PCController.Classes
{
    public class BaseAction
    {
        private ControllerManager mControllerManager;
        private ActionsHAL mActionsHAL;

        public ControllerManager ControllerManager
        {
            set { mControllerManager = value; }
            get { return mControllerManager; }
        }

        public BaseAction(ControllerManager controllerManager)
        {
            mControllerManager = controllerManager;
        }

        /// <summary>
        /// True only for LIB_CONTROLLER and LIB_CONTROLLER_BRIDGE; any other Libraries value gives
        /// false.
        /// </summary>
        public bool IsControllerLibrary(Pridevex.ZWave.Enums.Libraries library)
        {
            return (library == Pridevex.ZWave.Enums.Libraries.LIB_CONTROLLER || library == Pridevex.ZWave.Enums.Libraries.LIB_CONTROLLER_BRIDGE);
        }

        public ActionsHAL ActionsHAL
        {
            get { return mActionsHAL; }
            set { mActionsHAL = value; }
        }
    }
}
