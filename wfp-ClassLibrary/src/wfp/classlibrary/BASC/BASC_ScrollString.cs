/*
 * Scrolls a single line of announcement text leftward across the control and opens an optional
 * link on click. Setting Text splits off the link, measures the shown text and starts the timer.
 * Each tick moves the drawing position one pixel left and wraps it to the right edge. OnPaint
 * draws the text at that position, underlined and in the hot-track color while the mouse is over
 * the control.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;

namespace wfp.classlibrary.BASC
{
    public class BASC_ScrollString : Control
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public BASC_ScrollString()
        {
            // User painting with double buffering lets the repaint on every tick draw without
            // flicker.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw
                | ControlStyles.SupportsTransparentBackColor
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer, true);
            this.Cursor = Cursors.Hand;
            this.timer = new Timer();
            // At 60 ms per one-pixel step the text moves about 16 pixels per second.
            this.timer.Interval = 60;
            this.timer.Tick += new EventHandler(timer_Tick);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            this.m_Hover = true;
            this.Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.m_Hover = false;
            this.Invalidate();
        }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (!string.IsNullOrEmpty(this.m_AnnURL))
            {
                Process.Start(this.m_AnnURL);
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // The last "url:" splits the text: for "abc url:xyz" the shown text is "abc" and the
            // link is "xyz". The link part is not trimmed.
            int urlIndex = this.Text.LastIndexOf("url:");
            if (urlIndex != -1)
            {
                this.m_AnnText = this.Text.Substring(0, urlIndex).Trim();
                urlIndex = urlIndex + 4;
                this.m_AnnURL = this.Text.Substring(urlIndex, this.Text.Length - urlIndex);
            }
            else
            {
                this.m_AnnText = this.Text.Trim();
                this.m_AnnURL = null;
            }
            // Measured with the regular font, so the underlined hover drawing uses the same width.
            this.m_TextSize = TextRenderer.MeasureText(this.m_AnnText, this.Font);
            this.timer.Start();
            this.Invalidate();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // The text wraps only after it has fully left the view: with width 200 and client left
            // 0, m_Left steps down to -201 and is then reset to the right edge.
            if (this.m_Left + this.m_TextSize.Width < this.ClientRectangle.Left)
            {
                this.m_Left = this.ClientRectangle.Right;
            }
            else
            {
                this.m_Left -= 1;
            }

            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (Font font = new Font(this.Font, this.m_Hover ? FontStyle.Underline : FontStyle.Regular))
            {
                Rectangle r = new Rectangle(this.m_Left, 0, this.m_TextSize.Width, this.Height);
                TextRenderer.DrawText(e.Graphics, this.m_AnnText, font, r, this.m_Hover ? SystemColors.HotTrack : SystemColors.HighlightText, TextFormatFlags.VerticalCenter);               
            }
        }
        /// <summary>
        /// 定时器
        /// </summary>
        System.Windows.Forms.Timer timer;
        bool m_Hover;
        /// <summary>
        /// x of the text's left edge; it starts at 0, so the first text begins at the left edge.
        /// </summary>
        int m_Left;
        System.Drawing.Size m_TextSize;
        string m_AnnText;
        string m_AnnURL;
    }
}
