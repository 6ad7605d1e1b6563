/*
 * Supplies custom pieces for a tray context menu. BackgroundImageRenderer gives the stock
 * professional renderer a color table subclass that overrides nothing, so the menu keeps the
 * default professional colors. ExtendedToolStripSeparator draws its own background and line from a
 * Paint handler. MyMenuItem fixes font, size and text alignment in its constructors and carries
 * two enum tags that callers can read back.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Elmerio.OptiClient.ServletServices.Forms.SystemTrayMenu
{
    // background color for tray menu
    public class BackgroundImageRenderer : ToolStripProfessionalRenderer
    {
        /// <summary>
        /// Passing a MyColors instance is what ties the renderer to that table, so any color
        /// override added to MyColors takes effect through this constructor.
        /// </summary>
        public BackgroundImageRenderer()
            : base(new MyColors())
        { }
    }

    public class MyColors : ProfessionalColorTable
    { }

    // line under username in tray menu
    public class ExtendedToolStripSeparator : ToolStripSeparator
    {
        public ExtendedToolStripSeparator()
        {
            // Subscribing in the constructor makes every instance paint the same way without
            // callers wiring anything.
            this.Paint += new PaintEventHandler(ExtendedToolStripSeparator_Paint);
        }

        private void ExtendedToolStripSeparator_Paint(object sender, PaintEventArgs e)
        {
            ToolStripSeparator ts = (ToolStripSeparator)sender;
            // Worked example: a separator 170 wide and 6 high gets a WhiteSmoke fill over its full
            // bounds and a line at y = 3 running from x = 4 to x = 166.
            int width = ts.Width;
            int height = ts.Height;

            Color lineColor = SystemColors.ControlDark;
            Color backgroundColor = Color.WhiteSmoke;

            // clear the bounding rectangle
            e.Graphics.FillRectangle(new SolidBrush(backgroundColor), 0, 0, width, height);
            // draw the line
            e.Graphics.DrawLine(new Pen(lineColor), 4, height / 2, width - 4, height / 2);
        }
    }

    // Menu items of this tray menu
    public class MyMenuItem : ToolStripMenuItem
    {
        public MyMenuItem()
        {
            this.Font = new Font("Segoe UI", 9, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Size = new System.Drawing.Size(178, 30);
            this.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
        }

        public MyMenuItem(MenuType menuType)
        {
            this.Font = new Font("Segoe UI", 9, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Size = new System.Drawing.Size(178, 30);
            this.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.menuType = menuType;
        }

        public MyMenuItem(MenuType menuType, SubMenuType subMenuType)
        {
            this.Font = new Font("Segoe UI", 9, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Size = new System.Drawing.Size(178, 30);
            // Items built with a sub-menu type align their text MiddleRight, unlike the
            // BottomCenter used by the other two constructors.
            this.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.menuType = menuType;
            this.subMenuType = subMenuType;
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            // Sets the same regular 9-point font the constructors use, so hover and leave do not
            // change how the text looks.
            this.Font = new Font("Segoe UI", 9, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.Font = new Font("Segoe UI", 9, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        }

        public MenuType menuType { get; set; }
        public SubMenuType subMenuType { get; set; }
    }

}
