/*
 * Declares a delegate type with the standard sender-plus-EventArgs event handler signature.
 */
namespace QualeNo
{
    using System;

    public delegate void ClickCloseButtonHandle(object sender, EventArgs e);
}
