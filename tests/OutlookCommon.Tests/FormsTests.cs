/*
 * Opens the add-in's error and splash windows through their static show calls, finds each among
 * the visible open forms, checks its text, closes it and then waits until no form of that type is
 * left open. Both tests share the Host collection fixture and poll with Host.WaitFor, because the
 * forms appear asynchronously.
 */
using System.Linq;
using System.Windows.Forms;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Forms;
using Xunit;

namespace OutlookCommon.Tests
{
    /// <summary>
    /// The add-in's own windows, shown as the ribbon commands show them (under Xvfb).
    /// </summary>
    [Collection("Host")]
    public class FormsTests
    {
        /// <summary>
        /// Polls until a visible form of type T is open and returns it. The assignment inside the
        /// lambda both tests for a match and keeps it, and the test fails after WaitFor's default
        /// 30 seconds.
        /// </summary>
        private static T OpenForm<T>() where T : Form
        {
            T form = null;
            Host.WaitFor(() => (form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible)) != null);
            return form;
        }

        [Fact]
        public void ReportSdkProblemFormShowsTheMappedError()
        {
            ReportSdkProblemForm.ShowErrorDialog("Call failed", new SDKNotAuthorizedException("no licence"));

            ReportSdkProblemForm form = OpenForm<ReportSdkProblemForm>();
            Assert.Equal("PridaLor Fusion for Outlook", form.Text);
            // The label joins the caption, a colon and line breaks with text mapped from the
            // exception's type; the exception's own message does not appear.
            Assert.Equal("Call failed:\n\n\rSDK Exception: SDK not authorized", form.Controls["labelErrorMessage"].Text);
            // The click is run through Invoke so that it happens on the thread that owns the
            // form's handle.
            form.Invoke((MethodInvoker)(() => ((Button)form.Controls["buttonOk"]).PerformClick()));
            Host.WaitFor(() => !Application.OpenForms.OfType<ReportSdkProblemForm>().Any());
        }

        [Fact]
        public void SplashFormShowsItsTextUntilStopped()
        {
            SplashForm.ShowSplashScreen("Adding the selected contacts to the conference...");

            SplashForm form = OpenForm<SplashForm>();
            Assert.Equal("Adding the selected contacts to the conference...", form.Controls["Message"].Text);
            SplashForm.Stop();
            Host.WaitFor(() => !Application.OpenForms.OfType<SplashForm>().Any());
        }
    }
}
