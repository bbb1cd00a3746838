/*
 * Checks that MainWindow opens with a single menu entry, a hidden label and code box and a gray
 * button, and that choosing the entry shows both, labels the box "Code:" and turns the button
 * black. Parallel tests are turned off for the assembly, so no two tests use windows or the
 * picture folder at once.
 */
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UniversalPictureDownloader.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void PickingTheSiteShowsTheCodeBoxAndEnablesTheButton()
        {
            using (MainWindow window = new MainWindow())
            {
                window.Show();
                // Lets the shown window handle its pending messages before its controls are read.
                Application.DoEvents();
                ComboBox menu = (ComboBox)window.Controls["SelectionMenu"];
                Control label = window.Controls["Label1"];
                Control box = window.Controls["Box1"];
                Control button = window.Controls["dwn_btn"];

                Assert.Equal(new object[] { "code.portraitbox" }, menu.Items.Cast<object>().ToArray());
                Assert.False(label.Visible);
                Assert.False(box.Visible);
                Assert.Equal(Color.Gray, button.ForeColor);

                menu.SelectedIndex = 0;
                // Handles messages queued by the selection change before the checks.
                Application.DoEvents();

                Assert.Equal("Code:", label.Text);
                Assert.True(label.Visible);
                Assert.True(box.Visible);
                Assert.Equal(Color.Black, button.ForeColor);
            }
        }
    }
}
