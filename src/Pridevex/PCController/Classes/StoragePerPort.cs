using System.Collections.Generic;
using System.IO;

namespace Pridevex.PCController.Classes
{
    /// <summary>
    /// Keeps one data block per port inside a single byte array (the CommandClassesStore setting).
    /// The store is a sequence of entries: port name (length-prefixed string), data length, data.
    /// A null store holds no entries.
    /// </summary>
    public static class StoragePerPort
    {
        /// <summary>
        /// Returns a new store in which the entry of portName holds data, added after the others if
        /// the port had none.
        /// </summary>
        public static byte[] StoreData(byte[] store, string portName, byte[] data)
        {
            List<KeyValuePair<string, byte[]>> entries = Read(store);
            int index = entries.FindIndex(entry => entry.Key == portName);
            if (index < 0)
                entries.Add(new KeyValuePair<string, byte[]>(portName, data));
            else
                entries[index] = new KeyValuePair<string, byte[]>(portName, data);

            using (MemoryStream stream = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                foreach (KeyValuePair<string, byte[]> entry in entries)
                {
                    writer.Write(entry.Key);
                    writer.Write(entry.Value.Length);
                    writer.Write(entry.Value);
                }
                writer.Flush();
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Fills data with the entry of portName and returns true; returns false and leaves data as
        /// it is when the store has no entry for the port.
        /// </summary>
        public static bool GetData(byte[] store, string portName, ref byte[] data)
        {
            foreach (KeyValuePair<string, byte[]> entry in Read(store))
            {
                if (entry.Key == portName)
                {
                    data = entry.Value;
                    return true;
                }
            }
            return false;
        }

        private static List<KeyValuePair<string, byte[]>> Read(byte[] store)
        {
            List<KeyValuePair<string, byte[]>> entries = new List<KeyValuePair<string, byte[]>>();
            if (store == null)
                return entries;
            using (BinaryReader reader = new BinaryReader(new MemoryStream(store)))
            {
                while (reader.BaseStream.Position < reader.BaseStream.Length)
                {
                    string portName = reader.ReadString();
                    entries.Add(new KeyValuePair<string, byte[]>(portName, reader.ReadBytes(reader.ReadInt32())));
                }
            }
            return entries;
        }
    }
}
