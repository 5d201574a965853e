/*
 * Gives one shared place to reach the per-form action objects. Each property builds its object the
 * first time it is read, passing in the ControllerManager inherited from BaseAction, and hands
 * back that same instance on every later read. The constructor creates nothing, so an action
 * object that is never read is never built. MainFormActions is the one property that callers can
 * also replace.
 */
using Pridevex.PCController.Actions;
using Pridevex.PCController.Controllers;

namespace Pridevex.PCController.Classes
{
  public class ActionCollection : BaseAction
  {
    /// <summary>
    /// Every field below stays null until its property is first read; from then on it holds the
    /// instance returned by each later read of that property.
    /// </summary>
    private AssociationsFormActions mAssociationsFormActions;
    private CommandClassFormActions mCommandClassFormActions;
    private ControllerFormActions mControllerFormActions;
    private LogFormActions mLogFormActions;
    private MainFormActions mMainFormActions;
    private NodeFormActions mNodeFormActions;
    private SetupRouteFormActions mSetupRouteFormActions;
    private QueueActionsFormActions mQueueActionsFormActions;
    private CommonActions mCommonActions;
    private ErttFormActions mErttFormActions;
    private PollFormActions mPollFormActions;
    private RoutingTableFormActions mRoutingTableFormActions;
    private FirmwareUpdateFormActions mFirmwareUpdateFormActions;

    public ActionCollection(ControllerManager controller)
      : base(controller)
    {
    }

    public RoutingTableFormActions RoutingTableFormActions
    {
      get
      {
        // The manager passed in is whatever ControllerManager holds at this first read; setting
        // ControllerManager later does not reach an instance that is already cached.
        if (mRoutingTableFormActions == null)
          mRoutingTableFormActions = new RoutingTableFormActions(ControllerManager);
        return mRoutingTableFormActions;
      }
    }

    public FirmwareUpdateFormActions FirmwareUpdateFormActions
    {
        get
        {
            if (mFirmwareUpdateFormActions == null)
                mFirmwareUpdateFormActions = new FirmwareUpdateFormActions(ControllerManager);
            return mFirmwareUpdateFormActions;
        }
    }

    public ErttFormActions ErttFormActions
    {
      get
      {
        if (mErttFormActions == null)
          mErttFormActions = new ErttFormActions(ControllerManager);
        return mErttFormActions;
      }
    }

    public PollFormActions PollFormActions
    {
      get
      {
        if (mPollFormActions == null)
          mPollFormActions = new PollFormActions(ControllerManager);
        return mPollFormActions;
      }
    }

    public CommonActions CommonActions
    {
      get
      {
        if (mCommonActions == null)
          mCommonActions = new CommonActions(ControllerManager);
        return mCommonActions;
      }
    }

    public AssociationsFormActions AssociationsFormActions
    {
      get
      {
        if (mAssociationsFormActions == null) mAssociationsFormActions = new AssociationsFormActions(ControllerManager);
        return mAssociationsFormActions;
      }
    }

    public CommandClassFormActions CommandClassFormActions
    {
      get
      {
        if (mCommandClassFormActions == null) mCommandClassFormActions = new CommandClassFormActions(ControllerManager);
        return mCommandClassFormActions;
      }
    }

    public ControllerFormActions ControllerFormActions
    {
      get
      {
        if (mControllerFormActions == null) mControllerFormActions = new ControllerFormActions(ControllerManager);
        return mControllerFormActions;
      }
    }

    public LogFormActions LogFormActions
    {
      get
      {
        if (mLogFormActions == null) mLogFormActions = new LogFormActions(ControllerManager);
        return mLogFormActions;
      }
    }

    public MainFormActions MainFormActions
    {
      get
      {
        if (mMainFormActions == null) mMainFormActions = new MainFormActions(ControllerManager);
        return mMainFormActions;
      }
      set
      {
        // A null assignment is swapped for a fresh instance built with the current
        // ControllerManager, so assigning null replaces the object rather than clearing it and the
        // getter never returns null.
        if (value == null)
        {
          value = new MainFormActions(ControllerManager);
        }
        mMainFormActions = value;
      }
    }

    public NodeFormActions NodeFormActions
    {
      get
      {
        if (mNodeFormActions == null) mNodeFormActions = new NodeFormActions(ControllerManager);
        return mNodeFormActions;
      }
    }

    public SetupRouteFormActions SetupRouteFormActions
    {
      get
      {
        if (mSetupRouteFormActions == null) mSetupRouteFormActions = new SetupRouteFormActions(ControllerManager);
        return mSetupRouteFormActions;
      }
    }

    public QueueActionsFormActions QueueActionsFormActions
    {
      get
      {
        if (mQueueActionsFormActions == null) mQueueActionsFormActions = new QueueActionsFormActions(ControllerManager);
        return mQueueActionsFormActions;
      }
    }
  }
}
