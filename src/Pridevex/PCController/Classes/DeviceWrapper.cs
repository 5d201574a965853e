/*
 * Pairs a port's Plug and Play entry (PortInfo) with a controller (Device, which may be null) and
 * turns the pair into display text.
 */
using Pridevex.Framework;
using Pridevex.ZWave.Devices;

namespace Pridevex.PCController.Classes
{
    public class DeviceWrapper
    {
        private IController mDevice;
        private Win32PnPEntityClass mPortInfo;

        public DeviceWrapper(Win32PnPEntityClass portInfo, IController device)
        {
            mDevice = device;
            mPortInfo = portInfo;
        }

        public IController Device
        {
            get { return mDevice; }
            set { mDevice = value; }
        }

        public Win32PnPEntityClass PortInfo
        {
            get { return mPortInfo; }
            set { mPortInfo = value; }
        }

        /// <summary>
        /// With caption COM3 this gives "COM3:" when Device is null, and "COM3: " followed by the
        /// library name otherwise, so no trailing space is left when there is no device.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}:{1}{2}", PortInfo.Caption, (Device == null) ? "" : " ", (Device == null) ? "" : Device.Version.Library.ToString());
        }
    }
}
