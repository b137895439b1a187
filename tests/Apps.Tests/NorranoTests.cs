/*
 * Checks reading the controller's firmware version, parsing a firmware image file, and flashing
 * images through PDFirmwareAssistant. WriteImage builds each image with a chosen version placed
 * where PDFirmwareBinary reads it. ReadVersions asks the driver afresh after every write. Flashing
 * tests first save the controller's version and end by writing an image that carries it. That way
 * each test finds the controller as it was.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Norrano.NB.Devices.USB.PowerDelivery;
using Xunit;

namespace Apps.Tests
{
    /// <summary>005: the PD firmware jobs, through the YccDrvv3 stand-in (one controller, select 0x40).</summary>
    public class NorranoTests
    {
        /// <summary>
        /// Byte i is (i * 7) cut to a byte, so i = 40 gives 280 and stores 24. When version is
        /// given, it overwrites the bytes from 0x9E on. The image must reach 0x9E + version.Length
        /// or Array.Copy throws. For example, 0xA6 bytes hold an 8-byte version exactly.
        /// </summary>
        private static string WriteImage(int length, byte[] version)
        {
            var data = Enumerable.Range(0, length).Select(i => (byte)(i * 7)).ToArray();
            if (version != null)
            {
                Array.Copy(version, 0, data, 0x9E, version.Length);
            }
            // GetTempFileName creates an empty file, and WriteAllBytes then replaces its content.
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, data);
            return path;
        }

        /// <summary>
        /// GetVersion fills the list passed by ref. A new helper is made for each read.
        /// </summary>
        private static List<PDFirmwareVersion> ReadVersions()
        {
            var versions = new List<PDFirmwareVersion>();
            new PDFirmwareHelp().GetVersion(ref versions);
            return versions;
        }

        [Fact]
        public void GetVersion_ListsTheControllerThatAnswers()
        {
            List<PDFirmwareVersion> versions = ReadVersions();

            // Exactly one controller answers, and its index is 0.
            PDFirmwareVersion version = Assert.Single(versions);
            Assert.Equal(0, version.Index);
            // Text is the eight raw bytes in reverse order as hex, grouped with a dash, a dash and
            // a space. Bytes 01..08 read back as shown here.
            Assert.Equal("0807-06-05 04030201", version.Text);
        }

        [Fact]
        public void Binary_TakesVersionFrom0x9EAndSumsEveryByte()
        {
            string path = WriteImage(0x200, new byte[] { 0xA1, 0xA2, 0xA3, 0xA4, 0xA5, 0xA6, 0xA7, 0xA8 });
            // 0xA0 bytes leave only two bytes from 0x9E. The version is cut to two raw bytes and
            // its Text is empty.
            string shortPath = WriteImage(0xA0, null);

            var binary = new PDFirmwareBinary(path);
            Assert.Equal("A8A7-A6-A5 A4A3A2A1", binary.Version.Text);
            // Checksum is the sum of every file byte cut to 16 bits, matching the ushort cast of
            // Sum.
            Assert.Equal((ushort)File.ReadAllBytes(path).Sum(b => b), binary.Checksum);

            var cut = new PDFirmwareBinary(shortPath);
            Assert.Equal(2, cut.Version.RawData.Count);
            Assert.Equal(string.Empty, cut.Version.Text);
            // A file that doesn't exist gives a null Version instead of throwing.
            Assert.Null(new PDFirmwareBinary(path + ".missing").Version);
        }

        [Fact]
        public void Write_FlashesTheImage_AndTheControllerRebootsIntoItsVersion()
        {
            PDFirmwareVersion before = ReadVersions().Single();
            string path = WriteImage(0x200, new byte[] { 0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18 });
            // This image carries the controller's present raw version, so the second Write
            // restores it for later tests.
            string restore = WriteImage(0x200, before.RawData.ToArray());

            // Write takes the target controller from the PDFirmwareVersion given to the
            // constructor.
            new PDFirmwareAssistant(before).Write(path);
            Assert.Equal("1817-16-15 14131211", ReadVersions().Single().Text);

            new PDFirmwareAssistant(before).Write(restore);
            Assert.Equal(before.Text, ReadVersions().Single().Text);
        }

        [Fact]
        public void Write_FailingStepsThrow()
        {
            PDFirmwareVersion current = ReadVersions().Single();
            // A 20-byte image is refused at the flash step, shown by the message checked below.
            string tooShort = WriteImage(20, null);
            string image = WriteImage(0x200, null);

            var flash = Assert.Throws<InvalidOperationException>(() => new PDFirmwareAssistant(current).Write(tooShort));
            Assert.Equal("FlashFirmware is failed.", flash.Message);

            // Index 1 names a controller that doesn't answer, so entering flash mode is the step
            // that fails.
            var silent = new PDFirmwareVersion { Index = 1 };
            var enter = Assert.Throws<InvalidOperationException>(() => new PDFirmwareAssistant(silent).Write(image));
            Assert.Equal("EnterFlash is failed.", enter.Message);

            Assert.Throws<FileNotFoundException>(() => new PDFirmwareAssistant(current).Write(image + ".missing"));
            Assert.Throws<ArgumentException>(() => new PDFirmwareAssistant(new PDFirmwareVersion()).Write(image));
            // None of the failing writes above changed the controller's version.
            Assert.Equal(current.Text, ReadVersions().Single().Text);
        }

        // An image whose length is not a multiple of 32 bytes
        [Fact]
        public void Write_SendsTheLastShortPacket_SoTheVersionAtItsEndIsFlashed()
        {
            PDFirmwareVersion before = ReadVersions().Single();
            // 0xA6 bytes: five full packets and a last one of six, which ends with the version's last bytes.
            string path = WriteImage(0xA6, new byte[] { 0x21, 0x22, 0x23, 0x24, 0x25, 0x26, 0x27, 0x28 });
            string restore = WriteImage(0x200, before.RawData.ToArray());

            new PDFirmwareAssistant(before).Write(path);
            Assert.Equal("2827-26-25 24232221", ReadVersions().Single().Text);

            new PDFirmwareAssistant(before).Write(restore);
            Assert.Equal(before.Text, ReadVersions().Single().Text);
        }
    }
}
