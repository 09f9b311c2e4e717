using System.Runtime.InteropServices;

namespace MiriLia
{
    /// <summary>
    /// The meter's reply to "Get Meter Data", and bytes 2.. of a bus-info frame: five floats,
    /// 20 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct USBMeterData_t
    {
        public float Voltage;
        public float Current;
        public float Power;
        public float VolatgeDP;
        public float VoltageDM;
    }

    /// <summary>
    /// Bus reading kept with each captured PD packet: the 8 bytes a .PDStream stores per packet.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PD_Packet_BusInfo_t
    {
        public float Voltage;
        public float Current;
    }

    /// <summary>
    /// The reply to "Get Time Rec&lt;n&gt;": start time of the record and seconds per point, 8 bytes,
    /// as kept at the end of a .DrabetorRecord file.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct OfflineRecordHeader_t
    {
        public byte Year;
        public byte Month;
        public byte Day;
        public byte Hour;
        public byte Min;
        public byte Sec;
        public ushort RecordFrequency;
    }
}
