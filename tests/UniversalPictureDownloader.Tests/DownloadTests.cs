/*
 * End-to-end download tests. StubSite is built once for the test class: it runs a Python stub site
 * on a free loopback port, puts that address in PORTRAITBOX_URL and waits until the port accepts
 * connections. Each test gets a new DownloadTests and a new MainWindow, picks the site in the
 * menu, types a gallery code and starts a download. The test then pumps window messages until the
 * expected numbered .jpg files appear in the application folder and compares their bytes with the
 * stub's SAMPLE files. Every test begins and ends by clearing .jpg files, and folders named *.jpg,
 * from that folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace UniversalPictureDownloader.Tests
{
    /// <summary>
    /// Starts stubs/portraitbox.py on a free port and points the program at it.
    /// </summary>
    public class StubSite : IDisposable
    {
        public readonly string Galleries;
        readonly Process site;

        public StubSite()
        {
            // Walks up from the build output folder until one holds stubs/portraitbox.py; if no
            // ancestor does, root eventually becomes null and Path.Combine throws.
            string root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "stubs", "portraitbox.py")))
            {
                // BaseDirectory ends with a separator, so without TrimEnd GetDirectoryName would
                // return the same folder: "/repo/bin/Debug/" becomes "/repo/bin/Debug" and then
                // "/repo/bin".
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            }
            Galleries = Path.Combine(root, "stubs", "galleries");

            // Binding port 0 lets the operating system pick a free port; the listener is stopped
            // so that the Python process can bind that port itself.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            // The script path is quoted so spaces in it survive, and the port follows as the
            // script's argument.
            site = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(root, "stubs", "portraitbox.py") + "\" " + port) { UseShellExecute = false });
            Environment.SetEnvironmentVariable("PORTRAITBOX_URL", "http://127.0.0.1:" + port + "/");
            // Tries to connect every 100 ms; once tries reaches 100 the filter no longer matches
            // and the SocketException fails the fixture, after about ten seconds.
            for (int tries = 0; ; tries++)
            {
                try
                {
                    new TcpClient("127.0.0.1", port).Close();
                    break;
                }
                catch (SocketException) when (tries < 100)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            // Runs once all tests in the class are done, since xUnit disposes a class fixture
            // after the class.
            site.Kill();
        }
    }

    public class DownloadTests : IClassFixture<StubSite>, IDisposable
    {
        static readonly string Folder = AppContext.BaseDirectory;
        readonly byte[][] sample;
        readonly MainWindow window = new MainWindow();

        public DownloadTests(StubSite site)
        {
            // Sorted ordinally, because a test expects the i-th sample file to be saved as picture
            // number first + i.
            sample = Directory.GetFiles(Path.Combine(site.Galleries, "SAMPLE")).OrderBy(name => name, StringComparer.Ordinal).Select(File.ReadAllBytes).ToArray();
            // Clears pictures left over from an earlier test or run so that the numbering starts
            // clean.
            RemovePictures();
            // Started from another folder, the pictures must still land in the application folder.
            Directory.SetCurrentDirectory(Path.GetTempPath());
            window.Show();
        }

        public void Dispose()
        {
            window.Dispose();
            RemovePictures();
        }

        static void RemovePictures()
        {
            foreach (string picture in Directory.GetFiles(Folder, "*.jpg"))
            {
                File.Delete(picture);
            }
            // Directory.Delete without recursion needs these folders to be empty, which holds for
            // the one that AFailedDownloadIsShownToTheUser creates.
            foreach (string folder in Directory.GetDirectories(Folder, "*.jpg"))
            {
                Directory.Delete(folder);
            }
        }

        static string[] Pictures()
        {
            return Directory.GetFiles(Folder, "*.jpg").Select(Path.GetFileName).OrderBy(name => name, StringComparer.Ordinal).ToArray();
        }

        /// <summary>
        /// Runs the window's messages until the named pictures are all saved in full, or for
        /// the whole time-out when none are named.
        /// </summary>
        static void Pump(params string[] names)
        {
            // With no names there is nothing to wait for, so it pumps a fixed 5 s to let any stray
            // download show up.
            DateTime deadline = DateTime.Now.AddSeconds(names.Length == 0 ? 5 : 30);
            while (DateTime.Now < deadline && (names.Length == 0 || names.Except(Pictures()).Any()))
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // One last pass handles messages queued during the final sleep.
            Application.DoEvents();
        }

        void Type(string code, bool pickSite = true)
        {
            if (pickSite)
            {
                ((ComboBox)window.Controls["SelectionMenu"]).SelectedIndex = 0;
            }
            window.Controls["Box1"].Text = code;
        }

        void AssertSaved(int first)
        {
            // For example, first = 13 with three sample files expects 13.jpg, 14.jpg and 15.jpg.
            string[] names = Enumerable.Range(first, sample.Length).Select(number => number + ".jpg").ToArray();
            Pump(names);
            for (int i = 0; i < sample.Length; i++)
            {
                // If Pump timed out before a file appeared, ReadAllBytes throws and fails the
                // test.
                Assert.Equal(sample[i], File.ReadAllBytes(Path.Combine(Folder, names[i])));
            }
        }

        [Fact]
        public void DownloadSavesTheGalleryAsNumberedPictures()
        {
            Type("SAMPLE");
            ((Button)window.Controls["dwn_btn"]).PerformClick();

            AssertSaved(1);
            Assert.Equal(sample.Length, Pictures().Length);
        }

        [Fact]
        public void EnterInTheCodeBoxSavesAfterTheHighestNumber()
        {
            // The highest number is 12, not 3: the test expects a numeric comparison (ordinal
            // order puts "12" before "3"), and cover.jpg, having no number, is expected to be
            // ignored.
            File.WriteAllBytes(Path.Combine(Folder, "cover.jpg"), new byte[0]);
            File.WriteAllBytes(Path.Combine(Folder, "3.jpg"), new byte[0]);
            File.WriteAllBytes(Path.Combine(Folder, "12.jpg"), new byte[0]);
            Type("SAMPLE");
            // Raises KeyDown through the box as a key press does.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window.Controls["Box1"], new object[] { new KeyEventArgs(Keys.Enter) });

            AssertSaved(13);
        }

        [Fact]
        public void AFailedDownloadIsShownToTheUser()
        {
            // A folder named 1.jpg stands where the first picture is to be saved.
            Directory.CreateDirectory(Path.Combine(Folder, "1.jpg"));
            bool shown = false;
            // A Windows Forms timer ticks on the UI thread while Pump runs DoEvents, so it can
            // close any form other than the window and record that one was shown.
            using (System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                closer.Tick += delegate
                {
                    foreach (Form message in Application.OpenForms.Cast<Form>().Where(form => form != window).ToList())
                    {
                        shown = true;
                        message.Close();
                    }
                };
                closer.Start();
                Type("SAMPLE");
                ((Button)window.Controls["dwn_btn"]).PerformClick();
                Pump();
            }

            Assert.True(shown);
            // The folder 1.jpg is not a file, so Pictures does not list it.
            Assert.Empty(Pictures());
        }

        [Fact]
        public void NothingIsSavedForAnUnknownCodeOrWithNoSitePicked()
        {
            // The site is left unpicked here; the second attempt picks it but uses a code the stub
            // does not serve.
            Type("SAMPLE", pickSite: false);
            ((Button)window.Controls["dwn_btn"]).PerformClick();
            Type("NO-SUCH-CODE");
            ((Button)window.Controls["dwn_btn"]).PerformClick();

            Pump();
            Assert.Empty(Pictures());
        }
    }
}
