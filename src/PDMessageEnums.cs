namespace MiriLia
{
    /// <summary>
    /// Message types decoded from the low nibble of a PD header (PDPacket.AnalysisMessageHeader).
    /// PD_HARDRESET marks the 0xFFFE hard-reset frame.
    /// </summary>
    public enum PDMessageType
    {
        UNKNOWN,
        PD_HARDRESET,
        PD_CONTROL_MESSAGE_GOODCRC,
        PD_CONTROL_MESSAGE_ACCEPT,
        PD_CONTROL_MESSAGE_REJECT,
        PD_CONTROL_MESSAGE_PS_READY,
        PD_CONTROL_MESSAGE_GET_SOURCE_CAPABILITY,
        PD_CONTROL_MESSAGE_GET_SINK_CAPABILITY,
        PD_CONTROL_MESSAGE_PR_SWAP,
        PD_CONTROL_MESSAGE_SOFT_RESET,
        PD_DATA_MESSAGE_SOURCE_CAPABILITY,
        PD_DATA_MESSAGE_TYPE_REQUEST,
        PD_DATA_MESSAGE_TYPE_SINK_CAPABILITY,
        PD_DATA_MESSAGE_VENDOR_DEFINED,
    }

    /// <summary>
    /// Data role from header bit 5, replaced by SOP1/SOP2 for SOP' and SOP'' packets.
    /// </summary>
    public enum PDMessageDataRole
    {
        Unknown,
        UFP,
        DFP,
        SOP1,
        SOP2,
    }

    public enum PDMessagePowerRole
    {
        Unknown,
        Sink,
        Source,
    }

    /// <summary>
    /// Spec revision from header bits 6-7. ToString() is shown in the packet detail.
    /// </summary>
    public enum PDMessageHeaderRevision
    {
        Unknown,
        Rev1,
        Rev2,
        Rev3,
    }
}
