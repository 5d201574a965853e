/*
 * Coordinates the PC controller GUI. It builds the document model, the XML definitions, the Z-Wave
 * manager, the log handlers, a background queue thread and a 200 ms poll timer, and binds each
 * docked form to the shared actions and document model when that form is assigned. Commands for
 * sleeping nodes wait in per-node FIFO queues until ExecuteQueueCommand marks the node awake; the
 * worker thread then runs them on the UI thread. Every command, queued or direct, goes through
 * DoAction, which runs one delegate at a time under a progress dialog or a hidden Progress object.
 * A Start method or ModuleStart must run first, because Initialize reads MainForm's
 * BindingContext, and the queue and message code use MainForm.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Pridevex.Framework.Application;
using Pridevex.Framework.UI;
using Pridevex.PCController.Classes;
using Pridevex.PCController.Dispatchers;
using Pridevex.PCController.Interfaces;
using Pridevex.PCController.Models;
using Pridevex.PCController.UI;
using Pridevex.ZWave;
using Pridevex.ZWave.CommandClasses;
using Pridevex.ZWave.Devices;
using Pridevex.ZWave.Exceptions;
using Pridevex.ZWave.FunctionClasses;
using Pridevex.ZWave.Logging.LogPackets;
using Pridevex.ZWave.ZWaveHAL;
using Pridevex.Framework;
using System.Diagnostics;
using System.IO.Ports;
using System.Reflection;
using log4net.Appender;


namespace Pridevex.PCController.Controllers
{
    /// <remarks>
    /// 控制器管理
    /// </remarks>
    public class ControllerManager : IDisposable
    {
        /// <remarks>
        /// log4net Instance
        /// </remarks>
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Shared services created in Initialize and exposed through the public properties below,
        /// whose setters let other code replace them.
        /// </summary>
        private XmlDataManager mXmlDataManager;
        private LogManager mLogManager;
        private LogPacketManager mLogPacketManager;

        /// <summary>
        /// Set by Initialize. It decides whether the DocumentModel gets a binding context.
        /// </summary>
        private ApplicationMode mApplicationMode;
        private DocumentModel mDocumentModel;
        /// <summary>
        /// A Windows Forms timer, so its Tick runs on the UI thread that pumps messages, the same
        /// thread that owns the forms.
        /// </summary>
        private System.Windows.Forms.Timer mPollTimer;
        /// <summary>
        /// Created on first access through the Actions getter and kept for the life of this
        /// manager.
        /// </summary>
        private ActionCollection mActions;
        /// <summary>
        /// Each form field below is assigned only through its property. The setter drops the old
        /// form's bindings and binds the new one.
        /// </summary>
        private MainForm mMainForm;
        private AssociationsForm mAssociationsForm;
        private FirmwareUpdateForm mFirmwareUpdateForm;
        private CommandClassForm mCommandClassForm;
        private QueueActionsForm mQueueActionsForm;
        private RoutingTableForm mRoutingTableForm;
        private ControllerForm mControllerForm;
        private LogForm mLogForm;
        private NodeForm mNodeForm;
        private ErttForm mErttForm;
        private PollForm mPollForm;
        private SetupRouteForm mSetupRouteForm;
        private ZWaveManager mZWaveManager;
        private string mAppDataPath;
        /// <summary>
        /// Host forms passed to Start(Form, Form, string[]); both stay null when the tool runs on
        /// its own. Being static, they are shared by every ControllerManager in the process, and
        /// DoAction and ShowMessage read them to choose dialog owners and the hosted behaviour.
        /// </summary>
        public static Form _parentForm;
        public static Form _parentMainForm;
        /// <summary>
        /// Created by the first DoAction call and reused by later calls. ChangeProgressInfo and
        /// ShowMessage use it only if it exists.
        /// </summary>
        public ProgressForm progressForm;
        /// <summary>
        /// Set to true by the cancel handler. Within this class nothing sets it back to false, so
        /// readers see true from the first cancel onward unless other code resets it.
        /// </summary>
        private bool mProgressActionCanceled;

        public int boolZWaveRetry { get; set; }

        public XmlDataManager XmlDataManager
        {
            get { return this.mXmlDataManager; }
            set { this.mXmlDataManager = value; }
        }

        public LogManager LogManager
        {
            get { return this.mLogManager; }
            set { this.mLogManager = value; }
        }

        public LogPacketManager LogPacketManager
        {
            get { return this.mLogPacketManager; }
            set { this.mLogPacketManager = value; }
        }

        /// <summary>
        /// Repeats the definition load done in Initialize, without the file existence test made
        /// there. XmlDataManager must already exist, as it does after Initialize.
        /// </summary>
        public void ReloadXml()
        {
            DefinitionConverter converter = new DefinitionConverter(this.mXmlZWaveDefinitionFile, null);
            converter.UpgradeConvert(false);
            // Replaces the whole definition object rather than merging into it, so anything added
            // to the previous one is lost.
            XmlDataManager.ZWaveDefinition = converter.ZWaveDefinition;
        }
        /// <summary>
        /// The queue worker checks CustomLoader.Instance.IsBusy before each due action and will not
        /// dequeue while it reports busy.
        /// </summary>
        public CustomLoader CustomLoader = new CustomLoader();
        /// <summary>
        /// Auto-reset signal from ExecuteQueueCommand to the worker thread. Several Set calls made
        /// before the worker waits leave one signal, so they release a single pass, and that pass
        /// drains every awake node anyway.
        /// </summary>
        private AutoResetEvent queueGo = new AutoResetEvent(false);
        /// <summary>
        /// 存储唤醒节点
        /// </summary>
        private Object awakeNodesListLocker = new Object();
        /// <summary>
        /// Maps node id to the flag passed to ExecuteQueueCommand. The lock above guards this list
        /// and also mFramesToSend. SortedList keeps the keys in ascending order, which fixes the
        /// order in which the worker visits nodes.
        /// </summary>
        private SortedList<byte, bool> awakeNodesList = new SortedList<byte, bool>();

        /// <summary>
        /// Relative path, so it is resolved against the process's current working directory.
        /// Initialize skips the load if the file is absent.
        /// </summary>
        private string mXmlZWaveDefinitionFile = "ZWave_custom_cmd_classes.xml";
        /// <summary>
        /// Starts with a null callback. Initialize replaces it with one that routes exceptions to
        /// WriteException.
        /// </summary>
        private ExceptionManager mExceptionManager = new ExceptionManager(null);
        /// <summary>
        /// Set by DoAction for the duration of one action. The queue worker reads it inside
        /// MainForm.Invoke to decide whether it may start its next command.
        /// </summary>
        bool isBusy = false;

        /// <summary>
        /// While true, DoAction in hosted mode keeps the progress form hidden; once false, it
        /// centres the form on screen. This class only reads the flag, so clearing it is up to
        /// other code.
        /// </summary>
        public bool isFirstLoading = true;
        /// <summary>
        /// ControllerManager
        /// </summary>
        public ControllerManager()
        {
        }

        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="applicationMode"></param>
        public void Initialize(ApplicationMode applicationMode)
        {
            // Set ApplicationMode
            this.mApplicationMode = applicationMode;

            // Console mode passes no binding context. Gui mode uses MainForm.BindingContext, so
            // MainForm must be assigned first, as every Start path does. Any other mode value
            // leaves mDocumentModel null.
            switch (applicationMode)
            {
                case ApplicationMode.Console:
                    this.mDocumentModel = new DocumentModel(null, this);
                    break;

                case ApplicationMode.Gui:
                    this.mDocumentModel = new DocumentModel(MainForm.BindingContext, this);
                    break;
            }

            Tools.StartHighPrecisionTimer();

            // Initialize Xml Handler
            this.XmlDataManager = new XmlDataManager();

            // 自定义类需要 确保XML文件的XSD正确
            if (!String.IsNullOrEmpty(this.mXmlZWaveDefinitionFile) && File.Exists(this.mXmlZWaveDefinitionFile))
            {
                DefinitionConverter converter = new DefinitionConverter(this.mXmlZWaveDefinitionFile, null);
                converter.UpgradeConvert(false);
                this.XmlDataManager.ZWaveDefinition = converter.ZWaveDefinition;
            }

            // Initialize Pridevex.ZWave.dll stuff
            ZWaveManager = new ZWaveManager();
            // The Z-Wave library is set up for USB. The log packet handler is attached only
            // further down, so any packet raised during Init is not forwarded to LogPacketManager.
            this.ZWaveManager.Init(Enums.LibraryModes.Usb, true);

            // Initialize Log Handler
            LogManager = new LogManager();

            // Initialize LogPacketManager
            this.LogPacketManager = new LogPacketManager();

            // Attach log packet handler
            this.ZWaveManager.LogPacketAdded += new LogPacketDelegate(ZWaveManager_LogPacketAdded);

            // Set exception handler
            this.ExceptionManager = new ExceptionManager(new ExceptionManager.NotifyOnEceptionCallback(WriteException));

            // Background thread, so it does not keep the process alive on exit. It loops forever
            // in ProcessQueuedCommand, and each call to Initialize starts one more such thread.
            Thread queueThread = new Thread(new ThreadStart(this.ProcessQueuedCommand));
            queueThread.IsBackground = true;
            queueThread.Start();

            // PollTimer

            this.mPollTimer = new System.Windows.Forms.Timer();
            // Every 200 ms the tick calls PollTimerTick on the log, ERTT and firmware update
            // actions, in that order.
            this.mPollTimer.Interval = 200;
            this.mPollTimer.Tick += new EventHandler(pollTimer_Tick);
            this.mPollTimer.Start();

        }


        /// <remarks>
        /// Poll Timer Tick
        /// </remarks>
        private void pollTimer_Tick(object sender, EventArgs e)
        {
            // Touching Actions here creates the ActionCollection on the first tick if nothing else
            // has done so yet.
            this.Actions.LogFormActions.PollTimerTick();
            this.Actions.ErttFormActions.PollTimerTick();
            this.Actions.FirmwareUpdateFormActions.PollTimerTick();
        }

        /// <remarks>
        /// Pridevex.ZWave.dll log packet added
        /// </remarks>
        private void ZWaveManager_LogPacketAdded(Pridevex.ZWave.Logging.LogPacket logPacket)
        {
            // Forwards each packet from the Z-Wave library into the shared LogPacketManager, on
            // whatever thread raised the event.
            this.LogPacketManager.AddLogPacket(logPacket);
        }


        #region Queue

        /// <summary>
        /// 存储待发送的数据帧
        /// </summary>
        private Dictionary<byte, Queue<QueueAction>> mFramesToSend = new Dictionary<byte, Queue<QueueAction>>();

        /// <remarks>
        /// 执行队列命令
        /// </remarks>
        public void ExecuteQueueCommand(byte sourceNodeId, bool isWakeUpNoMoreInformationFrameNeeded)
        {
            // Inserts the node or overwrites its flag under the lock, so a node appears at most
            // once however often it reports awake.
            lock (this.awakeNodesListLocker)
            {
                if (!this.awakeNodesList.Keys.Contains(sourceNodeId))
                {
                    awakeNodesList.Add(sourceNodeId, isWakeUpNoMoreInformationFrameNeeded);
                }
                else
                {
                    awakeNodesList[sourceNodeId] = isWakeUpNoMoreInformationFrameNeeded;
                }
            }
            // Signalled after the lock is released, so the woken worker can take the lock at once.
            this.queueGo.Set();
        }

        /// <remarks>
        /// 执行队列命令
        /// </remarks>
        private void ProcessQueuedCommand()
        {
            // Waits for a wake-up, then runs rounds in which each awake node gives up at most one
            // queued action, so nodes take turns. Example: node 5 holds two actions and node 3
            // one. Round one takes one action from each, node 5 first, and drops node 3, whose
            // queue is now empty, and hasMoreCommands becomes true. Round two takes node 5's last
            // action and drops node 5.
            while (true)
            {
                this.queueGo.WaitOne();
                bool hasMoreCommands = true;
                while (hasMoreCommands)
                {
                    hasMoreCommands = false;
                    // Actions are copied out under the lock and run after it is released, so
                    // AddQueueCommand and ExecuteQueueCommand are not held up while commands run.
                    Queue<QueueAction> dueActions  = new Queue<QueueAction>();
                    lock (this.awakeNodesListLocker)
                    {
                        // Walks from the highest index down, so RemoveAt on the current entry does
                        // not shift entries not yet visited. The walk therefore visits node ids
                        // from largest to smallest.
                        for(int counter = this.awakeNodesList.Count-1; counter >= 0; counter--)
                        {
                            Queue<QueueAction> queue = null;
                            // A node can be marked awake without any queue; queue then stays null
                            // and the node is dropped below.
                            if (this.FramesToSend.ContainsKey(awakeNodesList.Keys[counter]))
                            {
                                queue = this.FramesToSend[awakeNodesList.Keys[counter]];
                                if (queue.Count > 0)
                                {
                                    dueActions.Enqueue(queue.Dequeue());
                                    if(queue.Count > 0)
                                    {
                                        // More rounds are needed only if some node still has
                                        // actions after giving one up.
                                        hasMoreCommands = true;
                                    }
                                }
                            }

                            // A node whose queue is missing or has just run empty is no longer
                            // treated as awake. A later ExecuteQueueCommand must mark it again
                            // before any newly added action is sent.
                            if (queue == null || queue.Count == 0)
                            {
                                awakeNodesList.RemoveAt(counter);
                            }
                        }
                    }

                    // While CustomLoader reports busy, nothing is dequeued and this loop tests
                    // again at once, without sleeping.
                    while (dueActions.Count > 0)
                    {
                        if (!this.CustomLoader.Instance.IsBusy)
                        {
                            #region 执行模拟泛型委托程序
                            QueueAction queueAction;
                            // A null action, or one with no handler, is discarded without running.
                            if ((queueAction = dueActions.Dequeue()) != null && queueAction.ActionHandler != null)
                            {
                                // The progress dialog belongs to the UI thread, so the command runs there,
                                // once no other action holds it: DoAction refuses while one runs.
                                bool started = false;
                                while (!started)
                                {
                                    // Invoke blocks this worker until the lambda has run on the UI
                                    // thread. When DoAction shows the progress dialog modally,
                                    // Invoke returns only after the dialog closes. started is
                                    // written on the UI thread and read here after Invoke returns.
                                    this.MainForm.Invoke(new Action(() => { if (!this.isBusy) { started = true; this.DoAction(queueAction); } }));
                                    // Another action holds isBusy, so the worker waits 10 ms and
                                    // tries the same action again rather than dropping it.
                                    if (!started) Thread.Sleep(10);
                                }
                                if(queueAction.WaitResponseTimeout > 0)
                                {
                                    // Blocks the worker for WaitResponseTimeout before it takes
                                    // the next due action. Zero or less skips the wait.
                                    Thread.Sleep(queueAction.WaitResponseTimeout);
                                }
                            }
                            #endregion

                            //Update QueueForm
                            this.MainForm.LabelCommandQueue = dueActions.Count.ToString();
                        }
                    }
                }
                // Short pause after the rounds end, before the worker waits for the next signal.
                Thread.Sleep(10);
            }
        }
        #endregion
        #region Exceptions

        /// <summary>
        /// WriteException
        /// </summary>
        /// <remarks>
        /// 写异常
        /// </remarks>
        public void WriteException(Exception exception)
        {
            // Reached through the ExceptionManager callback set in Initialize. Timeouts get a
            // fixed text; any other exception is logged by its Message only, without type or stack
            // trace.
            if (exception is RequestTimeoutException)
            {
                this.LogManager.LogMessage("Request time-out period exceeded");
            }
            else
            {
                this.LogManager.LogMessage("Exception: " + exception.Message);
            }
        }

        /// <summary>
        /// ExceptionManager
        /// </summary>
        public ExceptionManager ExceptionManager
        {
            get { return this.mExceptionManager; }
            set { this.mExceptionManager = value; }
        }
        #endregion

        #region Properties

        /// <summary>
        /// ApplicationMode
        /// </summary>
        public ApplicationMode ApplicationMode
        {
            get { return this.mApplicationMode; }
        }

        /// <summary>
        /// DocumentModel
        /// </summary>
        public DocumentModel DocumentModel
        {
            get { return this.mDocumentModel; }
		}

        /// <summary>
        /// ActionCollection
        /// </summary>
        public ActionCollection Actions
        {
            get
            {
                // Created on first access and then reused, so every dispatcher and every caller
                // shares one ActionCollection bound to this manager.
                if (this.mActions == null)
                {
                    this.mActions = new ActionCollection(this);
                }
                return this.mActions;
            }
        }

        /// <summary>
        /// MainForm
        /// </summary>
        public MainForm MainForm
        {
            get
            {
                return this.mMainForm;
            }
            set
            {
                // UnregisterView ignores a null old form, so the first assignment only binds.
                // Assigning null unbinds the old form and binds nothing. Assigning the same form
                // again unbinds it and then binds it again.
                this.UnregisterView(this.mMainForm, new MainFormDispatcher());
                this.mMainForm = value;
                if (value != null)
                {
                    this.RegisterView(value, new MainFormDispatcher());
                }
            }
        }

        /// <summary>
        /// AssociationsForm
        /// </summary>
        public AssociationsForm AssociationsForm
        {
            get { return this.mAssociationsForm; }
            set
            {
                this.UnregisterView(this.mAssociationsForm, new AssociationsFormDispatcher());
                this.mAssociationsForm = value;
                if (value != null)
                {
                    this.RegisterView(value, new AssociationsFormDispatcher());
                    // On each dock state change, the form's minimum size is copied to the floating
                    // window that hosts it, so a floated form cannot be shrunk below its own
                    // limit. Each assignment adds another handler to the form it is given.
                    value.DockStateChanged += (object e, EventArgs x) =>
                    {
                        if (value.FloatPane != null && value.FloatPane.Parent != null) value.FloatPane.Parent.MinimumSize = value.MinimumSize;
                    };
                }
            }
        }

        /// <summary>
        /// FirmwareUpdateForm
        /// </summary>
        public FirmwareUpdateForm FirmwareUpdateForm
        {
            get { return this.mFirmwareUpdateForm; }
            set
            {
                this.UnregisterView(this.mFirmwareUpdateForm, new FirmwareUpdateFormDispatcher());
                this.mFirmwareUpdateForm = value;
                if (value != null)
                {
                    this.RegisterView(value, new FirmwareUpdateFormDispatcher());
                    value.DockStateChanged += (object e, EventArgs x) =>
                    {
                        if (value.FloatPane != null && value.FloatPane.Parent != null) value.FloatPane.Parent.MinimumSize = value.MinimumSize;
                    };
                }
            }
        }


        /// <summary>
        /// CommandClassForm
        /// </summary>
        public CommandClassForm CommandClassForm
        {
            get { return this.mCommandClassForm; }
            set
            {
                this.UnregisterView(this.mCommandClassForm, new CommandClassFormDispatcher());
                this.mCommandClassForm = value;
                if (value != null)
                {
                    this.RegisterView(value, new CommandClassFormDispatcher());
                    value.DockStateChanged += (object e, EventArgs x) =>
                    {
                        if (value.FloatPane != null && value.FloatPane.Parent != null) value.FloatPane.Parent.MinimumSize = value.MinimumSize;
                    };
                }
            }
        }

        /// <summary>
        /// QueueActionsForm
        /// </summary>
        public QueueActionsForm QueueActionsForm
        {
            get { return this.mQueueActionsForm; }
            set
            {
                // Bound without a dock state handler, so a floating window of this form keeps its
                // own minimum size.
                this.UnregisterView(this.mQueueActionsForm, new QueueActionsFormDispatcher());
                this.mQueueActionsForm = value;
                if (value != null)
                {
                    this.RegisterView(value, new QueueActionsFormDispatcher());
                }
            }
        }

        /// <summary>
        /// RoutingTableForm
        /// </summary>
        public RoutingTableForm RoutingTableForm
        {
            get { return this.mRoutingTableForm; }
            set
            {
                // Same as the queue actions form: binding only, no dock state handler.
                this.UnregisterView(this.mRoutingTableForm, new RoutingTableFormDispatcher());
                this.mRoutingTableForm = value;
                if (value != null)
                {
                    this.RegisterView(value, new RoutingTableFormDispatcher());
                }
            }
        }

        /// <summary>
        /// ControllerForm
        /// </summary>
        public ControllerForm ControllerForm
        {
            get { return this.mControllerForm; }
            set
            {
                this.UnregisterView(this.mControllerForm, new ControllerFormDispatcher());
                this.mControllerForm = value;
                if (value != null)
                {
                    this.RegisterView(value, new ControllerFormDispatcher());
                    value.DockStateChanged += (object e, EventArgs x) =>
                    {
                        if (value.FloatPane != null && value.FloatPane.Parent != null) value.FloatPane.Parent.MinimumSize = value.MinimumSize;
                    };
                }
            }
        }

        /// <summary>
        /// LogForm
        /// </summary>
        public LogForm LogForm
        {
            get { return this.mLogForm; }
            set
            {
                this.UnregisterView(this.mLogForm, new LogFormDispatcher());
                this.mLogForm = value;
                if (value != null)
                {
                    this.RegisterView(value, new LogFormDispatcher());
                    value.DockStateChanged += (object e, EventArgs x) =>
                    {
                        if (value.FloatPane != null && value.FloatPane.Parent != null) value.FloatPane.Parent.MinimumSize = value.MinimumSize;
                    };
                }
            }
        }

        /// <summary>
        /// NodeForm
        /// </summary>
        public NodeForm NodeForm
        {
            get { return this.mNodeForm; }
            set
            {
                this.UnregisterView(this.mNodeForm, new NodeFormDispatcher());
                this.mNodeForm = value;
                if (value != null)
                {
                    this.RegisterView(value, new NodeFormDispatcher());
                    value.DockStateChanged += (object e, EventArgs x) =>
                    {
                        if (value.FloatPane != null && value.FloatPane.Parent != null) value.FloatPane.Parent.MinimumSize = value.MinimumSize;
                    };
                }
            }
        }

        /// <summary>
        /// ErttForm
        /// </summary>
        public ErttForm ErttForm
        {
            get { return this.mErttForm; }
            set
            {
                this.UnregisterView(this.mErttForm, new ErttFormDispatcher());
                this.mErttForm = value;
                if (value != null)
                {
                    this.RegisterView(value, new ErttFormDispatcher());
                    value.DockStateChanged += (object e, EventArgs x) =>
                    {
                        if (value.FloatPane != null && value.FloatPane.Parent != null) value.FloatPane.Parent.MinimumSize = value.MinimumSize;
                    };
                }
            }
        }

        /// <summary>
        /// PollForm
        /// </summary>
        public PollForm PollForm
        {
            get { return this.mPollForm; }
            set
            {
                this.UnregisterView(this.mPollForm, new PollFormDispatcher());
                this.mPollForm = value;
                if (value != null)
                {
                    this.RegisterView(value, new PollFormDispatcher());
                    value.DockStateChanged += (object e, EventArgs x) =>
                    {
                        if (value.FloatPane != null && value.FloatPane.Parent != null) value.FloatPane.Parent.MinimumSize = value.MinimumSize;
                    };
                }
            }
        }

        /// <summary>
        /// SetupRouteForm
        /// </summary>
        public SetupRouteForm SetupRouteForm
        {
            get { return this.mSetupRouteForm; }
            set
            {
                this.UnregisterView(this.mSetupRouteForm, new SetupRouteFormDispatcher());
                this.mSetupRouteForm = value;
                if (value != null)
                {
                    this.RegisterView(value, new SetupRouteFormDispatcher());
                    value.DockStateChanged += (object e, EventArgs x) =>
                    {
                        if (value.FloatPane != null && value.FloatPane.Parent != null) value.FloatPane.Parent.MinimumSize = value.MinimumSize;
                    };
                }
            }
        }


        /// <summary>
        /// ZWaveManager
        /// </summary>
        public ZWaveManager ZWaveManager
        {
            // Created by Initialize. A hosted Start call that finds MainForm already set keeps the
            // existing manager.
            get { return this.mZWaveManager; }
            set { this.mZWaveManager = value; }
        }

        #endregion

        #region MVC

        /// <summary>
        /// RegisterView
        /// </summary>
        public void RegisterView(IView view, IViewDispatcher dispatcher)
        {
            // The dispatcher receives the view together with the shared actions and document model
            // and wires them up. Actions is created here if it does not exist yet.
            dispatcher.Bind(view, this.Actions, this.DocumentModel);
        }

        /// <summary>
        /// UnregisterView
        /// </summary>
        public void UnregisterView(IView view, IViewDispatcher dispatcher)
        {
            // A null view is skipped, which lets each setter call this before its first form has
            // been assigned.
            if (view != null) dispatcher.Drop(view, this.Actions, this.DocumentModel);
        }
        #endregion

        /// <summary>
        /// Start
        /// </summary>
        public void Start(string[] args)
        {
            // Standalone entry. It reads log4net settings from log4net.config in the working
            // directory and sets the rendering default before any window exists, since Windows
            // Forms rejects that call once a window has been made. It then initializes in Gui mode
            // and blocks in Application.Run until MainForm closes.
            log4net.Config.XmlConfigurator.Configure(new System.IO.FileInfo("log4net.config"));

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            AppDomain.CurrentDomain.ProcessExit += OnProcessExit;
            // OnUnhandledException logs through LogManager, which exists only once Initialize has
            // run below.
            AppDomain.CurrentDomain.UnhandledException += this.OnUnhandledException;

            // MainForm is created before Initialize because Gui mode reads its BindingContext.
            this.MainForm = new MainForm(this);

            this.Initialize(ApplicationMode.Gui);
            Application.Run(this.MainForm);
        }

        /// <summary>
        /// Start
        /// </summary>
        public void ModuleStart(string[] args)
        {
            // Same setup as Start without Application.Run. The caller owns the message loop and
            // decides when to show MainForm.
            log4net.Config.XmlConfigurator.Configure(new System.IO.FileInfo("log4net.config"));

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            AppDomain.CurrentDomain.ProcessExit += OnProcessExit;
            AppDomain.CurrentDomain.UnhandledException += this.OnUnhandledException;

            this.MainForm = new MainForm(this);
            this.Initialize(ApplicationMode.Gui);
        }

        /// <summary>
        /// Hosted entry. It stores the host forms in the static fields, which switch DoAction and
        /// ShowMessage into hosted behaviour. Unlike the other entry points, it registers no
        /// AppDomain handlers and sets no visual styles.
        /// </summary>
        public void Start(Form ParentsForm, Form parenesMainForm, string[] args)
        {
            log4net.Config.XmlConfigurator.Configure(new System.IO.FileInfo("log4net.config"));
            _parentMainForm = parenesMainForm;
            _parentForm = ParentsForm;

            // When hosted, an existing main form is reused, and with it what Initialize made for
            // it: ZWaveManager, queue thread and poll timer are made on the first call only.
            if (this.MainForm == null)
            {
                this.MainForm = new MainForm(this);

                this.Initialize(ApplicationMode.Gui);
            }

            // A MainForm that is not visible is shown. One that is already visible has
            // MainFormActions.OnFormLoad called on it directly, with a null EventArgs.
            if (this.MainForm != null && !this.MainForm.Visible)
                this.MainForm.Show();
            else
                this.Actions.MainFormActions.OnFormLoad(this.MainForm, null);
        }

        /// <summary>
        /// Registered by the standalone entry points; it has no body, so process exit runs nothing
        /// here.
        /// </summary>
        private static void OnProcessExit(object sender, EventArgs e)
        {
        }

        private void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Only the runtime type name of the exception object is logged, not its message.
            LogManager.LogMessage(String.Format("{0} occured", e.ExceptionObject.GetType().Name));
        }


        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Only MainForm's bindings are dropped here.
            this.UnregisterView(this.MainForm, new MainFormDispatcher());
        }

        /// <summary>
        /// Unpacks a queued action into the full overload, always with the progress bar shown.
        /// </summary>
        public Object DoAction(QueueAction action)
        {
            return DoAction(action.ActionHandler, action.ActionHandlerParameters, action.ProgressInfo, action.CanCancel, action.CommandType, true);
        }

        /// <summary>
        /// 执行泛型委托调用
        /// </summary>
        /// <remarks>
        /// 参考：
        ///  * http://msdn.microsoft.com/zh-cn/library/system.delegate(v=vs.110).aspx
        /// </remarks>
        /// <param name="eventHandler"></param>
        /// <param name="param"></param>
        /// <param name="progressInfo"></param>
        /// <param name="canCancel"></param>
        public Object DoAction(System.Delegate eventHandler, object[] parameters, string progressInfo, bool canCancel = false, byte commandType = 0, bool showProgressBar = true)
        {
            // Re-entry guard for the progress dialog. A second call while one action is running
            // returns null at once instead of queuing. The flag is a plain bool: the queue thread
            // runs its commands through MainForm.Invoke, so every call comes on the UI thread.
            if (isBusy)
                return null;
            isBusy = true;

            // The cancel handler is attached once, when the form is first created, so reusing the
            // form does not stack handlers.
            if (this.progressForm == null)
            {
                this.progressForm = new ProgressForm();
                this.progressForm.OnCancel += new EventHandler(ProgressFormOnCancel);
            }

            // TopMost and IsHide follow showProgressBar here. The hosted branch and the hidden
            // path below may set IsHide again.
            this.progressForm.TopMost = showProgressBar;
            this.progressForm.IsHide = !showProgressBar;

            this.progressForm.ProgressDelegate = eventHandler;
            this.progressForm.ProgressDelegateParameters = parameters;
            this.progressForm.ProgressInfo = progressInfo;
            this.progressForm.CanCancel = canCancel;
            // The command type stored here is what ProgressFormOnCancel reads back when it asks
            // for an abort.
            this.progressForm.CommandType = commandType;

            // Hosted case. If the main form reports HomeCenterCloseZWave, the delegate is not run:
            // isBusy is cleared and DialogResult.Abort is returned, boxed as the object result,
            // instead of the action's own result.
            if (_parentForm != null && _parentMainForm != null)
            {
                if (this.MainForm.HomeCenterCloseZWave)
                {
                    isBusy = false;
                    return DialogResult.Abort;
                }

                // On first loading the dialog stays hidden; later it is centred on screen. Both
                // only set IsHide, and the hidden path below sets IsHide to true again whatever
                // was chosen here.
                if (isFirstLoading)
                {
                    this.progressForm.IsHide = true;
                }
                else
                {
                    this.progressForm.StartPosition = FormStartPosition.CenterScreen;
                    this.progressForm.IsHide = false;
                }
            }

            // Without a visible progress bar, the form is moved off-screen and hidden. The
            // delegate then runs through a separate Progress object on the calling thread, not
            // through ShowDialog, and progressForm takes its outcome.
            if (!showProgressBar)
            {
                this.progressForm.Left = -10000;
                this.progressForm.Top = -10000;
                this.progressForm.IsHide = true;
                this.progressForm.Visible = false;

                Console.WriteLine("progressForm.ShowDialog");

                var progress = new Progress();
                progress.ProgressDelegate = eventHandler;
                progress.ProgressDelegateParameters = parameters;
                progress.CanCancel = canCancel;
                progress.CommandType = commandType;
                progress.Go();
                this.progressForm.Result = progress.Result;
                this.progressForm.ProgressException = progress.ProgressException;
            }
            else
            {
                this.progressForm.TopMost = true;
                Debug.Print("");
                Console.WriteLine("progressForm.ShowDialog");
                // ShowDialog blocks until the form finishes running the delegate. _parentMainForm
                // is null when the tool runs on its own, which gives the dialog no owner.
                this.progressForm.ShowDialog(_parentMainForm);
            }

            // The result and exception are read from progressForm, which in the hidden-path case
            // has just been given those of the Progress run.
            if (this.progressForm.ProgressException != null)
            {
                // A timeout is reported by the handler's method name: a handler method named Ping
                // gives "Ping request timeout exceeded". Any other exception is reported by its
                // message. ShowMessage posts the box asynchronously, so this method returns before
                // the user sees it.
                if (this.progressForm.ProgressException is RequestTimeoutException)
                {
                    this.ShowMessage(string.Format("{0} request timeout exceeded", eventHandler.Method.Name), true);
                }
                else
                {
                    this.ShowMessage(this.progressForm.ProgressException.Message, true);
                }
            }

            // Cleared before returning, so the queue worker's next Invoke can start an action. The
            // result is returned even when an exception was reported.
            isBusy = false;
            return this.progressForm.Result;
        }

        /// <summary>
        /// ProgressActionCanceled
        /// </summary>
        public bool ProgressActionCanceled
        {
            get { return this.mProgressActionCanceled; }
            set { this.mProgressActionCanceled = value; }
        }

        /// <summary>
        /// ChangeProgressInfo
        /// </summary>
        /// <remarks>
        /// 改变正在执行的动作消息
        /// </remarks>
        public void ChangeProgressInfo(string info)
        {
            // Ignores a missing or disposed progress form and a null or empty text, so it can be
            // called whether or not a dialog is up.
            if (this.progressForm != null && !this.progressForm.IsDisposed)
            {
                if (!string.IsNullOrEmpty(info))
                {
                    this.progressForm.SetInfo(info);
                }
            }
        }

        /// <summary>
        /// ProgressFormOnCancel
        /// </summary>
        /// <remarks>
        /// 进度指示器上的取消按钮事件
        /// </remarks>
        private void ProgressFormOnCancel(object sender, EventArgs e)
        {
            // Cancel marks the action as canceled and asks the node actions to abort by command
            // type. This happens only when a controller is present. isBusy stays set until the
            // canceled action returns, so no new action starts before.
            ProgressForm progressForm = (ProgressForm)sender;
            if (this.DocumentModel.Controller != null)
            {
                IController controller = this.DocumentModel.Controller;
                try
                {
                    //  Abort the action
                    this.ProgressActionCanceled = true;
                    this.Actions.NodeFormActions.OnAbortAction(progressForm.CommandType, controller);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// ShowView
        /// </summary>
        /// <remarks>
        /// 显示窗口
        /// </remarks>
        public void ShowView(Type type, bool show)
        {
            // Each branch recreates its form when the form is null or disposed, which goes through
            // the property setter and so binds the new form. It then shows the form docked in
            // MainForm.DockPanelMain or removes it. ErttForm and PollForm are closed rather than
            // hidden; if closing disposes them, the next show builds new ones. A type with no
            // branch is ignored.
            if (type == typeof(AssociationsForm))
            {
                if (this.AssociationsForm == null || this.AssociationsForm.IsDisposed)
                {
                    this.AssociationsForm = new AssociationsForm();
                }
                if (show)
                {
                    this.AssociationsForm.Show(this.MainForm.DockPanelMain);
                }
                else
                {
                    this.AssociationsForm.Hide();
                }
            }
            else if (type == typeof(CommandClassForm))
            {
                if (this.CommandClassForm == null || this.CommandClassForm.IsDisposed)
                {
                    this.CommandClassForm = new CommandClassForm();
                    // The float pane of a newly created command class form is given a 1000 by 1000
                    // minimum size before it is first shown, if it has one (a new form has none).
                    if (this.CommandClassForm.FloatPane != null) this.CommandClassForm.FloatPane.MinimumSize = new Size(1000, 1000);
                }
                if (show)
                {
                    this.CommandClassForm.Show(this.MainForm.DockPanelMain);
                }
                else
                {
                    this.CommandClassForm.Hide();
                }
            }
            else if (type == typeof(ControllerForm))
            {
                if (this.ControllerForm == null || this.ControllerForm.IsDisposed)
                {
                    this.ControllerForm = new ControllerForm();
                }
                if (show)
                {
                    this.ControllerForm.Show(this.MainForm.DockPanelMain);
                }
                else
                {
                    this.ControllerForm.Hide();
                }
            }
            else if (type == typeof(NodeForm))
            {
                if (this.NodeForm == null || this.NodeForm.IsDisposed)
                {
                    this.NodeForm = new NodeForm();
                }
                if (show)
                {
                    this.NodeForm.Show(this.MainForm.DockPanelMain);
                }
                else
                {
                    this.NodeForm.Hide();
                }
            }
            else if (type == typeof(SetupRouteForm))
            {
                if (this.SetupRouteForm == null || this.SetupRouteForm.IsDisposed)
                {
                    this.SetupRouteForm = new SetupRouteForm();
                }
                if (show)
                {
                    this.SetupRouteForm.Show(this.MainForm.DockPanelMain);
                }
                else
                {
                    this.SetupRouteForm.Hide();
                }
            }
            else if (type == typeof(LogForm))
            {
                if (this.LogForm == null || this.LogForm.IsDisposed)
                {
                    this.LogForm = new LogForm();
                }
                if (show)
                {
                    this.LogForm.Show(this.MainForm.DockPanelMain);
                }
                else
                {
                    this.LogForm.Hide();
                }
            }
            else if (type == typeof(ErttForm))
            {
                if (this.ErttForm == null || this.ErttForm.IsDisposed)
                {
                    this.ErttForm = new ErttForm();
                }
                if (show)
                {
                    this.ErttForm.Show(this.MainForm.DockPanelMain);
                }
                else
                {
                    this.ErttForm.Close();
                }
            }
            else if (type == typeof(PollForm))
            {
                if (this.PollForm == null || this.PollForm.IsDisposed)
                {
                    this.PollForm = new PollForm();
                }
                if (show)
                {
                    this.PollForm.Show(this.MainForm.DockPanelMain);
                }
                else
                {
                    this.PollForm.Close();
                }
            }
            else if (type == typeof(RoutingTableForm))
            {
                if (this.RoutingTableForm == null || this.RoutingTableForm.IsDisposed)
                {
                    this.RoutingTableForm = new RoutingTableForm();
                }
                if (show)
                {
                    this.RoutingTableForm.Show(this.MainForm.DockPanelMain);
                }
                else
                {
                    this.RoutingTableForm.Hide();
                }
            }

            // A separate if rather than else if. Since the tested types all differ, at most one
            // branch runs either way.
            if (type == typeof(FirmwareUpdateForm))
            {
                if (this.FirmwareUpdateForm == null || this.FirmwareUpdateForm.IsDisposed)
                {
                    this.FirmwareUpdateForm = new FirmwareUpdateForm();
                }
                if (show)
                {
                    this.FirmwareUpdateForm.Show(this.MainForm.DockPanelMain);
                }
                else
                {
                    this.FirmwareUpdateForm.Hide();
                }
            }
        }

        /// <summary>
        /// Message Box
        /// </summary>
        public void ShowMessage(string message, bool isError)
        {
            // The message box is marshalled through _parentForm, or through MainForm (with no
            // owner) if no host form was given. It also ends the progress dialog, if one exists,
            // first so the message is not covered by it; ending it by its DialogResult, not by
            // hiding it, gives back the windows it disabled under Mono too.
            (_parentForm ?? this.MainForm).BeginInvoke(new EventHandler((object x, EventArgs e) =>
            {
                if (this.progressForm != null) this.progressForm.DialogResult = DialogResult.Cancel;
                // Errors get the Warning icon and other messages the Information icon. The title
                // comes from AboutBox.AssemblyProduct.
                MessageBox.Show(_parentForm, message, AboutBox.AssemblyProduct, MessageBoxButtons.OK, isError ? MessageBoxIcon.Warning : MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            }));
        }

        #region Queue

        /// <summary>
        /// 临时发送帧的FIFO队列
        /// </summary>
        public Dictionary<byte, Queue<QueueAction>> FramesToSend
        {
            get
            {
                // Returns the same dictionary the worker reads. AddQueueCommand and the worker
                // touch it only while holding awakeNodesListLocker.
                return this.mFramesToSend;
            }
        }

        /// <remarks>
        /// 添加待发送关闭队列命令
        /// </remarks>
        public void AddQueueCommand(byte nodeId, QueueAction action)
        {
            // Appends to the node's FIFO and creates the queue on first use, under
            // awakeNodesListLocker, the lock that the worker thread holds while it reads and
            // dequeues FramesToSend.
            Queue<QueueAction> queue = null;
            lock (this.awakeNodesListLocker)
            {
                if (this.FramesToSend.ContainsKey(nodeId))
                {

                    queue = this.FramesToSend[nodeId];
                }
                else
                {
                    // The first action for a node creates its queue. The action waits there until
                    // ExecuteQueueCommand marks that node awake.
                    queue = new Queue<QueueAction>();

                }

                queue.Enqueue(action);
                // Storing the queue back matters only for a new queue. For an existing one it
                // writes the same reference again.
                this.FramesToSend[nodeId] = queue;
            }
            // The label shows this node's queue length, not the total over all nodes. It is set on
            // the calling thread after the lock is released.
            this.MainForm.LabelCommandQueue = queue.Count.ToString();
        }
        /// <remarks>
        /// Remove current sending queue command
        /// </remarks>
        public void RemoveQueueCommand(byte nodeId)
        {
            // Drops the oldest action of the node's queue and shows the remaining count.
            // Queue.Dequeue throws InvalidOperationException on an empty queue, so the node's
            // queue must hold at least one action.
            if (this.FramesToSend.ContainsKey(nodeId))
            {
                Queue<QueueAction> queue = this.FramesToSend[nodeId];
                queue.Dequeue();
                this.MainForm.LabelCommandQueue = queue.Count.ToString();
            }
        }

        /// <remarks>
        /// Remove All queue
        /// </remarks>
        public void ClearQueueCommands()
        {
            // 直接清空队列没有Action直接发送的RemoveQueueCommand不对
            this.FramesToSend.Clear();
        }

        #endregion
    }

}
