/*
 * Shows a small always-on-top progress window that blocks mouse and keyboard input to the rest of
 * the application while a long job runs on the UI thread. The constructor builds and shows the
 * form, turns on the wait cursor and installs the form as an application message filter. Callers
 * then report progress with ShowProgress and ShowMessage, which pump messages so the window
 * repaints. EndProgress must be called at the end to remove the filter and restore the cursor.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Sample
{
    internal class ProgressBarForm : Form, IMessageFilter
    {
        /// <summary>
        /// Class style that disables the Close command on the window menu; it is applied in
        /// CreateParams.
        /// </summary>
        private const int CS_NOCLOSE = 0x200;
        /// <summary>
        /// Extended style that forces a taskbar button; CreateParams clears it.
        /// </summary>
        private const int WS_EX_APPWINDOW = 0x40000;
        /// <summary>
        /// Message ids from WM_MOUSEFIRST to WM_MOUSELAST cover all mouse messages, and WM_KEYFIRST
        /// to WM_KEYLAST cover the keyboard messages; PreFilterMessage swallows both ranges.
        /// </summary>
        private const int WM_MOUSEFIRST = 0x200;
        private const int WM_MOUSELAST = 0x20A;
        private const int WM_KEYFIRST = 0x100;
        private const int WM_KEYLAST = 0x109;

        private ProgressBar progressBar;
        private Label label;

        public ProgressBarForm()
            : base()
        {
            this.ControlBox = false;
            this.Text = "";
            this.Height= 90;
            this.Width = 440;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MinimumSize = new Size(10,10);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.BackColor = Color.FromArgb(255,83,83,83);
            label = new Label();
            label.Dock = DockStyle.Top;
            label.Height = 40;
            label.Padding = new Padding(10);
            label.ForeColor = Color.White;
            this.Controls.Add(label);
            
            progressBar = new ProgressBar();
            // The label is docked to the top with height 40, so the bar starts about 45 pixels
            // down, just below the text.
            progressBar.Top = label.Bottom + 5;
            progressBar.Left = 5;
            progressBar.Width = this.ClientSize.Width-5;
            this.Controls.Add(this.progressBar);

            this.TopMost = true;
            // Show is not modal, so the constructor returns at once and the caller keeps running
            // its work on the same thread.
            this.Show();
            this.CenterToParent();
            Application.UseWaitCursor = true;
            // From here on every message this thread pumps passes through PreFilterMessage until
            // EndProgress removes the filter.
            Application.AddMessageFilter(this);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ClassStyle |= CS_NOCLOSE;
                cp.ExStyle &= (~WS_EX_APPWINDOW);
                return cp;
            }
        }
        /// <summary>
        /// Returning true discards the message, so clicks and key presses are dropped for every
        /// window of the thread, this form included; all other messages, such as painting, pass
        /// through.
        /// </summary>
        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            if ((WM_MOUSEFIRST <= m.Msg && m.Msg <= WM_MOUSELAST)
                || (WM_KEYFIRST <= m.Msg && m.Msg <= WM_KEYLAST))
            {
                return true;
            }
            return false;
        }

        public void ShowProgress(int progress)
        {
            // A ProgressBar keeps its default range of 0 to 100 here, so a value outside it throws
            // ArgumentOutOfRangeException.
            progressBar.Value = progress;
            this.CenterToParent();
            // Pumps pending messages so the bar repaints while the caller blocks the UI thread;
            // the input filter keeps user actions from running during this pump.
            Application.DoEvents();
        }

        public void ShowMessage(string message)
        {
            label.Text = message;
            this.CenterToParent();
            Application.DoEvents();
        }

        /// <summary>
        /// Undoes the two changes made in the constructor before closing.
        /// </summary>
        public void EndProgress()
        {
            Application.UseWaitCursor = false;
            Application.RemoveMessageFilter(this);
            this.Close();
        }
    }
}
