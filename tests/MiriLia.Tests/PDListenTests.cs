/*
 * Builds 40-byte PD frames and .PDStream files, and drives the PD listener form two ways. One is
 * live, with the meter replaying a hex file of frames; the other is offline, from a stream file
 * opened through the Record menu. PdFrames holds the shared helpers, which PDPacketTests also
 * imports. The live test checks rows, diagram points, bus labels, the saved file, the GoodCRC
 * filter with Clear, and the commands sent to the meter between entering and leaving PD listen.
 * The offline test checks that the form is read-only and keeps the main window disabled until it
 * closes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static MiriLia.Tests.AppFixture;
using static MiriLia.Tests.PdFrames;

namespace MiriLia.Tests
{
    // 40-byte PD frames (src/PDPacket.cs): header LE at 0-1, objects LE from 2, SOP code at 31
    // (0xE0 SOP, 0xC0 SOP', 0xA0 SOP''), h/m/s at 32-34, ms LE at 36-39.
    public static class PdFrames
    {
        public const byte Sop = 0xE0, SopPrime = 0xC0, SopDoublePrime = 0xA0;

        /// <summary>
        /// Unused bytes stay zero. Objects 0 to 6 occupy bytes 2 to 29 and stay clear of the SOP
        /// byte at 31.
        /// </summary>
        public static byte[] Frame(ushort header, uint[] objects, byte sop = Sop, byte h = 0, byte m = 0, byte s = 0, uint ms = 0)
        {
            var f = new byte[40];
            // BitConverter writes in the machine's byte order, which gives the little-endian
            // layout on little-endian hosts. Header 0x3161 becomes bytes 61 31, as the raw text
            // asserted in PDPacketDetailTests shows.
            BitConverter.GetBytes(header).CopyTo(f, 0);
            for (int i = 0; i < objects.Length; i++)
                BitConverter.GetBytes(objects[i]).CopyTo(f, 2 + 4 * i);
            // Byte 31 takes the SOP code and bytes 32 to 34 take the hour, minute and second; byte
            // 35 stays zero.
            new[] { sop, h, m, s }.CopyTo(f, 31);
            BitConverter.GetBytes(ms).CopyTo(f, 36);
            return f;
        }

        // A .PDStream as the program saves it: per packet 40 frame bytes, float V, float A.
        public static string WriteStream(string name, params Tuple<byte[], float, float>[] packets)
        {
            string path = TempFile(name);
            // File.Create replaces an existing file. Each packet takes 48 bytes: 40 of frame and
            // two 4-byte floats. The using closes the writer before the path is returned, so the
            // file is complete when the program opens it.
            using (var w = new BinaryWriter(File.Create(path)))
                foreach (var p in packets)
                {
                    w.Write(p.Item1);
                    w.Write(p.Item2);
                    w.Write(p.Item3);
                }
            return path;
        }

        // Record > Open PD stream; returns once the rows are in and the main window is disabled.
        public static PDListenerForm OpenStream(string path)
        {
            Begin("OpenPDStreamToolStripMenuItem_Click");
            AnswerFileDialog(path);
            var form = WaitForForm<PDListenerForm>();
            WaitUntil(() => !Ui(() => Main.Enabled), 10000, "the stream to load");
            return form;
        }

        public static void CloseStream(PDListenerForm form)
        {
            // Closing the form re-enables the main window; waiting for that keeps the next step
            // from running against a disabled window.
            Ui(() => form.Close());
            WaitUntil(() => Ui(() => Main.Enabled), 10000, "the main window enabled");
            // The program keeps the file's Source Capabilities after the form closes (reported fault).
            Set("LstSrcCapabilityMsg", null);
        }

        public static string[] Cells(ListViewItem item)
        {
            // SubItems include the item's own text as the first entry, so Cells starts with the
            // row number.
            return item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
        }

        public static bool Gone(Form form)
        {
            return Ui(() => form.IsDisposed || !form.Visible);
        }
    }

    [Collection("App")]
    public class PDListenTests
    {
        // A contract: Source Capabilities (5 V, 9 V, PPS), GoodCRC, Request PDO 2, GoodCRC,
        // Accept, GoodCRC, PS_Ready, GoodCRC, VDM Discover Identity REQ, Hard Reset.
        private static readonly byte[][] Listen =
        {
            At(0, 0x3161, 0x0001912C, 0x0002D12C, 0xC0DC213C), At(1, 0x0041), At(2, 0x1042, 0x2002592C), At(3, 0x0161),
            At(4, 0x0363), At(5, 0x0241), At(6, 0x0566), At(7, 0x0441), At(8, 0x176F, 0xFF008001), At(9, 0xFFFE),
        };

        private static byte[] At(int i, int header, params uint[] objects)
        {
            // Every frame is stamped 12:34:56 with milliseconds 100 + i, so a row's time column
            // names its index in Listen: frame 2 shows 12:34:56.102.
            return Frame((ushort)header, objects, Sop, 12, 34, 56, (uint)(100 + i));
        }

        /// <summary>
        /// Each entry splits at '|' into type text and brief, in the same order as Listen.
        /// </summary>
        private static readonly string[][] ListenRows = new[]
        {
            "Data: Source Capability|Src/DFP sends source capabilities with 3 PDOs", "Control: GoodCRC|Sink/UFP confirms receipt (GoodCRC)",
            "Data: Request|Sink/UFP requests capability 2", "Control: GoodCRC|Src/DFP confirms receipt (GoodCRC)",
            "Control: Accept|Src/DFP accepts the request", "Control: GoodCRC|Sink/UFP confirms receipt (GoodCRC)",
            "Control: PS_Ready|Src/DFP reports the power supply is ready (PS_RDY)", "Control: GoodCRC|Sink/UFP confirms receipt (GoodCRC)",
            "Data: Vendor Defined|Src/DFP sends a vendor defined message", "Hard Reset|Hard reset requested",
        }.Select(r => r.Split('|')).ToArray();

        [Fact]
        public void ListenListsFramesWithBusSavesFiltersGoodCrcClearsAndExits()
        {
            string hex = TempFile("listen.txt");
            File.WriteAllLines(hex, Listen.Select(f => BitConverter.ToString(f).Replace("-", "")));
            // With --pd-loop the rows repeat the ten frames, as checked below. 9 V and 2 A are the
            // bus values the rows, diagram and labels then show.
            RestartMeter("--pd", hex, "--pd-loop", "--cc", "2", "--voltage", "9", "--current", "2");
            PDListenerForm form = null;
            PDListenerDiagramForm diagram = null;
            try
            {
                Click("PDListenButton_Click");
                form = WaitForForm<PDListenerForm>();
                diagram = WaitForForm<PDListenerDiagramForm>();
                ListView list = form.PDPacketsListView;
                // Ten rows cover at least one full pass of the frames.
                WaitUntil(() => Ui(() => list.Items.Count) >= 10, 10000, "the first ten rows");
                Assert.Equal("CC2 attached", Ui(() => form.CCStatusLabel.Text));
                Assert.Equal("PD listening started", Ui(() => form.DrabetorRogerStatusLabel.Text));

                // The stream loops: row i is frame i % 10 with the bus reading sent before it; one diagram point a row.
                var seen = Ui(() => Tuple.Create(list.Items.Cast<ListViewItem>().Select(Cells).ToArray(),
                    diagram.chart.Series["电压"].Points.Select(p => new[] { p.XValue, p.YValues[0] }).ToArray(),
                    diagram.chart.Series["电流"].Points.Select(p => p.YValues[0]).ToArray()));
                Assert.Equal(seen.Item1.Length, seen.Item2.Length);
                for (int i = 0; i < seen.Item1.Length; i++)
                {
                    // Row i shows number i + 1, the texts of frame i % 10, the bus reading and
                    // time 12:34:56.(100 + i % 10). For example, row 12 (i = 11) shows frame 1, a
                    // GoodCRC, at 12:34:56.101.
                    Assert.Equal(new[] { (i + 1).ToString(), ListenRows[i % 10][0], ListenRows[i % 10][1], "9.000V 2.000A",
                        "12:34:56." + (100 + i % 10) }, seen.Item1[i]);
                    Assert.Equal(new double[] { i + 1, 9 }, seen.Item2[i]);
                    Assert.Equal(2, seen.Item3[i]);
                }
                WaitUntil(() => Ui(() => form.VoltageLabel.Text) == "9.0000V", 5000, "the bus voltage label");
                Assert.Equal("2.0000A", Ui(() => form.CurrentLabel.Text));
                // 9 V times 2 A, shown with three decimals against four for voltage and current.
                Assert.Equal("18.000W", Ui(() => form.PowerLabel.Text));

                string saved = TempFile("listen.PDStream");
                // Deleting first means File.Exists turns true only once the save has written.
                File.Delete(saved);
                Ui(() => AppFixture.Invoke(form, "SaveAsButton_Click", null, EventArgs.Empty));
                AnswerFileDialog(saved);
                // 480 bytes are ten 48-byte packets, one full pass. The length is also awaited as
                // a multiple of 48 so the loop below reads whole packets.
                WaitUntil(() => File.Exists(saved) && new FileInfo(saved).Length >= 480 && new FileInfo(saved).Length % 48 == 0, 10000, "the saved stream");
                byte[] bytes = File.ReadAllBytes(saved);
                for (int i = 0; i < bytes.Length / 48; i++)
                {
                    // Packet i must hold frame i % 10 byte for byte, then 9 and 2 as floats at
                    // offsets 40 and 44.
                    Assert.Equal(Listen[i % 10], bytes.Skip(48 * i).Take(40).ToArray());
                    Assert.Equal(9f, BitConverter.ToSingle(bytes, 48 * i + 40));
                    Assert.Equal(2f, BitConverter.ToSingle(bytes, 48 * i + 44));
                }

                // Unticked GoodCRC, then Clear: numbering and diagram restart, rows skip GoodCRC only.
                Assert.True(Ui(() => form.ShowGoodCRCMessageCheckBox.Checked));
                Ui(() => form.ShowGoodCRCMessageCheckBox.Checked = false);
                Assert.False(Get<bool>("ShowGoodCRCMessage"));
                // The tag marks the old first row. After Clear the first row must have no tag,
                // showing the list was rebuilt rather than extended.
                Ui(() => list.Items[0].Tag = "before clear");
                Ui(() => AppFixture.Invoke(form, "ClearListButton_Click", null, EventArgs.Empty));
                WaitUntil(() => Ui(() => list.Items.Count >= 12 && list.Items[0].Tag == null), 10000, "twelve rows after clear");
                var after = Ui(() => Tuple.Create(list.Items.Cast<ListViewItem>().Select(Cells).ToArray(),
                    diagram.chart.Series["电压"].Points.Select(p => p.XValue).ToArray()));
                var shown = ListenRows.Select(r => r[0]).Where(t => t != "Control: GoodCRC").ToList();
                Assert.Equal(Enumerable.Range(1, after.Item1.Length).Select(n => n.ToString()), after.Item1.Select(r => r[0]));
                Assert.Equal(Enumerable.Range(1, after.Item1.Length).Select(n => (double)n), after.Item2);
                // With GoodCRC hidden the loop shows six types, and each row must be the one after
                // its predecessor. The order wraps from Hard Reset at index 5 to (5 + 1) % 6 = 0,
                // Source Capability. A GoodCRC row after the first gets index -1 and fails, as
                // does a row that skips a type.
                for (int i = 1; i < after.Item1.Length; i++)
                    Assert.Equal((shown.IndexOf(after.Item1[i - 1][1]) + 1) % shown.Count, shown.IndexOf(after.Item1[i][1]));

                Ui(() => form.ShowGoodCRCMessageCheckBox.Checked = true);
                Assert.True(Get<bool>("ShowGoodCRCMessage"));

                Ui(() => AppFixture.Invoke(form, "ListenerExitButton_Click", null, EventArgs.Empty));
                WaitUntil(() => Gone(form) && Gone(diagram), 10000, "the PD forms to close");
                Assert.False(Get<bool>("PDListen_Running"));
                // Nothing but the two Rogers went to the meter while listening; polling resumes after.
                string[] log = MeterCommands();
                // The last Enter and Exit entries bound this session, whatever earlier entries the
                // log holds.
                int enter = Array.LastIndexOf(log, "Enter PD Listen"), exit = Array.LastIndexOf(log, "Exit PD Listen");
                Assert.True(enter >= 0 && exit > enter);
                Assert.Equal(new[] { "Roger", "Roger" }, log.Skip(enter + 1).Take(exit - enter - 1));
                WaitUntil(() => MeterCommands().Skip(exit + 1).Contains("Get Meter Data"), 10000, "polling after the exit");
            }
            finally
            {
                // Restores the GoodCRC setting even when an assertion above failed.
                Ui(() => Main.Set_ShowGoodCRC(true));
                if (form != null && !Gone(form))
                {
                    Ui(() => AppFixture.Invoke(form, "ListenerExitButton_Click", null, EventArgs.Empty));
                    WaitUntil(() => Gone(form), 10000, "the PD form to close");
                }
                RestartMeter();
            }
        }

        [Fact]
        public void OpenedPdStreamIsReadOnlyAndHoldsTheMainWindowUntilClosed()
        {
            string path = WriteStream("open.PDStream",
                Tuple.Create(Listen[0], 5.02f, 0.51f),
                Tuple.Create(Listen[2], 9.01f, 1.49f),
                Tuple.Create(Listen[9], 8.99f, 0.02f));
            var form = OpenStream(path);
            try
            {
                var diagram = WaitForForm<PDListenerDiagramForm>();
                var state = Ui(() => new
                {
                    form.ControlBox,
                    Enabled = new[] { form.ShowGoodCRCMessageCheckBox.Enabled, form.ListenerExitButton.Enabled, form.SaveAsButton.Enabled, form.ClearListButton.Enabled },
                    Labels = new[] { form.CCStatusLabel.Text, form.DrabetorRogerStatusLabel.Text, form.VoltageLabel.Text, form.CurrentLabel.Text, form.PowerLabel.Text },
                    Total = form.TotalPacketCountLabel.Text,
                    Rows = form.PDPacketsListView.Items.Cast<ListViewItem>().Select(Cells).ToArray(),
                    V = diagram.chart.Series["电压"].Points.Select(p => new[] { p.XValue, Math.Round(p.YValues[0], 3) }).ToArray(),
                    A = diagram.chart.Series["电流"].Points.Select(p => Math.Round(p.YValues[0], 3)).ToArray(),
                });
                // The title-bar close box stays available while the GoodCRC box and the exit, save
                // and clear buttons are all off.
                Assert.True(state.ControlBox);
                Assert.Equal(new[] { false, false, false, false }, state.Enabled);
                Assert.Equal(Enumerable.Repeat("N/A", 5), state.Labels);
                Assert.Equal("Total packets: 3", state.Total);
                // Bus texts come from the floats stored beside each frame, at three decimals.
                // Times come from each frame's milliseconds: 100, 102 and 109.
                Assert.Equal(new[]
                {
                    new[] { "1", ListenRows[0][0], ListenRows[0][1], "5.020V 0.510A", "12:34:56.100" },
                    new[] { "2", ListenRows[2][0], ListenRows[2][1], "9.010V 1.490A", "12:34:56.102" },
                    new[] { "3", ListenRows[9][0], ListenRows[9][1], "8.990V 0.020A", "12:34:56.109" },
                }, state.Rows);
                Assert.Equal(new[] { new[] { 1, 5.02 }, new[] { 2, 9.01 }, new[] { 3, 8.99 } }, state.V);
                Assert.Equal(new[] { 0.51, 1.49, 0.02 }, state.A);
                Assert.False(Ui(() => Main.Enabled));

                CloseStream(form);
                // Closing the stream form takes the diagram form with it.
                Assert.True(Gone(diagram));
            }
            finally
            {
                if (!Gone(form))
                    CloseStream(form);
            }
        }
    }
}
