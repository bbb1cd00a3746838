/*
 * Runs the one-window picture downloader: picking a site in SelectionMenu reveals the code box,
 * and the button or the Enter key hands the typed code to that site's downloader.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace UniversalPictureDownloader
{
    public partial class MainWindow : Form
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void MainWindow_Load(object sender, EventArgs e)
        {
            Label1.Visible = false;
            Box1.Visible = false;

            dwn_btn.ForeColor = Color.Gray;
        }

        private void SelectionMenu_SelectedIndexChanged(object sender, EventArgs e)
        {
            Label1.Text = "Code:";
            Label1.Visible = true;
            Box1.Visible = true;

            dwn_btn.ForeColor = Color.Black;
        }

        private void dwn_btn_Click(object sender, EventArgs e)
        {
            Download();
        }

        void Download()
        {
            if (SelectionMenu.SelectedItem == "code.portraitbox")
            {
                // The constructor only starts loading the page; the pictures are fetched later by
                // the downloader's page-completed handler, so the Download call below finds its
                // queue empty, and its result is ignored.
                code_portraitbox downloader = new code_portraitbox(Box1.Text);
                downloader.Download();
            }
        }

        private void Box1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Enter)
            {
                Download();
            }
        }
    }
}
