/*
 * Checks how PD frames are decoded, in two ways. PDPacketDetailTests opens a five-frame stream in
 * the listener and reads the raw-bytes, header and data-object panes that selecting a row fills.
 * PDPacketTests builds PDPacket objects straight from Frame with an English resource manager, then
 * checks each decoded property and list-view item set. Together they cover the choice of message
 * table, header bit fields, SOP codes, the hard reset marker, raw text, time and colour. They also
 * cover the decoding of PDOs, RDOs, VDM headers and Discover Identity objects.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Xunit;
using static MiriLia.Tests.AppFixture;
using static MiriLia.Tests.PdFrames;

namespace MiriLia.Tests
{
    [Collection("App")]
    public class PDPacketDetailTests
    {
        private static string[] Lines(ListView view)
        {
            // Field rows as "name=meaning" (the raw value when there is no meaning column).
            return view.Items.Cast<ListViewItem>().Select(i => i.SubItems.Count == 1 ? i.Text : i.Text + "=" + i.SubItems[i.SubItems.Count - 1].Text).ToArray();
        }

        /// <summary>
        /// Clearing the selection first leaves exactly this row selected, so the panes show it
        /// alone. The three panes are read in the same call that sets the selection.
        /// </summary>
        private static Tuple<string, string[], string[]> Select(PDListenerForm form, int row)
        {
            return Ui(() =>
            {
                form.PDPacketsListView.SelectedItems.Clear();
                form.PDPacketsListView.Items[row].Selected = true;
                return Tuple.Create(((TextBox)Member(form, "RawDataTextBox")).Text,
                    Lines((ListView)Member(form, "HeaderListView")), Lines((ListView)Member(form, "DataObjectsListView")));
            });
        }

        [Fact]
        public void SelectedRowShowsRawBytesHeaderAndDecodedObjects()
        {
            string path = WriteStream("detail.PDStream",
                Tuple.Create(Frame(0x3161, new uint[] { 0x0001912C, 0x0002D12C, 0xC0DC213C }), 5f, 0f),
                Tuple.Create(Frame(0x1042, new uint[] { 0x2A02592C }), 5f, 0f),
                Tuple.Create(Frame(0x1442, new uint[] { 0x0002592C }), 5f, 0f),
                Tuple.Create(Frame(0x514F, new uint[] { 0xFF008041, 0x18001234, 0x00000ABC, 0x56780100, 0x12082042 }, SopPrime), 5f, 0f),
                Tuple.Create(Frame(0xFFFE, new uint[0]), 5f, 0f));
            var form = OpenStream(path);
            try
            {
                var d = Select(form, 0);
                // The header and three objects, each in little-endian order, give 2 + 3 × 4 = 14
                // bytes, every byte followed by a space.
                Assert.Equal("61 31 2C 91 01 00 2C D1 02 00 3C 21 DC C0 ", d.Item1);
                Assert.Equal(new[] { "Extended=False", "Num Of Data Obj=3", "MessageID=0", "Port Power Role=Source", "Spec Rev=Rev2",
                    "Port Data Role=DFP", "Message Type=Data: Source Capability" }, d.Item2);
                // The pane holds 28 lines in all; only the three "Object" title lines are
                // compared, the rest being field rows under them.
                Assert.Equal(28, d.Item3.Length);
                Assert.Equal(new[] { "Object 0: 0x0001912C  Fixed 5.00V @ 3.00A", "Object 1: 0x0002D12C  Fixed 9.00V @ 3.00A",
                    "Object 2: 0xC0DC213C  PPS 3.30V-11.00V 3.00A" }, d.Item3.Where(l => l.StartsWith("Object ")));

                // Requests are decoded against the last Source Capabilities of the stream.
                d = Select(form, 1);
                Assert.Equal("42 10 2C 59 02 2A ", d.Item1);
                // Rows 3, 5 and 6 of the header pane are the power role, data role and message
                // type.
                Assert.Equal(new[] { "Port Power Role=Sink", "Port Data Role=UFP", "Message Type=Data: Request" }, new[] { d.Item2[3], d.Item2[5], d.Item2[6] });
                // PDO 2 is a fixed supply, so the request lists operating and maximum current. A
                // PPS PDO gives voltage instead, as RdoIsReadByTheKindOfPdoItNames shows.
                Assert.Equal(new[] { "Object 0: 0x2A02592C  Requests PDO 2, operating current 1.50A", "Object Position=Object(PDO) 2",
                    "GiveBackFlag=True", "Capability Mismatch=False", "USB Communications Capable=True", "No USB Suspend=False",
                    "Unchunked Extended Messages Supported=False", "Operating Current=1500mA", "Maximum Operating Current=3000mA" }, d.Item3);
                // Object position 0 names no PDO: the lookup fails and only the object line is left.
                d = Select(form, 2);
                Assert.Equal(new[] { "Object 0: 0x0002592C  Unknown" }, d.Item3);

                // A Discover Identity ACK from the cable (SOP'): bit 8 is the cable plug, bit 5 reserved.
                d = Select(form, 3);
                Assert.Equal(new[] { "Port Power Role=Cable Plug", "Port Data Role=Reserved", "Message Type=Data: Vendor Defined" }, new[] { d.Item2[3], d.Item2[5], d.Item2[6] });
                Assert.Equal(new[]
                {
                    "Object 0: 0xFF008041  Structured V1 SVID:FF00 Cmd:ACK Discover_Identity", "SVID=SVID:0xFF00", "Structured VDM=True",
                    "Structured VDM Version=Version 1.0", "Object Position=Object0 referred", "Command Type=ACK", "Command=Discover_Identity",
                    "Object 1: 0x18001234  Passive_Cable VID:1234", "USB Host Capable=False", "USB Device Capable=False",
                    "Product Type=Passive Cable", "SVID=SVID:0x1234",
                    "Object 2: 0x00000ABC  XID:00000ABC", "XID=XID:0x00000ABC",
                    "Object 3: 0x56780100  PID:5678 bcd:0100", "USB Product ID=PID:0x5678", "bcdDevice=bcdDevice:0x0100",
                    "Object 4: 0x12082042  20V 5A USB3.1 Gen2", "HW Version=HW Version:0x1", "FW Version=FW Version:0x2",
                    "VDO Version=VDO Version:1.0", "USB C-C/Captive=USB Type-C", "Cable Latency=<10ns(0~1m)",
                    "Cable Termination Type=Vconn not required", "Maximum VBUS Voltage=20V", "Maximum VBUS Current=5A",
                    "USB SuperSpeed Support=USB3.1 Gen1 and Gen2",
                }, d.Item3);

                // A hard reset has no header to decode.
                d = Select(form, 4);
                Assert.Equal("", d.Item1);
                Assert.Empty(d.Item2);
                Assert.Empty(d.Item3);
            }
            finally
            {
                CloseStream(form);
            }
        }
    }

    // The decoder's rules (src/PDPacket.cs), expectations worked out from the USB-PD bit layouts.
    public class PDPacketTests
    {
        // The program's texts in English whatever the thread's culture.
        private class NeutralResources : ResourceManager
        {
            public NeutralResources() : base("MiriLia.MainFormResources", typeof(MainForm).Assembly) { }

            public override string GetString(string name)
            {
                // A one-argument lookup passes through here with InvariantCulture, the culture
                // that selects the neutral resource set, so CurrentUICulture has no effect.
                return GetString(name, CultureInfo.InvariantCulture);
            }
        }

        private static readonly ResourceManager Texts = new NeutralResources();

        private static PDPacket Packet(int header, byte sop, params uint[] objects)
        {
            // The time fields stay zero.
            return new PDPacket(Frame((ushort)header, objects, sop), Texts);
        }

        // The meaning column of each filled slot joined by '|'; the filled slots come first, the rest are null.
        private static string Meanings(ListViewItem[] items)
        {
            int n = items.TakeWhile(i => i != null).Count();
            // All null slots must come after the filled ones; a null between filled slots makes
            // this fail.
            Assert.All(items.Skip(n), Assert.Null);
            return string.Join("|", items.Take(n).Select(i => i.SubItems[i.SubItems.Count - 1].Text));
        }

        // The data table when the header counts objects, the control table when it counts none;
        // the same low nibble means different messages in the two.
        [Theory]
        [InlineData(0x1161, 0x0001912CU, "Data: Source Capability", "Src/DFP sends source capabilities with 1 PDOs")]
        [InlineData(0x1042, 0x3100012CU, "Data: Request", "Sink/UFP requests capability 3")]
        [InlineData(0x2044, 0U, "Data: Sink Capability", "Sink/UFP sends sink capabilities with 2 PDOs")]
        [InlineData(0x116F, 0U, "Data: Vendor Defined", "Src/DFP sends a vendor defined message")]
        [InlineData(0x1043, 0U, "Unknown", "")]
        [InlineData(0x0041, 0U, "Control: GoodCRC", "Sink/UFP confirms receipt (GoodCRC)")]
        [InlineData(0x0163, 0U, "Control: Accept", "Src/DFP accepts the request")]
        [InlineData(0x0164, 0U, "Control: Reject", "Src/DFP rejects the request")]
        [InlineData(0x0166, 0U, "Control: PS_Ready", "Src/DFP reports the power supply is ready (PS_RDY)")]
        [InlineData(0x0047, 0U, "Control: Get Source_Cap", "Sink/UFP requests the source capabilities")]
        [InlineData(0x0048, 0U, "Control: Get Sink_Cap", "Sink/UFP requests the sink capabilities")]
        [InlineData(0x004A, 0U, "Control: PR_Swap", "Sink/UFP requests a power role swap")]
        [InlineData(0x004D, 0U, "Control: SoftReset", "Sink/UFP requests a soft reset")]
        [InlineData(0x0049, 0U, "Unknown", "")]
        [InlineData(0x0051, 0U, "Unknown", "")]
        public void MessageTypeFollowsTheTableOfItsKind(int header, uint object0, string typeText, string brief)
        {
            var p = Packet(header, Sop, object0);
            // For these inputs, a header of 0x1000 or more has a non-zero object count in bits 12
            // to 14, which marks a data message.
            Assert.Equal(header >= 0x1000, p.IsDataMessage);
            // The same type bits name different messages. 0x1043 finds nothing in the data table,
            // while 0x0163, with the same low bits 3, is Accept in the control table. 0x0049 and
            // 0x0051 have no control entry.
            Assert.Equal(typeText, p.MessageTypeString);
            Assert.Equal(brief, p.MessageBrief);
        }

        // Objects bits 12-14, message ID 9-11, power role 8, revision 6-7 (0xC0 unknown), data role 5.
        [Theory]
        [InlineData(0x1161, 1, 0, PDMessageHeaderRevision.Rev2, PDMessagePowerRole.Source, PDMessageDataRole.DFP)]
        [InlineData(0x0041, 0, 0, PDMessageHeaderRevision.Rev2, PDMessagePowerRole.Sink, PDMessageDataRole.UFP)]
        [InlineData(0x7FAF, 7, 7, PDMessageHeaderRevision.Rev3, PDMessagePowerRole.Source, PDMessageDataRole.DFP)]
        [InlineData(0x9161, 1, 0, PDMessageHeaderRevision.Rev2, PDMessagePowerRole.Source, PDMessageDataRole.DFP)]
        [InlineData(0x0207, 0, 1, PDMessageHeaderRevision.Rev1, PDMessagePowerRole.Sink, PDMessageDataRole.UFP)]
        [InlineData(0x03C3, 0, 1, PDMessageHeaderRevision.Unknown, PDMessagePowerRole.Source, PDMessageDataRole.UFP)]
        public void HeaderFieldsComeFromTheirBits(int header, int objects, int id, PDMessageHeaderRevision revision, PDMessagePowerRole power, PDMessageDataRole data)
        {
            var p = Packet(header, Sop);
            // PacketLength is 2 header bytes plus 4 per object. For example, 0x7FAF gives (>>12)&7
            // = 7 objects, length 30, ID (>>9)&7 = 7, and revision bits 2, Rev3. 0x9161 shows that
            // bit 15 is ignored, leaving one object. 0x03C3 has revision bits 3, Unknown.
            Assert.Equal(new object[] { objects, 2 + 4 * objects, id, revision, power, data },
                new object[] { (int)p.PacketObjectNum, p.PacketLength, (int)p.MessageID, p.Revision, p.InitiatorPowerRole, p.InitiatorDataRole });
        }

        // Byte 31: all of 0xE0 set is SOP; 0xC0 is SOP' and 0xA0 SOP'', which replace the data
        // role; any other code counts as SOP-type but keeps the header's role.
        [Theory]
        [InlineData(0xE0, PDMessageDataRole.DFP, false, "Src/DFP")]
        [InlineData(0xC0, PDMessageDataRole.SOP1, true, "SOP1")]
        [InlineData(0xA0, PDMessageDataRole.SOP2, true, "SOP2")]
        [InlineData(0x00, PDMessageDataRole.DFP, true, "Src/DFP")]
        public void SopCodeSetsTheRoleOfCableMessages(int sop, PDMessageDataRole role, bool sopType, string who)
        {
            // Header 0x0161 is a GoodCRC from the source side, so only the SOP byte differs
            // between cases.
            var p = Packet(0x0161, (byte)sop);
            var header = p.GetMessageHeaderDataObjectListViewItems(p.MessageHeader);
            Assert.Equal(new object[] { role, sopType, who + " confirms receipt (GoodCRC)" }, new object[] { p.InitiatorDataRole, p.IsSOPMessage, p.MessageBrief });
            // The third column of the header items shows Cable Plug and Reserved for every
            // SOP-type code, including 0x00, whose data role stays DFP.
            Assert.Equal(sopType ? new[] { "Cable Plug", "Reserved" } : new[] { "Source", "DFP" }, new[] { header[3].SubItems[2].Text, header[5].SubItems[2].Text });
        }

        [Fact]
        public void HardResetMarkerDecodesNothingElse()
        {
            var p = Packet(0xFFFE, Sop, 0x0001912CU);
            // 0xFFFE is the marker, and the object after it is not decoded: length is 0, and
            // revision and both roles are Unknown.
            Assert.Equal(new object[] { true, PDMessageType.PD_HARDRESET, false, 0, PDMessageHeaderRevision.Unknown, PDMessagePowerRole.Unknown, PDMessageDataRole.Unknown },
                new object[] { p.IsHardResetMessage, p.MessageType, p.IsDataMessage, p.PacketLength, p.Revision, p.InitiatorPowerRole, p.InitiatorDataRole });
            Assert.Equal(new[] { "Hard Reset", "Hard reset requested", "" }, new[] { p.MessageTypeString, p.MessageBrief, p.GetPacketRAWDataString() });
            Assert.Equal("Pink", p.MessageIdentifyColor.Name);
        }

        // Raw data is the header and its objects only; the time is h:m:s and unwrapped milliseconds.
        [Theory]
        [InlineData(0x1161, 0x0001912CU, 13, 5, 9, 7U, "SkyBlue", "61 11 2C 91 01 00 ", "13:05:09.007")]
        [InlineData(0x2044, 0x0001912CU, 0, 0, 0, 1234U, "SkyBlue", "44 20 2C 91 01 00 00 00 00 00 ", "00:00:00.1234")]
        [InlineData(0x0041, 0x0001912CU, 23, 59, 59, 999U, "LightGreen", "41 00 ", "23:59:59.999")]
        [InlineData(0x0363, 0U, 1, 2, 3, 0U, "LightYellow", "63 03 ", "01:02:03.000")]
        [InlineData(0x0051, 0U, 1, 2, 3, 0U, "LightYellow", "51 00 ", "01:02:03.000")]
        public void RawBytesTimeAndRowColour(int header, uint object0, int h, int m, int s, uint ms, string colour, string raw, string time)
        {
            var p = new PDPacket(Frame((ushort)header, new[] { object0 }, Sop, (byte)h, (byte)m, (byte)s, ms), Texts);
            // Milliseconds print with at least three digits and are not folded into seconds: 7
            // gives .007 and 1234 gives .1234. The raw text follows the header's object count, so
            // 0x2044 prints two objects, the second zero, while 0x0041 prints only its header
            // despite the object passed. Data rows are SkyBlue, GoodCRC LightGreen, and other
            // control messages, known or not, LightYellow.
            Assert.Equal(new[] { colour, raw, time }, new[] { p.MessageIdentifyColor.Name, p.GetPacketRAWDataString(), p.MessageTime });
        }

        [Theory]
        [InlineData(0x2A11912CU, "Fixed 5.00V @ 3.00A", "Fixed|True|False|True|False|True|False|110% Ioc|5000mV|3000mA")]
        [InlineData(0x5A419190U, "Battery 5.00V-21.00V 100.00W", "Battery|21000mV|5000mV|100000mW")]
        [InlineData(0x8F010896U, "Variable 3.30V-12.00V 1.50A", "Variable|12000mV|3300mV|1500mA")]
        [InlineData(0xC0DC213CU, "PPS 3.30V-11.00V 3.00A", "Augmented|Programmable Power Supply|11000mV|3300mV|3000mA")]
        public void PdoOfEachKind(uint pdo, string description, string fields)
        {
            var p = Packet(0x1161, Sop, pdo);
            Assert.Equal(description, p.GetPDODescription(pdo));
            // Field meanings come in the order the capability items list them. A fixed PDO has ten
            // fields; battery, variable and PPS PDOs have fewer.
            Assert.Equal(fields, Meanings(p.GetCapabilityMessageDataObjectListViewItems(pdo)));
        }

        // Against Source Capabilities of 5 V, 9 V, PPS and battery PDOs, or without any.
        [Theory]
        [InlineData(0x2A02592CU, true, "Requests PDO 2, operating current 1.50A", "Object(PDO) 2|True|False|True|False|False|1500mA|3000mA")]
        [InlineData(0x34038428U, true, "Requests PDO 3, operating current 2.00A, voltage 9.00V", "Object(PDO) 3|False|True|False|False|False|9000mV|2000mA")]
        [InlineData(0x4182592CU, true, "Unknown(Not supported)", "Object(PDO) 4|False|False|False|True|True")]
        [InlineData(0x2A02592CU, false, "Unknown(No known src_cap)", "")]
        public void RdoIsReadByTheKindOfPdoItNames(uint rdo, bool withCapabilities, string description, string fields)
        {
            // The capabilities packet declares four objects (5 V, 9 V, PPS and battery), so object
            // positions 1 to 4 name them in that order.
            var caps = withCapabilities ? Packet(0x4161, Sop, 0x0001912CU, 0x0002D12CU, 0xC0DC213CU, 0x5A419190U) : null;
            var p = Packet(0x1042, Sop, rdo);
            // The RDO is read by the kind of PDO at its position. Position 2 (fixed) gives
            // operating and maximum current, position 3 (PPS) gives voltage and current, and
            // position 4 (battery) is not supported. Without capabilities the description says so
            // and no items are made.
            Assert.Equal(description, p.GetRDODescription(rdo, caps));
            Assert.Equal(fields, Meanings(p.GetRequestMessageDataObjectListViewItems(rdo, caps)));
        }

        // SVID 16-31, structured 15, version 13-14, object position 8-10, command type 6-7, command 0-4.
        [Theory]
        [InlineData(0xFF008001U, "Structured V1 SVID:FF00 Cmd:REQ Discover_Identity", "SVID:0xFF00|True|Version 1.0|Object0 referred|REQ|Discover_Identity")]
        [InlineData(0xFF01A142U, "Structured V2 SVID:FF01 Cmd:ACK Discover_SVIDs", "SVID:0xFF01|True|Version 2.0|Object1 referred|ACK|Discover_SVIDs")]
        [InlineData(0xFF00C001U, "Structured V3 SVID:FF00 Cmd:REQ Discover_Identity", "SVID:0xFF00|True|Reserved|Object0 referred|REQ|Discover_Identity")]
        [InlineData(0xFF018083U, "Structured V1 SVID:FF01 Cmd:NAK Discover_Modes", "SVID:0xFF01|True|Version 1.0|Object0 referred|NAK|Discover_Modes")]
        [InlineData(0xFF0182C4U, "Structured V1 SVID:FF01 Cmd:BUSY Enter_Mode", "SVID:0xFF01|True|Version 1.0|Object2 referred|BUSY|Enter_Mode")]
        [InlineData(0xFF018007U, "Structured V1 SVID:FF01 Cmd:REQ Unknown ", "SVID:0xFF01|True|Version 1.0|Object0 referred|REQ|Reserved")]
        [InlineData(0xFF018010U, "Structured V1 SVID:FF01 Cmd:REQ Unknown ", "SVID:0xFF01|True|Version 1.0|Object0 referred|REQ|SVID Specific Commands")]
        [InlineData(0x12340000U, "Unstructured ", "SVID:0x1234|False")]
        public void VdmHeader(uint vdm, string description, string fields)
        {
            var p = Packet(0x116F, Sop, vdm);
            // The VDM header is passed as both object and header, at position 0. For example,
            // 0xFF01A142 has SVID FF01 in bits 16-31 and bit 15 set (structured). It also has
            // version bits 1 (V2, "Version 2.0"), object position 1, command type 1 (ACK) and
            // command 2 (Discover_SVIDs). Version bits 2 print V3 while the field reads Reserved;
            // commands 7 and 0x10 both describe as Unknown but their fields differ.
            Assert.Equal(description, p.GetVDODescription(vdm, vdm, 0));
            // The list-item call takes a position one higher than the description call, as in the
            // Discover Identity tests below (1 with 2, 4 with 5).
            Assert.Equal(fields, Meanings(p.GetVendorDefinedMessageDataObjectListViewItems(vdm, vdm, 1, p.InitiatorDataRole, 0)));
        }

        // Discover Identity ACK, ID header: host 31, device 30, product type 27-29 (the port table
        // for a DFP or UFP, the cable table for SOP'/SOP''), VID 0-15.
        [Theory]
        [InlineData(PDMessageDataRole.DFP, 0xC8001234U, "True|True|PDUSB Hub|SVID:0x1234")]
        [InlineData(PDMessageDataRole.DFP, 0xA8001234U, "True|False|AMA|SVID:0x1234")]
        [InlineData(PDMessageDataRole.DFP, 0x18001234U, "False|False|Reserved|SVID:0x1234")]
        [InlineData(PDMessageDataRole.UFP, 0x50001234U, "False|True|PDUSB Peripheral|SVID:0x1234")]
        [InlineData(PDMessageDataRole.SOP2, 0x200005ACU, "False|False|Active Cable|SVID:0x05AC")]
        [InlineData(PDMessageDataRole.SOP1, 0x00001234U, "False|False|Undefined|SVID:0x1234")]
        public void IdHeaderProductTypeByRole(PDMessageDataRole role, uint id, string fields)
        {
            var p = Packet(0x516F, Sop, 0xFF008041U, id);
            // The role argument, not the packet's own, picks the product type table, so the same
            // header decodes differently. For example, 0xC8001234 has bits 31 and 30 set and
            // (>>27)&7 = 1, which is PDUSB Hub for a DFP. 0x200005AC has type 4, which is Active
            // Cable for SOP''.
            Assert.Equal(fields, Meanings(p.GetVendorDefinedMessageDataObjectListViewItems(id, 0xFF008041U, 2, role, id)));
        }

        [Fact]
        public void DiscoverIdentityObjectsOfAnActiveCableAndOfAPort()
        {
            // Active cable VDO: Type-C, latency 8, Vconn required, 30 V, 3 A, VBUS through, Gen1.
            const uint ack = 0xFF008041U, id = 0x200005ACU, cable = 0x00090A31U;
            // Five objects over SOP'': the ACK header, the ID header, two zero objects and the
            // cable VDO at position 4.
            var fromCable = Packet(0x514F, SopDoublePrime, ack, id, 0, 0, cable);
            Assert.Equal("Active_Cable VID:05AC ", fromCable.GetVDODescription(id, ack, 1));
            Assert.Equal("30V 3A USB3.1 Gen1 ", fromCable.GetVDODescription(cable, ack, 4));
            // The last argument is object 1, the ID header, whose cable product type makes object
            // 4 read as an active cable VDO.
            Assert.Equal("HW Version:0x0|FW Version:0x0|VDO Version:1.0|USB Type-C|>70ns(>7m)|Vconn required|30V|3A|True|False|USB3.1 Gen1",
                Meanings(fromCable.GetVendorDefinedMessageDataObjectListViewItems(cable, ack, 5, fromCable.InitiatorDataRole, fromCable.GetDataObject(1))));

            // Over SOP the ID header has no cable type and the fifth object is no cable VDO.
            var fromPort = Packet(0x516F, Sop, ack, id, 0, 0, cable);
            // With the same objects over SOP, the ID header description drops the cable type and
            // the cable VDO decodes to nothing.
            Assert.Equal("VID:05AC ", fromPort.GetVDODescription(id, ack, 1));
            Assert.Equal("", fromPort.GetVDODescription(cable, ack, 4));
            Assert.Equal("", Meanings(fromPort.GetVendorDefinedMessageDataObjectListViewItems(cable, ack, 5, fromPort.InitiatorDataRole, fromPort.GetDataObject(1))));
            // Only an ACK carries identity objects.
            Assert.Equal("", fromCable.GetVDODescription(id, 0xFF008081U, 1));
            // 0xFF008081 has command type bits 2, the NAK of the VDM header cases, so the ID
            // header yields neither a description nor items.
            Assert.Equal("", Meanings(fromCable.GetVendorDefinedMessageDataObjectListViewItems(id, 0xFF008081U, 2, fromCable.InitiatorDataRole, id)));
        }
    }
}
