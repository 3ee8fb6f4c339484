/*
 * Builds a two-page window and, once it loads, fills it from the Mainboard and BIOS wrappers.
 * Reflection turns each public String property into a name/value row, and the BIOS characteristics
 * go one per line into a list box. Every control is created in code and given a name so that tests
 * can find it with Controls.Find.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using iCPUApp.Code;

namespace iCPUApp
{
    /// <summary>
    /// The main window: a "Mainboard" page and a "BIOS" page, each listing the properties that the
    /// wrappers in Code read through WMI, and the BIOS characteristics one text a line.
    /// </summary>
    class MainForm : Form
    {
        private TabControl tabControl;
        private ListView mainboardList;
        private ListView biosList;
        private ListBox biosCharacteristicsList;

        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each page's list is added before its picture and group because docking runs from the
        /// last-added control back, so the Fill list takes only the space the Top picture and
        /// Bottom group leave.
        /// </summary>
        private void InitializeComponent()
        {
            mainboardList = CreatePropertyList("mainboardList");
            biosList = CreatePropertyList("biosList");

            biosCharacteristicsList = new ListBox();
            biosCharacteristicsList.Name = "biosCharacteristicsList";
            biosCharacteristicsList.Dock = DockStyle.Fill;
            biosCharacteristicsList.IntegralHeight = false;

            var biosCharacteristicsGroup = new GroupBox();
            biosCharacteristicsGroup.Text = "BIOS Characteristics";
            biosCharacteristicsGroup.Dock = DockStyle.Bottom;
            biosCharacteristicsGroup.Height = 180;
            biosCharacteristicsGroup.Controls.Add(biosCharacteristicsList);

            var mainboardPage = new TabPage("Mainboard");
            mainboardPage.Controls.Add(mainboardList);
            mainboardPage.Controls.Add(CreatePicture("mainboardPicture", Properties.Resources.mainboard48));

            var biosPage = new TabPage("BIOS");
            biosPage.Controls.Add(biosList);
            biosPage.Controls.Add(CreatePicture("biosPicture", Properties.Resources.bios_64));
            biosPage.Controls.Add(biosCharacteristicsGroup);

            tabControl = new TabControl();
            tabControl.Dock = DockStyle.Fill;
            tabControl.TabPages.Add(mainboardPage);
            tabControl.TabPages.Add(biosPage);

            Text = "iCPUApp";
            ClientSize = new Size(520, 600);
            Controls.Add(tabControl);
            Load += MainForm_Load;
        }

        //----------------------------------------------------
        private static ListView CreatePropertyList(String name)
        {
            var list = new ListView();
            list.Name = name;
            list.Dock = DockStyle.Fill;
            list.View = View.Details;
            list.FullRowSelect = true;
            list.Columns.Add("Property", 160);
            list.Columns.Add("Value", 320);
            return list;
        }

        //----------------------------------------------------
        private static PictureBox CreatePicture(String name, Image image)
        {
            var picture = new PictureBox();
            picture.Name = name;
            picture.Image = image;
            picture.Dock = DockStyle.Top;
            // Eight pixels over the image height leave a margin around the centred image: a
            // 48-pixel image gets a 56-pixel strip.
            picture.Height = image.Height + 8;
            picture.SizeMode = PictureBoxSizeMode.CenterImage;
            return picture;
        }

        //----------------------------------------------------
        private void MainForm_Load(object sender, EventArgs e)
        {
            // This runs on Load rather than in the constructor, so the WMI reads happen when the
            // form is first shown; the window test triggers them by calling Show.
            FillPropertyList(mainboardList, new Mainboard());

            var bios = new BIOS();
            FillPropertyList(biosList, bios);
            foreach (String characteristic in bios.BiosCharacteristics)
            {
                biosCharacteristicsList.Items.Add(characteristic);
            }
        }

        /// <summary>
        /// Adds a row for each text property of the wrapper: its name and its value.
        /// </summary>
        private static void FillPropertyList(ListView list, object wrapper)
        {
            foreach (var property in wrapper.GetType().GetProperties())
            {
                // A property of any other type gets no row, so only text values reach the
                // two-column list.
                if (property.PropertyType == typeof(String))
                {
                    list.Items.Add(new ListViewItem(new[] { property.Name, (String)property.GetValue(wrapper) }));
                }
            }
        }
    }
}
