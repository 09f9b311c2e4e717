using System;
using System.Drawing;
using System.Windows.Forms;

namespace MiriLia
{
    public partial class WaitingForm : Form
    {
        public WaitingForm()
        {
            InitializeComponent();
        }

        private void WaitingLbl_Click(object sender, EventArgs e)
        {

        }

        #region There is also a window movable mouse event attached to the label.

        //Used to move the present window.
        Point mouseOff;

        //Record whether the mouse is pressed.
        bool leftFlag;

        /// <summary>
        /// Mouse down event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitingForm_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The negated press position keeps the grabbed point under the cursor: pressing at
                // (10, 5) with the cursor at screen (300, 200) puts the form at (290, 195).
                mouseOff = new Point(-e.X, -e.Y); //得到变量的值
                leftFlag = true;                  //点击左键按下时标注为true;
            }
        }

        /// <summary>
        /// Mouse move event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitingForm_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves only between a left-button press and the next release; other buttons never set
            // the flag.
            if (leftFlag)
            {
                Point mouseSet = Control.MousePosition;
                // Control.MousePosition is in screen coordinates, which Location of a top-level
                // form expects.
                mouseSet.Offset(mouseOff.X, mouseOff.Y);  //设置移动后的位置
                Location = mouseSet;
            }
        }

        /// <summary>
        /// Mouse up  event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitingForm_MouseUp(object sender, MouseEventArgs e)
        {
            if (leftFlag)
            {
                // A release of any button ends the drag.
                leftFlag = false;//释放鼠标后标注为false;
            }
        }

        #endregion



        #region Only certain label can let the present window move.
        /// <summary>
        /// 由于窗口没有标题栏，无法移动窗口.
        /// 这里对标签添加 MouseDown, MouseMove, MouseUp 事件来处理实现窗口的移动.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitingLbl_MouseDown(object sender, MouseEventArgs e)
        {
            // The label covers part of the borderless form and receives the mouse events over it,
            // so it forwards them, with the press position moved into form coordinates, to keep
            // that area draggable.
            WaitingForm_MouseDown(sender, new MouseEventArgs(e.Button, e.Clicks, e.X + WaitingLbl.Left, e.Y + WaitingLbl.Top, e.Delta));
        }

        /// <summary>
        /// 由于窗口没有标题栏，无法移动窗口.
        /// 这里对标签添加 MouseDown, MouseMove, MouseUp 事件来处理实现窗口的移动.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitingLbl_MouseMove(object sender, MouseEventArgs e)
        {
            WaitingForm_MouseMove(sender, e);
        }

        /// <summary>
        /// 由于窗口没有标题栏，无法移动窗口.
        /// 这里对标签添加 MouseDown, MouseMove, MouseUp 事件来处理实现窗口的移动.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitingLbl_MouseUp(object sender, MouseEventArgs e)
        {
            WaitingForm_MouseUp(sender, e);
        }

        #endregion
    }
}
