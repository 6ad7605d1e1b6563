using System;
using System.Reflection;
using System.Windows.Forms;
using Elmerio.OptiClient.ServletServices.Forms;
using Siemens.Windows.Forms;
using Xunit;

namespace ServletServices.Tests
{
    [Collection("Client")]
    public class ButtonEditBoxTests
    {
        public ButtonEditBoxTests(ClientFixture client)
        {
        }

        // A number in the box, taken with Enter, is handed on; a box made without an action hands it
        // on as a device entry's result.
        [Fact]
        public void EnterHandsOnTheNumberOfABoxWithoutAnAction()
        {
            ButtonExAction taken = null;
            WindowManager.MasterForm.Invoke((Action)(() =>
            {
                var box = new ButtonEditBox(null, "+49 89 700 4713");
                box.ClickEvent += (s, e) => taken = e.action;
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box.Controls["phone"], new object[] { new KeyEventArgs(Keys.Return) });
            }));

            Assert.Equal(ButtonExType.device, taken.type);
            Assert.Equal("+49 89 700 4713", taken.result);
        }
    }
}
