using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MiriLia
{
    /// <summary>
    /// A combo box listing the meter's 16 colours. Item index n is colour index n, and each item
    /// is drawn with a swatch of its colour beside its text. The owner sets
    /// DrawMode.OwnerDrawFixed.
    /// </summary>
    public class ColorComboBox : ComboBox
    {
        private const int SwatchWidth = 24;

        public ColorComboBox(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>
        /// The meter's colour for index 0-15, taken from the screen dump palette. Any other index,
        /// such as the -1 of a box with no selection yet, gives black.
        /// </summary>
        public static Color GetColorByDrabetorColorIndex(int index)
        {
            if (index < 0 || index > 15)
            {
                return Color.Black;
            }
            return Screenshot.GetPaletteColor(index);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                Rectangle swatch = new Rectangle(e.Bounds.Left + 2, e.Bounds.Top + 2, SwatchWidth, e.Bounds.Height - 5);
                using (SolidBrush brush = new SolidBrush(GetColorByDrabetorColorIndex(e.Index)))
                {
                    e.Graphics.FillRectangle(brush, swatch);
                }
                e.Graphics.DrawRectangle(Pens.Gray, swatch);

                Rectangle textBounds = new Rectangle(swatch.Right + 4, e.Bounds.Top, e.Bounds.Width - swatch.Width - 8, e.Bounds.Height);
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font, textBounds, e.ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
