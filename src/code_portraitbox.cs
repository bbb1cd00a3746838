using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Collections.Generic;
using System.Windows.Forms;

namespace UniversalPictureDownloader
{
    /// <summary>
    /// Opens the code page in a hidden browser, submits the code, collects the gallery's image
    /// links and saves each one in the application folder as a numbered JPEG.
    /// </summary>
    class code_portraitbox
    {
        string Code;
        // The site's address; PORTRAITBOX_URL points it elsewhere, such as a stand-in on this machine.
        string Address = Environment.GetEnvironmentVariable("PORTRAITBOX_URL") ?? "https://code.portraitbox.com/";
        WebClient web = new WebClient();
        WebBrowser collector = new WebBrowser();

        //List for all the links to all the pics

        List<string> Queue = new List<string>();

        public code_portraitbox(string code)
        {
            Code = code;
            collector.ScriptErrorsSuppressed = true;
            // Fires for every loaded document: first the code page, then the gallery page that
            // follows the submit.
            collector.DocumentCompleted += collector_DocumentCompleted;
            collector.Navigate(Address);
        }

        public string Download()
        {
            try
            {
                foreach (String Link in Queue)
                {
                    // The name is worked out again before each file, so each download takes the
                    // number after the files already saved.
                    web.DownloadFile(Link, Path.Combine(AppContext.BaseDirectory, GetNextName() + ".jpg"));
                }
                return "Success";
            }
            catch (Exception e)
            {
                return "Failure\n(" + e.ToString() + ")";
            }

        }

        void collector_DocumentCompleted(Object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Only the start page gets the code typed in and submitted; any other URL is read as
            // the gallery.
            if (collector.Url == new Uri(Address))
            {
                HtmlElement MainDiv = collector.Document.GetElementById("inputfield");
                foreach (HtmlElement element in MainDiv.GetElementsByTagName("input"))
                {   

                    if (element.GetAttribute("type").Equals("text"))
                    {
                        element.InnerText = Code;
                    }
                }

                foreach (HtmlElement element in MainDiv.GetElementsByTagName("button"))
                {
                    if (element.GetAttribute("type").Equals("submit"))
                    {
                        element.InvokeMember("Click");
                    }
                }
            }
            else {
                foreach (HtmlElement element in collector.Document.GetElementsByTagName("div"))
                {
                    if (element.GetAttribute("className") == "masonry-item big vertical")
                    {
                        // Skips data-original= and the quote after it, so data-original="a.jpg"
                        // leaves a.jpg" and the rest.
                        string Remaining = element.InnerHtml.Substring(element.InnerHtml.IndexOf("data-original=") + "data-original=".Length).Substring(1);
                        
                        string Link = Remaining.Substring(0, Remaining.IndexOf("\""));

                        QueueAdd(Link);
                    }
                }
                // A failed download stops the rest; the user is told why.
                string Result = Download();
                if (Result != "Success")
                {
                    MessageBox.Show(Result);
                }
            }
        }
            

        void QueueAdd(String link)
        {
            Queue.Add(link);
        }

        /// <summary>
        /// Returns one more than the highest number among the .jpg names in the application folder,
        /// 1 if there are none, and 0 if reading fails. Example: 3.jpg, 12.jpg and cover.jpg give
        /// 13.
        /// </summary>
        int GetNextName()
        {
            try
            {
                DirectoryInfo info = new DirectoryInfo(AppContext.BaseDirectory);
                FileInfo[] Infos = info.GetFiles("*.jpg");

                int Number;

                if (Infos.Length != 0)
                {

                    List<int> Indexes = new List<int>();
                    for (int i = 0; i < Infos.Length; i++)
                    {
                        FileInfo Info = Infos[i];

                        // The part before the first dot is the number; a name where it is not a
                        // whole number, such as cover.jpg, takes none.
                        string str = Info.Name.Substring(0, Info.Name.IndexOf("."));

                        if (str.Length == 1)
                        {
                            str = "0" + str;
                        }

                        if (int.TryParse(str, out int Index))
                        {
                            Indexes.Add(Index);
                        }
                    }
                    Indexes.Sort();
                    Number = Indexes.DefaultIfEmpty(0).Last() + 1;
                }
                else
                {
                    Number = 1;
                }

                return Number;
            }
            catch (Exception) {
                return 0;
            }
        }
    }
}
