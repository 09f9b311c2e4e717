/*
 * Lets the user pick a color index for each field of four meter home screens and a clock screen,
 * previews the choices by recoloring bitmaps, and stores, loads or uploads them as a fixed-size
 * theme file. A change in any color combo box calls that screen's refresh method, which repaints
 * every field rectangle of the preview bitmap in place with BitmapRegionChangeColor.
 * Load_Theme_From_File turns the first 72 bytes of a theme file into five explicit-layout objects
 * and copies their bytes into the combo boxes. Save_Theme_To_File goes the other way, writing
 * those bytes, zero padding, a CRC-32 and trailing zeros for 2048 bytes in all. ApplyButton_Click
 * saves to Current.Theme and sends that file over the parent form's serial port in 32-byte chunks,
 * holding the parent's semaphore during the exchange. The preview bitmaps and theme objects are
 * shared state, so the constructor loads the bitmaps before the default theme fills the combo
 * boxes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Threading;

namespace MiriLia
{
    public class HomeScreenColorCustomForm : Form
    {
        #region Struct Define
        //读取'1.bmp'自定义参数结构体
        [StructLayout(LayoutKind.Explicit)]
        public class USBMeterStyle_BigVoltCurtCapacityEnergyGroupTempTime_Color_t
        {
            /// <summary>
            /// Seven color index bytes at offsets 0 to 6, one per field of the first home screen,
            /// each matching a combo box SelectedIndex from 0 to 15; bytes 0 to 15 of a theme file
            /// map onto this object.
            /// </summary>
            [FieldOffset(0)]
            public byte VoltageColor;
            [FieldOffset(1)]
            public byte CurrentColor;
            [FieldOffset(2)]
            public byte CapacityColor;
            [FieldOffset(3)]
            public byte EnergyColor;
            [FieldOffset(4)]
            public byte TimeColor;
            [FieldOffset(5)]
            public byte GroupColor;
            [FieldOffset(6)]
            public byte TemperatureColor;
            [FieldOffset(7)]
            public byte Reserved8;
            /// <summary>
            /// Two reserved Int32 values fill the layout to 16 bytes, the count held in
            /// Constants.sizeofScreen1; the file offsets of every later section depend on this
            /// size.
            /// </summary>
            [FieldOffset(8)]
            public Int32 Reserved32_1;
            [FieldOffset(12)]
            public Int32 Reserved32_2;
        }
        //读取'2.bmp'自定义参数结构体
        [StructLayout(LayoutKind.Explicit)]
        public class USBMeterStyle_DMDPVoltageCurrentPower_Color_t
        {
            /// <summary>
            /// This object takes file bytes 16 to 31. DP sits at offset 0 before DM, while the load
            /// and save code handle DM first, which has no effect because each field keeps its
            /// fixed offset.
            /// </summary>
            [FieldOffset(0)]
            public byte DPColor;
            [FieldOffset(1)]
            public byte DMColor;
            [FieldOffset(2)]
            public byte ProtocolColor;
            [FieldOffset(3)]
            public byte ProtocolNAColor;
            [FieldOffset(4)]
            public byte VoltageColor;
            [FieldOffset(5)]
            public byte CurrentColor;
            [FieldOffset(6)]
            public byte PowerColor;
            [FieldOffset(7)]
            public byte Reserved8;
            /// <summary>
            /// Reserved bytes bring this layout to 16, matching Constants.sizeofScreen2.
            /// </summary>
            [FieldOffset(8)]
            public Int32 Reserved32_1;
            [FieldOffset(12)]
            public Int32 Reserved32_2;
        }
        //读取'3.bmp'自定义参数结构体
        [StructLayout(LayoutKind.Explicit)]
        public class USBMeterStyle_TimePlatformEneryCapacityDate_Color_t
        {
            /// <summary>
            /// The third screen's five color bytes occupy offsets 0 to 4 and file bytes 32 to 47;
            /// three reserved bytes at 5 to 7 keep the Int32 fields at offsets 8 and 12.
            /// </summary>
            [FieldOffset(0)]
            public byte TimeColor;
            [FieldOffset(1)]
            public byte PlatformVoltageColor;
            [FieldOffset(2)]
            public byte CapacityColor;
            [FieldOffset(3)]
            public byte EnergyColor;
            [FieldOffset(4)]
            public byte DateColor;
            [FieldOffset(5)]
            public byte Reserved8_1;
            [FieldOffset(6)]
            public byte Reserved8_2;
            [FieldOffset(7)]
            public byte Reserved8_3;
            [FieldOffset(8)]
            public Int32 Reserved32_1;
            [FieldOffset(12)]
            public Int32 Reserved32_2;
        }
        //读取'4.bmp'自定义参数结构体
        [StructLayout(LayoutKind.Explicit)]
        public class USBMeterStyle_BigVoltCurtPowerTemp_Color_t
        {
            /// <summary>
            /// The fourth screen has only four color bytes before its Int32 fields, so this layout
            /// is 12 bytes long, not 16; it takes file bytes 48 to 59.
            /// </summary>
            [FieldOffset(0)]
            public byte VoltageColor;
            [FieldOffset(1)]
            public byte CurrentColor;
            [FieldOffset(2)]
            public byte PowerColor;
            [FieldOffset(3)]
            public byte TempColor;
            [FieldOffset(4)]
            public Int32 Reserved32_1;
            [FieldOffset(8)]
            public Int32 Reserved32_2;
        }
        //读取'Clock.bmp'自定义参数结构体
        [StructLayout(LayoutKind.Explicit)]
        public class Digital_Clock_Color_t
        {
            /// <summary>
            /// Clock screen colors, also 12 bytes; they take file bytes 60 to 71, the last of the
            /// 72 bytes that carry data.
            /// </summary>
            [FieldOffset(0)]
            public byte TimeColor;
            [FieldOffset(1)]
            public byte DateColor;
            [FieldOffset(2)]
            public byte WeekColor;
            [FieldOffset(3)]
            public byte TempColor;
            [FieldOffset(4)]
            public Int32 Reserved32_1;
            [FieldOffset(8)]
            public Int32 Reserved32_2;
        }

        /// <summary>
        /// Byte counts of the five layouts, used as read and write lengths and, summed, as file
        /// offsets: 0, 16, 32, 48 and 60, for 72 bytes in total. Changing a layout means changing
        /// its count here, or every later section shifts.
        /// </summary>
        public class Constants
        {
            public static int sizeofScreen1 = 16;
            public static int sizeofScreen2 = 16;
            public static int sizeofScreen3 = 16;
            public static int sizeofScreen4 = 12;
            public static int sizeofClock = 12;
        }
        #endregion

        /// <summary>
        /// Owner form; it supplies the resource strings, file dialogs, serial port, its semaphore
        /// and the connection flag used here.
        /// </summary>
        MainForm parent;
        /// <summary>
        /// Preview images loaded from res\Theme and recolored in place by the refresh methods, so
        /// each refresh starts from the last painted state and not from the file.
        /// </summary>
        Bitmap HomeScreen1Bitmap;
        Bitmap HomeScreen2Bitmap;
        Bitmap HomeScreen3Bitmap;
        Bitmap HomeScreen4Bitmap;
        Bitmap ClockScreenBitmap;
        /// <summary>
        /// Theme values as last read or about to be written. Load_Theme_From_File replaces these
        /// objects and Save_Theme_To_File writes into them, so saving relies on an earlier
        /// successful load having created them.
        /// </summary>
        USBMeterStyle_BigVoltCurtCapacityEnergyGroupTempTime_Color_t Screen1_Theme;
        USBMeterStyle_DMDPVoltageCurrentPower_Color_t Screen2_Theme;
        USBMeterStyle_TimePlatformEneryCapacityDate_Color_t Screen3_Theme;
        USBMeterStyle_BigVoltCurtPowerTemp_Color_t Screen4_Theme;
        Digital_Clock_Color_t Clock_Theme;

        /// <summary>
        /// InitializeComponent has to run first because it creates the picture boxes and combo
        /// boxes used below. The bitmaps are loaded before the default theme because the combo box
        /// index changes in Load_Theme_From_File trigger refreshes that draw on them. If a bitmap
        /// file cannot be loaded, the Bitmap constructor throws and the form is not built.
        /// </summary>
        public HomeScreenColorCustomForm(MainForm parentForm)
        {
            this.parent = parentForm;
            InitializeComponent();
            // Paths are built from the process working directory, so res\Theme must be found under
            // whatever directory the program was started in.
            HomeScreen1Bitmap = new Bitmap(Path.Combine(System.Environment.CurrentDirectory, "res", "Theme", "1.bmp"));
            HomeScreen1PictureBox.Image = HomeScreen1Bitmap;
            HomeScreen1PictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            HomeScreen2Bitmap = new Bitmap(Path.Combine(System.Environment.CurrentDirectory, "res", "Theme", "2.bmp"));
            HomeScreen2PictureBox.Image = HomeScreen2Bitmap;
            HomeScreen2PictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            HomeScreen3Bitmap = new Bitmap(Path.Combine(System.Environment.CurrentDirectory, "res", "Theme", "3.bmp"));
            HomeScreen3PictureBox.Image = HomeScreen3Bitmap;
            HomeScreen3PictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            HomeScreen4Bitmap = new Bitmap(Path.Combine(System.Environment.CurrentDirectory, "res", "Theme", "4.bmp"));
            HomeScreen4PictureBox.Image = HomeScreen4Bitmap;
            HomeScreen4PictureBox.SizeMode = PictureBoxSizeMode.StretchImage;

            ClockScreenBitmap = new Bitmap(Path.Combine(System.Environment.CurrentDirectory, "res", "Theme", "Clock.bmp"));
            TimeScreenPictureBox.Image = ClockScreenBitmap;
            TimeScreenPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            // If the default theme cannot be opened, only a message is shown; the combo boxes and
            // theme objects then stay unset.
            Load_Theme_From_File(System.Environment.CurrentDirectory + "\\res\\Theme\\Default.Theme");
        }

        /// <summary>
        /// Paints a fixed 128 by 128 area black; on a smaller bitmap SetPixel throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void BitmapClear(Bitmap map)
        {
            for (int i = 0; i < 128; i++)
            {
                for (int j = 0; j < 128; j++)
                {
                    map.SetPixel(i, j, Color.Black);
                }
            }
        }

        /// <summary>
        /// Recolors every non-black pixel in the half-open rectangle x1 to x2-1, y1 to y2-1 and
        /// leaves black pixels as background. For example, (0, 0, 87, 26) touches columns 0 to 86
        /// and rows 0 to 25.
        /// </summary>
        private void BitmapRegionChangeColor(Bitmap map, int x1, int y1, int x2, int y2, Color into)
        {
            for (int x = x1; x < x2; x++)
            {
                for (int y = y1; y < y2; y++)
                {
                    // Brightness 0 means R, G and B are all 0, so only drawn glyph pixels pass
                    // this test.
                    if (map.GetPixel(x, y).GetBrightness() != 0)
                    {
                        if (into.GetBrightness() != 0)
                        {
                            map.SetPixel(x, y, into);
                        }
                        else
                        {
                            // A pure black pixel would fail the test above on every later refresh
                            // and could never be recolored again. A blue value of 1 gives a
                            // brightness just above zero, so the pixel looks black but can still
                            // take a new color.
                            map.SetPixel(x, y, Color.FromArgb(0, 0, 0, 1));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Repaints all seven field rectangles with their combo box colors, whichever box changed.
        /// Rectangles are x1, y1, x2, y2 with exclusive ends; for example, temperature covers x 90
        /// to 126 and y 0 to 28, beside voltage at x 0 to 86 and y 0 to 25.
        /// </summary>
        private void HomeScreen1_Refresh()
        {
            BitmapRegionChangeColor(HomeScreen1Bitmap, 0, 0, 87, 26, ColorComboBox.GetColorByDrabetorColorIndex(Screen1VoltageComboBox.SelectedIndex));
            BitmapRegionChangeColor(HomeScreen1Bitmap, 0, 26, 87, 51, ColorComboBox.GetColorByDrabetorColorIndex(Screen1CurrentComboBox.SelectedIndex));
            BitmapRegionChangeColor(HomeScreen1Bitmap, 0, 51, 127, 76, ColorComboBox.GetColorByDrabetorColorIndex(Screen1EnergyComboBox.SelectedIndex));
            BitmapRegionChangeColor(HomeScreen1Bitmap, 0, 76, 127, 101, ColorComboBox.GetColorByDrabetorColorIndex(Screen1CapacityComboBox.SelectedIndex));
            BitmapRegionChangeColor(HomeScreen1Bitmap, 0, 101, 127, 127, ColorComboBox.GetColorByDrabetorColorIndex(Screen1TimeComboBox.SelectedIndex));
            BitmapRegionChangeColor(HomeScreen1Bitmap, 90, 0, 127, 29, ColorComboBox.GetColorByDrabetorColorIndex(Screen1TemperatureComboBox.SelectedIndex));
            BitmapRegionChangeColor(HomeScreen1Bitmap, 90, 31, 127, 50, ColorComboBox.GetColorByDrabetorColorIndex(Screen1GroupComboBox.SelectedIndex));
            // The bitmap was changed in place, so this assigns the same object back to its picture
            // box.
            HomeScreen1PictureBox.Image = HomeScreen1Bitmap;
        }

        /// <summary>
        /// Each Screen1 handler runs the same full repaint, so the handlers differ only in which
        /// box fires them.
        /// </summary>
        private void Screen1VoltageComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            HomeScreen1_Refresh();
        }

        private void Screen1CurrentComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            HomeScreen1_Refresh();
        }

        private void Screen1EnergyComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            HomeScreen1_Refresh();
        }

        private void Screen1CapacityComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            HomeScreen1_Refresh();
        }

        private void Screen1TimeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            HomeScreen1_Refresh();
        }

        private void Screen1TemperatureComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            HomeScreen1_Refresh();
        }

        private void Screen1GroupComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            HomeScreen1_Refresh();
        }

        /// <summary>
        /// Same scheme for the second screen. DP and DM fill x 0 to 67, voltage, current and power
        /// fill x 0 to 87 lower down, and the protocol and NA fields sit on the right at x 68 to
        /// 126 in rows 0 to 12 and 13 to 49.
        /// </summary>
        private void HomeScreen2_Refresh()
        {
            BitmapRegionChangeColor(HomeScreen2Bitmap, 0, 0, 68, 26, ColorComboBox.GetColorByDrabetorColorIndex(Screen2DPComboBox.SelectedIndex));
            BitmapRegionChangeColor(HomeScreen2Bitmap, 0, 26, 68, 51, ColorComboBox.GetColorByDrabetorColorIndex(Screen2DMComboBox.SelectedIndex));
            BitmapRegionChangeColor(HomeScreen2Bitmap, 0, 51, 88, 76, ColorComboBox.GetColorByDrabetorColorIndex(Screen2VoltageComboBox.SelectedIndex));
            BitmapRegionChangeColor(HomeScreen2Bitmap, 0, 76, 88, 101, ColorComboBox.GetColorByDrabetorColorIndex(Screen2CurrentComboBox.SelectedIndex));
            BitmapRegionChangeColor(HomeScreen2Bitmap, 0, 101, 88, 126, ColorComboBox.GetColorByDrabetorColorIndex(Screen2PowerComboBox.SelectedIndex));
            BitmapRegionChangeColor(HomeScreen2Bitmap, 68, 0, 127, 13, ColorComboBox.GetColorByDrabetorColorIndex(Screen2PossibleComboBox.SelectedIndex));
            BitmapRegionChangeColor(HomeScreen2Bitmap, 68, 13, 127, 50, ColorComboBox.GetColorByDrabetorColorIndex(Screen2NAComboBox.SelectedIndex));
            HomeScreen2PictureBox.Image = HomeScreen2Bitmap;
        }

        /// <summary>
        /// Each Screen2 handler calls the same full repaint.
        /// </summary>
        private void Screen2DPComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            HomeScreen2_Refresh();
        }

        private void Screen2DMComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            HomeScreen2_Refresh();
        }

        private void Screen2PossibleComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            HomeScreen2_Refresh();
        }

        private void Screen2NAComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            HomeScreen2_Refresh();
        }

        private void Screen2VoltageComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            HomeScreen2_Refresh();
        }

        private void Screen2CurrentComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            HomeScreen2_Refresh();
        }

        private void Screen2PowerComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            HomeScreen2_Refresh();
        }

        /// <summary>
        /// Five full-width bands of about 25 rows each, from top to bottom: time, platform,
        /// capacity, energy, date.
        /// </summary>
        private void HomeScreen3_Refresh()
        {
            BitmapRegionChangeColor(HomeScreen3Bitmap, 0, 0, 127, 26, ColorComboBox.GetColorByDrabetorColorIndex(Screen3TimeComboBox.SelectedIndex));
            BitmapRegionChangeColor(HomeScreen3Bitmap, 0, 26, 127, 51, ColorComboBox.GetColorByDrabetorColorIndex(Screen3PlatformComboBox.SelectedIndex));
            BitmapRegionChangeColor(HomeScreen3Bitmap, 0, 51, 127, 76, ColorComboBox.GetColorByDrabetorColorIndex(Screen3CapacityComboBox.SelectedIndex));
            BitmapRegionChangeColor(HomeScreen3Bitmap, 0, 76, 127, 101, ColorComboBox.GetColorByDrabetorColorIndex(Screen3EnergyComboBox.SelectedIndex));
            BitmapRegionChangeColor(HomeScreen3Bitmap, 0, 101, 127, 126, ColorComboBox.GetColorByDrabetorColorIndex(Screen3DateComboBox.SelectedIndex));
            HomeScreen3PictureBox.Image = HomeScreen3Bitmap;
        }

        /// <summary>
        /// Each Screen3 handler calls the same full repaint.
        /// </summary>
        private void Screen3TimeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            HomeScreen3_Refresh();
        }

        private void Screen3PlatformComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            HomeScreen3_Refresh();
        }

        private void Screen3CapacityComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            HomeScreen3_Refresh();
        }

        private void Screen3EnergyComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            HomeScreen3_Refresh();
        }

        private void Screen3DateComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            HomeScreen3_Refresh();
        }

        /// <summary>
        /// Four full-width bands: voltage in rows 0 to 33, current 34 to 62, power 63 to 91 and
        /// temperature 92 to 126.
        /// </summary>
        private void HomeScreen4_Refresh()
        {
            BitmapRegionChangeColor(HomeScreen4Bitmap, 0, 0, 127, 34, ColorComboBox.GetColorByDrabetorColorIndex(Screen4VoltageComboBox.SelectedIndex));
            BitmapRegionChangeColor(HomeScreen4Bitmap, 0, 34, 127, 63, ColorComboBox.GetColorByDrabetorColorIndex(Screen4CurrentComboBox.SelectedIndex));
            BitmapRegionChangeColor(HomeScreen4Bitmap, 0, 63, 127, 92, ColorComboBox.GetColorByDrabetorColorIndex(Screen4PowerComboBox.SelectedIndex));
            BitmapRegionChangeColor(HomeScreen4Bitmap, 0, 92, 127, 127, ColorComboBox.GetColorByDrabetorColorIndex(Screen4TemperatureComboBox.SelectedIndex));
            HomeScreen4PictureBox.Image = HomeScreen4Bitmap;
        }

        /// <summary>
        /// Each Screen4 handler calls the same full repaint.
        /// </summary>
        private void Screen4VoltageComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            HomeScreen4_Refresh();
        }

        private void Screen4CurrentComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            HomeScreen4_Refresh();
        }

        private void Screen4PowerComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            HomeScreen4_Refresh();
        }

        private void Screen4TemperatureComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            HomeScreen4_Refresh();
        }

        /// <summary>
        /// The time band (rows 20 to 49) and date band (rows 50 to 75) span the width. Week (x 0 to
        /// 49) and temperature (x 61 to 126) share rows 77 to 101, and rows above 20 keep their
        /// drawn colors.
        /// </summary>
        private void ClockScreen_Refresh()
        {
            BitmapRegionChangeColor(ClockScreenBitmap, 0, 20, 127, 50, ColorComboBox.GetColorByDrabetorColorIndex(TimeScreenTimeComboBox.SelectedIndex));
            BitmapRegionChangeColor(ClockScreenBitmap, 0, 50, 127, 76, ColorComboBox.GetColorByDrabetorColorIndex(TimeScreenDateComboBox.SelectedIndex));
            BitmapRegionChangeColor(ClockScreenBitmap, 0, 77, 50, 102, ColorComboBox.GetColorByDrabetorColorIndex(TimeScreenWeekComboBox.SelectedIndex));
            BitmapRegionChangeColor(ClockScreenBitmap, 61, 77, 127, 102, ColorComboBox.GetColorByDrabetorColorIndex(TimeScreenTemperatureComboBox.SelectedIndex));
            TimeScreenPictureBox.Image = ClockScreenBitmap;
        }

        /// <summary>
        /// Each clock handler calls the same full repaint.
        /// </summary>
        private void TimeScreenTimeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ClockScreen_Refresh();
        }

        private void TimeScreenDateComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ClockScreen_Refresh();
        }

        private void TimeScreenWeekComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ClockScreen_Refresh();
        }

        private void TimeScreenTemperatureComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ClockScreen_Refresh();
        }

        /// <summary>
        /// Lookup table for GetCRC32, one entry per byte value, filled by Init_table.
        /// </summary>
        uint[] CRC32 = new uint[256];

        /// <summary>
        /// Builds the table for a reflected CRC-32: for each byte value, eight steps shift right
        /// and XOR in the constant whenever the bit shifted out is 1.
        /// </summary>
        private void Init_table()
        {
            UInt32 i, j;
            UInt32 k;
            for (i = 0; i < 256; i++)
            {
                k = i;
                for (j = 0; j < 8; j++)
                {
                    if ((k & 1) > 0)
                        k = (k >> 1) ^ 0xEDB88320;
                    else
                        k = k >> 1;
                }
                CRC32[i] = k;
            }
        }

        /// <summary>
        /// Computes a table-driven CRC-32 over the first len bytes of buf, starting from all ones
        /// and inverting at the end. The table is rebuilt on each call, so no earlier setup is
        /// needed. With len 0 the result is 0, because ~0xFFFFFFFF is 0.
        /// </summary>
        private uint GetCRC32(byte[] buf, int len)
        {
            UInt32 temp = 0xFFFFFFFF;
            Init_table();
            for (int i = 0; i < len; i++)
            {
                // Shift binds tighter than XOR, so this is CRC32[low byte of temp XOR data byte] ^
                // (temp >> 8); the index always stays within 0 to 255.
                temp = CRC32[(temp & 0xFF) ^ buf[i]] ^ temp >> 8;
            }
            temp = ~temp;
            return temp;
        }

        /// <summary>
        /// Reads the five theme sections from the start of a file and shows them by setting the
        /// combo boxes. Only the first 72 bytes are read; the padding, checksum and trailing bytes
        /// written by Save_Theme_To_File are neither read nor checked.
        /// </summary>
        private void Load_Theme_From_File(String filePath)
        {
            if (filePath == null)
            {
                // A null path returns without a message and without changing anything.
                return;
            }

            FileStream fs = null;
            try
            {
                fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            }
            catch (Exception)
            {
                // Every open failure, not only a missing file, shows the same FileNotExist text
                // and leaves the current settings as they are.
                MessageBox.Show(parent.resourceManager.GetString("FileNotExist"));
                return;
            }
            BinaryReader br = new BinaryReader(fs);
            // One 20-byte buffer is reused for all five reads and is not cleared between them, so
            // on a short file the bytes Read could not fill keep the previous section's values.
            byte[] b = new byte[20];
            MainForm.ByteStructConverter conv = new MainForm.ByteStructConverter();
            // Sections are read back to back at offsets 0, 16, 32, 48 and 60, matching the write
            // order in Save_Theme_To_File.
            br.Read(b, 0, Constants.sizeofScreen1);
            Screen1_Theme = (USBMeterStyle_BigVoltCurtCapacityEnergyGroupTempTime_Color_t)conv.BytesToStruct(b, typeof(USBMeterStyle_BigVoltCurtCapacityEnergyGroupTempTime_Color_t));
            br.Read(b, 0, Constants.sizeofScreen2);
            Screen2_Theme = (USBMeterStyle_DMDPVoltageCurrentPower_Color_t)conv.BytesToStruct(b, typeof(USBMeterStyle_DMDPVoltageCurrentPower_Color_t));
            br.Read(b, 0, Constants.sizeofScreen3);
            Screen3_Theme = (USBMeterStyle_TimePlatformEneryCapacityDate_Color_t)conv.BytesToStruct(b, typeof(USBMeterStyle_TimePlatformEneryCapacityDate_Color_t));
            br.Read(b, 0, Constants.sizeofScreen4);
            Screen4_Theme = (USBMeterStyle_BigVoltCurtPowerTemp_Color_t)conv.BytesToStruct(b, typeof(USBMeterStyle_BigVoltCurtPowerTemp_Color_t));
            br.Read(b, 0, Constants.sizeofClock);
            Clock_Theme = (Digital_Clock_Color_t)conv.BytesToStruct(b, typeof(Digital_Clock_Color_t));
            br.Close();
            fs.Close();

            // Each assignment that changes an index raises SelectedIndexChanged and repaints that
            // screen's preview, so the previews match the file when this finishes. A stored byte
            // above 15 lies outside the 16 items, and the setter then throws
            // ArgumentOutOfRangeException, which is not caught here.
            Screen1VoltageComboBox.SelectedIndex = Screen1_Theme.VoltageColor;
            Screen1CurrentComboBox.SelectedIndex = Screen1_Theme.CurrentColor;
            Screen1EnergyComboBox.SelectedIndex = Screen1_Theme.EnergyColor;
            Screen1CapacityComboBox.SelectedIndex = Screen1_Theme.CapacityColor;
            Screen1TimeComboBox.SelectedIndex = Screen1_Theme.TimeColor;
            Screen1TemperatureComboBox.SelectedIndex = Screen1_Theme.TemperatureColor;
            Screen1GroupComboBox.SelectedIndex = Screen1_Theme.GroupColor;

            Screen2DMComboBox.SelectedIndex = Screen2_Theme.DMColor;
            Screen2DPComboBox.SelectedIndex = Screen2_Theme.DPColor;
            Screen2VoltageComboBox.SelectedIndex = Screen2_Theme.VoltageColor;
            Screen2CurrentComboBox.SelectedIndex = Screen2_Theme.CurrentColor;
            Screen2PowerComboBox.SelectedIndex = Screen2_Theme.PowerColor;
            Screen2PossibleComboBox.SelectedIndex = Screen2_Theme.ProtocolColor;
            Screen2NAComboBox.SelectedIndex = Screen2_Theme.ProtocolNAColor;

            Screen3TimeComboBox.SelectedIndex = Screen3_Theme.TimeColor;
            Screen3PlatformComboBox.SelectedIndex = Screen3_Theme.PlatformVoltageColor;
            Screen3CapacityComboBox.SelectedIndex = Screen3_Theme.CapacityColor;
            Screen3EnergyComboBox.SelectedIndex = Screen3_Theme.EnergyColor;
            Screen3CapacityComboBox.SelectedIndex = Screen3_Theme.CapacityColor;
            Screen3DateComboBox.SelectedIndex = Screen3_Theme.DateColor;

            Screen4VoltageComboBox.SelectedIndex = Screen4_Theme.VoltageColor;
            Screen4CurrentComboBox.SelectedIndex = Screen4_Theme.CurrentColor;
            Screen4PowerComboBox.SelectedIndex = Screen4_Theme.PowerColor;
            Screen4TemperatureComboBox.SelectedIndex = Screen4_Theme.TempColor;

            TimeScreenTimeComboBox.SelectedIndex = Clock_Theme.TimeColor;
            TimeScreenDateComboBox.SelectedIndex = Clock_Theme.DateColor;
            TimeScreenWeekComboBox.SelectedIndex = Clock_Theme.WeekColor;
            TimeScreenTemperatureComboBox.SelectedIndex = Clock_Theme.TempColor;
        }
        /// <summary>
        /// Sets every byte of array to 0.
        /// </summary>
        private void Byte_Array_Zero(byte[] array)
        {
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = 0;
            }
        }

        /// <summary>
        /// Copies src[0..length-1] into dst[offset..offset+length-1]; offset 16 with length 16
        /// fills dst[16] to dst[31] from src[0] to src[15]. If src is shorter than length, or dst
        /// shorter than offset + length, this throws IndexOutOfRangeException.
        /// </summary>
        private void Byte_Array_Cat(byte[] dst, byte[] src, int offset, int length)
        {
            for (int i = offset; i < offset + length; i++)
            {
                dst[i] = src[i - offset];
            }
        }

        /// <summary>
        /// Writes the current combo box choices as a 2048-byte theme file: 72 bytes of sections,
        /// 1964 zero bytes to reach 2036, a 4-byte CRC-32 of those 2036 bytes, then 8 zero bytes.
        /// ApplyButton_Click sends this same layout as 64 chunks of 32 bytes.
        /// </summary>
        private void Save_Theme_To_File(String filePath)
        {
            if (filePath == null)
            {
                return;
            }

            // Combo box indices are stored in the theme objects as bytes; an index of -1, which
            // means nothing is selected, becomes 255 under the unchecked cast.
            Screen1_Theme.VoltageColor = (byte)Screen1VoltageComboBox.SelectedIndex;
            Screen1_Theme.CurrentColor = (byte)Screen1CurrentComboBox.SelectedIndex;
            Screen1_Theme.EnergyColor = (byte)Screen1EnergyComboBox.SelectedIndex;
            Screen1_Theme.CapacityColor = (byte)Screen1CapacityComboBox.SelectedIndex;
            Screen1_Theme.TimeColor = (byte)Screen1TimeComboBox.SelectedIndex;
            Screen1_Theme.TemperatureColor = (byte)Screen1TemperatureComboBox.SelectedIndex;
            Screen1_Theme.GroupColor = (byte)Screen1GroupComboBox.SelectedIndex;

            Screen2_Theme.DMColor = (byte)Screen2DMComboBox.SelectedIndex;
            Screen2_Theme.DPColor = (byte)Screen2DPComboBox.SelectedIndex;
            Screen2_Theme.VoltageColor = (byte)Screen2VoltageComboBox.SelectedIndex;
            Screen2_Theme.CurrentColor = (byte)Screen2CurrentComboBox.SelectedIndex;
            Screen2_Theme.PowerColor = (byte)Screen2PowerComboBox.SelectedIndex;
            Screen2_Theme.ProtocolColor = (byte)Screen2PossibleComboBox.SelectedIndex;
            Screen2_Theme.ProtocolNAColor = (byte)Screen2NAComboBox.SelectedIndex;

            Screen3_Theme.TimeColor = (byte)Screen3TimeComboBox.SelectedIndex;
            Screen3_Theme.PlatformVoltageColor = (byte)Screen3PlatformComboBox.SelectedIndex;
            Screen3_Theme.CapacityColor = (byte)Screen3CapacityComboBox.SelectedIndex;
            Screen3_Theme.EnergyColor = (byte)Screen3EnergyComboBox.SelectedIndex;
            Screen3_Theme.CapacityColor = (byte)Screen3CapacityComboBox.SelectedIndex;
            Screen3_Theme.DateColor = (byte)Screen3DateComboBox.SelectedIndex;

            Screen4_Theme.VoltageColor = (byte)Screen4VoltageComboBox.SelectedIndex;
            Screen4_Theme.CurrentColor = (byte)Screen4CurrentComboBox.SelectedIndex;
            Screen4_Theme.PowerColor = (byte)Screen4PowerComboBox.SelectedIndex;
            Screen4_Theme.TempColor = (byte)Screen4TemperatureComboBox.SelectedIndex;

            Clock_Theme.TimeColor = (byte)TimeScreenTimeComboBox.SelectedIndex;
            Clock_Theme.DateColor = (byte)TimeScreenDateComboBox.SelectedIndex;
            Clock_Theme.WeekColor = (byte)TimeScreenWeekComboBox.SelectedIndex;
            Clock_Theme.TempColor = (byte)TimeScreenTemperatureComboBox.SelectedIndex;

            FileStream fs = null;
            try
            {
                // FileMode.Create replaces the contents of any existing file at this path.
                fs = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite);
            }
            catch (Exception e)
            {
                MessageBox.Show(parent.resourceManager.GetString("ErrorIoccerredDuringCreatingTheFile") + e.ToString(), parent.resourceManager.GetString("Error"));
                return;
            }
            BinaryWriter bw = new BinaryWriter(fs);
            MainForm.ByteStructConverter conv = new MainForm.ByteStructConverter();

            // 16 + 16 + 16 + 12 + 12 = 72 bytes carry data.
            int usedByte = Constants.sizeofScreen1 + Constants.sizeofScreen2 + Constants.sizeofScreen3 + Constants.sizeofScreen4 + Constants.sizeofClock;

            byte[] b = new byte[20];
            // CRC_data mirrors what is written before the checksum: the section bytes at their
            // file offsets and zeros after them. The CRC therefore covers exactly the first 2036
            // bytes of the file.
            byte[] CRC_data = new byte[2036];

            Byte_Array_Zero(b);
            // b now refers to the array StructToBytes returns; only its first sizeofScreen1 bytes
            // go to the file and to CRC_data.
            b = conv.StructToBytes(Screen1_Theme);
            Byte_Array_Cat(CRC_data, b, 0, Constants.sizeofScreen1);
            bw.Write(b, 0, Constants.sizeofScreen1);

            Byte_Array_Zero(b);
            b = conv.StructToBytes(Screen2_Theme);
            Byte_Array_Cat(CRC_data, b, Constants.sizeofScreen1, Constants.sizeofScreen2);
            bw.Write(b, 0, Constants.sizeofScreen2);

            Byte_Array_Zero(b);
            b = conv.StructToBytes(Screen3_Theme);
            // Offset 16 + 16 = 32, the position of the third section.
            Byte_Array_Cat(CRC_data, b, Constants.sizeofScreen2 + Constants.sizeofScreen1, Constants.sizeofScreen3);
            bw.Write(b, 0, Constants.sizeofScreen3);

            Byte_Array_Zero(b);
            b = conv.StructToBytes(Screen4_Theme);
            Byte_Array_Cat(CRC_data, b, Constants.sizeofScreen2 + Constants.sizeofScreen1 + Constants.sizeofScreen3, Constants.sizeofScreen4);
            bw.Write(b, 0, Constants.sizeofScreen4);

            Byte_Array_Zero(b);
            b = conv.StructToBytes(Clock_Theme);
            // Offset 16 + 16 + 16 + 12 = 60, the position of the clock section.
            Byte_Array_Cat(CRC_data, b, Constants.sizeofScreen2 + Constants.sizeofScreen1 + Constants.sizeofScreen3 + Constants.sizeofScreen4, Constants.sizeofClock);
            bw.Write(b, 0, Constants.sizeofClock);

            // 2036 - 72 = 1964 zero bytes pad the file. The same zeros already fill CRC_data
            // beyond byte 72, because a new byte array starts zeroed.
            int remainderByte = CRC_data.Length - usedByte;
            byte[] extra = new byte[remainderByte];
            Byte_Array_Zero(extra);
            bw.Write(extra, 0, remainderByte);

            // Split little-endian: a value of 0x12345678 is written as the bytes 78 56 34 12.
            UInt32 CRC_value = GetCRC32(CRC_data, CRC_data.Length);
            byte[] CRC_value_byte = new byte[4];
            CRC_value_byte[0] = (byte)(CRC_value & 0xFF);
            CRC_value_byte[1] = (byte)((CRC_value & 0xFF00) >> 8);
            CRC_value_byte[2] = (byte)((CRC_value & 0xFF0000) >> 16);
            CRC_value_byte[3] = (byte)((CRC_value & 0xFF000000) >> 24);

            bw.Write(CRC_value_byte, 0, 4);
            // The first 8 bytes of the all-zero padding array end the file, bringing it to 2036 +
            // 4 + 8 = 2048 bytes.
            bw.Write(extra, 0, 8);
            bw.Close();
            fs.Close();
        }

        /// <summary>
        /// Loads a chosen .Theme file into the combo boxes; writing it anywhere is left to Export
        /// or Apply.
        /// </summary>
        private void ImportButton_Click(object sender, EventArgs e)
        {
            String fileName = parent.SelectFile("Theme File(*.Theme)|*.Theme");
            Load_Theme_From_File(fileName);
        }

        /// <summary>
        /// Reloads Default.Theme, which also repaints every preview through the combo box events.
        /// </summary>
        private void ResetButton_Click(object sender, EventArgs e)
        {
            Load_Theme_From_File(System.Environment.CurrentDirectory + "\\res\\Theme\\Default.Theme");
        }

        /// <summary>
        /// Saves the current choices to a chosen path; with a null path Save_Theme_To_File returns
        /// without writing.
        /// </summary>
        private void ExportButton_Click(object sender, EventArgs e)
        {
            string exportTargetPath = parent.ShowSaveFileDialog("Theme File(*.Theme)|*.Theme");
            Save_Theme_To_File(exportTargetPath);
        }

        /// <summary>
        /// Saves the choices to Current.Theme, then uploads that file to the device in four steps:
        /// the command CustomTheme 0, the command Write Theme, 64 data chunks of 32 bytes, then
        /// CustomTheme 1. Each step must be answered with the exact text Roger, or the upload stops
        /// with a message.
        /// </summary>
        private void ApplyButton_Click(object sender, EventArgs e)
        {
            Save_Theme_To_File(System.Environment.CurrentDirectory + "\\res\\Theme\\Current.Theme");

            FileStream fs = null;
            BinaryReader br = null;
            try
            {
                fs = new FileStream(System.Environment.CurrentDirectory + "\\res\\Theme\\Current.Theme", FileMode.Open, FileAccess.Read);
            }
            catch (Exception)
            {
                MessageBox.Show(parent.resourceManager.GetString("FileNotExist"));
                return;
            }

            // The connection is checked after the file is opened, so this path must close the
            // stream too.
            if (!parent.DeviceConnected)
            {
                MessageBox.Show("No device connected", "Hint");
                fs.Close();
                return;
            }
            // The semaphore serializes use of serialPort1 with the parent form. Each return below
            // releases it once before leaving, and so does the catch.
            parent.serialPortsSemaphore.WaitOne();
            try
            {
                // Each command is preceded by a 50 ms pause and an input flush, so only the reply
                // to that command is read; the reply is whatever arrives during the next 50 ms.
                Thread.Sleep(50);
                parent.serialPort1.DiscardInBuffer();
                parent.serialPort1.Write("CustomTheme 0");

                Thread.Sleep(50);
                // String.Compare returning 0 means an exact, case-sensitive match, so a partial or
                // longer reply counts as a failure.
                if (String.Compare(parent.serialPort1.ReadExisting(), "Roger") != 0)
                {
                    MessageBox.Show("Error occurred while sending command", "Hint");
                    fs.Close();
                    parent.serialPortsSemaphore.Release();
                    return;
                }

                Thread.Sleep(50);
                parent.serialPort1.DiscardInBuffer();
                parent.serialPort1.Write("Write Theme");

                Thread.Sleep(50);
                if (String.Compare(parent.serialPort1.ReadExisting(), "Roger") != 0)
                {
                    MessageBox.Show("Error occurred while sending command", "Hint");
                    fs.Close();
                    parent.serialPortsSemaphore.Release();
                    return;
                }

                br = new BinaryReader(fs);
                byte[] b = new byte[32];
                // 64 × 32 = 2048 bytes, the full size Save_Theme_To_File writes; each chunk must
                // be answered before the next is sent.
                for (int i = 0; i < 64; i++)
                {
                    br.Read(b, 0, 32);
                    parent.serialPort1.Write(b, 0, 32);
                    // Six reply bytes are waited for, at most a second.
                    DateTime ackDeadline = DateTime.Now.AddSeconds(1);
                    while (parent.serialPort1.BytesToRead < 6 && DateTime.Now < ackDeadline) ;
                    // The wait loop above spins without sleeping. Once it ends, by byte count or
                    // by deadline, whatever has arrived is compared.
                    if (String.Compare(parent.serialPort1.ReadExisting(), "Roger") != 0)
                    {
                        MessageBox.Show("Error occurred while writing theme.", "Hint");
                        br.Close();
                        fs.Close();
                        parent.serialPortsSemaphore.Release();
                        return;
                    }
                }

                Thread.Sleep(50);
                parent.serialPort1.DiscardInBuffer();
                // CustomTheme 1 is sent only after every chunk has been acknowledged.
                parent.serialPort1.Write("CustomTheme 1");

                Thread.Sleep(50);
                if (String.Compare(parent.serialPort1.ReadExisting(), "Roger") != 0)
                {
                    MessageBox.Show("Error occurred while sending command", "Hint");
                    br.Close();
                    fs.Close();
                    parent.serialPortsSemaphore.Release();
                    return;
                }
            }
            catch (Exception)
            {
                // Any exception during the exchange, such as a port error, closes the file,
                // releases the semaphore and passes control to the parent's serial error handling.
                fs.Close();
                parent.serialPortsSemaphore.Release();
                parent.SerialCommunicationErrorHandler();
                return;
            }
            // The semaphore is released before the success message, so the port is not held while
            // the dialog is open.
            parent.serialPortsSemaphore.Release();
            MessageBox.Show(parent.resourceManager.GetString("OperationSuccess"), parent.resourceManager.GetString("Hint"));
            br.Close();
            fs.Close();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Container passed to every ColorComboBox constructor, so that Dispose releases those
        /// boxes with it.
        /// </summary>
        private IContainer components = null;
        private PictureBox HomeScreen1PictureBox;
        /// <summary>
        /// A ColorComboBox's SelectedIndex, from 0 to 15, is the color index stored in the theme
        /// bytes; ColorComboBox.GetColorByDrabetorColorIndex turns it into a Color for the preview.
        /// </summary>
        private ColorComboBox Screen1VoltageComboBox;
        private Label Screen1VoltageLabel;
        private Label Screen1CurrentLabel;
        private ColorComboBox Screen1CurrentComboBox;
        private ColorComboBox Screen1EnergyComboBox;
        private Label Screen1EnergyLabel;
        private ColorComboBox Screen1CapacityComboBox;
        private Label Screen1CapacityLabel;
        private ColorComboBox Screen1TimeComboBox;
        private Label Screen1TimeLabel;
        private ColorComboBox Screen1TemperatureComboBox;
        private Label Screen1TemperatureLabel;
        private ColorComboBox Screen1GroupComboBox;
        private Label Screen1GroupLabel;
        private Label Screen1Label;
        private PictureBox HomeScreen2PictureBox;
        private Label Screen2Label;
        private Label Screen2CPLabel;
        private ColorComboBox Screen2DPComboBox;
        private Label Screen2DMLabel;
        private ColorComboBox Screen2DMComboBox;
        private Label Screen2PossibleProtocolLabel;
        private ColorComboBox Screen2PossibleComboBox;
        private Label Screen2NotApplicableLabel;
        private ColorComboBox Screen2NAComboBox;
        private ColorComboBox Screen2PowerComboBox;
        private Label Screen2PowerLabel;
        private ColorComboBox Screen2CurrentComboBox;
        private Label Screen2CurrentLabel;
        private Label Screen2VoltageLabel;
        private ColorComboBox Screen2VoltageComboBox;
        private PictureBox HomeScreen3PictureBox;
        private Label Screen3Label;
        private Label Screen3TimeLabel;
        private ColorComboBox Screen3TimeComboBox;
        private ColorComboBox Screen3PlatformComboBox;
        private Label Screen3PlatformLabel;
        private Label Screen3EnergyLabel;
        private ColorComboBox Screen3EnergyComboBox;
        private ColorComboBox Screen3CapacityComboBox;
        private Label Screen3CapacityLabel;
        private ColorComboBox Screen3DateComboBox;
        private Label Screen3DateLabel;
        private PictureBox HomeScreen4PictureBox;
        private Label Screen4Label;
        private ColorComboBox Screen4CurrentComboBox;
        private Label Screen4CurrentLabel;
        private Label Screen4VoltageLabel;
        private ColorComboBox Screen4VoltageComboBox;
        private ColorComboBox Screen4PowerComboBox;
        private Label Screen4PowerLabel;
        private ColorComboBox Screen4TemperatureComboBox;
        private Label Screen4TemperatureLabel;
        private PictureBox TimeScreenPictureBox;
        private Label TimeScreenLabel;
        private ColorComboBox TimeScreenTimeComboBox;
        private Label ClockScreenTimeLabel;
        private ColorComboBox TimeScreenDateComboBox;
        private ColorComboBox TimeScreenWeekComboBox;
        private ColorComboBox TimeScreenTemperatureComboBox;
        private Label ClockScreenDateLabel;
        private Label ClockScreenWeekLabel;
        private Label ClockScreenTemperatureLabel;
        private Button ImportButton;
        private Button ExportButton;
        private Button ApplyButton;
        private Button ResetButton;

        /// <summary>
        /// Disposes the container's components first, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Shared setup for the five preview boxes; layout and the other stored properties come
        /// from the resources under the given name.
        /// </summary>
        private void SetupPictureBox(ComponentResourceManager resources, PictureBox pictureBox, string name)
        {
            resources.ApplyResources(pictureBox, name);
            pictureBox.BorderStyle = BorderStyle.FixedSingle;
            pictureBox.Name = name;
            pictureBox.TabStop = false;
        }

        /// <summary>
        /// Shared label setup; resource values are applied first, then the text color is fixed to
        /// black.
        /// </summary>
        private void SetupLabel(ComponentResourceManager resources, Label label, string name)
        {
            resources.ApplyResources(label, name);
            label.ForeColor = Color.Black;
            label.Name = name;
        }

        /// <summary>
        /// The click handler is attached here, so each call adds it once; calling this twice for
        /// one button would make the handler run twice per click.
        /// </summary>
        private void SetupButton(ComponentResourceManager resources, Button button, string name, EventHandler click)
        {
            resources.ApplyResources(button, name);
            button.Name = name;
            button.UseVisualStyleBackColor = true;
            button.Click += click;
        }

        /// <summary>
        /// Fills a combo box with 16 entries, keyed name.Items and name.Items1 to name.Items15, so
        /// valid indices are 0 to 15. DropDownList forbids typed text, so SelectedIndex is the
        /// box's only value.
        /// </summary>
        private void SetupColorComboBox(ComponentResourceManager resources, ColorComboBox comboBox, string name, EventHandler selectedIndexChanged)
        {
            resources.ApplyResources(comboBox, name);
            // With OwnerDrawFixed the control's own drawing code paints each item, instead of
            // plain text.
            comboBox.DrawMode = DrawMode.OwnerDrawFixed;
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.FormattingEnabled = true;
            object[] items = new object[16];
            items[0] = resources.GetString(name + ".Items");
            for (int i = 1; i < items.Length; i++)
            {
                items[i] = resources.GetString(name + ".Items" + i);
            }
            comboBox.Items.AddRange(items);
            comboBox.Name = name;
            // The handler is attached after the items are added, so filling the list cannot start
            // a preview refresh before the bitmaps are loaded.
            comboBox.SelectedIndexChanged += selectedIndexChanged;
        }

        /// <summary>
        /// Creates every control, suspends layout and picture box initialization while each is
        /// configured through the helper methods, adds them all to the form, then ends
        /// initialization and lays out once. It runs from the constructor before any bitmap exists,
        /// so nothing here may select a combo box item.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(HomeScreenColorCustomForm));
            this.HomeScreen1PictureBox = new PictureBox();
            this.Screen1VoltageLabel = new Label();
            this.Screen1CurrentLabel = new Label();
            this.Screen1EnergyLabel = new Label();
            this.Screen1CapacityLabel = new Label();
            this.Screen1TimeLabel = new Label();
            this.Screen1TemperatureLabel = new Label();
            this.Screen1GroupLabel = new Label();
            this.Screen1Label = new Label();
            this.HomeScreen2PictureBox = new PictureBox();
            this.Screen2Label = new Label();
            this.Screen2CPLabel = new Label();
            this.Screen2DMLabel = new Label();
            this.Screen2PossibleProtocolLabel = new Label();
            this.Screen2NotApplicableLabel = new Label();
            this.Screen2PowerLabel = new Label();
            this.Screen2CurrentLabel = new Label();
            this.Screen2VoltageLabel = new Label();
            this.HomeScreen3PictureBox = new PictureBox();
            this.Screen3Label = new Label();
            this.Screen3TimeLabel = new Label();
            this.Screen3PlatformLabel = new Label();
            this.Screen3EnergyLabel = new Label();
            this.Screen3CapacityLabel = new Label();
            this.Screen3DateLabel = new Label();
            this.HomeScreen4PictureBox = new PictureBox();
            this.Screen4Label = new Label();
            this.Screen4CurrentLabel = new Label();
            this.Screen4VoltageLabel = new Label();
            this.Screen4PowerLabel = new Label();
            this.Screen4TemperatureLabel = new Label();
            this.TimeScreenPictureBox = new PictureBox();
            this.TimeScreenLabel = new Label();
            this.ClockScreenTimeLabel = new Label();
            this.ClockScreenDateLabel = new Label();
            this.ClockScreenWeekLabel = new Label();
            this.ClockScreenTemperatureLabel = new Label();
            this.ImportButton = new Button();
            this.ExportButton = new Button();
            this.ApplyButton = new Button();
            this.ResetButton = new Button();
            this.TimeScreenTemperatureComboBox = new ColorComboBox(this.components);
            this.TimeScreenWeekComboBox = new ColorComboBox(this.components);
            this.TimeScreenDateComboBox = new ColorComboBox(this.components);
            this.TimeScreenTimeComboBox = new ColorComboBox(this.components);
            this.Screen4TemperatureComboBox = new ColorComboBox(this.components);
            this.Screen4PowerComboBox = new ColorComboBox(this.components);
            this.Screen4CurrentComboBox = new ColorComboBox(this.components);
            this.Screen4VoltageComboBox = new ColorComboBox(this.components);
            this.Screen3DateComboBox = new ColorComboBox(this.components);
            this.Screen3EnergyComboBox = new ColorComboBox(this.components);
            this.Screen3CapacityComboBox = new ColorComboBox(this.components);
            this.Screen3PlatformComboBox = new ColorComboBox(this.components);
            this.Screen3TimeComboBox = new ColorComboBox(this.components);
            this.Screen2PowerComboBox = new ColorComboBox(this.components);
            this.Screen2CurrentComboBox = new ColorComboBox(this.components);
            this.Screen2VoltageComboBox = new ColorComboBox(this.components);
            this.Screen2NAComboBox = new ColorComboBox(this.components);
            this.Screen2PossibleComboBox = new ColorComboBox(this.components);
            this.Screen2DMComboBox = new ColorComboBox(this.components);
            this.Screen2DPComboBox = new ColorComboBox(this.components);
            this.Screen1GroupComboBox = new ColorComboBox(this.components);
            this.Screen1TemperatureComboBox = new ColorComboBox(this.components);
            this.Screen1TimeComboBox = new ColorComboBox(this.components);
            this.Screen1CapacityComboBox = new ColorComboBox(this.components);
            this.Screen1EnergyComboBox = new ColorComboBox(this.components);
            this.Screen1CurrentComboBox = new ColorComboBox(this.components);
            this.Screen1VoltageComboBox = new ColorComboBox(this.components);
            ((ISupportInitialize)(this.HomeScreen1PictureBox)).BeginInit();
            ((ISupportInitialize)(this.HomeScreen2PictureBox)).BeginInit();
            ((ISupportInitialize)(this.HomeScreen3PictureBox)).BeginInit();
            ((ISupportInitialize)(this.HomeScreen4PictureBox)).BeginInit();
            ((ISupportInitialize)(this.TimeScreenPictureBox)).BeginInit();
            this.SuspendLayout();

            SetupPictureBox(resources, this.HomeScreen1PictureBox, "HomeScreen1PictureBox");
            SetupLabel(resources, this.Screen1VoltageLabel, "Screen1VoltageLabel");
            SetupLabel(resources, this.Screen1CurrentLabel, "Screen1CurrentLabel");
            SetupLabel(resources, this.Screen1EnergyLabel, "Screen1EnergyLabel");
            SetupLabel(resources, this.Screen1CapacityLabel, "Screen1CapacityLabel");
            SetupLabel(resources, this.Screen1TimeLabel, "Screen1TimeLabel");
            SetupLabel(resources, this.Screen1TemperatureLabel, "Screen1TemperatureLabel");
            SetupLabel(resources, this.Screen1GroupLabel, "Screen1GroupLabel");
            SetupLabel(resources, this.Screen1Label, "Screen1Label");

            SetupPictureBox(resources, this.HomeScreen2PictureBox, "HomeScreen2PictureBox");
            SetupLabel(resources, this.Screen2Label, "Screen2Label");
            SetupLabel(resources, this.Screen2CPLabel, "Screen2CPLabel");
            SetupLabel(resources, this.Screen2DMLabel, "Screen2DMLabel");
            SetupLabel(resources, this.Screen2PossibleProtocolLabel, "Screen2PossibleProtocolLabel");
            SetupLabel(resources, this.Screen2NotApplicableLabel, "Screen2NotApplicableLabel");
            SetupLabel(resources, this.Screen2PowerLabel, "Screen2PowerLabel");
            SetupLabel(resources, this.Screen2CurrentLabel, "Screen2CurrentLabel");
            SetupLabel(resources, this.Screen2VoltageLabel, "Screen2VoltageLabel");

            SetupPictureBox(resources, this.HomeScreen3PictureBox, "HomeScreen3PictureBox");
            SetupLabel(resources, this.Screen3Label, "Screen3Label");
            SetupLabel(resources, this.Screen3TimeLabel, "Screen3TimeLabel");
            SetupLabel(resources, this.Screen3PlatformLabel, "Screen3PlatformLabel");
            SetupLabel(resources, this.Screen3EnergyLabel, "Screen3EnergyLabel");
            SetupLabel(resources, this.Screen3CapacityLabel, "Screen3CapacityLabel");
            SetupLabel(resources, this.Screen3DateLabel, "Screen3DateLabel");

            SetupPictureBox(resources, this.HomeScreen4PictureBox, "HomeScreen4PictureBox");
            SetupLabel(resources, this.Screen4Label, "Screen4Label");
            SetupLabel(resources, this.Screen4CurrentLabel, "Screen4CurrentLabel");
            SetupLabel(resources, this.Screen4VoltageLabel, "Screen4VoltageLabel");
            SetupLabel(resources, this.Screen4PowerLabel, "Screen4PowerLabel");
            SetupLabel(resources, this.Screen4TemperatureLabel, "Screen4TemperatureLabel");

            SetupPictureBox(resources, this.TimeScreenPictureBox, "TimeScreenPictureBox");
            SetupLabel(resources, this.TimeScreenLabel, "TimeScreenLabel");
            SetupLabel(resources, this.ClockScreenTimeLabel, "ClockScreenTimeLabel");
            SetupLabel(resources, this.ClockScreenDateLabel, "ClockScreenDateLabel");
            SetupLabel(resources, this.ClockScreenWeekLabel, "ClockScreenWeekLabel");
            SetupLabel(resources, this.ClockScreenTemperatureLabel, "ClockScreenTemperatureLabel");

            SetupButton(resources, this.ImportButton, "ImportButton", new EventHandler(this.ImportButton_Click));
            SetupButton(resources, this.ExportButton, "ExportButton", new EventHandler(this.ExportButton_Click));
            SetupButton(resources, this.ApplyButton, "ApplyButton", new EventHandler(this.ApplyButton_Click));
            SetupButton(resources, this.ResetButton, "ResetButton", new EventHandler(this.ResetButton_Click));

            SetupColorComboBox(resources, this.TimeScreenTemperatureComboBox, "TimeScreenTemperatureComboBox", new EventHandler(this.TimeScreenTemperatureComboBox_SelectedIndexChanged));
            SetupColorComboBox(resources, this.TimeScreenWeekComboBox, "TimeScreenWeekComboBox", new EventHandler(this.TimeScreenWeekComboBox_SelectedIndexChanged));
            SetupColorComboBox(resources, this.TimeScreenDateComboBox, "TimeScreenDateComboBox", new EventHandler(this.TimeScreenDateComboBox_SelectedIndexChanged));
            SetupColorComboBox(resources, this.TimeScreenTimeComboBox, "TimeScreenTimeComboBox", new EventHandler(this.TimeScreenTimeComboBox_SelectedIndexChanged));
            SetupColorComboBox(resources, this.Screen4TemperatureComboBox, "Screen4TemperatureComboBox", new EventHandler(this.Screen4TemperatureComboBox_SelectedIndexChanged));
            SetupColorComboBox(resources, this.Screen4PowerComboBox, "Screen4PowerComboBox", new EventHandler(this.Screen4PowerComboBox_SelectedIndexChanged));
            SetupColorComboBox(resources, this.Screen4CurrentComboBox, "Screen4CurrentComboBox", new EventHandler(this.Screen4CurrentComboBox_SelectedIndexChanged));
            SetupColorComboBox(resources, this.Screen4VoltageComboBox, "Screen4VoltageComboBox", new EventHandler(this.Screen4VoltageComboBox_SelectedIndexChanged));
            SetupColorComboBox(resources, this.Screen3DateComboBox, "Screen3DateComboBox", new EventHandler(this.Screen3DateComboBox_SelectedIndexChanged));
            SetupColorComboBox(resources, this.Screen3EnergyComboBox, "Screen3EnergyComboBox", new EventHandler(this.Screen3EnergyComboBox_SelectedIndexChanged));
            SetupColorComboBox(resources, this.Screen3CapacityComboBox, "Screen3CapacityComboBox", new EventHandler(this.Screen3CapacityComboBox_SelectedIndexChanged));
            SetupColorComboBox(resources, this.Screen3PlatformComboBox, "Screen3PlatformComboBox", new EventHandler(this.Screen3PlatformComboBox_SelectedIndexChanged));
            SetupColorComboBox(resources, this.Screen3TimeComboBox, "Screen3TimeComboBox", new EventHandler(this.Screen3TimeComboBox_SelectedIndexChanged));
            SetupColorComboBox(resources, this.Screen2PowerComboBox, "Screen2PowerComboBox", new EventHandler(this.Screen2PowerComboBox_SelectedIndexChanged));
            SetupColorComboBox(resources, this.Screen2CurrentComboBox, "Screen2CurrentComboBox", new EventHandler(this.Screen2CurrentComboBox_SelectedIndexChanged));
            SetupColorComboBox(resources, this.Screen2VoltageComboBox, "Screen2VoltageComboBox", new EventHandler(this.Screen2VoltageComboBox_SelectedIndexChanged));
            SetupColorComboBox(resources, this.Screen2NAComboBox, "Screen2NAComboBox", new EventHandler(this.Screen2NAComboBox_SelectedIndexChanged));
            SetupColorComboBox(resources, this.Screen2PossibleComboBox, "Screen2PossibleComboBox", new EventHandler(this.Screen2PossibleComboBox_SelectedIndexChanged));
            SetupColorComboBox(resources, this.Screen2DMComboBox, "Screen2DMComboBox", new EventHandler(this.Screen2DMComboBox_SelectedIndexChanged));
            SetupColorComboBox(resources, this.Screen2DPComboBox, "Screen2DPComboBox", new EventHandler(this.Screen2DPComboBox_SelectedIndexChanged));
            SetupColorComboBox(resources, this.Screen1GroupComboBox, "Screen1GroupComboBox", new EventHandler(this.Screen1GroupComboBox_SelectedIndexChanged));
            SetupColorComboBox(resources, this.Screen1TemperatureComboBox, "Screen1TemperatureComboBox", new EventHandler(this.Screen1TemperatureComboBox_SelectedIndexChanged));
            SetupColorComboBox(resources, this.Screen1TimeComboBox, "Screen1TimeComboBox", new EventHandler(this.Screen1TimeComboBox_SelectedIndexChanged));
            SetupColorComboBox(resources, this.Screen1CapacityComboBox, "Screen1CapacityComboBox", new EventHandler(this.Screen1CapacityComboBox_SelectedIndexChanged));
            SetupColorComboBox(resources, this.Screen1EnergyComboBox, "Screen1EnergyComboBox", new EventHandler(this.Screen1EnergyComboBox_SelectedIndexChanged));
            SetupColorComboBox(resources, this.Screen1CurrentComboBox, "Screen1CurrentComboBox", new EventHandler(this.Screen1CurrentComboBox_SelectedIndexChanged));
            SetupColorComboBox(resources, this.Screen1VoltageComboBox, "Screen1VoltageComboBox", new EventHandler(this.Screen1VoltageComboBox_SelectedIndexChanged));

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.AddRange(new Control[]
            {
                this.ResetButton,
                this.ApplyButton,
                this.ExportButton,
                this.ImportButton,
                this.ClockScreenTemperatureLabel,
                this.ClockScreenWeekLabel,
                this.ClockScreenDateLabel,
                this.TimeScreenTemperatureComboBox,
                this.TimeScreenWeekComboBox,
                this.TimeScreenDateComboBox,
                this.TimeScreenTimeComboBox,
                this.ClockScreenTimeLabel,
                this.TimeScreenLabel,
                this.TimeScreenPictureBox,
                this.Screen4TemperatureLabel,
                this.Screen4TemperatureComboBox,
                this.Screen4PowerLabel,
                this.Screen4PowerComboBox,
                this.Screen4CurrentComboBox,
                this.Screen4CurrentLabel,
                this.Screen4VoltageLabel,
                this.Screen4VoltageComboBox,
                this.Screen4Label,
                this.HomeScreen4PictureBox,
                this.Screen3DateLabel,
                this.Screen3DateComboBox,
                this.Screen3EnergyLabel,
                this.Screen3EnergyComboBox,
                this.Screen3CapacityComboBox,
                this.Screen3CapacityLabel,
                this.Screen3PlatformLabel,
                this.Screen3PlatformComboBox,
                this.Screen3TimeComboBox,
                this.Screen3TimeLabel,
                this.Screen3Label,
                this.HomeScreen3PictureBox,
                this.Screen2PowerComboBox,
                this.Screen2PowerLabel,
                this.Screen2CurrentComboBox,
                this.Screen2CurrentLabel,
                this.Screen2VoltageLabel,
                this.Screen2VoltageComboBox,
                this.Screen2NAComboBox,
                this.Screen2NotApplicableLabel,
                this.Screen2PossibleComboBox,
                this.Screen2PossibleProtocolLabel,
                this.Screen2DMComboBox,
                this.Screen2DMLabel,
                this.Screen2DPComboBox,
                this.Screen2CPLabel,
                this.Screen2Label,
                this.HomeScreen2PictureBox,
                this.Screen1Label,
                this.Screen1GroupLabel,
                this.Screen1GroupComboBox,
                this.Screen1TemperatureLabel,
                this.Screen1TemperatureComboBox,
                this.Screen1TimeLabel,
                this.Screen1TimeComboBox,
                this.Screen1CapacityLabel,
                this.Screen1CapacityComboBox,
                this.Screen1EnergyComboBox,
                this.Screen1EnergyLabel,
                this.Screen1CurrentComboBox,
                this.Screen1CurrentLabel,
                this.Screen1VoltageLabel,
                this.Screen1VoltageComboBox,
                this.HomeScreen1PictureBox
            });
            this.Name = "HomeScreenColorCustomForm";
            ((ISupportInitialize)(this.HomeScreen1PictureBox)).EndInit();
            ((ISupportInitialize)(this.HomeScreen2PictureBox)).EndInit();
            ((ISupportInitialize)(this.HomeScreen3PictureBox)).EndInit();
            ((ISupportInitialize)(this.HomeScreen4PictureBox)).EndInit();
            ((ISupportInitialize)(this.TimeScreenPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
