using System;
using System.Windows.Forms;

namespace MiriLia
{
    /// <summary>
    /// The PD capture window. The main form fills the packet list and the status labels; the
    /// buttons only hand requests back to it. Row i of the list is the frame in
    /// parent.PacketsBuff[i], and selecting a row decodes that frame into the detail views.
    /// </summary>
    public partial class PDListenerForm : Form
    {
        private MainForm parent;

        public PDListenerForm(MainForm parentForm)
        {
            InitializeComponent();
            parent = parentForm;
        }

        /// <summary>
        /// Sets the five columns every row carries and empties the list and the detail views.
        /// </summary>
        public void PDPacketListView_Init()
        {
            PDPacketsListView.BeginUpdate();
            PDPacketsListView.Items.Clear();
            PDPacketsListView.Columns.Clear();
            PDPacketsListView.Columns.Add("No.", 60);
            PDPacketsListView.Columns.Add("Type", 170);
            PDPacketsListView.Columns.Add("Brief", 380);
            PDPacketsListView.Columns.Add("Bus", 140);
            PDPacketsListView.Columns.Add("Time", 110);
            PDPacketsListView.EndUpdate();
            Clear_Packet_Detail();
        }

        /// <summary>
        /// Appends a row and scrolls so the newest row stays in view.
        /// </summary>
        public void PDPacketListView_Add_Item(ListViewItem item)
        {
            PDPacketsListView.Items.Add(item);
            item.EnsureVisible();
        }

        private void Clear_Packet_Detail()
        {
            RawDataTextBox.Text = "";
            HeaderListView.Items.Clear();
            DataObjectsListView.Items.Clear();
        }

        private static void Add_Items(ListView listView, ListViewItem[] items)
        {
            foreach (ListViewItem item in items)
            {
                // The decoders return fixed-size arrays whose unused slots stay null.
                if (item != null)
                {
                    listView.Items.Add(item);
                }
            }
        }

        private void PDPacketsListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (PDPacketsListView.SelectedIndices.Count == 0)
            {
                return;
            }
            int index = PDPacketsListView.SelectedIndices[0];
            Show_Packet_Detail(new PDPacket(parent.PacketsBuff[index], parent.resourceManager));
        }

        private void Show_Packet_Detail(PDPacket packet)
        {
            HeaderListView.BeginUpdate();
            DataObjectsListView.BeginUpdate();
            Clear_Packet_Detail();
            RawDataTextBox.Text = packet.GetPacketRAWDataString();
            // A hard reset is a marker, not a real header, so there are no fields to decode.
            if (!packet.IsHardResetMessage)
            {
                Add_Items(HeaderListView, packet.GetMessageHeaderDataObjectListViewItems(packet.MessageHeader));
                for (int n = 0; n < packet.PacketObjectNum; n++)
                {
                    Show_Data_Object(packet, n);
                }
            }
            DataObjectsListView.EndUpdate();
            HeaderListView.EndUpdate();
        }

        /// <summary>
        /// Adds the line "Object n: 0xXXXXXXXX  description" followed by the object's fields.
        /// </summary>
        private void Show_Data_Object(PDPacket packet, int n)
        {
            uint dataObject = packet.GetDataObject(n);
            string description = "";
            ListViewItem[] fields = null;
            switch (packet.MessageType)
            {
                case PDMessageType.PD_DATA_MESSAGE_SOURCE_CAPABILITY:
                case PDMessageType.PD_DATA_MESSAGE_TYPE_SINK_CAPABILITY:
                    description = packet.GetPDODescription(dataObject);
                    fields = packet.GetCapabilityMessageDataObjectListViewItems(dataObject);
                    break;
                case PDMessageType.PD_DATA_MESSAGE_TYPE_REQUEST:
                    // The decoders look up the requested PDO in the last Source Capabilities. An
                    // object position of 0, or one past that packet's frame, makes the lookup
                    // read outside the buffer and throw.
                    try
                    {
                        description = packet.GetRDODescription(dataObject, parent.LstSrcCapabilityMsg);
                    }
                    catch (IndexOutOfRangeException)
                    {
                        description = "Unknown";
                    }
                    try
                    {
                        fields = packet.GetRequestMessageDataObjectListViewItems(dataObject, parent.LstSrcCapabilityMsg);
                    }
                    catch (IndexOutOfRangeException)
                    {
                        fields = null;
                    }
                    break;
                case PDMessageType.PD_DATA_MESSAGE_VENDOR_DEFINED:
                    uint vdmHeader = packet.GetDataObject(0);
                    description = packet.GetVDODescription(dataObject, vdmHeader, n);
                    fields = packet.GetVendorDefinedMessageDataObjectListViewItems(dataObject, vdmHeader, (uint)(n + 1),
                        packet.InitiatorDataRole, packet.GetDataObject(1));
                    break;
                default:
                    break;
            }

            ListViewItem objectRow = new ListViewItem(string.Format("Object {0}: 0x{1:X8}  {2}", n, dataObject, description).TrimEnd());
            objectRow.BackColor = System.Drawing.Color.Gainsboro;
            DataObjectsListView.Items.Add(objectRow);
            if (fields != null)
            {
                Add_Items(DataObjectsListView, fields);
            }
        }

        private void ShowGoodCRCMessageCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            parent.Set_ShowGoodCRC(ShowGoodCRCMessageCheckBox.Checked);
        }

        private void ListenerExitButton_Click(object sender, EventArgs e)
        {
            parent.PDListen_Exit_Handler();
        }

        private void SaveAsButton_Click(object sender, EventArgs e)
        {
            parent.PD_Listen_SaveAs_Flag = true;
        }

        private void ClearListButton_Click(object sender, EventArgs e)
        {
            parent.PD_Listen_Clear_Flag = true;
        }
    }
}
