using System;
using System.Collections.Generic;
using Pridevex.Framework;
using Pridevex.PCController.Classes;
using Pridevex.PCController.Controllers;
using Pridevex.PCController.Properties;
using Pridevex.ZWave.Application;
using Pridevex.ZWave.Devices;
using Pridevex.ZWave.Enums;
using Pridevex.ZWave.ZWaveHAL;
using Pridevex.ZWave.ZWaveHAL.Actions;

namespace Pridevex.PCController.Actions
{
    /// <summary>
    /// Command class view: the class combo holds the command classes of the definitions, the command
    /// combo the commands of the selected class, and the grid the parameters of the selected command,
    /// which the send click packs into a frame for the current node.
    /// </summary>
    public class CommandClassFormActions : BaseAction
    {
        private const byte FuncIdSendData = 0x13;

        public ControllerViewActions ControllerHAL;

        public CommandClassFormActions(ControllerManager controller)
            : base(controller)
        {
            ControllerHAL = controller.CustomLoader.ControllerViewActions;
            ControllerHAL.Initialize(controller.LogManager, controller.ExceptionManager, controller.XmlDataManager);
            ActionsHAL = ControllerHAL;
        }

        public void OnFormLoad(object sender, EventArgs e)
        {
            ControllerManager.CommandClassForm.vcCommandClassesComboBox.Items.Clear();
            ControllerManager.CommandClassForm.vcCommandClassesComboBox.Items.AddRange(ControllerManager.XmlDataManager.ZWaveDefinition.CommandClasses.ToArray());
        }

        public void OnCommandClassesSelectedIndexChanged(object sender, EventArgs e)
        {
            CommandClass commandClass = ControllerManager.CommandClassForm.vcCommandClassesComboBox.SelectedItem as CommandClass;
            ControllerManager.CommandClassForm.vcCommandNameComboBox.Items.Clear();
            ControllerManager.CommandClassForm.vcParametersGrid.SelectedObject = null;
            if (commandClass != null)
            {
                ControllerManager.CommandClassForm.vcCommandNameComboBox.Items.AddRange(commandClass.Command.ToArray());
            }
        }

        /// <summary>Puts a new parameter collection of the selected command, in definition order, into the grid.</summary>
        public void OnCommandNameSelectedIndexChanged(object sender, EventArgs e)
        {
            Command command = ControllerManager.CommandClassForm.vcCommandNameComboBox.SelectedItem as Command;
            ParameterWrapperCollection parameters = null;
            if (command != null)
            {
                parameters = new ParameterWrapperCollection();
                foreach (Param param in command.Param)
                {
                    parameters.Add(ParamValue.CreateParamValue(param));
                }
                parameters.Sort();
            }
            ControllerManager.CommandClassForm.vcParametersGrid.SelectedObject = parameters;
        }

        /// <summary>
        /// Sends [class key, command key, parameter bytes] of the selected class and command, with the
        /// parameters in the grid, to the current node.
        /// </summary>
        public void OnCommandSendClick(object sender, EventArgs e)
        {
            CommandClass commandClass = ControllerManager.CommandClassForm.vcCommandClassesComboBox.SelectedItem as CommandClass;
            Command command = ControllerManager.CommandClassForm.vcCommandNameComboBox.SelectedItem as Command;
            IDeviceInfo device = ControllerManager.DocumentModel.CurrentDevice;
            if (commandClass == null || command == null || device == null)
            {
                return;
            }
            List<byte> data = new List<byte>();
            data.Add(commandClass.KeyId);
            data.Add(command.KeyId);
            ParameterWrapperCollection parameters = ControllerManager.CommandClassForm.vcParametersGrid.SelectedObject as ParameterWrapperCollection;
            if (parameters != null)
            {
                data.AddRange(parameters.GetBytes());
            }
            ControllerManager.DoAction(new FunctionCaller<TransmitStatuses, IController, byte, byte[], SubstituteModes>(ControllerHAL.SendCommand),
                new object[] { ControllerManager.DocumentModel.Controller, device.Id, data.ToArray(), SubstituteModes.None }, string.Format(Resources.MsgSendCommand, device.Id, 0), true, FuncIdSendData, true);
        }
    }
}
