/*
 * Holds the shared view state of a Z-Wave network for the forms. It keeps binding lists of
 * devices, pollable devices, associative devices and groups, plus route and topology collections.
 * Each list is paired with a CurrencyManager from the WinForms BindingContext, which supplies the
 * current selection. Route and topology changes are forwarded as DocumentModelStateChanged.
 * SetUpController attaches the active controller, wires its events to the ControllerManager's form
 * actions, and routes both of its stores' external storage requests into one in-memory byte array.
 */
using System;
using System.Windows.Forms;
using Pridevex.PCController.Controllers;
using Pridevex.ZWave.Logging;
using Pridevex.ZWave.Events;
using Pridevex.ZWave.Devices;
using Pridevex.ZWave.ZWaveHAL;
using Pridevex.ZWave.ZWaveHAL.Polling;
using System.Collections.Generic;

namespace Pridevex.PCController.Models
{
  public class DocumentModel
  {
    /// <summary>
    /// The context may be null. In that case every currency manager stays null, and reading any
    /// Current* property throws a NullReferenceException.
    /// </summary>
    public DocumentModel(BindingContext context, ControllerManager controllerManager)
    {
      // setup dependent managers
      _controllerManager = controllerManager;

      // setup devices manager
      mDevices = new ThreadedBindingList<IDeviceInfo>();

      // setup poll devices manager
      mPollDevices = new ThreadedBindingList<PollDeviceInfo>();

      // setup associative devices manager
      mAssociativeDevices = new ThreadedBindingList<IDeviceInfo>();

      // setup associative groups manager
      mAssociativeGroups = new ThreadedBindingList<AssociativeGroup>();

      // setup routes collection
      mRoutesCollection = new RoutesCollection();
      // The three route events and the topology change below all funnel into
      // OnDocumentModelStateChanged, so one DocumentModelStateChanged subscription observes every
      // one of them.
      mRoutesCollection.RouteCollectionChanged += OnDocumentModelStateChanged;
      mRoutesCollection.SelectedDestinationRouteChanged += OnDocumentModelStateChanged;
      mRoutesCollection.SelectedSourceRouteChanged += OnDocumentModelStateChanged;

      // setup topology map items collection
      mTopologyMapItemCollection = new TopologyMapItemCollection();
      mTopologyMapItemCollection.CollectionChanged += new EventHandler<Pridevex.Framework.NotifyCollectionChangedEventArgs>(OnDocumentModelStateChanged);

      // hook up devices binding list manager
      if (context != null)
      {
        mContext = context;
        // Indexing the context by a list returns its binding manager, which for a list is a
        // CurrencyManager. Its Position is the selected row, shared by all controls bound to that
        // list through this context.
        mDevicesCurrencyManager = (CurrencyManager)context[mDevices];
        mPollDevicesCurrencyManager = (CurrencyManager)context[mPollDevices];
        mAssociativeDevicesCurrencyManager = (CurrencyManager)context[mAssociativeDevices];
        mAssociativeGroupsCurrencyManager = (CurrencyManager)context[mAssociativeGroups];
      }
    }

    private BindingContext mContext;

    private ControllerManager _controllerManager;
    private ThreadedBindingList<IDeviceInfo> mDevices;
    private CurrencyManager mDevicesCurrencyManager;

    private ThreadedBindingList<PollDeviceInfo> mPollDevices;
    private CurrencyManager mPollDevicesCurrencyManager;

    private ThreadedBindingList<IDeviceInfo> mAssociativeDevices;
    private CurrencyManager mAssociativeDevicesCurrencyManager;
    private ThreadedBindingList<AssociativeGroup> mAssociativeGroups;
    private CurrencyManager mAssociativeGroupsCurrencyManager;

    private DataSourceStates mState;

    private RoutesCollection mRoutesCollection;

    private TopologyMapItemCollection mTopologyMapItemCollection;

    public event EventHandler<EventArgs> DocumentModelStateChanged;
    public event EventHandler<EventArgs> ControllerChanged;
    private void OnDocumentModelStateChanged(object sender, EventArgs e)
    {
      SetDocumentModelStateChanged();
    }

    /// <summary>
    /// Assigning a new list does not rebind DevicesCurrencyManager, which stays tied to the list
    /// the constructor used. The same holds for the other list setters.
    /// </summary>
    public ThreadedBindingList<IDeviceInfo> Devices 
    {
      get { return mDevices; }
      set { mDevices = value; }
    }
    public CurrencyManager DevicesCurrencyManager 
    { 
      get { return mDevicesCurrencyManager; }
    }
    public IDeviceInfo CurrentDevice 
    {
      get 
      { 
        // Position is -1 when the list is empty or nothing is selected. That case maps to null,
        // because reading Current there would throw.
        if(mDevicesCurrencyManager.Position != -1)
        {
          return (IDeviceInfo)mDevicesCurrencyManager.Current; 
        }
        else
        {
          return null;
        }
      }
    }

        public ThreadedBindingList<PollDeviceInfo> PollDevices
        {
            get { return mPollDevices; }
            set { mPollDevices = value; }
        }
        public CurrencyManager PollDevicesCurrencyManager
        {
            get { return mPollDevicesCurrencyManager; }
        }
        public PollDeviceInfo CurrentPollDevice
        {
            get
            {
                if (mPollDevicesCurrencyManager.Position != -1)
                {
                    return (PollDeviceInfo)mPollDevicesCurrencyManager.Current;
                }
                else
                {
                    return null;
                }
            }
        }

    public ThreadedBindingList<IDeviceInfo> AssociativeDevices
    {
      get { return mAssociativeDevices; }
      set { mAssociativeDevices = value; }
    }
    public CurrencyManager AssociativeDevicesCurrencyManager
    {
      get { return mAssociativeDevicesCurrencyManager; }
    }
    public IDeviceInfo CurrentAssociativeDevice
    {
      get
      {
        if (mAssociativeDevicesCurrencyManager.Position != -1)
        {
          return (IDeviceInfo)mAssociativeDevicesCurrencyManager.Current;
        }
        else
        {
          return null;
        }
      }
    }

    public ThreadedBindingList<AssociativeGroup> AssociativeGroups
    {
      get { return mAssociativeGroups; }
      set { mAssociativeGroups = value; }
    }
    public CurrencyManager AssociativeGroupsCurrencyManager
    {
      get { return mAssociativeGroupsCurrencyManager; }
    }
    public AssociativeGroup CurrentAssociativeGroup
    {
      get
      {
        if (mAssociativeGroupsCurrencyManager.Position != -1)
        {
          return (AssociativeGroup)mAssociativeGroupsCurrencyManager.Current;
        }
        else
        {
          return null;
        }
      }
    }

    /// <summary>
    /// Raises the event synchronously on the caller's thread and does nothing when there are no
    /// subscribers.
    /// </summary>
    public void SetDocumentModelStateChanged()
    {
      if (DocumentModelStateChanged != null) DocumentModelStateChanged(this, EventArgs.Empty);
    }
    
    public DataSourceStates State { get { return mState; } }

    private IController mController = null;

    /// <summary>
    /// Assigning here only stores the controller. SetUpController also wires its events and storage
    /// handlers.
    /// </summary>
    public IController Controller { get { return mController; } set { mController = value; } }

    /// <summary>
    /// Each handler is removed before it is added, so repeated calls with the same controller leave
    /// a single subscription. Passing null still raises ControllerChanged and the state change.
    /// </summary>
    public void SetUpController(IController value)
    {
      mController = value;
      if (mController != null)
      {
        mController.ControllerUpdated -= new ControllerUpdatedEventHandler(_controllerManager.Actions.ControllerFormActions.ControllerUpdated);
        mController.ControllerUpdated += new ControllerUpdatedEventHandler(_controllerManager.Actions.ControllerFormActions.ControllerUpdated);

        mController.NodeStatusChanged -= new NodeStatusChangedEventHandler(_controllerManager.Actions.NodeFormActions.OnControllerNodeStatusChanged);
        mController.NodeStatusChanged += new NodeStatusChangedEventHandler(_controllerManager.Actions.NodeFormActions.OnControllerNodeStatusChanged);
        
        mController.CommandClassesStore.GetExternalStorageBuffer -= new GetExternalStorageBufferEventHandler(CommandClassesStore_GetExternalStorageBuffer);
        mController.CommandClassesStore.GetExternalStorageBuffer += new GetExternalStorageBufferEventHandler(CommandClassesStore_GetExternalStorageBuffer);
        mController.CommandClassesStore.PutExternalStorageBuffer -= new PutExternalStorageBufferEventHandler(CommandClassesStore_PutExternalStorageBuffer);
        mController.CommandClassesStore.PutExternalStorageBuffer += new PutExternalStorageBufferEventHandler(CommandClassesStore_PutExternalStorageBuffer);

        // The role types store uses the same two handlers as the command classes store. Both
        // therefore read and write the single ExternalCommandClassesStorage array at whatever
        // offsets they request.
        mController.RoleTypesStore.GetExternalStorageBuffer -= new GetExternalStorageBufferEventHandler(CommandClassesStore_GetExternalStorageBuffer);
        mController.RoleTypesStore.GetExternalStorageBuffer += new GetExternalStorageBufferEventHandler(CommandClassesStore_GetExternalStorageBuffer);
        mController.RoleTypesStore.PutExternalStorageBuffer -= new PutExternalStorageBufferEventHandler(CommandClassesStore_PutExternalStorageBuffer);
        mController.RoleTypesStore.PutExternalStorageBuffer += new PutExternalStorageBufferEventHandler(CommandClassesStore_PutExternalStorageBuffer);
      }

      if (ControllerChanged != null) ControllerChanged(this, EventArgs.Empty);
      SetDocumentModelStateChanged();
    }

    /// <summary>
    /// Valid indexes run from 0 to 1999.
    /// </summary>
    public byte[] ExternalCommandClassesStorage = new byte[2000];
    /// <summary>
    /// Copies buffer[0..length-1] into storage starting at offset. For example, offset 100 and
    /// length 3 write storage[100..102]. If offset + length exceeds 2000, or buffer holds fewer
    /// than length bytes, an IndexOutOfRangeException is thrown after the earlier bytes were
    /// already written.
    /// </summary>
    private void CommandClassesStore_PutExternalStorageBuffer(UInt32 offset, byte[] buffer, UInt32 length)
    {
      for (UInt32 i = offset; i < offset + length; i++)
      {
        ExternalCommandClassesStorage[i] = buffer[i - offset];
      }
    }

    /// <summary>
    /// Returns a new array copied from storage at offset. Because length is a byte, one call
    /// returns at most 255 bytes. A length of 0 gives an empty array, and a read past index 1999
    /// throws.
    /// </summary>
    private byte[] CommandClassesStore_GetExternalStorageBuffer(UInt32 offset, byte length)
    {
      byte[] resultBuffer = new byte[length];
      for (UInt32 i = offset; i < offset + length; i++)
      {
        resultBuffer[i - offset] = ExternalCommandClassesStorage[i];
      }
      return resultBuffer;
    }

    public RoutesCollection RoutesCollection { get { return mRoutesCollection; } }

    /// <summary>
    /// The device is polled unless it is the controller itself, or it is non-listening with neither
    /// Security bit 0x20 nor 0x40 set. For example, a non-listening device with Security 0x20 is
    /// polled, and one with Security 0 is not. Controller must already be set, because its Id is
    /// read.
    /// </summary>
    public void AddDevice(IDeviceInfo device)
    {
      lock (mDevices)
      {
        mDevices.Add(device);
        if((device.Id != Controller.Id) 
              && (!(device.IsListening == false && (device.Security & 0x20) == 0) || (device.Security & 0x40) != 0))
        {
            mPollDevices.Add(new PollDeviceInfo(device));
        }
      }
    }
    /// <summary>
    /// If several entries share the id, each loop keeps its last match, so only that entry leaves
    /// each list. An unknown id changes nothing.
    /// </summary>
    public void RemoveDevice(byte deviceId)
    {
      lock (mDevices)
      {
        IDeviceInfo deviceToRemove = null;
        foreach (IDeviceInfo device in mDevices)
        {
          if (device.Id == deviceId)
          {
            deviceToRemove = device;
          }
        }

        if (deviceToRemove != null)
        {
          mDevices.Remove(deviceToRemove);
        }

        PollDeviceInfo pollDeviceToRemove = null;
        foreach (PollDeviceInfo pollDevice in mPollDevices)
        {
          if (pollDevice.Id == deviceId)
          {
            pollDeviceToRemove = pollDevice;
          }
        }

        if (pollDeviceToRemove != null)
        {
          mPollDevices.Remove(pollDeviceToRemove);
        }


      }
    }

    /// <summary>
    /// Edits AssociativeDevices but takes the same lock as AddDevice and RemoveDevice, the Devices
    /// list. It removes only the last match, as RemoveDevice does.
    /// </summary>
    public void RemoveAssociativeDevice(byte deviceId)
    {
      lock (mDevices)
      {
        IDeviceInfo deviceToRemove = null;
        foreach (IDeviceInfo device in mAssociativeDevices)
        {
          if (device.Id == deviceId)
          {
            deviceToRemove = device;
          }
        }

        if (deviceToRemove != null)
        {
          mAssociativeDevices.Remove(deviceToRemove);
        }
      }
    }
    /// <summary>
    /// The group receives the constructor's context, which may be null.
    /// </summary>
    public AssociativeGroup CreateAssociativeGroup()
    {
      return new AssociativeGroup(mContext);
    }

    public TopologyMapItemCollection TopologyMapItemCollection
    {
      get { return mTopologyMapItemCollection; }
    }

    /// <summary>
    /// Returns the first match, or null if none is found. Unlike the add and remove methods, it
    /// takes no lock.
    /// </summary>
    public IDeviceInfo FindDeviceById(byte id)
    {
      IDeviceInfo deviceToFind = null;
      foreach (IDeviceInfo device in Devices)
      {
        if (device.Id == id)
        {
          deviceToFind = device;
          break;
        }
      }
      return deviceToFind;
    }
  }


}
