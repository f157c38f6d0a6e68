/*
 * Checks Gb2312Encoding.Current through its public calls: ASCII and table characters, stray bytes
 * with no pair, the count and buffer overloads, and a first use raced from several threads after
 * reflection drops both loaded tables.
 */
using System.Reflection;
using System.Threading;
using Xunit;

namespace HtmlAgilityPack.Tests
{
    public class Gb2312EncodingTests
    {
        private static readonly byte[] Chinese = { 0xD6, 0xD0, 0xCE, 0xC4 };

        [Fact]
        public void GetBytes_EncodesAsciiUnchangedAndTableCharsLeadByteFirst()
        {
            // Seven bytes for four characters: one for 'A' and two for each of the other three.
            Assert.Equal(new byte[] { 0xB0, 0xA1, 0x41, 0xD6, 0xD0, 0xCE, 0xC4 }, Gb2312Encoding.Current.GetBytes("啊A中文"));
        }

        [Fact]
        public void GetString_DecodesTablePairsAndAscii()
        {
            byte[] bytes = { 0xB0, 0xA1, 0x41, 0xD6, 0xD0, 0xCE, 0xC4 };
            Assert.Equal("啊A中文", Gb2312Encoding.Current.GetString(bytes, 0, bytes.Length));
        }

        /// <summary>
        /// Each stray byte decodes to U+FFFD on its own.
        /// </summary>
        [Fact]
        public void BytesOutsideTheTable_GoThroughUtf8()
        {
            // A char outside the table: the first two bytes of its UTF-8 form.
            Assert.Equal(new byte[] { 0xE2, 0x82 }, Gb2312Encoding.Current.GetBytes("€"));
            // 41 B0 is no pair, so 41 stands alone and B0 starts the next pair; the final B0 is alone.
            Assert.Equal("A啊\uFFFD", Gb2312Encoding.Current.GetString(new byte[] { 0x41, 0xB0, 0xA1, 0xB0 }, 0, 4));
            // The end of the range cuts a pair as the end of the array does.
            Assert.Equal("啊\uFFFD", Gb2312Encoding.Current.GetString(new byte[] { 0xB0, 0xA1, 0xB0, 0xA1 }, 0, 3));
        }

        [Fact]
        public void CountMethods_SizeBuffersForTheWholeResult()
        {
            Gb2312Encoding encoding = Gb2312Encoding.Current;
            Assert.Equal(4, encoding.GetByteCount("中文"));
            Assert.Equal(Chinese, encoding.GetBytes("中文".ToCharArray()));
            // GetMaxByteCount(2) sizes the buffer for two characters, and the call returns the
            // four bytes it wrote.
            Assert.Equal(4, encoding.GetBytes("中文", 0, 2, new byte[encoding.GetMaxByteCount(2)], 0));
            Assert.Equal("中文".ToCharArray(), encoding.GetChars(Chinese));
        }

        [Fact]
        public void FirstUseFromManyThreads_SeesWholeTables()
        {
            for (int round = 0; round < 20; round++)
            {
                // Drops both loaded tables, so that the threads below race to load them.
                foreach (string table in new[] { "Gb2312ToUnicodeDictionary.gb2312toUnicode", "UnicodeToGb2312Dictionary.unicodeToGb2312" })
                {
                    // Each entry holds a type name and a static field name joined by a dot, so the
                    // split yields both for the reflection lookup.
                    string[] names = table.Split('.');
                    typeof(Gb2312Encoding).Assembly.GetType("HtmlAgilityPack." + names[0])
                        .GetField(names[1], BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                }
                // There is one slot per thread, and the Barrier has the same count, so it holds
                // every thread until all are ready and they reach the first load together.
                string[] decoded = new string[8];
                using Barrier start = new Barrier(decoded.Length);
                Thread[] threads = new Thread[decoded.Length];
                for (int i = 0; i < threads.Length; i++)
                {
                    // The copy is needed because the lambda would otherwise capture the shared
                    // loop variable and could read a later value.
                    int slot = i;
                    threads[i] = new Thread(() =>
                    {
                        start.SignalAndWait();
                        // The 14 is the byte length of the seven characters at two bytes each.
                        decoded[slot] = Gb2312Encoding.Current.GetString(Gb2312Encoding.Current.GetBytes("中文字符测试啊"), 0, 14);
                    });
                    threads[i].Start();
                }
                foreach (Thread thread in threads)
                {
                    thread.Join();
                }
                // All threads have been joined, so a thread that read a partly filled table would
                // leave a different string here.
                Assert.All(decoded, text => Assert.Equal("中文字符测试啊", text));
            }
        }
    }
}
