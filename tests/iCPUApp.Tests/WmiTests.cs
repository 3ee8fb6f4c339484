/*
 * Checks the Mainboard and BIOS wrappers and the main window against small MOF texts. Each test
 * writes its own text to a temp file, points WMI_MOF at it, builds the object and asserts on the
 * strings it shows. Dispose clears the variable and deletes the file after every test, so no text
 * leaks into the next one.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using iCPUApp.Code;
using Xunit;

namespace iCPUApp.Tests
{
    /// <summary>
    /// Each test feeds the WMI stand-in a MOF text of its own through WMI_MOF, one process-wide
    /// variable, so the tests stay in this one class and never run in parallel.
    /// </summary>
    public class WmiTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own empty temp file
        /// from this initializer.
        /// </summary>
        private readonly string mofPath = Path.GetTempFileName();

        private void UseMachine(string mof)
        {
            File.WriteAllText(mofPath, mof);
            Environment.SetEnvironmentVariable("WMI_MOF", mofPath);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("WMI_MOF", null);
            File.Delete(mofPath);
        }

        [Fact]
        public void MainboardGivesDeclaredValuesAsTextAndNAForMissingOnes()
        {
            UseMachine(@"instance of Win32_BaseBoard
{
    Manufacturer = ""Example Boards"";
    HostingBoard = TRUE;
    Removable = FALSE;
    Depth = NULL;
};");
            var board = new Mainboard();

            Assert.Equal("Example Boards", board.Manufacturer);
            // TRUE and FALSE come back as the .NET boolean texts, while both NULL and an
            // undeclared property such as SerialNumber give N/A; IsRemovable shows the Removable
            // entry.
            Assert.Equal("True", board.HostingBoard);
            Assert.Equal("False", board.IsRemovable);
            Assert.Equal("N/A", board.Depth);
            Assert.Equal("N/A", board.SerialNumber);
        }

        [Fact]
        public void MainboardKeepsOnlyTheFirstInstance()
        {
            UseMachine(@"instance of Win32_BaseBoard { Product = ""First""; };
instance of Win32_BaseBoard { Product = ""Second""; Model = ""Second""; };");
            var board = new Mainboard();

            Assert.Equal("First", board.Product);
            // Model is declared only on the second instance, so N/A here shows that the second
            // instance is never read.
            Assert.Equal("N/A", board.Model);
        }

        [Fact]
        public void MainboardWithoutInstanceGivesNAEverywhere()
        {
            // Only a Win32_BIOS instance is present, so the Win32_BaseBoard query finds nothing
            // and every public property must be N/A.
            UseMachine(@"instance of Win32_BIOS { Manufacturer = ""Example Firmware""; };");
            var board = new Mainboard();

            foreach (var property in typeof(Mainboard).GetProperties())
            {
                Assert.Equal("N/A", property.GetValue(board));
            }
        }

        [Fact]
        public void BiosGivesKnownCharacteristicsAsTextInOrderAndItsFlags()
        {
            UseMachine(@"instance of Win32_BIOS
{
    Manufacturer = ""Example Firmware"";
    BiosCharacteristics = {7, 9, 99};
    PrimaryBIOS = TRUE;
    SMBIOSPresent = FALSE;
    SMBIOSMajorVersion = 3;
};");
            var bios = new BIOS();

            // Code 99 has no text and is dropped while the other two keep their file order; the
            // unquoted 3 is kept as written and shown as "3".
            Assert.Equal(new[] { "PCI is supported", "Plug and Play is supported" }, bios.BiosCharacteristics);
            Assert.Equal("Example Firmware", bios.Manufacturer);
            Assert.Equal("True", bios.IsPrimaryBIOS);
            Assert.Equal("False", bios.IsSMBIOSPresent);
            Assert.Equal("3", bios.SMBIOSMajorVersion);
        }

        [Fact]
        public void MainWindowShowsBothPagesAndTheirImages()
        {
            UseMachine(@"instance of Win32_BaseBoard { Manufacturer = ""Example Boards""; };
instance of Win32_BIOS { Version = ""EXMPL 1.0""; BiosCharacteristics = {32}; };");
            using (var form = new MainForm())
            {
                // Show raises Load, which fills the lists; Find then searches recursively through
                // pages and groups for the control names set in MainForm.
                form.Show();

                var mainboardRows = ((ListView)form.Controls.Find("mainboardList", true)[0]).Items.Cast<ListViewItem>();
                Assert.Contains(mainboardRows, row => row.Text == "Manufacturer" && row.SubItems[1].Text == "Example Boards");
                var biosRows = ((ListView)form.Controls.Find("biosList", true)[0]).Items.Cast<ListViewItem>();
                Assert.Contains(biosRows, row => row.Text == "Version" && row.SubItems[1].Text == "EXMPL 1.0");
                Assert.Equal(new object[] { "ACPI is supported" }, ((ListBox)form.Controls.Find("biosCharacteristicsList", true)[0]).Items.Cast<object>());
                Assert.NotNull(((PictureBox)form.Controls.Find("mainboardPicture", true)[0]).Image);
                Assert.NotNull(((PictureBox)form.Controls.Find("biosPicture", true)[0]).Image);
            }
        }
    }
}
