// Stand-in for the person at the keyboard while Visual Studio shows the add-in's windows: once a
// window is open it ticks the named rows of the window's list, then presses its OK (accept) button;
// a message box it confirms as it comes.
using System;
using System.Linq;
using System.Windows.Forms;

namespace VisualStudioStub
{
    public class User : IDisposable
    {
        readonly Timer timer = new Timer { Interval = 200 };

        /// <summary>Starts watching the open windows of this thread; ticks the rows whose text is in ticks.</summary>
        public User(params string[] ticks)
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList())
                {
                    foreach (var list in form.Controls.OfType<ListView>())
                        foreach (ListViewItem item in list.Items) item.Checked = ticks.Contains(item.Text);
                    var ok = (Button)form.AcceptButton ?? form.Controls.OfType<Button>().First();
                    ok.PerformClick();
                }
            };
            timer.Start();
        }

        public void Dispose() { timer.Dispose(); }
    }
}
