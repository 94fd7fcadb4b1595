/*
 * Starts the Silverlight plug-in by building a MainPage, copying the hosting page's init
 * parameters into its properties, and making it the root visual. The properties are assigned only
 * after the page's constructor has run, so the map control they write to already exists. When no
 * debugger is attached, unhandled exceptions are marked handled and raised again in the browser as
 * JavaScript errors.
 */
using System;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace pluginBingMap
{
    public partial class App : Application
    {
        public App()
        {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            this.InitializeComponent();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // read page parameters
            MainPage mainPage = new MainPage();
            // CredentialsProvider is the only parameter read without a ContainsKey check, so the
            // page must supply it.
            mainPage.CredentialsProvider = e.InitParams["CredentialsProvider"];
            // Missing visibility flags default to true, and the control stays shown;
            // Convert.ToBoolean accepts "true" or "false" in any case.
            mainPage.NavigationVisibility = ((e.InitParams.ContainsKey("NavigationVisibility")) ? Convert.ToBoolean(e.InitParams["NavigationVisibility"]) : true);
            mainPage.CopyrightVisibility = ((e.InitParams.ContainsKey("CopyrightVisibility")) ? Convert.ToBoolean(e.InitParams["CopyrightVisibility"]) : true);
            mainPage.LogoVisibility = ((e.InitParams.ContainsKey("LogoVisibility")) ? Convert.ToBoolean(e.InitParams["LogoVisibility"]) : true);
            mainPage.ScaleVisibility = ((e.InitParams.ContainsKey("ScaleVisibility")) ? Convert.ToBoolean(e.InitParams["ScaleVisibility"]) : true);
            // Parsed with en-US so "12.5" reads as twelve and a half whatever the browser's
            // culture is; an absent key gives 0.
            mainPage.ZoomLevel = ((e.InitParams.ContainsKey("ZoomLevel")) ? Convert.ToDouble(e.InitParams["ZoomLevel"], new System.Globalization.CultureInfo("en-US")) : 0);
            // Absent text parameters become string.Empty, which the MainPage setters treat as
            // "leave as is" or "use the default".
            mainPage.Mode = ((e.InitParams.ContainsKey("Mode")) ? e.InitParams["Mode"] : string.Empty);
            mainPage.StartLocation = ((e.InitParams.ContainsKey("StartLocation")) ? e.InitParams["StartLocation"] : string.Empty);
            mainPage.Culture = ((e.InitParams.ContainsKey("Culture")) ? e.InitParams["Culture"] : string.Empty);
            mainPage.MainPushpin = ((e.InitParams.ContainsKey("Pushpin")) ? e.InitParams["Pushpin"] : string.Empty);
            this.RootVisual = mainPage;
        }

        private void Application_Exit(object sender, EventArgs e)
        {

        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // With a debugger attached, the exception is left unhandled so the debugger can break
            // on it.
            if (!System.Diagnostics.Debugger.IsAttached)
            {
                e.Handled = true;
                // Reporting is queued on the dispatcher instead of running inside the exception
                // handler.
                Deployment.Current.Dispatcher.BeginInvoke(() => ReportErrorToDOM(e));
            }
        }

        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Backslashes are doubled first so the \n sequences added afterwards stay single.
                // Double quotes become single quotes so the text cannot end the JavaScript string
                // literal early.
                errorMsg = errorMsg.Replace("\\", "\\\\").Replace('"', '\'').Replace("\r\n", @"\n");
                errorMsg = errorMsg.Replace("\n", @"\n").Replace("\r", @"\r");

                // Throwing from evaluated script sends the message to the browser's own error
                // reporting; any failure here is ignored.
                System.Windows.Browser.HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " + errorMsg + "\");");
            }
            catch (Exception)
            {
            }
        }
    }
}
