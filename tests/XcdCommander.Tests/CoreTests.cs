/*
 * Checks three core pieces without a device: the XML settings store, the S19 encoder and decoder
 * in FlashData, and the Compiler's variable list and a small compile. Settings are written through
 * Config and read back by a separate ConfigXml load of XCD2_Config.xml from the working directory.
 * That directory is switched to a fresh temp folder and restored in finally, so the flushed file
 * lands there.
 */
using System;
using System.IO;
using System.Linq;
using Configuration.Xml;
using XCD_NanoCommander;
using Xunit;

namespace XcdCommander.Tests
{
    public class CoreTests
    {
        [Fact]
        public void ConfigValuesSurviveAFlushAndAFreshLoad()
        {
            // A GUID-named folder means a run never reads a settings file left behind by an
            // earlier one.
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            string saved = Environment.CurrentDirectory;
            Environment.CurrentDirectory = dir;
            try
            {
                Config.AddData("WatchWindow", "Watch", "Axis_1", 3);
                // The reload below expects x, not y, for Name, so after these two calls GetValue
                // finds the first value.
                Config.AddData("WatchWindow", "Watch", "Name", "x", false);
                Config.AddData("WatchWindow", "Watch", "Name", "y", false);
                // Bad holds text that is not a number, so reading it back as an int must throw
                // FormatException instead of returning the default.
                Config.AddData("WatchWindow", "Watch", "Bad", "abc");
                Config.Flush();
                // A separate ConfigXml instance reads the file from disk, so these checks test
                // what Flush wrote, not Config's in-memory state.
                var fresh = new ConfigXml();
                fresh.LoadFromFile("XCD2_Config.xml", ConfigXml.FileType.Xml);
                Assert.Equal("3", fresh.GetValue("WatchWindow", "Watch", "Axis_1", "0"));
                Assert.Equal("x", fresh.GetValue("WatchWindow", "Watch", "Name", ""));
                // A key under a section that was never written returns the supplied default.
                Assert.Equal("none", fresh.GetValue("WatchWindow", "Other", "Axis_1", "none"));
                // For a missing key, GetData returns the typed default, here 7.
                Assert.Equal(7, Config.GetData("WatchWindow", "Watch", "Missing", 7));
                Assert.Throws<FormatException>(() => Config.GetData("WatchWindow", "Watch", "Bad", 0));
            }
            finally
            {
                Environment.CurrentDirectory = saved;
            }
        }

        [Fact]
        public void S19EncodingDecodesBackAndABadLineIsAFormatError()
        {
            // Seventy bytes whose values are i*7 wrapped into a byte; for example, i=40 gives 280,
            // which is stored as 24.
            byte[] flash = Enumerable.Range(0, 70).Select(i => (byte)(i * 7)).ToArray();
            string[] lines = FlashData.EncodeS19(flash, FlashData.targetStm32FxxOTP, 0x8010000)
                .Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            uint target, start;
            // Decoding must return the exact bytes, plus the target and start address that were
            // encoded.
            Assert.Equal(flash, FlashData.DecodeS19(lines, out target, out start));
            Assert.Equal((uint)FlashData.targetStm32FxxOTP, target);
            Assert.Equal(0x8010000u, start);

            // Five bytes, an odd count; only the first five decoded bytes are compared, so any
            // padding after them is not checked.
            byte[] odd = { 1, 2, 3, 4, 5 };
            string[] piccolo = FlashData.EncodeS19(odd, FlashData.targetPiccoloFlash, 0).Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(odd, FlashData.DecodeS19(piccolo, out target, out start).Take(5));

            // Changing the second line's record type to S2 must make DecodeS19 throw a plain
            // Exception whose message starts with Wrong file format.
            lines[1] = "S2" + lines[1].Substring(2);
            var error = Assert.Throws<Exception>(() => FlashData.DecodeS19(lines, out target, out start));
            Assert.StartsWith("Wrong file format", error.Message);
        }

        [Fact]
        public void BuiltVarListHoldsBaconfigAndBapressWithTheirOwnIds()
        {
            string[] names;
            ushort[] ids;
            // The names and ids checked come from GetVarList, which overwrites what BuildVarList
            // returned.
            Compiler.BuildVarList(out names, out ids, Compiler.GVL_USER);
            Compiler.GetVarList(out names, out ids, 0, Compiler.VT_NONE);
            int config = Array.IndexOf(names, "BACONFIG"), press = Array.IndexOf(names, "BAPRESS");
            Assert.True(config >= 0 && press >= 0);
            // BAPRESS must appear once and take the id right after BACONFIG; for example, if
            // BACONFIG is 120, BAPRESS is 121.
            Assert.Equal(1, names.Count(n => n == "BAPRESS"));
            Assert.Equal(ids[config] + 1, ids[press]);

            // The list is rebuilt with GVL_NONE added; only the checks that follow look at the
            // result.
            Compiler.BuildVarList(out names, out ids, Compiler.GVL_NONE | Compiler.GVL_USER);
            Compiler.GetVarList(out names, out ids, 0, Compiler.VT_NONE);
            // The id 0xFFFF is expected to carry no tag.
            Assert.Equal(Compiler.VT_NONE, Compiler.GetVarTag(0xFFFF));
            // The source has a label with a trailing line comment, an assignment and a jump back,
            // all with CRLF line ends; Compile must return a non-null result for it.
            Assert.NotNull(Compiler.Compile("start:  // the loop\r\nPOS = 1\r\ngoto start\r\n"));
        }
    }
}
