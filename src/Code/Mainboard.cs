/*
 * Reads motherboard details through a single Win32_BaseBoard WMI query made when the object is
 * constructed. Only the first returned instance is kept. Every public property passes a WMI
 * property name to GetStringProperty, which converts the value to text or returns "N/A" when the
 * read fails.
 */
using System;
using System.Linq;
using System.Management;

namespace iCPUApp.Code
{
    class Mainboard
    {
        /// <summary>
        /// Cached first Win32_BaseBoard instance. It stays null when the query returns no rows.
        /// </summary>
        private ManagementObject mo;

        public Mainboard()
        {
            // The query runs once, in the constructor. Later property reads use the cached object
            // and do not query again.
            var searcher = new ManagementObjectSearcher("select * from Win32_BaseBoard");
            var information = searcher.Get();

            foreach (ManagementObject board in information)
            {
                // The loop breaks after the first board. Any further instances the query returns
                // are ignored.
                mo = board;
                break;
            }
        }

        public string GetStringProperty(string PropertyName)
        {
            try
            {
                // Any exception from an unknown property name, a null value or a null mo falls
                // through to "N/A". The caller therefore cannot tell a missing property apart from
                // an empty one.
                return mo.GetPropertyValue(PropertyName).ToString();
            }
            catch
            {
                return "N/A";
            }
        }
        //----------------------------------------------------
        public String Caption
        {
            get
            {
                return GetStringProperty("Caption");
            }
        }

        //----------------------------------------------------
        public String Depth
        {
            get
            {
                // Physical dimensions such as Depth, and Height and Width below, come back as
                // number text when WMI supplies a value. When the value is null, ToString throws
                // and the result is "N/A".
                return GetStringProperty("Depth");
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
        public String Height
        {
            get
            {
                return GetStringProperty("Height");
            }
        }

        //----------------------------------------------------
        public String HostingBoard
        {
            get
            {
                // HostingBoard is a boolean property, so it reads "True", "False" or "N/A".
                return GetStringProperty("HostingBoard");
            }
        }

        //----------------------------------------------------
        public String HotSwappable
        {
            get
            {
                return GetStringProperty("HotSwappable");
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
        public String Model
        {
            get
            {
                return GetStringProperty("Model");
            }
        }

        //----------------------------------------------------
        public String Name
        {
            get
            {
                return GetStringProperty("Name");
            }
        }

        //----------------------------------------------------
        public String OtherIdentifyingInfo
        {
            get
            {
                // This value is passed through as text with no further parsing. It is "N/A" when
                // WMI leaves it empty.
                return GetStringProperty("OtherIdentifyingInfo");
            }
        }

        //----------------------------------------------------
        public String PartNumber
        {
            get
            {
                return GetStringProperty("PartNumber");
            }
        }

        //----------------------------------------------------
        public String Product
        {
            get
            {
                return GetStringProperty("Product");
            }
        }

        //----------------------------------------------------
        public String IsRemovable
        {
            get
            {
                // The WMI name is "Removable", not the "IsRemovable" of the C# property, so the
                // string passed here must stay as written.
                return GetStringProperty("Removable");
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
        public String Tag
        {
            get
            {
                // Tag is read like the other identifiers. If several boards existed, only the
                // first instance's tag would be shown.
                return GetStringProperty("Tag");
            }
        }

        //----------------------------------------------------
        public String Version
        {
            get
            {
                return GetStringProperty("Version");
            }
        }

        //----------------------------------------------------
        public String Weight
        {
            get
            {
                return GetStringProperty("Weight");
            }
        }

        //----------------------------------------------------
        public String Width
        {
            get
            {
                // Last pass-through property. Like the others, it returns a string and never
                // throws to the caller.
                return GetStringProperty("Width");
            }
        }
    }
}
