/*
 * Decodes one 40-byte USB Power Delivery record into header fields, a capture timestamp and a
 * start-of-packet byte, then renders them as text, colours and Windows Forms list rows. The record
 * layout the code reads is: a little-endian header in bytes 0-1, 32-bit data objects from byte 2,
 * the SOP byte at 31, hour, minute and second at 32-34, and a little-endian millisecond count at
 * 36-39. The constructor runs the header, time and SOP steps in that order, and every property is
 * fixed afterwards. The payload decoders take raw data objects from the caller, and request
 * decoding also needs the earlier capability packet, whose PDO at the requested position chooses
 * the layout. Bit extraction is shared through GetBitField, and the localized sentences come from
 * the ResourceManager given to the constructor.
 */
using System;
using System.Linq;
using System.Text;

namespace MiriLia
{
    public class PDPacket
    {
        /// <summary>
        /// Raw record that the analysis steps and accessors index into. Bytes up to index 39 are
        /// read, so the array passed to the constructor must hold at least 40 bytes, or indexing
        /// throws.
        /// </summary>
        byte[] Packet = new byte[40];
        /// <summary>
        /// Source of the localized sentence templates read by MessageBrief and GetRDODescription.
        /// None of the analysis steps use it, which is why it can be assigned after them.
        /// </summary>
        System.Resources.ResourceManager resourceManager;
        /// <summary>
        /// Stores the record and decodes it at once; all setters are private, so the results never
        /// change afterwards. The header step must run before the SOP step. The header step sets
        /// InitiatorDataRole to DFP or UFP, and the SOP step may then replace it with SOP1 or SOP2.
        /// In the other order the SOP roles would be overwritten.
        /// </summary>
        public PDPacket(byte[] packet,System.Resources.ResourceManager manager)
        {
            Packet = packet;
            this.AnalysisMessageHeader();
            this.AnalysisPacketTime();
            this.AnalysisSOP();
            this.resourceManager = manager;
        }

        //Public Data
        public ushort MessageHeader { get; private set; }
        /// <summary>
        /// Three-bit counter from header bits 9-11, so 0-7. It stays 0 for a hard reset, because
        /// the header step returns before reaching it.
        /// </summary>
        public ushort MessageID { get; private set; }
        /// <summary>
        /// Count of 32-bit data objects from header bits 12-14. It is 0 for control messages and
        /// for hard resets.
        /// </summary>
        public ushort PacketObjectNum { get; private set; }
        /// <summary>
        /// Number of bytes at the start of the record that belong to the message: 2 header bytes
        /// plus 4 per object. The largest value is 2 + 4 × 7 = 30, which ends before the SOP byte
        /// at 31. A hard reset has 0.
        /// </summary>
        public int PacketLength { get; private set; }
        public bool IsDataMessage { get; private set; }
        /// <summary>
        /// Set by AnalysisSOP when bits 5-7 of byte 31 are not all ones. The list-row builders then
        /// label the role bits with their cable-plug meanings instead of port roles.
        /// </summary>
        public bool IsSOPMessage { get; private set; }
        public bool IsHardResetMessage { get; private set; }
        /// <summary>
        /// Raw byte 31. GetVDODescription tests it again with the same 0xE0 mask used here.
        /// </summary>
        public byte StartOfPacket { get; private set; }
        /// <summary>
        /// One field carries either the port role or the SOP kind. It holds DFP or UFP from header
        /// bit 5, Unknown for a hard reset, or SOP1/SOP2 when AnalysisSOP overrides it.
        /// </summary>
        public PDMessageDataRole InitiatorDataRole { get; private set; }
        public PDMessagePowerRole InitiatorPowerRole { get; private set; }
        public PDMessageType MessageType { get; private set; }
        public PDMessageHeaderRevision Revision { get; private set; }
        public Time PacketTime { get; private set; }
        /// <summary>
        /// Copies the capture timestamp. Hour, minute and second are single bytes at 32-34, and the
        /// millisecond count is the little-endian 32-bit value at 36-39. Byte 35 is not read.
        /// </summary>
        private void AnalysisPacketTime()
        {
            var time = new Time();
            time.Hour = Packet[32];
            time.Min = Packet[33];
            time.Sec = Packet[34];
            time.MiliSec = this.ReadU32FromBuff(36);
            this.PacketTime = time;
        }
        /// <summary>
        /// Classifies byte 31 by its top three bits. Any value whose bits 5-7 are not all set
        /// counts as an SOP message. Among those, a value with bits 6-7 set gives SOP1, and one
        /// with bits 5 and 7 set gives SOP2. Traced: 0xC3 &amp; 0xE0 = 0xC0, so SOP1. For 0xA0, the
        /// 0xC0 test fails but the 0xA0 test passes, so SOP2. For 0x00, IsSOPMessage is set but
        /// neither test matches, so the header's DFP/UFP stays. This step runs for hard resets too,
        /// so their Unknown role can be replaced.
        /// </summary>
        private void AnalysisSOP()
        {
            this.StartOfPacket = this.Packet[31];
            if ((this.StartOfPacket&0xE0)!=0xE0)
            {
                this.IsSOPMessage = true;
                if ((this.StartOfPacket & 0xC0) == 0xC0)
                {
                    this.InitiatorDataRole = PDMessageDataRole.SOP1;
                }
                else if ((this.StartOfPacket & 0xA0) == 0xA0)
                {
                    this.InitiatorDataRole = PDMessageDataRole.SOP2;
                }
            }
            else
            {
                this.IsSOPMessage = false;
            }
        }
        /// <summary>
        /// Decodes the 16-bit header from bytes 0-1, low byte first, into count, type, revision,
        /// roles and ID. Traced for bytes 41 02: the header is 0x0241 and its top nibble is 0, so
        /// it is a control message with no objects and a length of 2. The low five bits 0x01 give
        /// GoodCRC, and bits 6-7 = 0x40 give Rev2. Bit 8 is clear, giving Sink, and bit 5 is clear,
        /// giving UFP. Bits 9-11 give MessageID 1.
        /// </summary>
        private void AnalysisMessageHeader()
        {
            this.MessageHeader = (ushort)(this.Packet[1] << 8 | this.Packet[0]);
            // Bytes FE FF form the hard-reset marker 0xFFFE, which has no header fields to decode.
            // The early return leaves MessageID and PacketObjectNum at their default of 0.
            if (this.MessageHeader == 0xFFFE)
            {
                this.PacketLength = 0;
                this.IsHardResetMessage = true;
                this.IsDataMessage = false;
                this.MessageType = PDMessageType.PD_HARDRESET;
                this.Revision = PDMessageHeaderRevision.Unknown;
                this.InitiatorPowerRole = PDMessagePowerRole.Unknown;
                this.InitiatorDataRole = PDMessageDataRole.Unknown;
                return;
            }
            this.IsHardResetMessage = false;

            // Any nonzero top nibble counts as a data message. The count is bits 12-14 (bit 15
            // is the Extended flag), so it spans 0 to 7. Example: 0x1161 gives one object.
            if ((this.MessageHeader & 0xF000) > 0)
            {
                // Bit 15 is masked off here. A header with only bit 15 set, such as 0x8000, is
                // therefore a data message with zero objects and a length of 2.
                this.PacketObjectNum = (ushort)((this.MessageHeader & 0x7000) >> 12);
                this.IsDataMessage = true;
            }
            else
            {
                this.PacketObjectNum = 0;
                this.IsDataMessage = false;
            }
            // For header 0x1161 (one object) this gives 2 + 4 = 6, so GetPacketRAWDataString
            // prints bytes 0-5.
            this.PacketLength = 2 + (this.PacketObjectNum * 4);
            if (this.IsDataMessage)
            {
                #region DataMessageType
                // The same low nibble maps to different types in the data and control tables. For
                // example, 0x04 is Sink Capability for data and Reject for control, so
                // IsDataMessage must be decided first. The type is the five bits 0-4.
                switch (this.MessageHeader&0x1F)
                {
                    case 0x04:
                        this.MessageType = PDMessageType.PD_DATA_MESSAGE_TYPE_SINK_CAPABILITY;
                        break;
                    case 0x02:
                        this.MessageType = PDMessageType.PD_DATA_MESSAGE_TYPE_REQUEST;
                        break;
                    case 0x0F:
                        this.MessageType = PDMessageType.PD_DATA_MESSAGE_VENDOR_DEFINED;
                        break;
                    case 0x01:
                        this.MessageType = PDMessageType.PD_DATA_MESSAGE_SOURCE_CAPABILITY;
                        break;
                    // Data codes not listed here, for example 0x03, become UNKNOWN.
                    // MessageTypeString then shows "Unknown" and MessageBrief returns an empty
                    // string.
                    default:
                        this.MessageType = PDMessageType.UNKNOWN;
                        break;
                }
                #endregion
            }
            else
            {
                #region ControlMessageType
                // Control codes come from the same five bits; for example, 0x06 yields PS_READY.
                // Any code not listed becomes UNKNOWN.
                switch (this.MessageHeader & 0x1F)
                {
                    case 0x03:
                        this.MessageType = PDMessageType.PD_CONTROL_MESSAGE_ACCEPT;
                        break;
                    case 0x07:
                        this.MessageType = PDMessageType.PD_CONTROL_MESSAGE_GET_SOURCE_CAPABILITY;
                        break;
                    case 0x08:
                        this.MessageType = PDMessageType.PD_CONTROL_MESSAGE_GET_SINK_CAPABILITY;
                        break;
                    case 0x0D:
                        this.MessageType = PDMessageType.PD_CONTROL_MESSAGE_SOFT_RESET;
                        break;
                    case 0x04:
                        this.MessageType = PDMessageType.PD_CONTROL_MESSAGE_REJECT;
                        break;
                    case 0x01:
                        this.MessageType = PDMessageType.PD_CONTROL_MESSAGE_GOODCRC;
                        break;
                    case 0x06:
                        this.MessageType = PDMessageType.PD_CONTROL_MESSAGE_PS_READY;
                        break;
                    case 0x0A:
                        this.MessageType = PDMessageType.PD_CONTROL_MESSAGE_PR_SWAP;
                        break;
                    default:
                        this.MessageType = PDMessageType.UNKNOWN;
                        break;
                }
                #endregion
            }
            #region PDMessageHeaderRevision
            // The spec revision is bits 6-7. The value with both bits set (0xC0) has no revision
            // and maps to Unknown. For 0x1161, 0x1161 & 0xC0 = 0x40, so Rev2.
            switch (this.MessageHeader&0xC0)
            {
                case 0x00:
                    this.Revision = PDMessageHeaderRevision.Rev1;
                    break;
                case 0x40:
                    this.Revision = PDMessageHeaderRevision.Rev2;
                    break;
                case 0x80:
                    this.Revision = PDMessageHeaderRevision.Rev3;
                    break;
                default:
                    this.Revision = PDMessageHeaderRevision.Unknown;
                    break;
            }
            #endregion
            #region PDMessagePowerRole
            // Bit 8 set means Source and clear means Sink. The header row builder re-reads this
            // bit and labels it differently for SOP messages, but this property always keeps
            // Source or Sink.
            if ((this.MessageHeader & 0x100) > 0)
            {
                this.InitiatorPowerRole = PDMessagePowerRole.Source;
            }
            else
            {
                this.InitiatorPowerRole = PDMessagePowerRole.Sink;
            }
            #endregion
            #region PDMessageDataRole
            // The DFP/UFP value set here is provisional, because AnalysisSOP runs next and can
            // replace it with SOP1 or SOP2.
            if ((this.MessageHeader&0x20) >0)
            {
                this.InitiatorDataRole = PDMessageDataRole.DFP;
            }
            else
            {
                this.InitiatorDataRole = PDMessageDataRole.UFP;
            }
            #endregion
            // Bits 9-11 shifted down give 0-7. For 0x0241 the masked value is 0x200, so the ID is
            // 1.
            this.MessageID = (ushort)((this.MessageHeader & 0xE00) >> 9);
        }
        /// <summary>
        /// Turns MessageType into a display label. A hard reset is checked first. After that,
        /// IsDataMessage keeps the data and control tables apart, just as AnalysisMessageHeader did
        /// when choosing MessageType. A data type therefore never reaches the control switch, and
        /// any UNKNOWN type ends at "Unknown".
        /// </summary>
        public string MessageTypeString
        {
            get
            {
                if (this.IsHardResetMessage)
                {
                    return "Hard Reset";
                }
                if (this.IsDataMessage)
                {
                    #region DataMessageType
                    switch (this.MessageType)
                    {
                        case PDMessageType.PD_DATA_MESSAGE_TYPE_SINK_CAPABILITY:
                            return "Data: Sink Capability";
                        case PDMessageType.PD_DATA_MESSAGE_TYPE_REQUEST:
                            return "Data: Request";
                        case PDMessageType.PD_DATA_MESSAGE_VENDOR_DEFINED:
                            return "Data: Vendor Defined";
                        case PDMessageType.PD_DATA_MESSAGE_SOURCE_CAPABILITY:
                            return "Data: Source Capability";
                        default:
                            break;
                    }
                    #endregion
                }
                else
                {
                    #region ControlMessageType
                    switch (this.MessageType)
                    {
                        case PDMessageType.PD_CONTROL_MESSAGE_ACCEPT:
                            return "Control: Accept";

                        case PDMessageType.PD_CONTROL_MESSAGE_GET_SOURCE_CAPABILITY:
                            return "Control: Get Source_Cap";

                        case PDMessageType.PD_CONTROL_MESSAGE_GET_SINK_CAPABILITY:
                            return "Control: Get Sink_Cap";

                        case PDMessageType.PD_CONTROL_MESSAGE_SOFT_RESET:
                            return "Control: SoftReset";

                        case PDMessageType.PD_CONTROL_MESSAGE_REJECT:
                            return "Control: Reject";

                        case PDMessageType.PD_CONTROL_MESSAGE_GOODCRC:
                            return "Control: GoodCRC";

                        case PDMessageType.PD_CONTROL_MESSAGE_PS_READY:
                            return "Control: PS_Ready";

                        case PDMessageType.PD_CONTROL_MESSAGE_PR_SWAP:
                            return "Control: PR_Swap";

                        default:
                            break;
                    }
                    #endregion
                }
                return "Unknown";
            }
        }
        /// <summary>
        /// Row colour by kind: pink for a hard reset, sky blue for any data message, light green
        /// for control code 0x01 and light yellow for other control messages. The green test reads
        /// the raw header bits rather than MessageType. For a control message, 0x01 is the GoodCRC
        /// code, so the two agree.
        /// </summary>
        public System.Drawing.Color MessageIdentifyColor
        {
            get
            {
                if (this.IsHardResetMessage)
                {
                    return System.Drawing.Color.Pink;
                }
                if (this.IsDataMessage)
                {
                    return System.Drawing.Color.SkyBlue;
                }
                if ((this.MessageHeader & 0x1F) == 0x01)
                {
                    return System.Drawing.Color.LightGreen;
                }
                return System.Drawing.Color.LightYellow;
            }
        }
        /// <summary>
        /// Builds a one-line summary: a role prefix followed by a localized sentence, joined with
        /// no separator. Templates that carry a placeholder are filled through string.Format. A
        /// hard reset returns its own sentence with no prefix. Message types not covered here
        /// return an empty string.
        /// </summary>
        public string MessageBrief
        {
            get
            {
                string role = null;
                if (this.IsHardResetMessage)
                {
                    return this.resourceManager.GetString("SomeOneRequestedAHardReset");
                }
                // The prefix comes from the two role properties; for example, Source with DFP
                // gives "Src/DFP".
                if (this.InitiatorPowerRole == PDMessagePowerRole.Source)
                {
                    role = "Src";
                }
                else
                {
                    role = "Sink";
                }
                if (this.InitiatorDataRole == PDMessageDataRole.DFP)
                {
                    role += "/DFP";
                }
                else
                {
                    role += "/UFP";
                }

                // Runs after the prefix is built so it replaces the whole prefix for SOP1 and SOP2
                // senders. Those roles fall into the UFP branch above, and without this
                // replacement the result would read like "Src/UFP".
                if (this.InitiatorDataRole == PDMessageDataRole.SOP1)
                {
                    role = "SOP1";
                }
                if (this.InitiatorDataRole == PDMessageDataRole.SOP2)
                {
                    role = "SOP2";
                }
                
                if (this.IsDataMessage)
                {
                    switch (this.MessageType)
                    {
                        case PDMessageType.PD_DATA_MESSAGE_TYPE_SINK_CAPABILITY:
                            return role + string.Format(this.resourceManager.GetString("SentSinkCapabityIncludingxCapabilities"), this.PacketObjectNum);

                        case PDMessageType.PD_DATA_MESSAGE_TYPE_REQUEST:
                            // Byte 5 is the top byte of the first data object, which sits
                            // little-endian in bytes 2-5. Shifting it right by 4 leaves bits
                            // 28-31, the requested object position. For RDO 0x2004B12C, byte 5 is
                            // 0x20 and the position is 2.
                            ushort obj = (ushort)(this.Packet[5] >> 4);
                            return role+ string.Format(this.resourceManager.GetString("RequestToUseThexthCapability"),obj);

                        case PDMessageType.PD_DATA_MESSAGE_VENDOR_DEFINED:
                            return role + this.resourceManager.GetString("VendorDefined");

                        case PDMessageType.PD_DATA_MESSAGE_SOURCE_CAPABILITY:
                            return role + string.Format(this.resourceManager.GetString("SentSourceCapabityIncludingxCapabilities"), this.PacketObjectNum);
                        default:
                            break;
                    }
                }
                else
                {
                    switch (this.MessageType)
                    {
                        case PDMessageType.PD_CONTROL_MESSAGE_ACCEPT:
                            return role + this.resourceManager.GetString("RequestAccepted");

                        case PDMessageType.PD_CONTROL_MESSAGE_GET_SOURCE_CAPABILITY:
                            return role + this.resourceManager.GetString("GetSourceCapability");

                        case PDMessageType.PD_CONTROL_MESSAGE_GET_SINK_CAPABILITY:
                            return role + this.resourceManager.GetString("GetSinkCapability");

                        case PDMessageType.PD_CONTROL_MESSAGE_SOFT_RESET:
                            return role + this.resourceManager.GetString("RequestSoftReset");

                        case PDMessageType.PD_CONTROL_MESSAGE_REJECT:
                            return role + this.resourceManager.GetString("RequestRejected");

                        case PDMessageType.PD_CONTROL_MESSAGE_GOODCRC:
                            return role + this.resourceManager.GetString("PacketWithGoodCRCReceived");

                        case PDMessageType.PD_CONTROL_MESSAGE_PS_READY:
                            return role + this.resourceManager.GetString("PowerSourceReady");

                        case PDMessageType.PD_CONTROL_MESSAGE_PR_SWAP:
                            return role + this.resourceManager.GetString("RequestSwapPowerRole");

                        default:
                            break;
                    }
                }
                return "";
            }
        }
        /// <summary>
        /// Formats PacketTime as hh:mm:ss.fff with zero padding; hour 1, minute 2, second 3 and 45
        /// ms give "01:02:03.045". The millisecond field is a full 32-bit count, so a value over
        /// 999 prints with more digits rather than being cut.
        /// </summary>
        public string MessageTime
        {
            get
            {
                return string.Format("{0:00}:{1:00}:{2:00}.{3:000}", this.PacketTime.Hour, this.PacketTime.Min, this.PacketTime.Sec, this.PacketTime.MiliSec);
            }
        }
        /// <summary>
        /// Lists the message bytes in record order as two-digit hex, each followed by a space. The
        /// header therefore appears low byte first: header 0x0241 prints "41 02 ". Only
        /// PacketLength bytes are shown, so the SOP and timestamp bytes never appear. A hard reset
        /// yields an empty string.
        /// </summary>
        public string GetPacketRAWDataString()
        {
            string str = "";
            if (this.IsHardResetMessage)
            {
                return "";
            }
            for (int i=0;i< this.PacketLength;i++)
            {
                str += string.Format("{0:X2} ", this.Packet[i]);
            }
            return str;
        }
        public enum SOPType
        {
            SOP=0,
            SOP1,
            SOP2
        }
        /// <summary>
        /// Kinds of power data object, chosen by bits 30-31 in GetPDOType. Unknown is listed after
        /// the four coded values.
        /// </summary>
        public enum PDOType
        {
            Fixed = 0,
            Battery,
            Variable,
            Augmented,
            Unknown
        }
        /// <summary>
        /// Capture timestamp, filled by AnalysisPacketTime and printed by MessageTime.
        /// </summary>
        public struct Time
        {
            public byte Hour;
            public byte Min;
            public byte Sec;
            public UInt32 MiliSec;
        }
        /// <summary>
        /// Little-endian read: bytes 10 20 30 40 at the offset give 0x40302010. Offset + 3 must
        /// stay inside Packet, or indexing throws.
        /// </summary>
        private UInt32 ReadU32FromBuff(int offset)
        {
            return ((UInt32)this.Packet[offset] |
                ((UInt32)this.Packet[offset + 1] << 8) |
                ((UInt32)this.Packet[offset + 2] << 16) |
                ((UInt32)this.Packet[offset + 3] << 24));
        }
        /// <summary>
        /// Returns data object no, counted from zero, after the 2 header bytes. No 0 reads bytes
        /// 2-5 and no 6 reads bytes 26-29. The request decoders call it on the capability packet
        /// with a one-based position minus one.
        /// </summary>
        public UInt32 GetDataObject(int no)
        {
            return this.ReadU32FromBuff(2+(no*4));
        }
        
        /// <summary>
        /// The top two bits choose the kind; the shift leaves 0-3, and each value has a case. For
        /// 0x0801912C both bits are 0, so the object is Fixed.
        /// </summary>
        private PDOType GetPDOType(UInt32 pdo)
        {
            switch ((pdo&0xc0000000)>>30)
            {
                case 0:
                    return PDOType.Fixed;
                    
                case 1:
                    return PDOType.Battery;
                    
                case 2:
                    return PDOType.Variable;
                    
                case 3:
                    return PDOType.Augmented;
                    
                default:
                    break;
            }
            return PDOType.Unknown;
        }
        /// <summary>
        /// Codes for the cable's maximum VBUS voltage, taken from bits 9-10 of the cable VDO by
        /// GetCableMaximumVoltage.
        /// </summary>
        public enum VDOCableMaximumVoltage:int
        {
            MaxVolt_20V=0,
            MaxVolt_30V=1,
            MaxVolt_40V=2,
            MaxVolt_50V=3
        }
        /// <summary>
        /// Current codes from bits 5-6 of the cable VDO. Only 1 and 2 are named, so casting 0 or 3
        /// gives an unnamed value, and the switch in GetVDODescription then adds no text.
        /// </summary>
        public enum VDOCableMaximumCurrent:int
        {
            MaxCurrent_3A=1,
            MaxCurrent_5A=2
        }
        public enum VDOCableUSBDataVersion:int
        {
            USB2_Only=0,
            USB3_1_Gen1=1,
            USB3_1_Gen2
        }
        /// <summary>
        /// Command-type codes carried in bits 6-7 of a structured VDM header.
        /// </summary>
        public enum VDOCommandType:int
        {
            REQ = 0,
            ACK=1,
            NAK=2,
            BUSY=3,
            Unknown = 255
        }
        /// <summary>
        /// Only the two commands the decoders branch on are named. GetVDOCommand can return other
        /// five-bit values, and those compare unequal to both.
        /// </summary>
        public enum VDOCommand:int
        {
            Discover_Identity = 1,
            Discover_SVIDs = 2,
            Unknown = 255
        }
        /// <summary>
        /// Product type codes from bits 27-29 of an ID header VDO. Calling ToString on an unnamed
        /// code, such as 1, prints the number itself.
        /// </summary>
        public enum VDOCableProductType:int
        {
            Undefined_Cable = 0 ,
            Passive_Cable = 3 ,
            Active_Cable = 4,
            Unknown = 255
        }
        /// <summary>
        /// Reads bits 6-7 of the VDM header; a low byte of 0x41 gives 1, which is ACK.
        /// </summary>
        public static VDOCommandType GetVDOCommandType(uint Header)
        {
            return (VDOCommandType)((Header&0xC0) >> 6);
        }
        /// <summary>
        /// Reads bits 0-4 of the VDM header; a low byte of 0x41 gives 1, which is
        /// Discover_Identity.
        /// </summary>
        public static VDOCommand GetVDOCommand(uint Header)
        {
            return (VDOCommand)(Header & 0x1F);
        }
        /// <summary>
        /// Reads bits 27-29: 0x18000000 &gt;&gt; 27 = 3, which is Passive_Cable.
        /// </summary>
        public static  VDOCableProductType GetCableProductType(uint idHeaderVDO)
        {
            return (VDOCableProductType)((idHeaderVDO & 0x38000000 )>> 27);
        }
        /// <summary>
        /// The shift binds tighter than &amp;, so the mask is 0x3 &lt;&lt; 9 = 0x600 and bits 9-10
        /// are read. A VDO of 0x400 gives 2, which is MaxVolt_40V.
        /// </summary>
        public static VDOCableMaximumVoltage GetCableMaximumVoltage(uint cableVDO)
        {
            return (VDOCableMaximumVoltage)((cableVDO & 0x3<<9)>>9);
        }
        /// <summary>
        /// The same precedence applies here: the mask 0x60 reads bits 5-6. A VDO of 0x40 gives 2,
        /// which is MaxCurrent_5A.
        /// </summary>
        public static VDOCableMaximumCurrent GetCableMaximumCurrent(uint cableVDO)
        {
            return (VDOCableMaximumCurrent)((cableVDO&0x3<<5)>>5);
        }
        /// <summary>
        /// Reads bits 0-2; values 3-7 have no name in the enum.
        /// </summary>
        public static VDOCableUSBDataVersion GetCableDataVersion(uint cableVDO)
        {
            return (VDOCableUSBDataVersion)(cableVDO&0x7);
        }
        /// <summary>
        /// Returns 1 when bit bitPos of data is set, otherwise 0. The int mask and the uint data
        /// are combined as long. For bit 31 the mask 0x1 &lt;&lt; 31 is sign-extended, but the AND
        /// result is still 0x80000000, which is positive.
        /// </summary>
        private static uint GetBit(uint data, int bitPos)
        {
             return ((0x1<<bitPos)&data)>0?(uint)1:0;
            
        }
        /// <summary>
        /// Extracts length bits starting at baseBitPos. It reads from the highest bit down and
        /// shifts each bit in, so the result equals data &gt;&gt; baseBitPos masked to length bits.
        /// Traced for header 0x1161 with base 12 and length 3: bits 14, 13 and 12 are 0, 0 and 1,
        /// giving 1. A length of 0 returns 0.
        /// </summary>
        private static uint GetBitField(uint data,int baseBitPos,int length)
        {
            uint val = 0;
            for (int i=0;i<length;i++)
            {
                val <<= 1;
                val|= GetBit(data, baseBitPos + length - i - 1);
            }
            return val;
        }

        /// <summary>
        /// Returns seven rows, one per header field from bit 15 down to bit 0. Each row holds the
        /// field name, its raw value and its meaning. Raw values come from the header argument, but
        /// the revision and message type meanings come from this packet's Revision and
        /// MessageTypeString. The columns agree only when the argument is this packet's own
        /// MessageHeader.
        /// </summary>
        public System.Windows.Forms.ListViewItem[] GetMessageHeaderDataObjectListViewItems(uint header)
        {

            var items = new System.Windows.Forms.ListViewItem[7];

            items[0] = new System.Windows.Forms.ListViewItem();
            items[0].Text = "Extended";
            // Single-bit fields show their raw value as "0b" or "1b".
            var extended = PDPacket.GetBitField(header, 15, 1);
            items[0].SubItems.Add(string.Format("{0}b", extended));
            if (extended > 0)
            {
                items[0].SubItems.Add("True");
            }
            else
            {
                items[0].SubItems.Add("False");
            }

            items[1] = new System.Windows.Forms.ListViewItem();
            items[1].Text = "Num Of Data Obj";
            // Bits 12-14; for header 0x1161 this is 1, shown as "0x1" and "1".
            var num = PDPacket.GetBitField(header, 12, 3);
            items[1].SubItems.Add(string.Format("0x{0:X0}", num));
            items[1].SubItems.Add(string.Format("{0}", num));

            items[2] = new System.Windows.Forms.ListViewItem();
            items[2].Text = "MessageID";
            var id = PDPacket.GetBitField(header, 9, 3);
            items[2].SubItems.Add(string.Format("0x{0:X0}", id));
            items[2].SubItems.Add(string.Format("{0}", id));


            items[3] = new System.Windows.Forms.ListViewItem();
            items[3].Text = "Port Power Role";
            var power_role = PDPacket.GetBitField(header, 8, 1);
            items[3].SubItems.Add(string.Format("{0}b", power_role));
            // The power-role bit is labelled according to IsSOPMessage: Source or Sink when it is
            // false, and Cable Plug or UFP/DFP when it is true.
            if(!this.IsSOPMessage)
            {
                if (power_role > 0)
                {
                    items[3].SubItems.Add("Source");
                }
                else
                {
                    items[3].SubItems.Add("Sink");
                }
            }
            else
            {
                if (power_role > 0)
                {
                    items[3].SubItems.Add("Cable Plug");
                }
                else
                {
                    items[3].SubItems.Add("UFP/DFP");
                }
            }
                

            items[4] = new System.Windows.Forms.ListViewItem();
            items[4].Text = "Spec Rev";
            var rev = PDPacket.GetBitField(header, 6, 2);
            items[4].SubItems.Add(string.Format("0x{0:X0}", rev));
            items[4].SubItems.Add(this.Revision.ToString());            

            items[5] = new System.Windows.Forms.ListViewItem();
            items[5].Text = "Port Data Role";
            var data_role = PDPacket.GetBitField(header, 5, 1);
            items[5].SubItems.Add(string.Format("{0}b", data_role));
            // For SOP messages, bit 5 is shown as Reserved whatever its value.
            if (!this.IsSOPMessage)
            {
                if (data_role > 0)
                {
                    items[5].SubItems.Add("DFP");
                }
                else
                {
                    items[5].SubItems.Add("UFP");
                }
            }
            else
            {
                items[5].SubItems.Add("Reserved");                
            }

            items[6] = new System.Windows.Forms.ListViewItem();
            items[6].Text = "Message Type";
            // The type is read as 5 bits here, as MessageType above reads it.
            var type = PDPacket.GetBitField(header, 0, 5);
            items[6].SubItems.Add(string.Format("0x{0:X00}", type));
            items[6].SubItems.Add(this.MessageTypeString);
            
            return items;
        }

        /// <summary>
        /// Decodes one power data object into up to ten rows, with the layout chosen by bits 30-31.
        /// A Fixed object fills all ten slots, and Battery and Variable objects fill slots 0-3. An
        /// Augmented object fills slots 0-4 for sub-type 0 and only 0-1 otherwise. Slots that are
        /// not filled stay null.
        /// </summary>
        public System.Windows.Forms.ListViewItem[] GetCapabilityMessageDataObjectListViewItems(uint pdo)
        {
            var items = new System.Windows.Forms.ListViewItem[10];
            var type = PDPacket.GetBitField(pdo, 30, 2);

            items[0] = new System.Windows.Forms.ListViewItem();
            items[0].Text = "Type";
            items[0].SubItems.Add(string.Format("0x{0:X0}", type));
            switch(type)
            {
                case 0:
                    items[0].SubItems.Add("Fixed");

                    // Flag bits 29 down to 24 each become a True/False row in slots 1-6.
                    items[1] = new System.Windows.Forms.ListViewItem();
                    items[1].Text = "Dual-Role Power";
                    var dual = PDPacket.GetBitField(pdo, 29, 1);
                    items[1].SubItems.Add(string.Format("{0}b", dual));
                    if (dual > 0)
                    {
                        items[1].SubItems.Add("True");
                    }
                    else
                    {
                        items[1].SubItems.Add("False");
                    }
                
                    items[2] = new System.Windows.Forms.ListViewItem();
                    items[2].Text = "USB Suspend Supported";
                    var suspend = PDPacket.GetBitField(pdo, 28, 1);
                    items[2].SubItems.Add(string.Format("{0}b", suspend));
                    if (suspend > 0)
                    {
                        items[2].SubItems.Add("True");
                    }
                    else
                    {
                        items[2].SubItems.Add("False");
                    }

                    items[3] = new System.Windows.Forms.ListViewItem();
                    items[3].Text = "Unconstrained Power";
                    var unconst = PDPacket.GetBitField(pdo, 27, 1);
                    items[3].SubItems.Add(string.Format("{0}b", unconst));
                    if (unconst > 0)
                    {
                        items[3].SubItems.Add("True");
                    }
                    else
                    {
                        items[3].SubItems.Add("False");
                    }

                    items[4] = new System.Windows.Forms.ListViewItem();
                    items[4].Text = "USB Communications Capable";
                    var usb_capable = PDPacket.GetBitField(pdo, 26, 1);
                    items[4].SubItems.Add(string.Format("{0}b", usb_capable));
                    if (usb_capable > 0)
                    {
                        items[4].SubItems.Add("True");
                    }
                    else
                    {
                        items[4].SubItems.Add("False");
                    }

                    items[5] = new System.Windows.Forms.ListViewItem();
                    items[5].Text = "Dual-Role Data";
                    var dr_data = PDPacket.GetBitField(pdo, 25, 1);
                    items[5].SubItems.Add(string.Format("{0}b", dr_data));
                    if (dr_data > 0)
                    {
                        items[5].SubItems.Add("True");
                    }
                    else
                    {
                        items[5].SubItems.Add("False");
                    }

                    items[6] = new System.Windows.Forms.ListViewItem();
                    items[6].Text = "Unchunked Extended Messages Supported";
                    var suppoted = PDPacket.GetBitField(pdo, 24, 1);
                    items[6].SubItems.Add(string.Format("{0}b", suppoted));
                    if (suppoted > 0)
                    {
                        items[6].SubItems.Add("True");
                    }
                    else
                    {
                        items[6].SubItems.Add("False");
                    }

                    items[7] = new System.Windows.Forms.ListViewItem();
                    items[7].Text = "Peak Current";
                    // Bits 20-21 select the peak-current percentage, and all four two-bit values
                    // have a label.
                    var current = PDPacket.GetBitField(pdo, 20, 2);
                    items[7].SubItems.Add(string.Format("0x{0:X0}", current));
                    switch (current)
                    {
                        case 0:
                            items[7].SubItems.Add("100% Ioc");
                            break;
                        case 1:
                            items[7].SubItems.Add("110% Ioc");
                            break;
                        case 2:
                            items[7].SubItems.Add("125% Ioc");
                            break;
                        case 3:
                            items[7].SubItems.Add("150% Ioc");
                            break;
                        default:
                            break;
                    }
                    
                    items[8] = new System.Windows.Forms.ListViewItem();
                    items[8].Text = "Voltage";
                    // The voltage is ten bits in 50 mV units. For 0x0801912C, bits 10-19 hold 100,
                    // shown as 0x64 and 5000mV.
                    var voltage = PDPacket.GetBitField(pdo, 10, 10);
                    items[8].SubItems.Add(string.Format("0x{0:X000}", voltage));
                    items[8].SubItems.Add(string.Format("{0}mV", voltage * 50));

                    items[9] = new System.Windows.Forms.ListViewItem();
                    items[9].Text = "Max Current";
                    // The current is ten bits in 10 mA units: 300 (0x12C) shows as 3000mA.
                    var max_current = PDPacket.GetBitField(pdo, 0, 10);
                    items[9].SubItems.Add(string.Format("0x{0:X000}", max_current));
                    items[9].SubItems.Add(string.Format("{0}mA", max_current * 10));
                    break;

                case 1:
                    items[0].SubItems.Add("Battery");

                    items[1] = new System.Windows.Forms.ListViewItem();
                    items[1].Text = "Max Voltage";
                    // Battery voltages use the same 50 mV unit, with the maximum in bits 20-29 and
                    // the minimum in bits 10-19.
                    var max_voltage = PDPacket.GetBitField(pdo, 20, 10);
                    items[1].SubItems.Add(string.Format("0x{0:X000}", max_voltage));
                    items[1].SubItems.Add(string.Format("{0}mV", max_voltage * 50));

                    items[2] = new System.Windows.Forms.ListViewItem();
                    items[2].Text = "Min Voltage";
                    var min_voltage = PDPacket.GetBitField(pdo, 10, 10);
                    items[2].SubItems.Add(string.Format("0x{0:X000}", min_voltage));
                    items[2].SubItems.Add(string.Format("{0}mV", min_voltage * 50));

                    items[3] = new System.Windows.Forms.ListViewItem();
                    items[3].Text = "Max Power";
                    // Power is in 250 mW units, so 240 gives 60000mW.
                    var max_power = PDPacket.GetBitField(pdo, 0, 10);
                    items[3].SubItems.Add(string.Format("0x{0:X000}", max_power));
                    items[3].SubItems.Add(string.Format("{0}mW", max_power * 250));
                    break;

                case 2:
                    items[0].SubItems.Add("Variable");

                    items[1] = new System.Windows.Forms.ListViewItem();
                    items[1].Text = "Max Voltage";
                    // A Variable object has the same voltage fields as Battery, but bits 0-9 are a
                    // current in 10 mA units.
                    var max_voltage2 = PDPacket.GetBitField(pdo, 20, 10);
                    items[1].SubItems.Add(string.Format("0x{0:X000}", max_voltage2));
                    items[1].SubItems.Add(string.Format("{0}mV", max_voltage2 * 50));

                    items[2] = new System.Windows.Forms.ListViewItem();
                    items[2].Text = "Min Voltage";
                    var min_voltage2 = PDPacket.GetBitField(pdo, 10, 10);
                    items[2].SubItems.Add(string.Format("0x{0:X000}", min_voltage2));
                    items[2].SubItems.Add(string.Format("{0}mV", min_voltage2 * 50));

                    items[3] = new System.Windows.Forms.ListViewItem();
                    items[3].Text = "Max Current";
                    var max_current2 = PDPacket.GetBitField(pdo, 0, 10);
                    items[3].SubItems.Add(string.Format("0x{0:X000}", max_current2));
                    items[3].SubItems.Add(string.Format("{0}mA", max_current2 * 10));
                    break;

                case 3:
                    items[0].SubItems.Add("Augmented");

                    items[1] = new System.Windows.Forms.ListViewItem();
                    items[1].Text = "Augmented Type";
                    // Bits 28-29 pick the augmented sub-type. Only sub-type 0 has fields decoded;
                    // other values leave just rows 0 and 1.
                    var augmented_type = PDPacket.GetBitField(pdo, 28, 2);
                    items[1].SubItems.Add(string.Format("0x{0:X}", augmented_type));

                    if(augmented_type==0)
                    {
                        items[1].SubItems.Add("Programmable Power Supply");

                        items[2] = new System.Windows.Forms.ListViewItem();
                        items[2].Text = "Max Voltage";
                        // PPS voltages are eight-bit fields in 100 mV units at bits 17-24 and
                        // 8-15, so 210 gives 21000mV. The current is seven bits in 50 mA units, so
                        // 60 gives 3000mA.
                        var max_voltage3 = PDPacket.GetBitField(pdo, 17, 8);
                        items[2].SubItems.Add(string.Format("0x{0:X}", max_voltage3));
                        items[2].SubItems.Add(string.Format("{0}mV", max_voltage3 * 100));

                        items[3] = new System.Windows.Forms.ListViewItem();
                        items[3].Text = "Min Voltage";
                        var min_voltage3 = PDPacket.GetBitField(pdo, 8, 8);
                        items[3].SubItems.Add(string.Format("0x{0:X}", min_voltage3));
                        items[3].SubItems.Add(string.Format("{0}mV", min_voltage3 * 100));

                        items[4] = new System.Windows.Forms.ListViewItem();
                        items[4].Text = "Max Current";
                        var max_current3 = PDPacket.GetBitField(pdo, 0, 7);
                        items[4].SubItems.Add(string.Format("0x{0:X}", max_current3));
                        items[4].SubItems.Add(string.Format("{0}mA", max_current3 * 50));
                    }
                    break;
            }
            return items;
        }

        
        /// <summary>
        /// Decodes a request data object. Its lower bits depend on the kind of PDO it requests,
        /// which is looked up in the capability packet src_Cap. With no capability packet, an array
        /// of ten nulls is returned. Rows 0-5 hold the position and flags, and rows 6-7 are filled
        /// only for Fixed and Augmented targets.
        /// </summary>
        public System.Windows.Forms.ListViewItem[] GetRequestMessageDataObjectListViewItems(uint rdo, PDPacket src_Cap)
        {
            var items = new System.Windows.Forms.ListViewItem[10];

            if(src_Cap==null)
            {
                return items;
            }
            items[0] = new System.Windows.Forms.ListViewItem();
            items[0].Text = "Object Position";
            // The object position is three bits at 28-30, counted from one; RDO 0x2004B12C gives
            // 2.
            var position = PDPacket.GetBitField(rdo, 28, 3);
            items[0].SubItems.Add(string.Format("0x{0:X0}", position));
            items[0].SubItems.Add(string.Format("Object(PDO) {0}",position));

            items[1] = new System.Windows.Forms.ListViewItem();
            items[1].Text = "GiveBackFlag";
            var giveback = PDPacket.GetBitField(rdo, 27, 1);
            items[1].SubItems.Add(string.Format("{0}b", giveback));
            if (giveback > 0)
            {
                items[1].SubItems.Add("True");
            }
            else
            {
                items[1].SubItems.Add("False");
            }

            items[2] = new System.Windows.Forms.ListViewItem();
            items[2].Text = "Capability Mismatch";
            var mismatch = PDPacket.GetBitField(rdo, 26, 1);
            items[2].SubItems.Add(string.Format("{0}b", mismatch));
            if (mismatch > 0)
            {
                items[2].SubItems.Add("True");
            }
            else
            {
                items[2].SubItems.Add("False");
            }

            items[3] = new System.Windows.Forms.ListViewItem();
            items[3].Text = "USB Communications Capable";
            var usb_cap = PDPacket.GetBitField(rdo, 25, 1);
            items[3].SubItems.Add(string.Format("{0}b", usb_cap));
            if (usb_cap > 0)
            {
                items[3].SubItems.Add("True");
            }
            else
            {
                items[3].SubItems.Add("False");
            }

            items[4] = new System.Windows.Forms.ListViewItem();
            items[4].Text = "No USB Suspend";
            var usb_sus = PDPacket.GetBitField(rdo, 24, 1);
            items[4].SubItems.Add(string.Format("{0}b", usb_sus));
            if (usb_sus > 0)
            {
                items[4].SubItems.Add("True");
            }
            else
            {
                items[4].SubItems.Add("False");
            }

            items[5] = new System.Windows.Forms.ListViewItem();
            items[5].Text = "Unchunked Extended Messages Supported";
            var ex_msg_sup = PDPacket.GetBitField(rdo, 23, 1);
            items[5].SubItems.Add(string.Format("{0}b", ex_msg_sup));
            if (ex_msg_sup > 0)
            {
                items[5].SubItems.Add("True");
            }
            else
            {
                items[5].SubItems.Add("False");
            }

            // Position 2 becomes index 1, so the capability packet's second PDO, in bytes 6-9,
            // chooses the layout below.
            var PDOType = this.GetPDOType(src_Cap.GetDataObject((int)position-1));
            switch(PDOType)
            {
                case PDPacket.PDOType.Fixed:
                    items[6] = new System.Windows.Forms.ListViewItem();
                    items[6].Text = "Operating Current";
                    // Fixed layout: the operating current is in bits 10-19 and the maximum in bits
                    // 0-9, both in 10 mA units. For 0x2004B12C both fields are 300, so each row
                    // shows 3000mA.
                    var current = PDPacket.GetBitField(rdo, 10, 10);
                    items[6].SubItems.Add(string.Format("0x{0:X0}", current));
                    items[6].SubItems.Add(string.Format("{0}mA", current*10));

                    items[7] = new System.Windows.Forms.ListViewItem();
                    items[7].Text = "Maximum Operating Current";
                    var max_current = PDPacket.GetBitField(rdo, 0, 10);
                    items[7].SubItems.Add(string.Format("0x{0:X0}", max_current));
                    items[7].SubItems.Add(string.Format("{0}mA", max_current * 10));

                    break;
                case PDPacket.PDOType.Augmented:
                    items[6] = new System.Windows.Forms.ListViewItem();
                    items[6].Text = "Output Voltage";
                    // Augmented layout: the output voltage is eleven bits at 9-19 in 20 mV units,
                    // so 250 gives 5000mV. The current is seven bits in 50 mA units.
                    var voltage = PDPacket.GetBitField(rdo, 9, 11);
                    items[6].SubItems.Add(string.Format("0x{0:X0}", voltage));
                    items[6].SubItems.Add(string.Format("{0}mV", voltage * 20));

                    items[7] = new System.Windows.Forms.ListViewItem();
                    items[7].Text = "Operating Current";
                    var current2 = PDPacket.GetBitField(rdo, 0,7);
                    items[7].SubItems.Add(string.Format("0x{0:X0}", current2));
                    items[7].SubItems.Add(string.Format("{0}mA", current2 * 50));
                    break;
            }
            

            return items;
        }
        /// <summary>
        /// Returns a short text for one vendor-defined data object. ObjectPos 0 means the VDO is
        /// the VDM header, which is decoded on its own. For later positions the meaning depends on
        /// the command in vdmHeader, and only ACKed Discover_Identity and Discover_SVIDs objects
        /// are described; other cases give an empty string. Positions here are one lower than in
        /// GetVendorDefinedMessageDataObjectListViewItems, where the header is position 1.
        /// </summary>
        public string GetVDODescription(uint vdo,uint vdmHeader,int objectPos)
        {
            string descript = "";
            if(objectPos==0)
            {
                // Bit 15 marks a structured VDM. Unstructured headers get only the word
                // "Unstructured ".
                if(GetBitField(vdo, 15, 1)>0)
                {
                    descript += "Structured ";
                    var svid = (vdo & 0xFFFF0000) >> 16;
                    var sver = (vdo & 0x00006000) >> 13;
                    var cmd = (vdo & 0x000000C0) >> 6;
                    var val = (vdo & 0x0000001F);
                    // The version is shown counted from one, so bits 13-14 equal to 0 print "V1".
                    // Traced for 0x12348041: SVID 1234, version V1, command type 1 (ACK) and
                    // command 1 (Discover_Identity). The result is "Structured V1 SVID:1234
                    // Cmd:ACK Discover_Identity".
                    descript += string.Format("V{0} ",sver+1);
                    descript+= string.Format("SVID:{0:X4} ",svid);
                    descript += "Cmd:";
                    switch(cmd)
                    {
                        case 0:
                            descript += "REQ ";
                            break;
                        case 1:
                            descript += "ACK ";
                            break;
                        case 2:
                            descript += "NAK ";
                            break;
                        case 3:
                            descript += "BUSY ";
                            break;
                        default:
                            descript += "Unknown ";
                            break;
                    }
                    // Command codes above 6, and 0, append "Unknown " with a trailing space,
                    // unlike the named commands.
                    switch(val)
                    {
                        case 1:
                            descript += "Discover_Identity";
                            break;
                        case 2:
                            descript += "Discover_SVIDs";
                            break;
                        case 3:
                            descript += "Discover_Modes";
                            break;
                        case 4:
                            descript += "Enter_Mode";
                            break;
                        case 5:
                            descript += "Exit_Mode";
                            break;
                        case 6:
                            descript += "Attention";
                            break;
                        default:
                            descript += "Unknown ";
                            break;
                    }
                }
                else
                {
                    descript += "Unstructured ";
                }
            }
            else
            {
                if (GetVDOCommand(vdmHeader)==VDOCommand.Discover_Identity && GetVDOCommandType(vdmHeader)==VDOCommandType.ACK)
                {
                    // Position 1 is the ID header VDO. Its low 16 bits print as the VID, prefixed
                    // by the product type name only when StartOfPacket passes the same test
                    // AnalysisSOP uses. Unnamed product codes print as numbers.
                    if(objectPos==1)
                    {
                        if ((this.StartOfPacket & 0xE0) != 0xE0)
                        {
                            VDOCableProductType vdo_type = GetCableProductType(vdo);
                            descript += vdo_type.ToString() + " ";
                        }

                        var VID = (vdo &   0xFFFF);
                        descript += string.Format("VID:{0:X4} ", VID);
                    }
                    else if(objectPos==2)
                    {
                        // Position 2 is printed whole as eight hex digits.
                        descript += string.Format("XID:{0:X8} ", vdo);
                    }
                    else if(objectPos==3)
                    {
                        // Position 3 splits into the upper 16 bits (PID) and the lower 16 bits
                        // (bcd).
                        var pid = (vdo & 0xFFFF0000) >> 16;
                        var bcd = (vdo & 0x0000FFFF);
                        descript += string.Format("PID:{0:X4} bcd:{1:X4}",pid,bcd);
                    }
                    else if(objectPos==4)
                    {
                        // Position 4 is read as a cable VDO, again only under the SOP-byte test.
                        // Codes without a case, such as current 0 or 3 or data version 3-7, add
                        // nothing to the text.
                        if ((this.StartOfPacket & 0xE0) != 0xE0)
                        {
                            PDPacket.VDOCableMaximumVoltage maxVoltage = PDPacket.GetCableMaximumVoltage(vdo);
                            PDPacket.VDOCableMaximumCurrent maxCurrent = PDPacket.GetCableMaximumCurrent(vdo);
                            PDPacket.VDOCableUSBDataVersion usbGeny = PDPacket.GetCableDataVersion(vdo);

                            switch (maxVoltage)
                            {
                                case PDPacket.VDOCableMaximumVoltage.MaxVolt_20V:
                                    descript += "20V ";
                                    break;
                                case PDPacket.VDOCableMaximumVoltage.MaxVolt_30V:
                                    descript += "30V ";
                                    break;
                                case PDPacket.VDOCableMaximumVoltage.MaxVolt_40V:
                                    descript += "40V ";
                                    break;
                                case PDPacket.VDOCableMaximumVoltage.MaxVolt_50V:
                                    descript += "50V ";
                                    break;
                                default:
                                    break;
                            }

                            switch (maxCurrent)
                            {
                                case PDPacket.VDOCableMaximumCurrent.MaxCurrent_3A:
                                    descript += "3A ";
                                    break;
                                case PDPacket.VDOCableMaximumCurrent.MaxCurrent_5A:
                                    descript += "5A ";
                                    break;
                                default:
                                    break;
                            }

                            switch (usbGeny)
                            {
                                case PDPacket.VDOCableUSBDataVersion.USB2_Only:
                                    descript += "USB2.0 ";
                                    break;
                                case PDPacket.VDOCableUSBDataVersion.USB3_1_Gen1:
                                    descript += "USB3.1 Gen1 ";
                                    break;
                                case PDPacket.VDOCableUSBDataVersion.USB3_1_Gen2:
                                    descript += "USB3.1 Gen2 ";
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
                else if(GetVDOCommand(vdmHeader)==VDOCommand.Discover_SVIDs && GetVDOCommandType(vdmHeader)==VDOCommandType.ACK)
                {
                    // Each Discover_SVIDs ACK object holds two SVIDs, upper half first, and a zero
                    // half is shown as "SVID:End". For example, 0x12340000 gives "SVID:1234
                    // SVID:End ".
                    var svid1 = (ushort)(((vdo & 0xFFFF0000) >> 16));
                    if (svid1 == 0)
                    {
                        descript += "SVID:End ";
                    }
                    else
                    {
                        descript += string.Format("SVID:{0:X4} ", svid1);
                    }
                    var svid2 = (ushort)(vdo & 0xFFFF);
                    if (svid2 == 0)
                    {
                        descript += "SVID:End ";
                    }
                    else
                    {
                        descript += string.Format("SVID:{0:X4} ", svid2);
                    }
                }
             }
            return descript;
        }

        /// <summary>
        /// Builds up to fifteen rows for one VDO, with slots that are not used left null. ObjectPos
        /// 1 is always decoded as the VDM header. Later positions are decoded only when vdmHeader
        /// is an ACK to Discover_Identity or Discover_SVIDs. Datarole picks the port or cable
        /// tables. Object2 is read as the ID header VDO, because the cable VDO layout depends on
        /// its product type.
        /// </summary>
        public System.Windows.Forms.ListViewItem[] GetVendorDefinedMessageDataObjectListViewItems(uint vdo,uint vdmHeader, uint objectPos,
            PDMessageDataRole datarole,uint object2)
        {
            var items = new System.Windows.Forms.ListViewItem[15];

            if (objectPos == 1)
            {
                items[0] = new System.Windows.Forms.ListViewItem();
                items[0].Text = "SVID";
                var svid = PDPacket.GetBitField(vdo, 16, 16);
                items[0].SubItems.Add(string.Format("0x{0:X0000}", svid));
                items[0].SubItems.Add(string.Format("SVID:0x{0:X0000}",svid));

                items[1] = new System.Windows.Forms.ListViewItem();
                items[1].Text = "Structured VDM";
                var svdm = PDPacket.GetBitField(vdo, 15, 1);
                items[1].SubItems.Add(string.Format("{0}b", svdm));
                if (svdm > 0)
                {
                    items[1].SubItems.Add("True");
                }
                else
                {
                    items[1].SubItems.Add("False");
                }

                // The remaining header fields exist only for structured VDMs, so an unstructured
                // header yields rows 0 and 1 only.
                if (svdm > 0)
                {
                    items[2] = new System.Windows.Forms.ListViewItem();
                    items[2].Text = "Structured VDM Version";
                    var svv = PDPacket.GetBitField(vdo, 13, 2);
                    items[2].SubItems.Add(string.Format("0x{0:X0}", svv));
                    switch (svv)
                    {
                        case 0:
                            items[2].SubItems.Add("Version 1.0");
                            break;
                        case 1:
                            items[2].SubItems.Add("Version 2.0");
                            break;
                        default:
                            items[2].SubItems.Add("Reserved");
                            break;
                    }

                    items[3] = new System.Windows.Forms.ListViewItem();
                    items[3].Text = "Object Position";
                    // Bits 8-10 give the position of the object the command refers to.
                    var pos = PDPacket.GetBitField(vdo, 8, 3);
                    items[3].SubItems.Add(string.Format("0x{0:X0}", pos));
                    items[3].SubItems.Add(string.Format("Object{0} referred",pos));

                    items[4] = new System.Windows.Forms.ListViewItem();
                    items[4].Text = "Command Type";
                    var cmd_type = PDPacket.GetBitField(vdo, 6, 2);
                    items[4].SubItems.Add(string.Format("0x{0:X0}", cmd_type));
                    switch (cmd_type)
                    {
                        case 0:
                            items[4].SubItems.Add("REQ");
                            break;
                        case 1:
                            items[4].SubItems.Add("ACK");
                            break;
                        case 2:
                            items[4].SubItems.Add("NAK");
                            break;
                        case 3:
                            items[4].SubItems.Add("BUSY");
                            break;
                        default:
                            break;
                    }

                    items[5] = new System.Windows.Forms.ListViewItem();
                    items[5].Text = "Command";
                    var cmd = PDPacket.GetBitField(vdo, 0, 5);
                    items[5].SubItems.Add(string.Format("0x{0:X00}", cmd));
                    switch (cmd)
                    {
                        case 0:
                            items[5].SubItems.Add("Reserved");
                            break;
                        case 1:
                            items[5].SubItems.Add("Discover_Identity");
                            break;
                        case 2:
                            items[5].SubItems.Add("Discover_SVIDs");
                            break;
                        case 3:
                            items[5].SubItems.Add("Discover_Modes");
                            break;
                        case 4:
                            items[5].SubItems.Add("Enter_Mode");
                            break;
                        case 5:
                            items[5].SubItems.Add("Exit_Mode");
                            break;
                        case 6:
                            items[5].SubItems.Add("Attention");
                            break;
                        default:
                            // Command codes 7-15 are shown as reserved, and 16-31 as
                            // SVID-specific; for example, 0x10 shows "SVID Specific Commands".
                            if (cmd >= 7 && cmd <= 15)
                            {
                                items[5].SubItems.Add("Reserved");
                            }
                            else
                            {
                                items[5].SubItems.Add("SVID Specific Commands");
                            }
                            break;
                    }
                }
            }
            else if(GetVDOCommand(vdmHeader)==VDOCommand.Discover_Identity && GetVDOCommandType(vdmHeader)==VDOCommandType.ACK)
            {
                // Position 2 is the ID header VDO. It holds the host and device flags in bits 31
                // and 30 and the product type in bits 27-29, and bits 0-15 go in the last row.
                if(objectPos==2)
                {
                    items[0] = new System.Windows.Forms.ListViewItem();
                    items[0].Text = "USB Host Capable";
                    var u_h = PDPacket.GetBitField(vdo, 31, 1);
                    items[0].SubItems.Add(string.Format("{0}b", u_h));
                    if (u_h > 0)
                    {
                        items[0].SubItems.Add("True");
                    }
                    else
                    {
                        items[0].SubItems.Add("False");
                    }

                    items[1] = new System.Windows.Forms.ListViewItem();
                    items[1].Text = "USB Device Capable";
                    var u_d = PDPacket.GetBitField(vdo, 30, 1);
                    items[1].SubItems.Add(string.Format("{0}b", u_d));
                    if (u_d > 0)
                    {
                        items[1].SubItems.Add("True");
                    }
                    else
                    {
                        items[1].SubItems.Add("False");
                    }

                    items[2] = new System.Windows.Forms.ListViewItem();
                    items[2].Text = "Product Type";
                    var pro_type = PDPacket.GetBitField(vdo, 27, 3);
                    items[2].SubItems.Add(string.Format("0x{0:X0}", pro_type));
                    // The product type table is chosen by data role: the port table for DFP or UFP,
                    // as the responder is usually the UFP. For Unknown no meaning column is added.
                    if(datarole==PDMessageDataRole.DFP || datarole==PDMessageDataRole.UFP)
                    {
                        switch(pro_type)
                        {
                            case 0:
                                items[2].SubItems.Add("Undefined");
                                break;
                            case 1:
                                items[2].SubItems.Add("PDUSB Hub");
                                break;
                            case 2:
                                items[2].SubItems.Add("PDUSB Peripheral");
                                break;
                            case 5:
                                items[2].SubItems.Add("AMA");
                                break;
                            default:
                                items[2].SubItems.Add("Reserved");
                                break;
                        }
                    }
                    else if(datarole==PDMessageDataRole.SOP1 || datarole==PDMessageDataRole.SOP2)
                    {
                        switch(pro_type)
                        {
                            case 0:
                                items[2].SubItems.Add("Undefined");
                                break;
                            case 3:
                                items[2].SubItems.Add("Passive Cable");
                                break;
                            case 4:
                                items[2].SubItems.Add("Active Cable");
                                break;
                            default:
                                items[2].SubItems.Add("Reserved");
                                break;
                        }
                    }

                    items[3] = new System.Windows.Forms.ListViewItem();
                    items[3].Text = "SVID";
                    var svid = PDPacket.GetBitField(vdo, 0, 16);
                    items[3].SubItems.Add(string.Format("0x{0:X4}", svid));
                    items[3].SubItems.Add(string.Format("SVID:0x{0:X4}",svid));
                }
                else if(objectPos==3)
                {
                    items[0] = new System.Windows.Forms.ListViewItem();
                    items[0].Text = "XID";
                    var xid = PDPacket.GetBitField(vdo, 0, 32);
                    items[0].SubItems.Add(string.Format("0x{0:X8}", xid));
                    items[0].SubItems.Add(string.Format("XID:0x{0:X8}",xid));

                }
                else if(objectPos==4)
                {
                    items[0] = new System.Windows.Forms.ListViewItem();
                    items[0].Text = "USB Product ID";
                    var usb_pid = PDPacket.GetBitField(vdo, 16, 16);
                    items[0].SubItems.Add(string.Format("0x{0:X4}", usb_pid));
                    items[0].SubItems.Add(string.Format("PID:0x{0:X4}",usb_pid));

                    items[1] = new System.Windows.Forms.ListViewItem();
                    items[1].Text = "bcdDevice";
                    var usb_bcd = PDPacket.GetBitField(vdo, 0, 16);
                    items[1].SubItems.Add(string.Format("0x{0:X4}", usb_bcd));
                    items[1].SubItems.Add(string.Format("bcdDevice:0x{0:X4}",usb_bcd));
                }
                else if(objectPos==5)
                {
                    // Position 5 is decoded only for SOP1 and SOP2 roles. The rows after row 7
                    // depend on the product type read from object2: type 3 adds one row, type 4
                    // adds three, and other types add none.
                    if(datarole==PDMessageDataRole.SOP1 || datarole==PDMessageDataRole.SOP2)
                    {
                        var product_type=PDPacket.GetBitField(object2, 27, 3);
                        items[0] = new System.Windows.Forms.ListViewItem();
                        items[0].Text = "HW Version";
                        var hw_v = PDPacket.GetBitField(vdo, 28, 4);
                        items[0].SubItems.Add(string.Format("0x{0:X1}",hw_v));
                        items[0].SubItems.Add(string.Format("HW Version:0x{0:X1}",hw_v));

                        items[1] = new System.Windows.Forms.ListViewItem();
                        items[1].Text = "FW Version";
                        var fw_v = PDPacket.GetBitField(vdo, 24, 4);
                        items[1].SubItems.Add(string.Format("0x{0:X1}", fw_v));
                        items[1].SubItems.Add(string.Format("FW Version:0x{0:X1}",fw_v));

                        items[2] = new System.Windows.Forms.ListViewItem();
                        items[2].Text = "VDO Version";
                        var vdo_v = PDPacket.GetBitField(vdo, 21, 3);
                        items[2].SubItems.Add(string.Format("0x{0:X1}",vdo_v));
                        // VDO version 0 is shown as 1.0, and any other three-bit value as
                        // Reserved.
                        if(vdo_v==0)
                        {
                            items[2].SubItems.Add("VDO Version:1.0");
                        }
                        else
                        {
                            items[2].SubItems.Add("Reserved");
                        }

                        items[3] = new System.Windows.Forms.ListViewItem();
                        items[3].Text = "USB C-C/Captive";
                        // The connector field is bits 18-19: 2 is Type-C, 3 is Captive, and 0 and
                        // 1 are Reserved. The raw value is printed with two hex digits, for
                        // example 0x02.
                        var cc_bc = PDPacket.GetBitField(vdo, 18, 2);
                        items[3].SubItems.Add(string.Format("0x{0:X2}", cc_bc));
                        switch(cc_bc)
                        {
                            case 2:
                                items[3].SubItems.Add("USB Type-C");
                                break;
                            case 3:
                                items[3].SubItems.Add("Captive");
                                break;
                            default:
                                items[3].SubItems.Add("Reserved");
                                break;
                        }

                        items[4] = new System.Windows.Forms.ListViewItem();
                        items[4].Text = "Cable Latency";
                        // The four-bit latency code is at bits 13-16. Codes 1-8 map to delay and
                        // length bands, and 0 and 9-15 read as Reserved.
                        var latency = PDPacket.GetBitField(vdo, 13, 4);
                        items[4].SubItems.Add(string.Format("0x{0:X1}", latency));
                        switch(latency)
                        {
                            case 0x01:
                                items[4].SubItems.Add("<10ns(0~1m)");
                                break;
                            case 0x02:
                                items[4].SubItems.Add("10ns~20ns(1m~2m)");
                                break;
                            case 0x03:
                                items[4].SubItems.Add("20ns~30ns(2m~3m)");
                                break;
                            case 0x04:
                                items[4].SubItems.Add("30ns~40ns(3m~4m)");
                                break;
                            case 0x05:
                                items[4].SubItems.Add("40ns~50ns(4m~5m)");
                                break;
                            case 0x06:
                                items[4].SubItems.Add("50ns~60ns(5m~6m)");
                                break;
                            case 0x07:
                                items[4].SubItems.Add("60ns~70ns(6m~7m)");
                                break;
                            case 0x08:
                                items[4].SubItems.Add(">70ns(>7m)");
                                break;
                            default:
                                items[4].SubItems.Add("Reserved");
                                break;
                        }


                        items[5] = new System.Windows.Forms.ListViewItem();
                        items[5].Text = "Cable Termination Type";
                        var t_type = PDPacket.GetBitField(vdo, 11, 2);
                        items[5].SubItems.Add(string.Format("0x{0:X1}",t_type));
                        switch(t_type)
                        {
                            case 0:
                                items[5].SubItems.Add("Vconn not required");
                                break;
                            case 1:
                                items[5].SubItems.Add("Vconn required");
                                break;
                            default:
                                items[5].SubItems.Add("Reserved");
                                break;
                        }

                        items[6] = new System.Windows.Forms.ListViewItem();
                        items[6].Text = "Maximum VBUS Voltage";
                        var vbus_v = PDPacket.GetBitField(vdo, 9, 2);
                        items[6].SubItems.Add(string.Format("0x{0:X1}", vbus_v));
                        switch(vbus_v)
                        {
                            case 0:
                                items[6].SubItems.Add("20V");
                                break;
                            case 1:
                                items[6].SubItems.Add("30V");
                                break;
                            case 2:
                                items[6].SubItems.Add("40V");
                                break;
                            case 3:
                                items[6].SubItems.Add("50V");
                                break;
                            default:
                                break;
                        }

                        items[7] = new System.Windows.Forms.ListViewItem();
                        items[7].Text = "Maximum VBUS Current";
                        var vbus_i = PDPacket.GetBitField(vdo, 5, 2);
                        items[7].SubItems.Add(string.Format("0x{0:X1}", vbus_i));
                        switch(vbus_i)
                        {
                            case 0x01:
                                items[7].SubItems.Add("3A");
                                break;
                            case 0x02:
                                items[7].SubItems.Add("5A");
                                break;
                            default:
                                items[7].SubItems.Add("Reserved");
                                break;
                        }
                        // Passive cables (product type 3) get only the SuperSpeed row in slot 8.
                        // Active cables (type 4) get the VBUS-through, SOP'' controller and
                        // SuperSpeed rows in slots 8-10.
                        if(product_type==3)
                        {
                            items[8] = new System.Windows.Forms.ListViewItem();
                            items[8].Text = "USB SuperSpeed Support";
                            var u_s = PDPacket.GetBitField(vdo, 0, 3);
                            items[8].SubItems.Add(string.Format("0x{0:X1}",u_s));
                            switch(u_s)
                            {
                                case 0:
                                    items[8].SubItems.Add("USB2.0 Only");
                                    break;
                                case 1:
                                    items[8].SubItems.Add("USB3.1 Gen1");
                                    break;
                                case 2:
                                    items[8].SubItems.Add("USB3.1 Gen1 and Gen2");
                                    break;
                                default:
                                    items[8].SubItems.Add("Reserved");
                                    break;
                            }
                        }
                        else if(product_type ==4)
                        {
                            items[8] = new System.Windows.Forms.ListViewItem();
                            items[8].Text = "VBUS Through Cable";
                            var vbus_bv = PDPacket.GetBitField(vdo, 4, 1);
                            items[8].SubItems.Add(string.Format("{0}b",vbus_bv));
                            if (vbus_bv > 0)
                            {
                                items[8].SubItems.Add("True");
                            }
                            else
                            {
                                items[8].SubItems.Add("False");
                            }

                            items[9] = new System.Windows.Forms.ListViewItem();
                            items[9].Text = "SOP\" Controller present";
                            var s_pp = PDPacket.GetBitField(vdo, 3, 1);
                            items[9].SubItems.Add(string.Format("{0}b", s_pp));
                            if (s_pp > 0)
                            {
                                items[9].SubItems.Add("True");
                            }
                            else
                            {
                                items[9].SubItems.Add("False");
                            }

                            items[10] = new System.Windows.Forms.ListViewItem();
                            items[10].Text = "USB SuperSpeed Support";
                            var u_s = PDPacket.GetBitField(vdo, 0, 3);
                            items[10].SubItems.Add(string.Format("0x{0:X1}", u_s));
                            switch (u_s)
                            {
                                case 0:
                                    items[10].SubItems.Add("USB2.0 Only");
                                    break;
                                case 1:
                                    items[10].SubItems.Add("USB3.1 Gen1");
                                    break;
                                case 2:
                                    items[10].SubItems.Add("USB3.1 Gen1 and Gen2");
                                    break;
                                default:
                                    items[10].SubItems.Add("Reserved");
                                    break;
                            }
                        }
                    }
                }
            }
            else if(GetVDOCommand(vdmHeader) == VDOCommand.Discover_SVIDs && GetVDOCommandType(vdmHeader)==VDOCommandType.ACK)
            {
                // Each Discover_SVIDs ACK object carries two SVIDs, and a zero value marks the end
                // of the list, shown as "End".
                items[0] = new System.Windows.Forms.ListViewItem();
                items[0].Text = "SVID";
                var svid1 = PDPacket.GetBitField(vdo, 16, 16);
                items[0].SubItems.Add(string.Format("0x{0:X4}", svid1));
                if (svid1 != 0)
                {
                    items[0].SubItems.Add(string.Format("SVID:0x{0:X4}",svid1));
                }
                else
                {
                    items[0].SubItems.Add("End");
                }

                items[1] = new System.Windows.Forms.ListViewItem();
                items[1].Text = "SVID";
                var svid2 = PDPacket.GetBitField(vdo, 0, 16);
                items[1].SubItems.Add(string.Format("0x{0:X4}", svid2));
                if (svid2 != 0)
                {
                    items[1].SubItems.Add(string.Format("SVID:0x{0:X4}", svid2));
                }
                else
                {
                    items[1].SubItems.Add("End");
                }
            }
            return items;
        }

        /// <summary>
        /// Summarises a power data object in volts, amps and watts. It reads the same bit fields as
        /// GetCapabilityMessageDataObjectListViewItems but scales them to doubles. Example:
        /// 0x0801912C is Fixed, with voltage 100 × 0.05 = 5.00 and current 300 × 0.01 = 3.00,
        /// giving "Fixed 5.00V @ 3.00A".
        /// </summary>
        public string GetPDODescription(uint pdo)
        {
            var type = this.GetPDOType(pdo);
            string info = "";
            switch(type)
            {
                case PDOType.Fixed:
                    var voltage = ((pdo & 0x000FFC00) >> 10) * 0.05;
                    var current = ((pdo & 0x000003FF)) * 0.01;
                    info = string.Format("Fixed {0:0.00}V @ {1:0.00}A", voltage, current);
                    break;
                case PDOType.Battery:
                    // Battery and Variable print the minimum before the maximum, although the
                    // maximum sits in the higher bits 20-29. Battery power uses 0.25 W units, so
                    // 240 gives 60.00W.
                    var min_voltage = ((pdo & 0x000FFC00) >> 10) * 0.05;
                    var max_voltage = ((pdo & 0x3FF00000) >> 20) * 0.05;
                    var max_power = ((pdo & 0x000003FF)) * 0.25;
                    info = string.Format("Battery {0:0.00}V-{1:0.00}V {2:0.00}W", min_voltage, max_voltage, max_power);
                    break;
                case PDOType.Variable:
                    var max_voltage2 = ((pdo & 0x3FF00000) >> 20) * 0.05;
                    var min_voltage2 = ((pdo & 0x000FFC00) >> 10) * 0.05;
                    var max_current2 = ((pdo & 0x000003FF)) * 0.01;
                    info = string.Format("Variable {0:0.00}V-{1:0.00}V {2:0.00}A", min_voltage2, max_voltage2, max_current2);
                    break;
                case PDOType.Augmented:
                    // Augmented objects are formatted as PPS: eight-bit voltages in 0.1 V units at
                    // bits 17-24 and 8-15, and a seven-bit current in 0.05 A units. Values of 210,
                    // 33 and 60 give "PPS 3.30V-21.00V 3.00A".
                    var max_voltage3 = ((pdo & 0x01FE0000) >> 17) * 0.1;
                    var min_voltage3 = ((pdo & 0x0000FF00) >> 8) * 0.1;
                    var max_current3 = ((pdo & 0x0000007F)) * 0.05;
                    info = string.Format("PPS {0:0.00}V-{1:0.00}V {2:0.00}A", min_voltage3, max_voltage3, max_current3);
                    break;
                default:
                    info = "Unknown";
                    break;
            }
            return info;
        }

        /// <summary>
        /// Describes a request data object, using srcCap to learn the kind of PDO it points to. The
        /// position is the RDO's top four bits, counted from one, so 0x2004B12C gives index 2 and
        /// reads srcCap's second object. Only Fixed and Augmented targets are described. Other
        /// targets give a fixed "Unknown" text, and so does a null srcCap.
        /// </summary>
        public string GetRDODescription(uint rdo, PDPacket srcCap)
        {
            var index = (int)(rdo >> 28);
            if(srcCap==null)
            {
                return "Unknown(No known src_cap)";
            }
            var type=this.GetPDOType(srcCap.GetDataObject(index - 1));
            switch(type)
            {
                case PDOType.Fixed:
                    // Fixed: bits 10-19 in 0.01 A units, so 300 gives 3.00. This value and the
                    // index are passed to the localized template.
                    var current = ((rdo & 0xFFC00) >> 10) * 0.01;
                    return string.Format(this.resourceManager.GetString("RequestThexthPDOOperatingCurrentx"), index, current);
                case PDOType.Augmented:
                    // Augmented: the current is bits 0-6 at 0.05 A and the voltage is bits 9-19 at
                    // 0.02 V, so a voltage field of 250 gives 5.00.
                    var current2 = ((rdo & 0x7F)) * 0.05;
                    var voltage = ((rdo & 0xFFE00) >> 9) * 0.02;
                    return string.Format(this.resourceManager.GetString("RequestThexthPDOOperatingCurrentxVoltagex"), index, current2, voltage);
                default:
                    return "Unknown(Not supported)";
            }
        }
    }
}
