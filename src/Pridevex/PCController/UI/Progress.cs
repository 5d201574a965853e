using System;

namespace Pridevex.PCController.UI
{
    /// <summary>
    /// The no-dialog twin of ProgressForm: Go runs ProgressDelegate at once on the calling thread.
    /// </summary>
    public class Progress
    {
        public Delegate ProgressDelegate { get; set; }
        public object[] ProgressDelegateParameters { get; set; }
        public bool CanCancel { get; set; }
        public byte CommandType { get; set; }

        public void Go()
        {
            // As in ProgressForm, a delegate given no parameters gets two null arguments.
            if (ProgressDelegate != null)
                ProgressDelegate.DynamicInvoke(ProgressDelegateParameters ?? new object[2]);
        }
    }
}
