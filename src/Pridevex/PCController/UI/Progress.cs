using System;

namespace Pridevex.PCController.UI
{
    /// <summary>
    /// The no-dialog twin of ProgressForm: Go runs ProgressDelegate at once on the calling thread.
    /// Read Result and ProgressException after it.
    /// </summary>
    public class Progress
    {
        public Delegate ProgressDelegate { get; set; }
        public object[] ProgressDelegateParameters { get; set; }
        public bool CanCancel { get; set; }
        public byte CommandType { get; set; }
        public object Result { get; set; }
        public Exception ProgressException { get; set; }

        public void Go()
        {
            // As in ProgressForm, a delegate given no parameters gets two null arguments, and a
            // failure is kept (the inner one of DynamicInvoke's wrapper) instead of thrown.
            if (ProgressDelegate != null)
            {
                try
                {
                    Result = ProgressDelegate.DynamicInvoke(ProgressDelegateParameters ?? new object[2]);
                }
                catch (Exception ex)
                {
                    ProgressException = ex.InnerException ?? ex;
                }
            }
        }
    }
}
