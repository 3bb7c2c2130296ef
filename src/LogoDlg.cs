/*
 * Borderless splash window that shows the product name and is closed by CloseSplash from another
 * thread. A shared lock and the s_bClose flag cover both orders of events. If CloseSplash runs
 * first, OnShown closes the form as soon as it appears. If the form is already shown, CloseSplash
 * posts Close to the form's own thread with BeginInvoke.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Seltelix
{
    /// <summary>
    /// 起動時のロゴ (別スレッドで表示し、メインウインドウが表示されたら閉じる)
    /// </summary>
    public class LogoDlg : Form
    {
        private static readonly object s_lock = new object();
        private static LogoDlg s_instance;
        private static bool s_bClose;

        public LogoDlg()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 160);
            BackColor = Color.White;
            Controls.Add(new Label
            {
                Text = Application.ProductName,
                Font = new Font(FontFamily.GenericSansSerif, 28f, FontStyle.Bold),
                ForeColor = Color.SteelBlue,
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter
            });
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            lock (s_lock)
            {
                s_instance = this;
                if (s_bClose)
                {
                    Close();
                }
            }
        }

        /// <summary>
        /// ロゴを閉じる (まだ表示されていなければ、表示されたときに閉じる)
        /// </summary>
        public static void CloseSplash()
        {
            lock (s_lock)
            {
                s_bClose = true;
                // IsHandleCreated is checked because BeginInvoke needs a window handle; before the
                // handle exists, OnShown sees s_bClose instead.
                if (s_instance != null && s_instance.IsHandleCreated)
                {
                    s_instance.BeginInvoke(new Action(s_instance.Close));
                }
            }
        }
    }
}
