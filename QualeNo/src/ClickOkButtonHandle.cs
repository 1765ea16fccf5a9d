/*
 * Declares a delegate type with the same signature as EventHandler: sender and EventArgs.
 */
namespace QualeNo
{
    using System;

    public delegate void ClickOkButtonHandle(object sender, EventArgs e);
}
