/*
 * Loads the device catalogue XML copied beside the test assembly and checks its contents, then
 * saves an edited copy in a fresh temporary folder and reads it back through both LivingDevice and
 * XMLHandle.
 */
using System;
using System.IO;
using System.Linq;
using BraraNix.ZWave.DeviceDB;
using Xunit;

namespace PCController.Tests
{
    public class DeviceCatalogueTests
    {
        private static string Shipped
        {
            // The catalogue is read from the BraraNix folder under the test run's base directory,
            // so that file must be deployed with the tests.
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BraraNix", "deviceDB.xml"); }
        }

        [Fact]
        public void ShippedCatalogueLoadsWithTheEntriesThePerModelCodeIndexes()
        {
            LivingDevice catalogue = new LivingDevice(Shipped);
            ZDevice[] devices = catalogue.LivingDevices.LivingZDevice;
            Assert.Contains(devices, d => d.SN == "ZE-ST8140" && d.BraraNixCertification);
            // Each device in the catalogue carries exactly nine parameter details, which lets the
            // tests below index details 4 and 6 directly.
            Assert.All(devices, d => Assert.Equal(9, d.Parameter._ParameterDetail.Length));
            ZDevice st8150 = devices.First(d => d.SN == "ZE-ST8150");
            Assert.InRange(st8150.Parameter._ParameterDetail[6].value, 0, 1000);
            Assert.Equal(MainTypes.SENSOR, st8150.MainType);
        }

        [Fact]
        public void SaveWritesTheLoadedCatalogueAndLoadReadsItBack()
        {
            // Guid format "N" gives 32 hex digits without hyphens, a folder name unique to each
            // run; working on a copy leaves the shipped catalogue unchanged.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string db = Path.Combine(dir, "db.xml");
            File.Copy(Shipped, db);
            LivingDevice catalogue = new LivingDevice(db);
            string saved = Path.Combine(dir, "saved.xml");
            // The edit of device 1's detail 4 must survive SaveToXML and a fresh load, and the
            // device order must come back unchanged.
            catalogue.LivingDevices.LivingZDevice[1].Parameter._ParameterDetail[4].value = 45;
            catalogue.SaveToXML(saved);
            ZDevice[] loaded = new LivingDevice(saved).LivingDevices.LivingZDevice;
            Assert.Equal(catalogue.LivingDevices.LivingZDevice.Select(d => d.SN), loaded.Select(d => d.SN));
            Assert.Equal(45, loaded[1].Parameter._ParameterDetail[4].value);

            ZDevice device = catalogue.LivingDevices.LivingZDevice[1];
            // XMLHandle overwrites the same file with a single device, so the generic round trip
            // is checked on a ZDevice by itself.
            XMLHandle.SerializeToXml(saved, device);
            ZDevice back = XMLHandle.DeserializeFromXml<ZDevice>(saved);
            Assert.Equal(device.SN, back.SN);
            Assert.Equal(device.Parameter._ParameterDetail[6].value, back.Parameter._ParameterDetail[6].value);
            // A missing path makes the constructor throw FileNotFoundException.
            Assert.Throws<FileNotFoundException>(() => new LivingDevice(Path.Combine(dir, "missing.xml")));
        }
    }
}
