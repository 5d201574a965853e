// Stand-in for the outside library Pridevex.Framework: HexFileHelper reads an Intel-hex file into 64 KiB
// banks and flattens them into one byte image.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Pridevex.Framework
{
    public static class HexFileHelper
    {
        private const int BankSize = 0x10000;

        /// <summary>
        /// Reads an Intel-hex file. The key is the 64 KiB bank (bits 16-31 of the absolute address); the list
        /// holds that bank's bytes from bank offset 0 up to the last byte written, with the gaps filled with
        /// fillValue. Data (00), end-of-file (01), extended segment (02) and linear (04) address records are
        /// applied; start address records (03, 05) carry nothing for the image. A line that is not a valid
        /// record (syntax, length, checksum, unknown type) or a missing end-of-file record throws
        /// FormatException.
        /// </summary>
        public static SortedList<short, List<byte>> ReadIntelHexFile(string path, byte fillValue)
        {
            SortedList<short, List<byte>> banks = new SortedList<short, List<byte>>();
            uint baseAddress = 0;
            bool endOfFile = false;
            int lineNumber = 0;
            foreach (string rawLine in File.ReadAllLines(path))
            {
                lineNumber++;
                string line = rawLine.Trim();
                if (line.Length == 0)
                {
                    continue;
                }
                if (endOfFile)
                {
                    throw Error(path, lineNumber, "record after the end-of-file record");
                }
                byte[] record = ParseRecord(line, path, lineNumber);
                int count = record[0];
                int offset = (record[1] << 8) | record[2];
                byte type = record[3];
                switch (type)
                {
                    case 0x00:
                        for (int i = 0; i < count; i++)
                        {
                            uint address = baseAddress + (uint)((offset + i) & 0xFFFF);
                            short bankKey = (short)(address >> 16);
                            int bankOffset = (int)(address & 0xFFFF);
                            List<byte> bank;
                            if (!banks.TryGetValue(bankKey, out bank))
                            {
                                bank = new List<byte>();
                                banks.Add(bankKey, bank);
                            }
                            while (bank.Count <= bankOffset)
                            {
                                bank.Add(fillValue);
                            }
                            bank[bankOffset] = record[4 + i];
                        }
                        break;
                    case 0x01:
                        endOfFile = true;
                        break;
                    case 0x02:
                        CheckLength(count, 2, path, lineNumber);
                        baseAddress = (uint)(((record[4] << 8) | record[5]) << 4);
                        break;
                    case 0x04:
                        CheckLength(count, 2, path, lineNumber);
                        baseAddress = (uint)((record[4] << 8) | record[5]) << 16;
                        break;
                    case 0x03:
                    case 0x05:
                        CheckLength(count, 4, path, lineNumber);
                        break;
                    default:
                        throw Error(path, lineNumber, "unknown record type " + type.ToString("X2"));
                }
            }
            if (!endOfFile)
            {
                throw Error(path, lineNumber, "no end-of-file record");
            }
            return banks;
        }

        /// <summary>One image from address 0 to the last byte of the last bank, gaps filled with fillValue.</summary>
        public static byte[] GetBytes(SortedList<short, List<byte>> data, byte fillValue)
        {
            int size = 0;
            foreach (KeyValuePair<short, List<byte>> bank in data)
            {
                if (bank.Key >= 0)
                {
                    size = Math.Max(size, bank.Key * BankSize + bank.Value.Count);
                }
            }
            return GetBytes(data, size, fillValue);
        }

        /// <summary>An image of exactly imageSize bytes from address 0; bytes beyond it are dropped, gaps are
        /// filled with fillValue.</summary>
        public static byte[] GetBytes(SortedList<short, List<byte>> data, int imageSize, byte fillValue)
        {
            byte[] image = new byte[imageSize];
            for (int i = 0; i < imageSize; i++)
            {
                image[i] = fillValue;
            }
            foreach (KeyValuePair<short, List<byte>> bank in data)
            {
                long start = (long)bank.Key * BankSize;
                if (start < 0 || start >= imageSize)
                {
                    continue;
                }
                int length = (int)Math.Min(bank.Value.Count, imageSize - start);
                bank.Value.CopyTo(0, image, (int)start, length);
            }
            return image;
        }

        private static byte[] ParseRecord(string line, string path, int lineNumber)
        {
            if (line[0] != ':' || line.Length < 11 || line.Length % 2 != 1)
            {
                throw Error(path, lineNumber, "not an Intel-hex record");
            }
            byte[] record = new byte[(line.Length - 1) / 2];
            byte sum = 0;
            for (int i = 0; i < record.Length; i++)
            {
                byte value;
                if (!byte.TryParse(line.Substring(1 + 2 * i, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value))
                {
                    throw Error(path, lineNumber, "not hex digits");
                }
                record[i] = value;
                sum += value;
            }
            if (record.Length != record[0] + 5)
            {
                throw Error(path, lineNumber, "byte count does not match the record length");
            }
            if (sum != 0)
            {
                throw Error(path, lineNumber, "checksum mismatch");
            }
            return record;
        }

        private static void CheckLength(int count, int expected, string path, int lineNumber)
        {
            if (count != expected)
            {
                throw Error(path, lineNumber, "address record must hold " + expected + " bytes");
            }
        }

        private static FormatException Error(string path, int lineNumber, string reason)
        {
            return new FormatException(string.Format("{0}, line {1}: {2}", path, lineNumber, reason));
        }
    }
}
