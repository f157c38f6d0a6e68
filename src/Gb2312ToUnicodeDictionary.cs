/*
 * Maps two-byte GB2312 codes to Unicode chars, using a table read once from an embedded resource
 * of UInt16 pairs. TryGetChar loads the table on first use, turns a lead/trail byte pair into a
 * key and looks it up.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace HtmlAgilityPack
{
    internal static class Gb2312ToUnicodeDictionary
    {
        public static readonly int Count = 7426;
        private static Dictionary<UInt16, UInt16> gb2312toUnicode = null;
        private static readonly object _loadLock = new object();

        public static void LoadDict() {
            try
            {
                // Each record is a GB2312 key followed by its Unicode value, both read as
                // little-endian UInt16.
                using var stream = new BinaryReader(typeof(Gb2312ToUnicodeDictionary).Assembly.GetManifestResourceStream("HtmlAgilityPack.Gb2312toUnicode"));                
                gb2312toUnicode = new Dictionary<ushort,ushort>(7500);
                // PeekChar returns -1 at the end of the stream, which ends the loop.
                while (stream.PeekChar()>=0)
                {     
                    UInt16 gb = stream.ReadUInt16();
                    UInt16 unicode = stream.ReadUInt16();
                    // When a key repeats, the first value read is kept.
                    if (!gb2312toUnicode.ContainsKey(gb))
                    {
                        gb2312toUnicode.Add(gb, unicode);
                    }
                }
            }
            catch (Exception)
            {
            }
        
        
        }
        
        public static bool TryGetChar(byte[] b,out char gbchar)
        {
            // Loads under a lock, so that no thread reads the dictionary while another fills it.
            lock (_loadLock)
            {
                if (gb2312toUnicode == null)
                {
                    LoadDict();
                }
            }
            if (b.Length>2)
            {
                throw new ArgumentOutOfRangeException();              
            }
            
            UInt16 unicodeUInt16;
            // The pair is swapped in place, changing the caller's array, so that on a
            // little-endian machine ToUInt16 reads the lead byte as the high byte. Subtracting
            // 0x8080 gives the table key, e.g. 0xB0 0xA1 gives 0xB0A1 and then key 0x3021.
            byte temp = b[0];
            b[0]=b[1];
            b[1]=temp;
            UInt16 gbUInt16 = (UInt16)(BitConverter.ToUInt16(b,0) - 0x8080);
            if (gb2312toUnicode.TryGetValue(gbUInt16, out unicodeUInt16))
            {
                // The value's little-endian bytes decode as UTF-16LE back to that single char.
                byte[] unbyte = BitConverter.GetBytes(unicodeUInt16);      
                gbchar = Encoding.Unicode.GetChars(unbyte)[0];
                return true;
            }
            else
            {
                // On a miss the char is '\0', and the caller decides how to decode the bytes.
                gbchar = '\0';
                return false;
            }
        }
    }

    
}
