/*
 * Decodes a 128×128 screen dump, packed as two 4-bit palette indexes per byte, into one reused
 * bitmap. The bitmap can then be shown in a PictureBox or saved as BMP. ScreenshotConvert needs at
 * least 8192 bytes and rewrites every pixel of the same Bitmap, so output calls show the last
 * converted dump.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MiriLia
{
    class Screenshot
    {
        private PictureBox PictureBoxForOutput;

        private Bitmap BMP = new Bitmap(128, 128);
        /// <summary>
        /// Sixteen RGB565 values stored byte-swapped. RGB565ToRGB888 swaps them back before
        /// splitting the channels.
        /// </summary>
        private static readonly ushort[] ColorTable = new ushort[16] {
            0x00F8,0x1f00,0xE007,0xFF07,
            0x0000,0xFFFF,0x1FF8,0x88FE,
            0xEB5A,0xE0FF,0xEF07,0x8EFB,
            0xF2FF,0x9F7E,0x3FFD,0xE0FA };

        public Screenshot(PictureBox pic)
        {
            PictureBoxForOutput = pic;
        }

        public void ScreenshotConvert(byte[] buffer)
        {
            for (int i = 0; i < 128 * 128; i++)
            {
                int index = i >> 1;
                // Even pixels take the high nibble and odd pixels the low one, so the byte 0xA3
                // gives pixel 0 index 10 and pixel 1 index 3.
                byte ColorVal = (byte)((i % 2 > 0) ? (buffer[index] & 0x0F) : ((buffer[index] & 0xF0) >> 4));
                // Pixels are placed rotated by 180°: i = 0 goes to (127,127), and i = 129 goes to
                // (126,126).
                BMP.SetPixel(127 - i % 128, 127 - i / 128,
                    RGB565ToRGB888(ColorTable[ColorVal]));
            }
        }

        /// <summary>
        /// The meter's colour for palette index 0-15, the same table the screen dump uses.
        /// </summary>
        public static Color GetPaletteColor(int index)
        {
            // An index outside 0–15 throws IndexOutOfRangeException.
            return RGB565ToRGB888(ColorTable[index]);
        }

        /// <summary>
        /// After the byte swap, the 5-6-5 fields are shifted into the top bits of each byte and the
        /// low bits are left at zero. Full channels come out as 248, 252 and 248.
        /// </summary>
        private static Color RGB565ToRGB888(ushort my565Color)
        {
            byte lowbyte = (byte)(my565Color & 0xff);
            byte highbyte = (byte)((my565Color & 0xff00) >> 8);
            my565Color = (ushort)((lowbyte << 8) | highbyte);
            byte red = (byte)((my565Color & 0xf800) >> 8);
            byte green = (byte)((my565Color & 0x07e0) >> 3);
            byte blue = (byte)((my565Color & 0x001f) << 3);
            return Color.FromArgb(red, green, blue);
        }

        public void OutputScreenShot()
        {
            PictureBoxForOutput.SizeMode = PictureBoxSizeMode.StretchImage;
            PictureBoxForOutput.Image = BMP;
        }

        public void SaveBitmapTo(string path)
        {
            BMP.Save(path, System.Drawing.Imaging.ImageFormat.Bmp);
        }
    }

}
