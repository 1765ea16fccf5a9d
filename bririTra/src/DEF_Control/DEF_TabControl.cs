using System;
using System.Windows.Forms;

namespace bririTra.DEF_Control
{
    /// <summary>
    /// Tab control of the sync screens: one page per running shop (and one for the staging import).
    /// It starts without pages; Mono's TabControl.OnEnter/OnLeave then read SelectedTab at index 0
    /// and throw, so entering or leaving it while empty raises nothing.
    /// </summary>
    public class DEF_TabControl : TabControl
    {
        protected override void OnEnter(EventArgs e)
        {
            if (TabCount == 0) return;
            base.OnEnter(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            if (TabCount == 0) return;
            base.OnLeave(e);
        }
    }
}
