/*
 * Lets the user pick a 128x112, 256-colour BMP, preview it, and send it over the parent form's
 * serial port to the connected device as its startup logo, or tell the device to turn the custom
 * logo off. Both device actions hold the parent's serialPortsSemaphore for the whole exchange and
 * release it before each return. Each command is a plain string answered by "Roger". An upload
 * sends Write Logo, then 480 acknowledged 32-byte chunks, then Enable CustomLogo, then a two-byte
 * startup time, and finally Reboot.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Drawing.Imaging;
using System.Drawing;

namespace MiriLia
{
    public partial class CustomizeLogoForm : Form
    {
        /// <summary>
        /// Owner form supplying the file dialog, the serial port and its semaphore, the connection
        /// state and localized strings.
        /// </summary>
        private MainForm ParentForm;
        /// <summary>
        /// Validated preview image; it stays null until a file passes the checks in
        /// LoadImageButton_Click and is reset to null on a failed load, which makes writing refuse.
        /// </summary>
        private Bitmap BitMap;
        /// <summary>
        /// Path of the last accepted image; WriteImageButton_Click reads the raw file from here
        /// again instead of using BitMap's pixels.
        /// </summary>
        private string BitMapPath;

        public CustomizeLogoForm(MainForm parent)
        {
            InitializeComponent();
            ParentForm = parent;
        }

        private void LoadImageButton_Click(object sender, EventArgs e)
        {
            string path = ParentForm.SelectFile("BitMap(*.bmp)|*.bmp");
            if (path == null)
            {
                return;
            }

            try
            {
                BitMap = new Bitmap(path, false);
            }
            catch (Exception ignored)
            {
                MessageBox.Show("Error occurred while read the file.", "Hint");
                BitMap = null;
                return;
            }

            // The device image is 128 by 112 pixels at one byte per pixel, 14336 bytes, which is
            // exactly the pixel area the upload sends; any other size or format is refused.
            if (BitMap.Height != 112 || BitMap.Width != 128 || BitMap.PixelFormat != PixelFormat.Format8bppIndexed)
            {
                MessageBox.Show("Resolution mismatches or the image is not in 256 color format", "Hint");
                BitMap = null;
                return;
            }

            BitMapPath = path;
            pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox1.Image = BitMap;
        }

        private void DisableCustomImageButton_Click(object sender, EventArgs e)
        {
            if (ParentForm.DeviceConnected)
            {
                // The semaphore is held across write, wait and read, so no other sender can take
                // this command's reply from the port.
                ParentForm.serialPortsSemaphore.WaitOne();
                try
                {
                    ParentForm.serialPort1.DiscardInBuffer();
                    ParentForm.serialPort1.Write("Disable CustomLogo");
                    // Gives the device 100 ms to answer before ReadExisting takes whatever has
                    // arrived; a partial reply, or anything other than exactly Roger, counts as
                    // failure.
                    Thread.Sleep(100);
                    if ( String.Compare(ParentForm.serialPort1.ReadExisting(), "Roger") == 0)
                    {
                        // succeeded
                        MessageBox.Show(ParentForm.resourceManager.GetString("OperationSuccess"),
                            ParentForm.resourceManager.GetString("Hint"));
                    }
                    else
                    {
                        // failed
                        MessageBox.Show("Error occurred.", "Hint");
                    }
                }
                catch (Exception ignored)
                {
                    // Released before SerialCommunicationErrorHandler is called, so the semaphore
                    // stays balanced on the exception path too.
                    ParentForm.serialPortsSemaphore.Release();
                    ParentForm.SerialCommunicationErrorHandler();
                    return;
                }
                ParentForm.serialPortsSemaphore.Release();
            }
            else
            {
                MessageBox.Show("No device connected.", "Hint");
            }
        }

        /// <summary>
        /// Little-endian 32-bit read: bytes 10 01 00 00 at offset give 0x110 = 272. It needs offset
        /// + 3 to lie inside buff.
        /// </summary>
        private UInt32 ReadU32FromBuff(byte[] buff, int offset)
        {
            return (
                ((UInt32)buff[offset + 0] <<  0) | 
                ((UInt32)buff[offset + 1] <<  8) | 
                ((UInt32)buff[offset + 2] << 16) | 
                ((UInt32)buff[offset + 3] << 24));
        }

        private void WriteImageButton_Click(object sender, EventArgs e)
        {
            if (ParentForm.DeviceConnected)
            {
                if (BitMap == null)
                {
                    MessageBox.Show("No open image", "Hint");
                    return;
                }
                int startupTime = 0;
                try
                {
                    // Parse throws on empty or non-numeric text; that case is reported before the
                    // port is touched.
                    startupTime = Int32.Parse(StartupTimeTextBox.Text);
                }
                catch (Exception ignored)
                {
                    MessageBox.Show("Startup time format error", "Hint");
                    return;
                }

                ParentForm.serialPortsSemaphore.WaitOne();
                try
                {
                    // The short pauses around the command let earlier traffic settle before the
                    // input buffer is cleared and the reply is read.
                    Thread.Sleep(50);
                    ParentForm.serialPort1.DiscardInBuffer();
                    ParentForm.serialPort1.Write("Write Logo");
                    Thread.Sleep(50);
                    if (String.Compare(ParentForm.serialPort1.ReadExisting(), "Roger") != 0)
                    {
                        MessageBox.Show("Error occurred while sending command", "Hint");
                        ParentForm.serialPortsSemaphore.Release();
                        return;
                    }
                    FileStream filestream = null;
                    try
                    {
                        filestream = new FileStream(BitMapPath, FileMode.Open, FileAccess.Read);
                    }
                    catch (Exception ignored)
                    {
                        MessageBox.Show(ParentForm.resourceManager.GetString("FileNotExist"));
                        ParentForm.serialPortsSemaphore.Release();
                        return;
                    }
                    BinaryReader binaryreader = new BinaryReader(filestream);
                    // 15 KiB staging buffer: the first 1024 bytes hold the palette (256 entries of
                    // 4 bytes) and the next 14336 hold the pixels, which is 480 chunks of 32
                    // bytes.
                    byte[] buff = new byte[15 * 1024];
                    // These 54 bytes are the 14-byte BMP file header plus the 40-byte info header;
                    // offset 46 in them is the colours-used count, where 0 means the full 256 for
                    // an 8-bit image.
                    binaryreader.Read(buff, 0, 54);
                    UInt32 numberOfPaletees = ReadU32FromBuff(buff, 46);
                    if (numberOfPaletees == 0)
                    {
                        numberOfPaletees = 256;
                    }
                    PaleteeNumLabel.Text = String.Format("Paletee:{0}", numberOfPaletees);
                    // The palette is read over the header bytes at the start of buff; with 256
                    // entries it fills bytes 0 to 1023.
                    binaryreader.Read(buff, 0, (int)numberOfPaletees * 4);
                    // Pixel bytes are read from the stream position right after the palette and
                    // stored at offset 1024. Rows of 128 bytes need no padding, so 112 rows are
                    // exactly 14 * 1024 bytes.
                    binaryreader.Read(buff, 16 * 64, 14 * 1024);
                    binaryreader.Close();
                    Thread.Sleep(1);
                    DownloadProgressBar.Maximum = 480;
                    // 480 * 32 = 15360 bytes, the whole buffer: the palette region goes first and
                    // the pixels follow in file row order.
                    for (int i = 0; i < 480; ++i)
                    {
                        ParentForm.serialPort1.Write(buff, 32 * i, 32);
                        // Each chunk must be acknowledged before the next is sent; this waits until
                        // six reply bytes are buffered, for at most a second.
                        DateTime ackDeadline = DateTime.Now.AddSeconds(1);
                        while (ParentForm.serialPort1.BytesToRead < 6 && DateTime.Now < ackDeadline)
                        {
                            // busy wait
                        }
                        if (String.Compare(ParentForm.serialPort1.ReadExisting(), "Roger") != 0)
                        {
                            MessageBox.Show("Error occurred.", "Hint");
                            ParentForm.serialPortsSemaphore.Release();
                            return;
                        }
                        DownloadProgressBar.Value = i + 1;
                        DownloadProgressBar.Refresh();
                    }

                    // The custom logo is switched on only after every chunk has been acknowledged.
                    ParentForm.serialPort1.Write("Enable CustomLogo");
                    Thread.Sleep(100);
                    if (String.Compare(ParentForm.serialPort1.ReadExisting(), "Roger") != 0 )
                    {
                        MessageBox.Show("Error occurred.", "Hint");
                        ParentForm.serialPortsSemaphore.Release();
                        return;
                    }
                    // The startup time goes out as two bytes, low byte first: 1000 gives 232 and
                    // 3, so the pair carries 0 to 65535.
                    buff[0] = (byte)(startupTime % 256);
                    buff[1] = (byte)(startupTime / 256);
                    ParentForm.serialPort1.Write(buff, 0, 2);
                }
                catch (Exception ignored)
                {
                    ParentForm.serialPortsSemaphore.Release();
                    ParentForm.SerialCommunicationErrorHandler();
                    return;
                }
                // Success is reported before the reboot command, while the semaphore is still
                // held.
                MessageBox.Show(ParentForm.resourceManager.GetString("OperationSuccess"), ParentForm.resourceManager.GetString("Hint"));
                Thread.Sleep(100);
                try
                {
                    // Reboot is sent without waiting for any reply.
                    ParentForm.serialPort1.Write("Reboot");
                }
                catch (Exception ignored)
                {
                    ParentForm.serialPortsSemaphore.Release();
                    ParentForm.SerialCommunicationErrorHandler();
                    return;
                }
                Thread.Sleep(100);
                ParentForm.serialPortsSemaphore.Release();
            }
            else
            {
                MessageBox.Show("No device connected.", "Hint");
            }
        }
    }
}
