/*
 * Tests the module started the way a home-center host starts it: a host form of its own becomes
 * its parent, and the home-center entry points on MainForm are then called directly. Hosted sets
 * up each run, with a fresh simulated stick loaded from ZWaveStick.xml, reset settings and an
 * optional connection, and afterwards clears the static parent fields of ControllerManager. Modal
 * dialogs are answered by Ui.When handlers, and each handler can register the handler for the next
 * dialog before it presses the button that opens it. Results are read from the simulated stick's
 * nodes (levels, configuration bytes, associations) and from the device catalogue deviceDB.xml.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Forms;
using BraraNix.ZWave.DeviceDB;
using Pridevex.PCController.Controllers;
using Pridevex.PCController.Properties;
using Pridevex.PCController.UI;
using Pridevex.ZWave.Stick;
using Xunit;

namespace PCController.Tests
{
    public class HomeCenterTests
    {
        /// <summary>
        /// Runs test on the module started by a form of its own (as a home-center host does), connected unless told
        /// otherwise, with the message boxes answered and their captions kept; then drops the host.
        /// </summary>
        private static void Hosted(Action<Form, ControllerManager, List<string>> test, bool connect = true)
        {
            Form host = new Form();
            Ui.Record();
            try
            {
                Ui.Pump(0);
                // Each run loads the stick again from its file, so nodes, levels and configuration
                // changed by another test are not carried over.
                ZWaveStick.Current = ZWaveStick.Load(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZWaveStick.xml"));
                Settings.Default.Reset();
                host.Show();
                ControllerManager manager = new ControllerManager();
                Ui.Retire(manager);
                // The same host form is given as both parent form and parent main form; the
                // finally block clears both static fields.
                manager.Start(host, host, new string[0]);
                // Pumping lets the start-up finish before connecting or before the test runs.
                Ui.Pump(300);
                if (connect)
                    Ui.Connect(manager);
                // The message box captions that Ui records are what the tests receive as messages.
                test(host, manager, Ui.Captions);
            }
            finally
            {
                // These fields are static, so they are cleared even when the test fails; otherwise
                // the next test would start with a disposed parent.
                ControllerManager._parentForm = null;
                ControllerManager._parentMainForm = null;
                host.Dispose();
            }
        }

        private static T C<T>(Form form, string name) where T : Control
        {
            // The search is recursive and takes the first match; a missing name throws instead of
            // returning null.
            return (T)form.Controls.Find(name, true)[0];
        }

        private static ToolStripMenuItem Menu(MainForm main, string name)
        {
            // The variable is assigned null first, so the lambda can call itself for each item's
            // drop-down items.
            Func<ToolStripItemCollection, IEnumerable<ToolStripMenuItem>> all = null;
            all = items => items.OfType<ToolStripMenuItem>().SelectMany(i => new[] { i }.Concat(all(i.DropDownItems)));
            // Exactly one item in the whole menu tree must have the name, or Single throws.
            return all(main.MenuMain.Items).Single(i => i.Name == name);
        }

        /// <summary>Picks a model in AddDeviceForm and presses Next; settings then answers DeviceSettingForm.</summary>
        private static void Pick(string type, string sn, Action<DeviceSettingForm> settings, List<string> types = null, List<string> models = null)
        {
            // The handler must be in place before the call that opens AddDeviceForm.
            Ui.When<AddDeviceForm>(form =>
            {
                ListBox typeList = C<ListBox>(form, "listType");
                // When lists are passed, the offered types and models are copied out for the test
                // to check.
                if (types != null) types.AddRange(typeList.Items.Cast<string>());
                typeList.SelectedItem = type;
                ListView list = C<ListView>(form, "listView1");
                if (models != null) models.AddRange(list.Items.Cast<ListViewItem>().Select(i => i.Text));
                list.Items.Cast<ListViewItem>().First(i => i.Text == sn).Selected = true;
                // The settings handler is registered before Next is pressed, because Next opens
                // DeviceSettingForm.
                Ui.When<DeviceSettingForm>(settings);
                C<Button>(form, "button2").PerformClick();
            });
        }

        /// <summary>Answers the step dialog T count times with OK, keeping the step labels.</summary>
        private static void Steps<T>(List<string> steps, int count) where T : Form
        {
            Ui.When<T>(d =>
            {
                steps.Add(d.Controls["label2"].Text);
                if (steps.Count < count) Steps<T>(steps, count);
                d.AcceptButton.PerformClick();
            });
        }

        [Fact]
        public void AddDeviceOpensTheCatalogueDialogsAndReturnsNullOnCancelOrWithoutController()
        {
            Hosted((host, manager, messages) =>
            {
                MainForm main = manager.MainForm;
                // Hosted was told not to connect, so with no controller the call returns null
                // without showing the catalogue.
                Assert.Null(main.HomeCenterAddDevice(host, main.LivingDevices));
                Ui.Connect(manager);

                List<string> types = new List<string>(), models = new List<string>(), shown = null;
                int[] limits = null;
                Pick("SENSOR", "ZE-ST8150", settings =>
                {
                    // Only the sliders that the chosen model uses are visible; the test records
                    // which ones are shown.
                    shown = new[] { "trTime", "trLux", "trTemp", "trHumid", "trTrigger", "trPowerMonitor" }.Where(n => C<Control>(settings, n).Visible).ToList();
                    limits = new[] { C<TrackBar>(settings, "trTime").Maximum, C<TrackBar>(settings, "trTime").Value, C<TrackBar>(settings, "trLux").Maximum, C<TrackBar>(settings, "trLux").Value };
                    // Cancelling the settings returns to AddDeviceForm, whose Cancel is answered
                    // here, so the whole call returns null.
                    Ui.When<AddDeviceForm>(form => C<Button>(form, "button1").PerformClick());
                    C<Button>(settings, "button1").PerformClick();
                }, types, models);
                Assert.Null(main.HomeCenterAddDevice(host, main.LivingDevices));
                Assert.Equal(new[] { "SENSOR", "SWITCH", "SWITCH_WITH_SENSOR", "MULTI_SWITCH", "SIREN" }, types);
                Assert.Equal(new[] { "ZE-SM1030", "ZE-SP8140", "ZE-ST8140", "ZE-ST8150" }, models);
                Assert.Equal(new[] { "trTime", "trLux" }, shown);
                // The time slider goes up to 1439 and starts at 60; the lux slider goes up to 1000
                // and starts at 100.
                Assert.Equal(new[] { 1439, 60, 1000, 100 }, limits);

                List<string> steps = new List<string>();
                Pick("SENSOR", "ZE-ST8150", settings =>
                {
                    C<TextBox>(settings, "txtLocation").Text = "Garden";
                    C<NumericUpDown>(settings, "UdGroup").Value = 3;
                    C<TrackBar>(settings, "trLux").Value = 400;
                    C<Button>(settings, "button2").PerformClick();
                });
                // This model shows its step dialog twice, "1/2" and "2/2".
                Steps<BraraNixST815>(steps, 2);
                ZDevice model = (ZDevice)main.HomeCenterAddDevice(host, main.LivingDevices).Values.Cast<object>().Single();
                Assert.Equal(new[] { "1/2", "2/2" }, steps);
                // The lux value 400 ends up in parameter detail 6, and the added node gets id 5.
                Assert.Equal(new object[] { "ZE-ST8150", "Garden", "3", 400, 5 }, new object[] { model.Name, model.Location, model.Group, model.Parameter._ParameterDetail[6].value, model.NodeId });
            }, false);
        }

        [Fact]
        public void AddDeviceAddsTheNodeAndSendsTheModelsGroupAndConfiguration()
        {
            Hosted((host, manager, messages) =>
            {
                MainForm main = manager.MainForm;
                List<string> steps = new List<string>();
                Pick("SENSOR", "ZE-ST8140", settings =>
                {
                    C<TextBox>(settings, "txtName").Text = "Hall";
                    C<TrackBar>(settings, "trTime").Value = 300;
                    C<TrackBar>(settings, "trTemp").Value = 3;
                    C<TrackBar>(settings, "trHumid").Value = 10;
                    C<Button>(settings, "button2").PerformClick();
                });
                // This model needs three step dialogs.
                Steps<BraraNixST814>(steps, 3);
                ListDictionary result = main.HomeCenterAddDevice(host, main.LivingDevices);
                Assert.Equal(new[] { "1/3", "2/3", "3/3" }, steps);
                // The result maps the new node's info to the configured catalogue model.
                LivingNodeInfo info = (LivingNodeInfo)result.Keys.Cast<object>().Single();
                Assert.Equal("Hall", ((ZDevice)result[info]).Name);
                Assert.Equal(5, info.id);
                Assert.Contains(manager.DocumentModel.Devices, d => d.Id == 5);
                StickNode node = ZWaveStick.Current.Node(5);
                Assert.Equal(new byte[] { 1 }, node.Associations[1]);
                // A time of 300 is sent as the two big-endian bytes 0x01 0x2C.
                Assert.Equal(new byte[] { 0x01, 0x2C }, node.Config[6]);
                Assert.Equal(new byte[] { 3 }, node.Config[7]);
                Assert.Equal(new byte[] { 10 }, node.Config[8]);
                // Apart from the product caption, three "Update Network" boxes and one "Add Group"
                // box are shown, in that order.
                Assert.Equal(new[] { "Update Network", "Update Network", "Update Network", "Add Group" }, messages.Where(m => m != AboutBox.AssemblyProduct));
            });
        }

        [Fact]
        public void HomeCenterCallsSwitchQueryRemoveAndSetTheController()
        {
            Hosted((host, manager, messages) =>
            {
                MainForm main = manager.MainForm;
                ZWaveStick stick = ZWaveStick.Current;
                Pridevex.ZWave.Devices.IDeviceInfo device = manager.DocumentModel.Devices.First(d => d.Id == 2);
                main.HomeCenterSetNodeOnOff(true, 2);
                Ui.Pump(300);
                Assert.Equal(0xFF, stick.Node(2).Level);
                // File names sort in creation order here, so the last one is taken as the current
                // trace.
                string trace = System.IO.Directory.GetFiles("LogFiles", "*.txt").OrderBy(f => f).Last();
                Assert.Contains("SendBasicSetOnOff:2", System.IO.File.ReadAllText(trace));
                main.HomeCenterSetListeningNodeValue(device, 0x63);
                Ui.Pump(300);
                Assert.Equal(0x63, stick.Node(2).Level);
                Assert.Equal(2, manager.DocumentModel.CurrentDevice.Id);
                // Counts the logged rows that end with this byte sequence, so duplicate logging
                // can be detected.
                Func<int> answers = () => manager.LogForm.logViewControl.DataTable.Rows.Cast<System.Data.DataRow>().Count(r => ((string)r["ParameterString"]).EndsWith("02 03 20 03 63"));
                Menu(main, "getListeningStatusToolStripMenuItem").PerformClick();
                Assert.True(Ui.Pump(2000, () => answers() == 1));

                // The host starting the module again keeps its one controller and log: the next answer is logged once.
                manager.Start(host, host, new string[0]);
                Ui.Pump(300);
                Ui.Connect(manager);
                main.HomeCenterGetListeningNodeStatus(manager.DocumentModel.Devices.First(d => d.Id == 2));
                Assert.True(Ui.Pump(2000, () => answers() == 2));
                Ui.Pump(500);
                Assert.Equal(2, answers());

                main.SetDeviceNegiborhood(2);
                // The neighbourhood call is seen to finish through a message box with the product
                // caption.
                Assert.True(Ui.Pump(1000, () => messages.Contains(AboutBox.AssemblyProduct)));
                // With nodes 3 and 4 set to be excluded, the home-center call returns 3; after the
                // Remove menu both nodes are gone from the stick and from the device list.
                stick.Excluding = new List<byte> { 3, 4 };
                Assert.Equal(3, main.HomeCenterRemoveNode());
                Menu(main, "removeToolStripMenuItem").PerformClick();
                Assert.True(stick.Node(3) == null && stick.Node(4) == null);
                Assert.DoesNotContain(manager.DocumentModel.Devices, d => d.Id == 3 || d.Id == 4);

                // SUC sets the controller (node 1) as SUC without SIS, SIS turns SIS on, and None
                // clears the SUC id.
                Menu(main, "sUCToolStripMenuItem").PerformClick();
                Assert.True(stick.SucNodeId == 1 && !stick.SucIsSis);
                Menu(main, "sISToolStripMenuItem").PerformClick();
                Assert.True(stick.SucNodeId == 1 && stick.SucIsSis);
                Menu(main, "noneToolStripMenuItem").PerformClick();
                Assert.Equal(0, stick.SucNodeId);
                Menu(main, "saveToolStripMenuItem").PerformClick();
                // The storage is cleared between Save and Load, so a non-null value afterwards
                // must come from Load.
                manager.DocumentModel.ExternalCommandClassesStorage = null;
                Menu(main, "loadToolStripMenuItem").PerformClick();
                Assert.NotNull(manager.DocumentModel.ExternalCommandClassesStorage);
                // The old home id is cloned, so the comparison still holds if Reset changes the
                // same array in place.
                byte[] homeId = (byte[])stick.HomeId.Clone();
                Menu(main, "resetToolStripMenuItem").PerformClick();
                Assert.NotEqual(homeId, stick.HomeId);
                // After Reset only the controller, node 1, is left, and the device list follows a
                // moment later.
                Assert.Equal(new byte[] { 1 }, stick.Nodes.Keys);
                Assert.True(Ui.Pump(1000, () => manager.DocumentModel.Devices.Count == 1));
            });
        }

        [Fact]
        public void SendersBuildBigEndianConfigurationValuesAndMultiChannelFrames()
        {
            Hosted((host, manager, messages) =>
            {
                MainForm main = manager.MainForm;
                StickNode node2 = ZWaveStick.Current.Node(2), node4 = ZWaveStick.Current.Node(4);
                // The value is written big-endian in the given number of bytes: 200 in one byte is
                // C8, 1030 in two bytes is 04 06, and 305419896 in four bytes is 12 34 56 78.
                main.SetDevicConfig(2, "3", "1", "200");
                main.SetDevicConfig(2, "4", "2", "1030");
                main.SetDevicConfig(2, "5", "4", "305419896");
                Assert.Equal(new byte[] { 0xC8 }, node2.Config[3]);
                Assert.Equal(new byte[] { 0x04, 0x06 }, node2.Config[4]);
                Assert.Equal(new byte[] { 0x12, 0x34, 0x56, 0x78 }, node2.Config[5]);

                // After this call node 4's two endpoints read 00 and FF; the next call changes
                // only the first endpoint, to 01.
                main.HomeCenterSet2SwitchValue(4, false, 0xFF);
                Ui.Pump(300);
                Assert.Equal(new byte[] { 0x00, 0xFF }, node4.EndPoints.Select(e => e.Level));
                main.HomeCenterSet3SwitchValue(4, 1, 0x01);
                Ui.Pump(300);
                Assert.Equal(new byte[] { 0x01, 0xFF }, node4.EndPoints.Select(e => e.Level));

                // Called with empty strings, these two calls add node 1 to group 2 of node 4 and
                // add endpoint associations to node 1 in groups 1 and 2.
                main.SetMultiSwitchReturnConfig(4, "", "", "");
                main.SetMultiSwitchReturnConfig_V2(4, "", "", "");
                Assert.Equal(new byte[] { 1 }, node4.Associations[2]);
                Assert.Equal(new byte[] { 1, 1 }, node4.EndPointAssociations[2].Single());
                Assert.Equal(new byte[] { 1, 1 }, node4.EndPointAssociations[1].Single());
            });
        }

        [Fact]
        public void DeviceSettingFormWritesThePerModelValuesBackOnOk()
        {
            LivingDevice catalogue = new LivingDevice(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BraraNix", "deviceDB.xml"));
            ZDevice[] devices = catalogue.LivingDevices.LivingZDevice;
            // ZM-7261 is built here with nine empty parameter details instead of being read from
            // the catalogue.
            ZDevice zm = new ZDevice { SN = "ZM-7261", MainType = MainTypes.SENSOR, Parameter = new DeviceParameter { _ParameterDetail = Enumerable.Range(0, 9).Select(i => new ParameterDetail()).ToArray() } };
            // Each case holds a model, the sliders to set, the values to set, the parameter
            // indexes to read, and the values expected there. These can differ from the slider
            // values: for example, humidity 3 becomes 5, lux 10 becomes 30, and ZM-7261's time 3
            // becomes 180.
            var cases = new[]
            {
                Tuple.Create(devices.First(d => d.SN == "ZE-ST8140"), new[] { "trTime", "trTemp", "trHumid" }, new[] { 90, 4, 3 }, new[] { 6, 7, 8 }, new[] { 90, 4, 5 }),
                Tuple.Create(devices.First(d => d.SN == "ZE-ST8150"), new[] { "trTime", "trLux" }, new[] { 0, 10 }, new[] { 5, 6 }, new[] { 0, 30 }),
                Tuple.Create(devices.First(d => d.SN == "ZE-SP8140"), new[] { "trTrigger", "trOn2Off" }, new[] { 45, 600 }, new[] { 4, 6 }, new[] { 45, 600 }),
                Tuple.Create(devices.First(d => d.SN == "DSB28XXX"), new[] { "trPowerMonitor" }, new[] { 7200 }, new[] { 8 }, new[] { 7200 }),
                Tuple.Create(zm, new[] { "trTime" }, new[] { 3 }, new[] { 1 }, new[] { 180 }),
            };
            foreach (var c in cases)
            {
                DeviceSettingForm form = new DeviceSettingForm(catalogue, c.Item1);
                form.Show();
                for (int i = 0; i < c.Item2.Length; i++)
                    C<TrackBar>(form, c.Item2[i]).Value = c.Item3[i];
                C<TextBox>(form, "txtName").Text = "N";
                // OK must close the form with DialogResult.OK and write the name and the values
                // into SelZDeviceItem.
                C<Button>(form, "button2").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal(c.Item5, c.Item4.Select(i => form.SelZDeviceItem.Parameter._ParameterDetail[i].value));
                Assert.Equal("N", form.SelZDeviceItem.Name);
                form.Dispose();
            }
            // Opened again and confirmed untouched, the sliders show the stored values and OK keeps them.
            foreach (var c in cases.Take(4))
            {
                // Only the four catalogue models are opened again; the hand-built ZM-7261 is left
                // out.
                DeviceSettingForm form = new DeviceSettingForm(catalogue, c.Item1);
                form.Show();
                Assert.Equal(c.Item5, c.Item2.Select(n => C<TrackBar>(form, n).Value));
                C<Button>(form, "button2").PerformClick();
                // The values are read from the catalogue's own model object, which shows that OK
                // writes into the object passed to the form.
                Assert.Equal(c.Item5, c.Item4.Select(i => c.Item1.Parameter._ParameterDetail[i].value));
                form.Dispose();
            }
        }
    }
}
