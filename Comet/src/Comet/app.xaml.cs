/*
 * Installs a dispatcher-level handler at startup for any unhandled exception on the UI thread. The
 * handler logs it through CfgHandle.WriteMessage, shows a modal error dialog, and then ends the
 * process with exit code 1. A flag stops a second exception raised during that sequence from
 * starting it over.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace comet
{
    public partial class App : Application
    {
        /// <summary>
        /// Set on first entry and never cleared, since the handler's normal path ends by exiting
        /// the process.
        /// </summary>
        private bool _isHandlingUnhandledException = false;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // Subscribed after base startup; only exceptions raised on this application's
            // dispatcher thread reach the handler.
            DispatcherUnhandledException += App_DispatcherUnhandledException;
        }

        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // A failure while logging or showing the dialog re-enters here; it is only logged and
            // marked handled, so the handler cannot loop.
            if (_isHandlingUnhandledException)
            {
                try { CfgHandle.WriteMessage("【未处理异常-处理期间二次异常】" + e.Exception.ToString()); } catch { }
                e.Handled = true;
                return;
            }

            _isHandlingUnhandledException = true;
            try
            {
                Exception ex = e.Exception;
                try { CfgHandle.WriteMessage("【未处理异常】" + ex.ToString()); } catch { }

                try
                {
                    // The dialog picks its text by index from COMTstruct.Language.ExceptionMsg;
                    // ShowDialog blocks until the user dismisses it.
                    comet.Msgbox.MsgDialog dlg = new comet.Msgbox.MsgDialog(null);
                    dlg.TipsIndex = (int)COMTstruct.Language.ExceptionMsg;
                    dlg.ShowDialog();
                    dlg.Close();
                }
                catch (Exception popEx)
                {
                    try { CfgHandle.WriteMessage("【未处理异常-错误提示弹窗失败】" + popEx.ToString()); } catch { }
                }

                Environment.Exit(1);
            }
            finally
            {
                e.Handled = true;
            }
        }
    }
}
