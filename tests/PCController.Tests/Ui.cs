using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Pridevex.PCController.Controllers;
using Pridevex.PCController.Properties;
using Pridevex.PCController.UI;
using Pridevex.ZWave.Stick;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PCController.Tests
{
    /// <summary>
    /// Drives the program's own windows: starts it as Program.Main joins it, answers its modal dialogs and
    /// message boxes from a timer, and pumps the message loop while waiting.
    /// </summary>
    public static class Ui
    {
        /// <summary>The text of the last message box that Ui answered.</summary>
        public static string LastMessage;

        /// <summary>Texts and captions of the message boxes answered since the last Record (or Start).</summary>
        public static readonly System.Collections.Generic.List<string> Messages = new System.Collections.Generic.List<string>();
        public static readonly System.Collections.Generic.List<string> Captions = new System.Collections.Generic.List<string>();

        /// <summary>The button that answers the message boxes ("Cancel", "Yes", ...); null closes them.</summary>
        public static string Answer;

        private static Timer messageTimer;

        /// <summary>The program the last test started; the next start closes it.</summary>
        private static ControllerManager last;

        /// <summary>
        /// The program reads its catalogue beside the executable, which under the test host is the host's
        /// folder, and its other files from the current folder: both are given the program's own files.
        /// </summary>
        static Ui()
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            Environment.CurrentDirectory = baseDir;
            string catalogue = System.IO.Path.Combine(Application.StartupPath, "BraraNix");
            System.IO.Directory.CreateDirectory(catalogue);
            System.IO.File.Copy(System.IO.Path.Combine(baseDir, "BraraNix", "deviceDB.xml"), System.IO.Path.Combine(catalogue, "deviceDB.xml"), true);
        }

        /// <summary>
        /// Starts the program on the shipped network (or the given one) as the module start does and shows
        /// the main window, which loads the layout and looks for a controller.
        /// </summary>
        public static ControllerManager Start(string networkXml = null)
        {
            ControllerManager manager = new ControllerManager();
            Retire(manager);
            ZWaveStick.Current = networkXml == null ? ZWaveStick.Load(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZWaveStick.xml")) : ZWaveStick.Parse(networkXml);
            Settings.Default.Reset();
            ControllerManager._parentForm = null;
            ControllerManager._parentMainForm = null;
            Record();
            manager.ModuleStart(new string[0]);
            manager.MainForm.Show();
            Pump(300);
            return manager;
        }

        /// <summary>
        /// Hides the main window of the program the last test started (closing it does that), so that its views are no
        /// longer drawn, and keeps the next one.
        /// </summary>
        public static void Retire(ControllerManager next)
        {
            if (last != null && last.MainForm != null && !last.MainForm.IsDisposed)
                last.MainForm.Close();
            last = next;
        }

        /// <summary>Connects through Settings: picks the interface whose text holds port, then OK.</summary>
        public static void Connect(ControllerManager manager, string port = "COM3")
        {
            When<SettingsForm>(form =>
            {
                form.InterfacesListBox.SelectedIndex = Enumerable.Range(0, form.InterfacesListBox.Items.Count).First(i => form.InterfacesListBox.Items[i].ToString().Contains(port));
                form.AcceptButton.PerformClick();
            });
            manager.Actions.MainFormActions.OnSettingsToolStripMenuItemClick(null, null);
            Pump(200);
        }

        /// <summary>Runs act on the first open form of type T as soon as one shows (a modal dialog).</summary>
        public static void When<T>(Action<T> act) where T : Form
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                timer.Stop();
                timer.Dispose();
                act(form);
            };
            timer.Start();
        }

        /// <summary>
        /// Answers every message box from now on, on this thread, and keeps its caption and text (Mono draws the
        /// text, so it is read from the box): with the button named by Answer, else by closing it.
        /// </summary>
        public static void Record()
        {
            if (messageTimer != null) messageTimer.Dispose();
            Messages.Clear();
            Captions.Clear();
            Answer = null;
            messageTimer = new Timer { Interval = 20 };
            messageTimer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
                {
                    System.Reflection.FieldInfo text = box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    Messages.Add(LastMessage = text == null ? box.Text : (string)text.GetValue(box));
                    Captions.Add(box.Text);
                    if (Answer == null) box.Close();
                    else box.Controls.OfType<Button>().First(b => b.Text == Answer).PerformClick();
                }
            };
            messageTimer.Start();
        }

        /// <summary>Waits until a message box holding text has shown.</summary>
        public static bool Shown(string text, int ms = 2000)
        {
            return Pump(ms, () => Messages.Any(m => m != null && m.Contains(text)));
        }

        /// <summary>Pumps the message loop for ms milliseconds, or until done holds.</summary>
        public static bool Pump(int ms, Func<bool> done = null)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                if (done != null && done()) return true;
                System.Threading.Thread.Sleep(10);
            }
            return done == null || done();
        }
    }
}
