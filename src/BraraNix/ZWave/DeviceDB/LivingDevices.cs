/*
 * A device database kept as an XML file. LivingDevice loads a DeviceDB from a path when it is
 * constructed and can write it back. DeviceDB holds an array of ZDevice records, and each record's
 * DeviceParameter holds an array of ParameterDetail entries. XMLHandle does the file I/O through
 * XmlSerializer with UTF-8 streams, so all these types need the public parameterless constructors
 * they declare.
 */
using System;
using System.Text;
using System.IO;
using System.Xml.Serialization;

namespace BraraNix.ZWave.DeviceDB
{
    public class LivingDevice
    {
        /// <summary>
        /// Replaced as a whole by each LoadFromXML call, so any earlier reference to the old
        /// DeviceDB stops reflecting the file.
        /// </summary>
        public DeviceDB LivingDevices;
        /// <summary>
        /// Reads the file at once, so a missing or malformed file makes construction throw.
        /// </summary>
        public LivingDevice(string Path)
        {
            this.LoadFromXML(Path);
        }
       
        public void SaveToXML(string Path)
        {
            XMLHandle.SerializeToXml(Path, this.LivingDevices);
        }
        public void LoadFromXML(string Path)
        {
            this.LivingDevices = XMLHandle.DeserializeFromXml<DeviceDB>(Path);
        }
    }

    /// <summary>
    /// To store the each parameter of LivingNode
    /// </summary>
    public class LivingNodeInfo
    {
        public byte id { get; set; }
        public string type { get; set; }
        public LivingNodeInfo() { }
    }
    [Serializable]
    public class DeviceDB
    {
        /// <summary>
        /// Each entry's SN serves as its identity in AddDeviceForm, both as image key and list item
        /// key.
        /// </summary>
        public ZDevice[] LivingZDevice;
        /// <summary>
        /// Seeds a new DeviceDB with one sensor record, so an instance built in code already holds
        /// a sample device.
        /// </summary>
        public DeviceDB()
        {
            LivingZDevice = new ZDevice[1];
            LivingZDevice[0] = new ZDevice();
            LivingZDevice[0].Manufactuarer = Manufactuarers.BraraNix;
            LivingZDevice[0].MainType = MainTypes.SENSOR;
            LivingZDevice[0].SN = "ZE-SM1030";
            LivingZDevice[0].Location = "Home";
            LivingZDevice[0].Name = "Home-ZE-SM1030";
            LivingZDevice[0].IsAddGroupAvailable = true;
            LivingZDevice[0].IsConfigureAvailable = true;
            LivingZDevice[0].deviceType = DeviceType.Door_Window_Detector;
            LivingZDevice[0].Parameter = new DeviceParameter();
            // Holds nine entries, indices 0 to 8. Both switch branches assign the same values:
            // position equal to the index, size 2, type BasicSet and value -99.
            LivingZDevice[0].Parameter._ParameterDetail = new ParameterDetail[8+1];
            for (int i = 0; i < 8+1; i++)
            {
                LivingZDevice[0].Parameter._ParameterDetail[i] = new ParameterDetail();
                switch (i)
                {
                    case 1:
                        LivingZDevice[0].Parameter._ParameterDetail[i].posttion = i;
                        LivingZDevice[0].Parameter._ParameterDetail[i].size = 2;
                        LivingZDevice[0].Parameter._ParameterDetail[i].type = ParameterType.BasicSet;
                        LivingZDevice[0].Parameter._ParameterDetail[i].value = -99;
                        break;
                    default:
                        LivingZDevice[0].Parameter._ParameterDetail[i].posttion = i;
                        LivingZDevice[0].Parameter._ParameterDetail[i].size = 2;
                        LivingZDevice[0].Parameter._ParameterDetail[i].type = ParameterType.BasicSet;
                        LivingZDevice[0].Parameter._ParameterDetail[i].value = -99;
                        break;
                }
            }
        }
       
    }
    /// <summary>
    /// One device record. AddDeviceForm lists it only when BraraNixCertification is true, and loads
    /// its picture from ImagePath relative to the application folder.
    /// </summary>
    public class ZDevice
    {
        public Manufactuarers Manufactuarer { get; set; }
        public MainTypes MainType { get; set; }
     
        public string SN { get; set; }
        public string Group { get; set; }
        public string Name { get; set; }
        public string Location { get; set; }
        public bool IsAddGroupAvailable { get; set; }
        public bool IsConfigureAvailable { get; set; }
        public DeviceParameter Parameter { get; set; }
        public DeviceType deviceType { get; set; }
        public string ImagePath { get; set; }
        public bool BraraNixCertification { get; set; }
        public int NodeId { get; set; }

        public ZDevice() 
        { 
        }
    }
    public class DeviceParameter
    {
        public ParameterDetail[] _ParameterDetail;
        public DeviceParameter() 
        {
         
        }
    }
    public class ParameterDetail
    {
        public int posttion;
        public int size;
        public int value;
        public ParameterType type;
        public ParameterDetail() { }
    }

    public static class XMLHandle
    {
        #region Serialization

        /// <summary>
        /// 序列化对象
        /// </summary>
        /// <param name="FileName">保存文件名</param>
        /// <param name="Object">序列化对象</param>
        public static void SerializeToXml(string FileName, object Object)
        {
            XmlSerializer serializer = null;
            Stream s = null;
            StreamWriter t = null;
            try
            {
                
                // Only an exact ZDevice or DeviceDB instance is written. For any other type the call
                // returns without creating the file.
                if (Object.GetType() == typeof(ZDevice) || Object.GetType() == typeof(DeviceDB))
                {
                    ZDevice device = Object as ZDevice;
                    if (device != null && device.Parameter._ParameterDetail[0] == null)
                    {
                    }
                    serializer = new XmlSerializer(Object.GetType());
                    s = new FileStream(FileName, FileMode.Create, FileAccess.Write, FileShare.Read);
                    t = new StreamWriter(s, Encoding.UTF8);
                    serializer.Serialize(t, Object);
                }
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Closing the writer also closes the stream under it, so the second Close finds an
                // already closed stream.
                if (t != null)
                    t.Close();
                if (s != null)
                    s.Close();
            }
        }

        #endregion


        #region Deserialization

        /// <summary>
        /// 反序列化对象
        /// </summary>
        /// <param name="FileName">要反序列化的对象文件名</param>
        public static T DeserializeFromXml<T>(string FileName)
        {
            XmlSerializer serializer = null;
            Stream s = null;
            StreamReader t = null;
            try
            {
                serializer = new XmlSerializer(typeof(T));
                s = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.None);
                t = new StreamReader(s,Encoding.UTF8);

                object Object = serializer.Deserialize(t);
                if (Object == null)
                {
                    return default(T);
                }
                else
                {
                    return (T)Object;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (s != null)
                    s.Close();
                if (t != null)
                    t.Close();
            }
        }

        #endregion
    }
}
