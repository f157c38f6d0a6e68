/*
 * Encodes text as GB2312 by mapping each non-ASCII char through UnicodeToGb2312Dictionary to a
 * two-byte code. It decodes by reading byte pairs through Gb2312ToUnicodeDictionary, and bytes
 * that don't form a known pair are decoded one at a time with UTF-8. ASCII passes through
 * unchanged as a single byte. The other Encoding overrides funnel into GetBytes(string) and
 * GetChars, so the tables load lazily on the first non-ASCII lookup.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace HtmlAgilityPack
{
    public class Gb2312Encoding : Encoding
    {
        /// <summary>
        /// Shared instance exposed through Current; the class keeps no per-instance state.
        /// </summary>
        private readonly static Gb2312Encoding current = new Gb2312Encoding();
        public static Gb2312Encoding Current { get { return current; } }

        public Gb2312Encoding() {            
        }

        public override int GetByteCount(char[] chars, int index, int count)
        {
            // Counts by encoding the whole slice, so it costs as much as GetBytes.
            return GetBytes(new string(chars, index, count)).Length;
        }

        public override byte[] GetBytes(string unicodeString)
        {
            // A capacity of two bytes per char covers the worst case, since each char adds one or
            // two bytes.
            List<byte> result = new List<byte>(unicodeString.Length*2);
            char[] chars = unicodeString.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                char ch = chars[i];
                byte[] utf8bytes = Encoding.UTF8.GetBytes(chars, i, 1);
                // A one-byte UTF-8 form means an ASCII char, which is written as that same single
                // byte.
                if (utf8bytes.Length == 1)
                {
                    result.Add(utf8bytes[0]);
                }
                else
                {
                    byte[] gb2312Byte;
                    if (UnicodeToGb2312Dictionary.TryGetByte(ch, out gb2312Byte))
                    {
                        // The table hands back the lead byte first, e.g. key 0x3021 becomes 0xB0
                        // then 0xA1.
                        result.Add(gb2312Byte[0]);
                        result.Add(gb2312Byte[1]);
                    }
                    else
                    {
                        // Without a table entry, the first two bytes of the char's UTF-8 form are
                        // written.
                        result.Add(utf8bytes[0]);
                        result.Add(utf8bytes[1]);
                    }
                }
            }
            return result.ToArray();
        }

        public override int GetBytes(char[] chars, int charIndex, int charCount, byte[] bytes, int byteIndex)
        {
            byte[] encoded = GetBytes(new string(chars, charIndex, charCount));
            // The whole encoded array is copied starting at byteIndex, and its length is the count
            // returned.
            Array.Copy(encoded, 0, bytes, byteIndex, encoded.Length);
            return encoded.Length;
        }

        public override int GetCharCount(byte[] bytes, int index, int count)
        {
            // A scratch buffer of count chars is enough because GetChars writes at most one char
            // per byte.
            return GetChars(bytes, index, count, new char[count], 0);
        }

        public override int GetChars(byte[] bytes, int byteIndex, int byteCount, char[] chars, int charIndex)
        {
            int result = charIndex;
            int byteLastIndex = byteIndex + byteCount;
            for (int i = byteIndex; i < byteLastIndex && i < bytes.Length; )
            {
                char[] utf8chars = null;
                // The last byte in range has no partner, so it is decoded alone as UTF-8.
                if (i + 1 == bytes.Length || i + 1 == byteLastIndex)
                {
                    utf8chars = Encoding.UTF8.GetChars(new byte[] { bytes[i] });
                    chars[result] = utf8chars[0];
                    result++;
                    i++;
                    continue;
                }
                byte[] bytesToTranslate = new byte[] { bytes[i], bytes[i + 1] };
                char charTranslated;
                // A hit consumes both bytes. A miss consumes only the first byte, decoded alone
                // with UTF-8, where a lone byte at or above 0x80 becomes U+FFFD. The second byte
                // is then retried as the lead of the next pair.
                if (Gb2312ToUnicodeDictionary.TryGetChar(bytesToTranslate, out charTranslated))
                {
                    chars[result] = charTranslated;
                    result++;
                    i += 2;
                }
                else
                {
                    utf8chars = Encoding.UTF8.GetChars(new byte[] { bytes[i] });
                    chars[result] = utf8chars[0];
                    result++;
                    i++;
                }

            }
            // The number of chars written, counted from charIndex.
            return result - charIndex;
        }

        public override int GetMaxByteCount(int charCount)
        {
            // Each char encodes to one or two bytes.
            return charCount * 2;
        }

        public override int GetMaxCharCount(int byteCount)
        {
            // Each decoded char consumes at least one byte.
            return byteCount;
        }

        public override string GetString(byte[] bytes, int index, int count)
        {
            char[] charBuffer = new char[count];
            return new string(charBuffer, 0, GetChars(bytes, index, count, charBuffer, 0));
        }

        public static int CharacterCount
        {
            get
            {
                // Returns the table's fixed Count field, not the number of entries actually
                // loaded.
                return Gb2312ToUnicodeDictionary.Count;
            }
        }

        public override string WebName
        {
            get { return "gb2312"; }
        }

    }
}
