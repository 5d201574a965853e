/*
 * Tests the firmware update paths by driving the real forms: an over-the-air update of node 2
 * through FirmwareUpdateForm, a local update of the controller from the main menu, and the packet
 * slicing in MainFormActions.GenerateOutput, which is reached by reflection. Helpers write
 * Intel-hex files to the temp folder, answer the file dialog from a polling timer, and select a
 * node in the grid. Results are checked on ZWaveStick.Current, the simulated stick whose node
 * images and running image the updates write into. The static
 * ControllerViewActions.FragmentIntervalMs is changed during the first test and set to 20 at its
 * end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Pridevex.PCController.Actions;
using Pridevex.PCController.Controllers;
using Pridevex.PCController.UI;
using Pridevex.ZWave.Devices;
using Pridevex.ZWave.Stick;
using Pridevex.ZWave.ZWaveHAL.Actions;
using Xunit;

namespace PCController.Tests
{
    public class FirmwareTests
    {
        /// <summary>One Intel-hex record line: count, address, type, data, two's-complement checksum.</summary>
        static string Record(int type, int address, params byte[] data)
        {
            // The bytes are the data length, the address high byte, the address low byte and the
            // record type. For example, Record(1, 0) gives 00 00 00 01 plus checksum FF, which is
            // ":00000001FF".
            List<byte> b = new List<byte> { (byte)data.Length, (byte)(address >> 8), (byte)address, (byte)type };
            b.AddRange(data);
            // The int sum is negated and truncated to a byte, so all bytes of the record, checksum
            // included, add up to zero modulo 256.
            b.Add((byte)-b.Sum(x => x));
            return ":" + string.Concat(b.Select(x => x.ToString("X2")));
        }

        static string WriteHex(params string[] records)
        {
            // A Guid in the name keeps the files of separate calls and tests from overwriting each
            // other.
            string path = Path.Combine(Path.GetTempPath(), "fw" + Guid.NewGuid().ToString("N") + ".hex");
            // An end-of-file record (type 1, no data) is always appended after the given records.
            File.WriteAllLines(path, records.Concat(new[] { Record(1, 0) }));
            return path;
        }

        /// <summary>Mono shows the file dialog as a form: types path into its file name box and presses Open
        /// (or Cancel when path is null).</summary>
        static void AnswerFileDialog(string path)
        {
            // A WinForms timer ticks on the UI thread, so it still runs inside the dialog's modal
            // loop once the Browse or menu click blocks. For that reason it must be started before
            // the click.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The dialog is found by its runtime type name among the visible open forms; until
                // it appears the tick does nothing and waits for the next 50 ms tick.
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "DialogForm");
                if (form == null) return;
                // The timer is disposed before answering, so the same dialog, or a later one, is
                // never answered twice.
                timer.Dispose();
                if (path == null) { ((Button)form.CancelButton).PerformClick(); return; }
                // The file name box is taken to be the first editable ComboBox of exactly that
                // type; derived combo types and drop-down-only lists are skipped.
                Controls(form).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle != ComboBoxStyle.DropDownList).Text = path;
                ((Button)form.AcceptButton).PerformClick();
            };
            timer.Start();
        }

        /// <summary>
        /// The control tree is flattened depth-first, with each parent listed before its children.
        /// </summary>
        static IEnumerable<Control> Controls(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Controls(x)));
        }

        static void SelectNode(ControllerManager manager, byte id)
        {
            DataGridView grid = manager.NodeForm.nodeGridViewControl.nodesGridView;
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().First(r => ((IDeviceInfo)r.DataBoundItem).Id == id).Cells[0];
            // Pumping gives the grid's selection change time to reach the document model before
            // the current device is checked.
            Ui.Pump(100);
            Assert.Equal(id, manager.DocumentModel.CurrentDevice.Id);
        }

        [Fact]
        public void FirmwareUpdateOverTheAirGetsMetaDataSendsTheImageAndCancels()
        {
            ControllerManager manager = Ui.Start();
            Ui.Connect(manager);
            Ui.Record();
            List<string> messages = Ui.Messages;
            SelectNode(manager, 2);
            manager.MainForm.FirmwareUpdateToolStripMenuItem.PerformClick();
            FirmwareUpdateForm form = manager.FirmwareUpdateForm;

            // Get asks node 2 for its metadata; the wait ends once the firmware id box is no
            // longer empty.
            form.GetButton.PerformClick();
            Assert.True(Ui.Pump(3000, () => form.FirmwareIdTextBox.Text != ""));
            Assert.Equal(new[] { "00 86", "00 10", "1D 0F", "01", "40", "00 11", "00 10" },
                new[] { form.ManufacturerIdTextBox.Text, form.FirmwareIdTextBox.Text, form.ChecksumTextBox.Text, form.NumOfTargetsTextBox.Text, form.MaxFragmentSizeTextBox.Text, form.FirmwareIdsTextBox.Text, form.FirmwareIdUpdateTextBox.Text });
            Assert.True(form.FwUpgradableCheckBox1.Checked);

            byte[] data = Enumerable.Range(0, 400).Select(i => (byte)(i * 7)).ToArray();
            // Twenty-five 16-byte records at addresses 0, 16, … 384 cover the 400 bytes exactly.
            string file = WriteHex(Enumerable.Range(0, 25).Select(i => Record(0, i * 16, data.Skip(i * 16).Take(16).ToArray())).ToArray());
            AnswerFileDialog(file);
            form.BrowseButton.PerformClick();
            // The expected checksum is a CRC-16 seeded with 0x1D0F over the data, as four hex
            // digits without a space.
            string crc = StickNode.Crc16(0x1D0F, data).ToString("X4");
            Assert.Equal(file, form.FileNameTextBox.Text);
            Assert.Equal(crc, form.ChecksumUpdateTextBox.Text);

            // The firmware id 00 12 is not one the node reports, so the first Update must be
            // refused.
            form.FirmwareIdUpdateTextBox.Text = "00 12";
            form.UpdateButton.PerformClick();
            Assert.True(Ui.Pump(3000, () => messages.Any(m => m.Contains("refused by Node 2: invalid combination"))), string.Join("|", messages));
            // Choosing the second target fills the update id from that target; target 0 is
            // selected again before the real transfers.
            form.FirmwareTargetsListBox.SelectedIndex = 1;
            Assert.Equal("00 11", form.FirmwareIdUpdateTextBox.Text);
            form.FirmwareTargetsListBox.SelectedIndex = 0;

            // Fragments are slowed to 300 ms so the cancel timer can see the first progress step
            // before the transfer finishes.
            ControllerViewActions.FragmentIntervalMs = 300;
            Timer cancel = new Timer { Interval = 5 };
            cancel.Tick += (s, e) => { if (form.FwuProgressBar.Value >= 1) { cancel.Dispose(); form.FwuCancelButton.PerformClick(); } };
            cancel.Start();
            // The refused attempt must re-enable Update before the next click.
            Assert.True(Ui.Pump(3000, () => form.UpdateButton.Enabled));
            form.UpdateButton.PerformClick();
            Assert.True(Ui.Pump(5000, () => messages.Any(m => m.Contains("canceled"))), string.Join("|", messages));
            // A cancelled transfer leaves nothing stored in the node's image.
            Assert.Empty(ZWaveStick.Current.Nodes[2].Image);

            HashSet<int> seen = new HashSet<int>();
            // Every 5 ms the progress value is recorded, so the later check can prove that
            // progress advanced in several steps rather than jumping.
            Timer watch = new Timer { Interval = 5 };
            watch.Tick += (s, e) => seen.Add(form.FwuProgressBar.Value);
            watch.Start();
            Assert.True(Ui.Pump(3000, () => form.UpdateButton.Enabled));
            form.UpdateButton.PerformClick();
            // The finished transfer is detected by a message starting with "[0xFF]".
            Assert.True(Ui.Pump(10000, () => messages.Any(m => m.StartsWith("[0xFF]"))), string.Join("|", messages));
            watch.Dispose();
            ControllerViewActions.FragmentIntervalMs = 20;
            // More than three distinct values must have been seen, and the bar must end full at
            // its maximum of 10.
            Assert.True(seen.Count > 3 && form.FwuProgressBar.Value == 10 && form.FwuProgressBar.Maximum == 10, string.Join(",", seen));
            Assert.Equal(data, ZWaveStick.Current.Nodes[2].Image);

            // After the wait time the node answers again (it restarted) and a second Get shows the new checksum.
            Assert.Equal(5, manager.Actions.FirmwareUpdateFormActions.WaitTime);
            // The completion time goes back to DateTime.MinValue once the 5-second wait has
            // passed, so the 8-second limit covers it.
            Assert.True(Ui.Pump(8000, () => manager.Actions.FirmwareUpdateFormActions.FwUpdateCompleteTime == DateTime.MinValue));
            form.GetButton.PerformClick();
            // The metadata box shows bytes separated by a space, so a CRC of "ABCD" is expected
            // there as "AB CD".
            Assert.True(Ui.Pump(3000, () => form.ChecksumTextBox.Text == crc.Insert(2, " ")));
        }

        [Fact]
        public void LocalFirmwareUpdateWritesTheImageToTheControllerThenReconnects()
        {
            ControllerManager manager = Ui.Start();
            Ui.Connect(manager);
            Ui.Record();
            List<string> messages = Ui.Messages;
            MainForm main = manager.MainForm;
            Assert.True(main.LocalFirmwareUpdateToolStripMenuItem.Enabled);
            // The current controller object is kept so the test can tell whether the update
            // reconnected.
            IController before = manager.DocumentModel.Controller;

            // A cancelled file dialog must leave the same controller connected and write nothing
            // to the stick.
            AnswerFileDialog(null);
            main.LocalFirmwareUpdateToolStripMenuItem.PerformClick();
            Assert.Same(before, manager.DocumentModel.Controller);
            Assert.Empty(ZWaveStick.Current.RunningImage);

            // The type 4 record sets the upper 16 address bits to 0x0001, so the record at 0x0010
            // lands at 0x10010 and the bytes at 0 stay at 0.
            string file = WriteHex(Record(0, 0x0000, 1, 2, 3), Record(4, 0, 0x00, 0x01), Record(0, 0x0010, 9, 8));
            List<string> progress = new List<string>();
            Control label = manager.progressForm.Controls.Find("lblProgressInfo", true).Single();
            // Every text the progress label shows is collected, to count the packet messages
            // afterwards.
            label.TextChanged += (s, e) => progress.Add(label.Text);
            AnswerFileDialog(file);
            main.LocalFirmwareUpdateToolStripMenuItem.PerformClick();
            // 131072 bytes in 128-byte packets make 1024 packets, so the last message names packet
            // 1024.
            Ui.Pump(1000, () => progress.Any(p => p.EndsWith("packet# 1024 of 1024 written...")));

            // The written image is the whole 128 KiB memory: 0xFF everywhere except the bytes
            // taken from the hex file.
            byte[] image = Enumerable.Repeat((byte)0xFF, 131072).ToArray();
            image[0] = 1; image[1] = 2; image[2] = 3; image[0x10010] = 9; image[0x10011] = 8;
            Assert.Equal(image, ZWaveStick.Current.RunningImage);
            Assert.True(progress.Count(p => p.EndsWith(" of 1024 written...")) > 3, string.Join("|", progress));
            Assert.NotNull(manager.DocumentModel.Controller);
            // A new controller object and the four devices show that the update reconnected and
            // read the network again.
            Assert.NotSame(before, manager.DocumentModel.Controller);
            Assert.Equal(4, manager.DocumentModel.Devices.Count);
            Assert.True(main.LocalFirmwareUpdateToolStripMenuItem.Enabled);
            // A successful update raises no message box.
            Assert.Empty(messages);

            // A write that the controller refuses (its memory ends half-way) is logged, and the image stays.
            ZWaveStick.Current.NvmSize = 65536;
            AnswerFileDialog(file);
            main.LocalFirmwareUpdateToolStripMenuItem.PerformClick();
            Assert.True(Ui.Pump(1000, () => manager.LogForm.txtLog.Text.Contains("Local Firmware Update failed: NVM write of 128 bytes at 65536 failed.")));
            Assert.Equal(image, ZWaveStick.Current.RunningImage);
            Assert.Equal(4, manager.DocumentModel.Devices.Count);
        }

        [Fact]
        public void GenerateOutputCutsTheImageIntoPacketsOfTheFragmentSize()
        {
            // GenerateOutput is private, so it is invoked through reflection on an instance built
            // with a null argument.
            MethodInfo generate = typeof(MainFormActions).GetMethod("GenerateOutput", BindingFlags.NonPublic | BindingFlags.Instance);
            MainFormActions actions = new MainFormActions(null);
            // The test input is length bytes counting up from 0, with each value truncated to a
            // byte so the order of the output can be checked.
            Func<int, int, List<byte[]>> cut = (length, size) => (List<byte[]>)generate.Invoke(actions, new object[] { Enumerable.Range(0, length).Select(i => (byte)i).ToArray(), size });

            // A size of 0 here gives 128-byte packets, so 131072 bytes make 1024 full packets.
            List<byte[]> packets = cut(131072, 0);
            Assert.Equal(1024, packets.Count);
            Assert.All(packets, p => Assert.Equal(128, p.Length));
            // 300 bytes give two full packets and a last packet of 300 − 256 = 44 bytes.
            Assert.Equal(new[] { 128, 128, 44 }, cut(300, 0).Select(p => p.Length));
            Assert.Equal(new[] { 100 }, cut(100, 0).Select(p => p.Length));
            // Joined again, the packets give back the input in its original order.
            Assert.Equal(Enumerable.Range(0, 300).Select(i => (byte)i), cut(300, 0).SelectMany(p => p));
            // A fragment size given once stays the size of the later calls.
            Assert.Equal(new[] { 40, 40 }, cut(80, 40).Select(p => p.Length));
            // After the call with 40, a size of 0 still gives 40-byte packets: 100 bytes become
            // 40, 40 and 20.
            Assert.Equal(new[] { 40, 40, 20 }, cut(100, 0).Select(p => p.Length));
        }
    }
}
