/*
 * Reads firmware details for the local machine through WMI and exposes them as display strings.
 * The constructor runs a Win32_BIOS query once, keeps the first returned instance, and fills a
 * lookup table of characteristic codes. Each string property forwards a WMI property name to a
 * shared helper that turns any read failure into "N/A". BiosCharacteristics reads the numeric
 * characteristic codes from the same cached instance and translates each known code into its text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;

namespace iCPUApp.Code
{
    class BIOS
    {
        /// <summary>
        /// First Win32_BIOS instance returned by the query. Every property reads from it, so values
        /// reflect the moment of construction rather than each read.
        /// </summary>
        private ManagementObject mo;

        public BIOS()
        {
            // Get() runs the query here, inside the constructor. Creating the object therefore
            // costs a WMI round trip.
            var searcher = new ManagementObjectSearcher("select * from Win32_BIOS");
            var information = searcher.Get();

            // Only the first instance is kept, because the loop breaks right after it. If the
            // query returns nothing, mo stays null and GetStringProperty answers "N/A" for every
            // name.
            foreach (ManagementObject bios in information)
            {
                mo = bios;
                break;
            }

            // Fills the code-to-text table for codes 0 through 39. Add throws on a duplicate key,
            // so each code may appear only once in this list.
            BiosCharList.Add(0, "Reserved");
            BiosCharList.Add(1, "Reserved");
            BiosCharList.Add(2, "Unknown");
            BiosCharList.Add(3, "BIOS Characteristics Not Supported");
            BiosCharList.Add(4, "ISA is supported");
            BiosCharList.Add(5, "MCA is supported");
            BiosCharList.Add(6, "EISA is supported");
            BiosCharList.Add(7, "PCI is supported");
            BiosCharList.Add(8, "PC Card (PCMCIA) is supported");
            BiosCharList.Add(9, "Plug and Play is supported");
            BiosCharList.Add(10, "APM is supported");
            BiosCharList.Add(11, "BIOS is Upgradable (Flash)");
            BiosCharList.Add(12, "BIOS shadowing is allowed");
            BiosCharList.Add(13, "VL-VESA is supported");
            BiosCharList.Add(14, "ESCD support is available");
            BiosCharList.Add(15, "Boot from CD is supported");
            BiosCharList.Add(16, "Selectable Boot is supported");
            BiosCharList.Add(17, "BIOS ROM is socketed");
            BiosCharList.Add(18, "Boot From PC Card (PCMCIA) is supported");
            BiosCharList.Add(19, "EDD (Enhanced Disk Drive) Specification is supported");
            BiosCharList.Add(20, "Int 13h - Japanese Floppy for NEC 9800 1.2mb (3.5, 1k Bytes/Sector, 360 RPM) is supported");
            BiosCharList.Add(21, "Int 13h - Japanese Floppy for Toshiba 1.2mb (3.5, 360 RPM) is supported");
            BiosCharList.Add(22, "Int 13h - 5.25 / 360 KB Floppy Services are supported");
            BiosCharList.Add(23, "Int 13h - 5.25 /1.2MB Floppy Services are supported");
            BiosCharList.Add(24, "Int 13h - 3.5 / 720 KB Floppy Services are supported");
            BiosCharList.Add(25, "Int 13h - 3.5 / 2.88 MB Floppy Services are supported");
            BiosCharList.Add(26, "Int 5h, Print Screen Service is supported");
            BiosCharList.Add(27, "Int 9h, 8042 Keyboard services are supported");
            BiosCharList.Add(28, "Int 14h, Serial Services are supported");
            BiosCharList.Add(29, "Int 17h, printer services are supported");
            BiosCharList.Add(30, "Int 10h, CGA/Mono Video Services are supported");
            BiosCharList.Add(31, "NEC PC-98");
            BiosCharList.Add(32, "ACPI is supported");
            BiosCharList.Add(33, "USB Legacy is supported");
            BiosCharList.Add(34, "AGP is supported");
            BiosCharList.Add(35, "I2O boot is supported");
            BiosCharList.Add(36, "LS-120 boot is supported");
            BiosCharList.Add(37, "ATAPI ZIP Drive boot is supported");
            BiosCharList.Add(38, "1394 boot is supported");
            BiosCharList.Add(39, "Smart Battery is supported");
        }

        /// <summary>
        /// This field initializer runs before the constructor body, so the table already exists
        /// when the Add calls above execute, even though it is declared further down.
        /// </summary>
        private Dictionary<int, String> BiosCharList = new Dictionary<int, String>();

        private ushort[] GetBiosCharDigits()
        {
            // Casts the WMI uint16 array property straight to ushort[]. The codes keep the order
            // WMI reports them in.
            return (ushort[])mo["BiosCharacteristics"];
        }

        /// <summary>
        /// Builds a new list on every read by translating each reported code through BiosCharList.
        /// </summary>
        public List<String> BiosCharacteristics
        {
            get {

                var Characteristics = new List<String>();
                
                foreach(ushort BiosChar in GetBiosCharDigits())
                {
                    try
                    {
                        // A code outside 0–39 makes the indexer throw KeyNotFoundException, and
                        // the empty catch drops that code. For example, the codes {7, 9, 48} give
                        // ["PCI is supported", "Plug and Play is supported"]. A code that is
                        // reported twice is added twice.
                        Characteristics.Add(BiosCharList[BiosChar]);
                    }
                    catch { }
                }
                return Characteristics;
            }
        }
        //----------------------------------------------------
        public string GetStringProperty(string PropertyName)
        {
            try
            {
                // ToString renders booleans as "True"/"False" and numbers in their default form.
                // If the name is unknown, the value is null, or mo is null, an exception is
                // thrown, and the catch below turns it into the text "N/A".
                return mo.GetPropertyValue(PropertyName).ToString();
            }
            catch
            {
                return "N/A";
            }
        }

        //----------------------------------------------------
        public String BuildNumber
        {
            get
            {
                return GetStringProperty("BuildNumber");
            }
        }

        //----------------------------------------------------
        public String CurrentLanguage
        {
            get
            {
                return GetStringProperty("CurrentLanguage");
            }
        }

        //----------------------------------------------------
        public String Description
        {
            get
            {
                return GetStringProperty("Description");
            }
        }

        //----------------------------------------------------
        public String IdentificationCode
        {
            get
            {
                return GetStringProperty("IdentificationCode");
            }
        }

        //----------------------------------------------------
        public String LanguageEdition
        {
            get
            {
                return GetStringProperty("LanguageEdition");
            }
        }

        //----------------------------------------------------		
        public String Manufacturer
        {
            get
            {
                return GetStringProperty("Manufacturer");
            }
        }

        //----------------------------------------------------
        public String SerialNumber
        {
            get
            {
                return GetStringProperty("SerialNumber");
            }
        }

        //----------------------------------------------------
        public String SMBIOSBIOSVersion
        {
            get
            {
                return GetStringProperty("SMBIOSBIOSVersion");
            }
        }

        //----------------------------------------------------
        public String SMBIOSMajorVersion
        {
            // SMBIOSMajorVersion is a numeric WMI value, so it comes back as its decimal text, for
            // example "3".
            get
            {
                return GetStringProperty("SMBIOSMajorVersion");
            }
        }
        //----------------------------------------------------
        public String IsPrimaryBIOS
        {
            get
            {
                // The WMI property is named "PrimaryBIOS", without the "Is" that the C# name
                // carries, so the string passed here must stay as written.
                return GetStringProperty("PrimaryBIOS");
            }
        }
        //----------------------------------------------------
        public String SMBIOSMinorVersion
        {
            get
            {
                return GetStringProperty("SMBIOSMinorVersion");
            }
        }

        //----------------------------------------------------
        public String IsSMBIOSPresent
        {
            get
            {
                // Reads "SMBIOSPresent", a boolean, so the result is "True", "False" or "N/A".
                return GetStringProperty("SMBIOSPresent");
            }
        }
        //----------------------------------------------------
        public String Version
        {
            get
            {
                // Last of the pass-through properties. A new property only needs a WMI name that
                // exists on Win32_BIOS; a misspelled name shows up as "N/A" rather than as an
                // error.
                return GetStringProperty("Version");
            }
        }
    }
}
