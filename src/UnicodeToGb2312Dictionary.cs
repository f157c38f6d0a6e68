/*
 * Maps Unicode chars to two-byte GB2312 codes, using a table read once from an embedded resource.
 * It reverses Gb2312ToUnicodeDictionary with the same 0x8080 offset and byte order. TryGetByte
 * loads the table on first use and returns the code lead byte first, or the char's UTF-8 bytes
 * when no entry exists.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
namespace HtmlAgilityPack
{
    internal static class UnicodeToGb2312Dictionary
    {
        public static readonly int Count = 7426;
        private static Dictionary<UInt16, UInt16> unicodeToGb2312 = null;
        private static readonly object _loadLock = new object();

        public static void LoadDict()
        {
            try
            {
                using var stream = new BinaryReader(typeof(UnicodeToGb2312Dictionary).Assembly.GetManifestResourceStream("HtmlAgilityPack.UnicodeToGb2312"));
                unicodeToGb2312 = new Dictionary<ushort, ushort>(7500);
                // The loop has no exit test: ReadUInt16 throws EndOfStreamException at the end of
                // the stream, and the catch below ends loading with the entries read so far.
                while (true)
                {
                    UInt16 unicode = stream.ReadUInt16();
                    UInt16 gb = stream.ReadUInt16();
                   
                    // For a repeated Unicode key, the first GB2312 code read is kept.
                    if (!unicodeToGb2312.ContainsKey(unicode))
                    {
                        unicodeToGb2312.Add(unicode, gb);
                    }
                    
                }
            }
            catch (Exception)
            {
            }
        
        
        }

        public static bool TryGetByte(char uChar, out byte[] gbByte)
        {
            // Loads under a lock, so that no thread reads the dictionary while another fills it.
            lock (_loadLock)
            {
                if (unicodeToGb2312 == null)
                {
                    LoadDict();
                }
            }
            UInt16 gb;
                                                  
            char[] uChars = new char[] { uChar };
            // On a little-endian machine the UTF-16LE bytes read back as the char's code unit.
            UInt16 unicode = BitConverter.ToUInt16(Encoding.Unicode.GetBytes(uChars),0);
            if (unicodeToGb2312.TryGetValue(unicode, out gb))
            {
                // Adding 0x8080 sets the high bit of both bytes, and after the swap the lead byte
                // comes first, e.g. key 0x3021 becomes 0xB0A1 and then the bytes 0xB0, 0xA1.
                byte[] gbB = BitConverter.GetBytes((UInt16)(gb + 0x8080));
                byte temp = gbB[0];
                gbB[0] = gbB[1];
                gbB[1] = temp;
                gbByte = gbB;
                return true;
            }
            else
            {
                // Callers still get the char's UTF-8 bytes, but the false result signals that no
                // GB2312 code exists.
                gbByte = Encoding.UTF8.GetBytes(uChars);
                return false;
            }
        }
    }
}
