/*
 * Runs a repeated transmission test against a set of node ids on a background thread and keeps
 * per-node and overall counters. Start stores the settings, builds one TestRes per node and
 * launches DoWork; Pause, Resume and Stop steer the worker through two ManualResetEvents. DoWork
 * either hands the whole test to the module in one SendZWaveTest call and waits, or loops itself,
 * sending a BASIC_SET to each node in turn. The AddTestResult overloads update the same counters,
 * and locker guards the shared node list.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Pridevex.PCController.Controllers;
using Pridevex.ZWave.Actions;
using Pridevex.ZWave.Devices;
using Pridevex.ZWave.Enums;
using Pridevex.ZWave.ZWaveHAL;
using Pridevex.ZWave.ZWaveHAL.Operations;
using Pridevex.ZWave.ZWaveXml.Generated;

namespace Pridevex.PCController.Classes
{
  /// <summary>
  /// Per-node tally for one run: Counter counts send attempts, Errors counts failed ones, and
  /// LastState holds the outcome of the latest attempt, starting at STATE_UNKNOWN.
  /// </summary>
  public class TestRes
  {
    public byte Id;
    public ActionStates LastState;
    public int Errors;
    public int Counter;

    public TestRes(byte id)
    {
      Id = id;
      LastState = ActionStates.STATE_UNKNOWN;
      Errors = 0;
      Counter = 0;
    }
  }

  public class ErttManager
  {
    const byte MAX_NODES_COUNT = 232;
    private Thread workerThread;
    private bool isCancelled;
    private bool mIsRunning;
    private List<TestRes> mTestResults;
    private IController mController;
    private volatile int mBasicSetMode;
    private volatile TransmitOptions mTxOptions;
    private volatile int mTestIterationsCount;
    private volatile int mTxDelay;
    private volatile byte mTestCmd;
    private volatile int mTxPayloadLen;
    private volatile bool mIsTxControlledByModule;
    private volatile bool mIsStopOnError;
    private volatile int mPacketsSent;
    private volatile int mPacketSendSuccess;
    private volatile int mPacketUARTErrors;

    public int BasicSetMode { get { return mBasicSetMode; } set { mBasicSetMode = value; } }
    public TransmitOptions TxOptions { get { return mTxOptions; } set { mTxOptions = value; } }
    public int TestIterationsCount { get { return mTestIterationsCount; } set { mTestIterationsCount = value; } }
    public int TxDelay { get { return mTxDelay; } set { mTxDelay = value; } }
    public byte TestCmd { get { return mTestCmd; } set { mTestCmd = value; } }
    public int TxPayloadLen { get { return mTxPayloadLen; } set { mTxPayloadLen = value; } }
    public bool IsTxControlledByModule { get { return mIsTxControlledByModule; } set { mIsTxControlledByModule = value; } }
    public bool IsStopOnError { get { return mIsStopOnError; } set { mIsStopOnError = value; } }
    public int PacketsSent { get { return mPacketsSent; } }
    public int PacketSendSuccess { get { return mPacketSendSuccess; } }
    public int PacketUARTErrors { get { return mPacketUARTErrors; } }
    private ControllerManager mControllerManager;
    public bool IsRunning { get { return mIsRunning; } set { mIsRunning = value; } }
    public ControllerManager ControllerManager { get { return mControllerManager; } set { mControllerManager = value; } }
    private ExceptionManager mExceptionManager;
    public ExceptionManager ExceptionManager { get { return mExceptionManager; } set { mExceptionManager = value; } }

    /// <summary>
    /// signal gates each send in the worker loop (Start and Resume set it, Pause resets it);
    /// signalTest holds the module-controlled path and is set only by Stop.
    /// </summary>
    ManualResetEvent signal = new ManualResetEvent(false);
    ManualResetEvent signalTest = new ManualResetEvent(false);
    private object locker = new object();

    public ErttManager(ControllerManager controllerManager, ExceptionManager exceptionManager)
    {
      mControllerManager = controllerManager;
      ExceptionManager = exceptionManager;
    }

    /// <summary>
    /// Every call resets the overall counters and rebuilds the node list, even while a test runs; a
    /// new worker thread starts only when nothing is running.
    /// </summary>
    public void Start(IController controller, byte[] nodeIds, int basicSetMode, TransmitOptions txOptions, int testIterationsCount, bool isStopOnError, bool isTxControlledByModule, byte testCmd, int txDelay, int txPayloadLen)
    {
      mPacketsSent = 0;
      mPacketSendSuccess = 0;
      mPacketUARTErrors = 0;
      mController = controller;
      mTestResults = new List<TestRes>();
      lock (locker)
      {
        foreach (byte nodeId in nodeIds)
          mTestResults.Add(new TestRes(nodeId));
      }
      mBasicSetMode = basicSetMode;
      mTxOptions = txOptions;
      mTestIterationsCount = testIterationsCount;
      mIsStopOnError = isStopOnError;
      mIsTxControlledByModule = isTxControlledByModule;
      mTxDelay = txDelay;
      mTestCmd = testCmd;
      TxPayloadLen = txPayloadLen;

      if (!IsRunning)
      {
        isCancelled = false;
        // Set here as well as in DoWork, so a second Start or a Stop that comes before the
        // worker runs sees the test as running.
        IsRunning = true;
        workerThread = new Thread(DoWork);
        workerThread.IsBackground = true;
        workerThread.Start();
        signal.Set();
      }
    }

    public void Stop()
    {
      if (IsRunning)
      {
        // Both events are set so a worker blocked on signal or on signalTest wakes up and reaches
        // its end, which lets Join return.
        isCancelled = true;
        signal.Set();
        signalTest.Set();
        workerThread.Join();
      }
    }

    public void Pause()
    {
      // Only the worker loop waits on signal, so this holds the loop before its next send and has
      // no effect on a module-controlled test.
      signal.Reset();
    }

    public void Resume()
    {
      signal.Set();
    }

    public void RemoveNode(byte nodeId)
    {
      lock (locker)
      {
        // Walks backwards so RemoveAt does not shift an unvisited entry into the current slot;
        // every entry with this id is removed.
        for (int i = mTestResults.Count - 1; i >= 0; i--)
        {
          if (mTestResults[i].Id == nodeId)
            mTestResults.RemoveAt(i);
        }
      }
    }

    private void DoWork()
    {
      // Starting at int.MaxValue makes the first pass wrap at once, so cyclesCount becomes 1
      // before the first send and counts the round in progress.
      int index = int.MaxValue;
      TestRes currentTestRes = null;
      IsRunning = true;
      int cyclesCount = 0;
      
      // 232 / 8 is 29 with no remainder, so the mask has 29 bytes, one bit per possible node id.
      byte[] nodeMask = new byte[MAX_NODES_COUNT / 8 + (MAX_NODES_COUNT % 8 > 0 ? 1 : 0)];

      if (IsTxControlledByModule && mTestResults.Count > 0)
      {
        lock (locker)
        {
          foreach (TestRes testRes in mTestResults)
          {
            // Ids are 1-based: node 10 gives (10 - 1) >> 3 = 1 and (10 - 1) & 7 = 1, so bit 1 of
            // byte 1 is set.
            nodeMask[(testRes.Id - 1) >> 3] |= (byte)(1 << ((testRes.Id - 1) & 7));
          }
        }
        signalTest.Reset();
        try
        {
          mController.SendZWaveTest(TestCmd, (ushort)TxDelay, (byte)TxPayloadLen, (ushort)TestIterationsCount, TxOptions, (byte)nodeMask.Length, nodeMask);
        }
        catch (Exception ex)
        {
          ExceptionManager.RegisterException(ex);
        }
        // The module runs the test on its own, and this thread waits here until Stop sets
        // signalTest; DoWork records no results on this path.
        signalTest.WaitOne();
      }
      else
      {
        COMMAND_CLASS_BASIC.BASIC_SET cc = new COMMAND_CLASS_BASIC.BASIC_SET();

        while (!isCancelled)
        {
          signal.WaitOne();

          lock (locker)
          {
            if (mTestResults.Count == 0)
            {
              index = 0;
              currentTestRes = null;
            }
            else
            {
              if (index >= mTestResults.Count)
              {
                cyclesCount++;
                index = 0;
              }
              if (index < mTestResults.Count)
              {
                currentTestRes = mTestResults[index];
                index++;
              }
            }
          }
          // With 2 nodes and 3 iterations, six sends happen over cycles 1 to 3, and the wrap into
          // cycle 4 ends the test. An empty list or 0 iterations ends it before any send.
          if (currentTestRes == null || cyclesCount > mTestIterationsCount)
          {
            isCancelled = true;
            break;
          }

          // Mode 2 alternates per cycle: odd cycles, starting with the first, send 255 and even
          // cycles send 0. Any other mode keeps the value already in cc.
          if (BasicSetMode == 0) cc.value = 0;
          else if (BasicSetMode == 1) cc.value = 255;
          else if (BasicSetMode == 2) cc.value = (byte)(255 * (cyclesCount % 2));
          SendDataOperation sendDataOperation = new SendDataOperation(mControllerManager.LogManager, currentTestRes.Id, cc, TxOptions);
          sendDataOperation.TimeoutMs = 3000;
          ActionResult result = mControllerManager.CustomLoader.Instance.Execute(sendDataOperation);
          mPacketsSent++;
          currentTestRes.Counter++;
          currentTestRes.LastState = result.State;
          // Only TxStatus drives the counters. OK counts as a success. VERIFIED_FALSE adds a node
          // error and a PacketUARTErrors count but does not stop the test. Any other status adds a
          // node error and ends the test when IsStopOnError is set.
          if (sendDataOperation.TxStatus == TransmitStatuses.TRANSMIT_COMPLETE_OK)
          {
            mPacketSendSuccess++;
          }
          else if (sendDataOperation.TxStatus == TransmitStatuses.TRANSMIT_COMPLETE_VERIFIED_FALSE)
          {
            mPacketUARTErrors++;
            currentTestRes.Errors++;
          }
          else
          {
            currentTestRes.Errors++;
            if (IsStopOnError) isCancelled = true;
          }
        }
      }
      IsRunning = false;
    }

    /// <summary>
    /// Applies one round of results to every tracked node: each node counts as sent and successful,
    /// then each match in failedNodeIds undoes the success and marks a failure. With nodes 2, 5 and
    /// 7 and failedNodeIds {5}, PacketsSent grows by 3 and PacketSendSuccess by 2; null means every
    /// node succeeded.
    /// </summary>
    public void AddTestResult(byte[] failedNodeIds)
    {
      lock (locker)
      {
        foreach (TestRes testRes in mTestResults)
        {
          mPacketsSent++;
          mPacketSendSuccess++;
          testRes.Counter++;
          testRes.LastState = ActionStates.STATE_RX_RESPONSE;
          if (failedNodeIds != null)
          {
            foreach (byte failedNodeId in failedNodeIds)
            {
              if (failedNodeId == testRes.Id)
              {
                testRes.Errors++;
                testRes.LastState = ActionStates.STATE_FAIL;
                mPacketSendSuccess--;
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Unlike the loop in DoWork, VERIFIED_FALSE here adds a node error but leaves LastState and
    /// PacketUARTErrors unchanged.
    /// </summary>
    public void AddTestResult(byte nodeId, TransmitStatuses txState)
    {
      TestRes testRes = GetTestRes(nodeId);
      mPacketsSent++;
      testRes.Counter++;
      if (txState == TransmitStatuses.TRANSMIT_COMPLETE_OK)
      {
        testRes.LastState = ActionStates.STATE_RX_RESPONSE;
        mPacketSendSuccess++;
      }
      else if (txState == TransmitStatuses.TRANSMIT_COMPLETE_VERIFIED_FALSE)
      {
        testRes.Errors++;
      }
      else
      {
        testRes.LastState = ActionStates.STATE_FAIL;
        testRes.Errors++;
      }
    }
    
    /// <summary>
    /// Returns the first entry with this id. If none matches, it returns a new TestRes that is not
    /// added to the list, so changes made to it do not show in the results.
    /// </summary>
    public TestRes GetTestRes(byte nodeId)
    {
      TestRes res = new TestRes(nodeId);
      lock (locker)
      {
        foreach (TestRes testRes in mTestResults)
        {
          if (testRes.Id == nodeId)
          {
            res = testRes;
            break;
          }
        }
      }
      return res;
    }
  }
}
