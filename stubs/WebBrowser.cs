// Stand-in for the WebBrowser control of System.Windows.Forms, built in off Windows only: Mono's
// control has no browser engine and never loads a page. It declares just what code_portraitbox
// calls and hands loading, parsing and form submission to AngleSharp. As with the real control,
// Navigate returns at once and DocumentCompleted is raised on the calling (UI) thread once each
// page has loaded.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using AngleSharp;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;

namespace UniversalPictureDownloader
{
    class WebBrowser
    {
        readonly IBrowsingContext context = BrowsingContext.New(Configuration.Default.WithDefaultLoader());

        public bool ScriptErrorsSuppressed { get; set; }

        public Uri Url { get; private set; }

        public HtmlDocument Document { get; private set; }

        public event WebBrowserDocumentCompletedEventHandler DocumentCompleted;

        public void Navigate(string urlString)
        {
            Load(context.OpenAsync(urlString));
        }

        /// <summary>
        /// Waits for the page off the UI thread and comes back to it (through its
        /// synchronization context) to show the page and raise DocumentCompleted.
        /// </summary>
        internal async void Load(Task<IDocument> loading)
        {
            IDocument page = await loading;
            Url = new Uri(page.Url);
            Document = new HtmlDocument(this, page);
            DocumentCompleted?.Invoke(this, new WebBrowserDocumentCompletedEventArgs(Url));
        }
    }

    class HtmlDocument
    {
        readonly WebBrowser browser;
        readonly IDocument page;

        internal HtmlDocument(WebBrowser browser, IDocument page)
        {
            this.browser = browser;
            this.page = page;
        }

        public HtmlElement GetElementById(string id)
        {
            IElement element = page.GetElementById(id);
            return element == null ? null : new HtmlElement(browser, element);
        }

        public List<HtmlElement> GetElementsByTagName(string tagName)
        {
            return page.GetElementsByTagName(tagName).Select(element => new HtmlElement(browser, element)).ToList();
        }
    }

    class HtmlElement
    {
        readonly WebBrowser browser;
        readonly IElement element;

        internal HtmlElement(WebBrowser browser, IElement element)
        {
            this.browser = browser;
            this.element = element;
        }

        /// <summary>
        /// Set on an input, the only place it is set; it sets the value, as the real control does.
        /// </summary>
        public string InnerText
        {
            set { ((IHtmlInputElement)element).Value = value; }
        }

        public string InnerHtml
        {
            get { return element.InnerHtml; }
        }

        public List<HtmlElement> GetElementsByTagName(string tagName)
        {
            return element.GetElementsByTagName(tagName).Select(child => new HtmlElement(browser, child)).ToList();
        }

        /// <summary>
        /// "className" reads the class attribute, as the real control does; a missing attribute
        /// reads as an empty string.
        /// </summary>
        public string GetAttribute(string attributeName)
        {
            return element.GetAttribute(attributeName == "className" ? "class" : attributeName) ?? "";
        }

        /// <summary>
        /// "Click" on a submit button submits its form, and the next page loads in the browser.
        /// </summary>
        public object InvokeMember(string methodName)
        {
            if (methodName == "Click" && element is IHtmlButtonElement button && button.Type == "submit" && button.Form != null)
            {
                browser.Load(button.Form.SubmitAsync(button));
            }
            return null;
        }
    }
}
