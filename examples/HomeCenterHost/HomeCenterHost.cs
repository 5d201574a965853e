// Example home-center host: a small form that starts the PC Controller module with itself as parent, connects
// through the module's Settings dialog and has one button per public home-center call on MainForm.
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Pridevex.PCController.Controllers;
using Pridevex.PCController.UI;
using Pridevex.ZWave.Devices;

namespace HomeCenterHost
{
    public class HostForm : Form
    {
        /// <summary>
        /// The single manager behind Module and Device. Its Start runs only on Load, so calls go
        /// through whatever state it holds then.
        /// </summary>
        private readonly ControllerManager manager = new ControllerManager();
        private readonly FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
        private readonly Label result = new Label { AutoSize = true, Text = "Result:" };
        /// <summary>
        /// Box stores each label name in Tag. value may go up to int.MaxValue; the others stop at
        /// 255, so their byte casts stay in range.
        /// </summary>
        private readonly NumericUpDown node = Box("Node", 2), value = Box("Value", 255, int.MaxValue), endPoint = Box("End point", 1), group = Box("Group", 1), parameter = Box("Parameter", 1), size = Box("Size", 1);

        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new HostForm(args));
        }

        public HostForm(string[] args)
        {
            Text = "Home Center Host";
            Width = 900;
            Height = 360;
            Controls.Add(panel);
            // Each label takes its text from the box's Tag. The top margin of 8 lines the label up
            // with its box.
            foreach (NumericUpDown box in new[] { node, value, endPoint, group, parameter, size })
            {
                panel.Controls.Add(new Label { Text = (string)box.Tag, AutoSize = true, Margin = new Padding(3, 8, 0, 0) });
                panel.Controls.Add(box);
            }
            // The break after the last box starts the buttons on a new row.
            panel.SetFlowBreak(size, true);
            // Calls MainForm's Settings handler directly, with this form as sender, to open the
            // module's connection dialog.
            Button("Connect", () => manager.Actions.MainFormActions.OnSettingsToolStripMenuItemClick(this, EventArgs.Empty));
            // The result is keyed by LivingNodeInfo with ZDevice values. For example, one entry
            // with id 5 shows "Result: node 5 " followed by its SN; a null result shows "Result:
            // null".
            Button("HomeCenterAddDevice", () => { IDictionary d = Module.HomeCenterAddDevice(this, Module.LivingDevices); Show(d == null ? "null" : string.Join(", ", d.Keys.Cast<BraraNix.ZWave.DeviceDB.LivingNodeInfo>().Select(k => "node " + k.id + " " + ((BraraNix.ZWave.DeviceDB.ZDevice)d[k]).SN))); });
            Button("HomeCenterRemoveNode", () => Show("removed " + Module.HomeCenterRemoveNode()));
            // Any nonzero value switches the node on; 0 switches it off.
            Button("HomeCenterSetNodeOnOff", () => Module.HomeCenterSetNodeOnOff(value.Value != 0, Node));
            Button("HomeCenterSetListeningNodeValue", () => Module.HomeCenterSetListeningNodeValue(Device, (int)value.Value));
            // End point 1 passes true; any other end point passes false.
            Button("HomeCenterSet2SwitchValue", () => Module.HomeCenterSet2SwitchValue(Node, endPoint.Value == 1, (byte)value.Value));
            Button("HomeCenterSet3SwitchValue", () => Module.HomeCenterSet3SwitchValue(Node, (byte)endPoint.Value, (byte)value.Value));
            Button("HomeCenterGetListeningNodeStatus", () => Module.HomeCenterGetListeningNodeStatus(Device));
            // Parameter, size and value are passed as decimal strings.
            Button("SetDevicConfig", () => Module.SetDevicConfig(Node, parameter.Value.ToString(), size.Value.ToString(), value.Value.ToString()));
            Button("SetDeviceGroup", () => Module.SetDeviceGroup(Node, (byte)group.Value));
            Button("SetDeviceGroup (selected node)", () => Module.SetDeviceGroup(1, (byte)group.Value, Node));
            Button("SetMultiSwitchReturnConfig", () => Module.SetMultiSwitchReturnConfig(Node, "", "", ""));
            Button("SetMultiSwitchReturnConfig_V2", () => Module.SetMultiSwitchReturnConfig_V2(Node, "", "", ""));
            Button("SetDeviceNegiborhood", () => Module.SetDeviceNegiborhood(Node));
            Button("SetControllerReset", () => Module.SetControllerReset());
            Button("SetControllerSUC", () => Module.SetControllerSUC());
            Button("SetControllerSIS", () => Module.SetControllerSIS());
            Button("SetControllerNone", () => Module.SetControllerNone());
            Button("SetControllerSaveData", () => Module.SetControllerSaveData());
            Button("SetControllerLoadData", () => Module.SetControllerLoadData());
            panel.Controls.Add(result);
            // Start runs on Load, after every control is in place, with this form passed both
            // times and the command-line arguments passed on.
            Load += (s, e) => manager.Start(this, this, args);
        }

        private MainForm Module
        {
            get { return manager.MainForm; }
        }

        private byte Node
        {
            get { return (byte)node.Value; }
        }

        /// <summary>
        /// The first device in the document model whose Id equals Node, or null when there is none.
        /// </summary>
        private IDeviceInfo Device
        {
            get { return manager.DocumentModel.Devices.Cast<IDeviceInfo>().FirstOrDefault(d => d.Id == Node); }
        }

        /// <summary>
        /// Maximum is set before Value, so that initial values above the default maximum of 100,
        /// such as 255, are accepted.
        /// </summary>
        private static NumericUpDown Box(string name, int initial, int maximum = 255)
        {
            return new NumericUpDown { Tag = name, Maximum = maximum, Value = initial, Width = 80 };
        }

        /// <summary>
        /// Buttons are added to the flow panel in call order, so the order of the Button calls is
        /// the order on screen. The result label is added after all of them.
        /// </summary>
        private void Button(string text, Action call)
        {
            Button button = new Button { Text = text, AutoSize = true };
            button.Click += (s, e) => call();
            panel.Controls.Add(button);
        }

        /// <summary>
        /// Replaces the previous result text rather than adding to it.
        /// </summary>
        private void Show(string text)
        {
            result.Text = "Result: " + text;
        }
    }
}
