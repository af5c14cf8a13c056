// Stand-in for the onlyconnect HtmlEditor control (an MSHTML design-mode editor hosted through COM, Windows
// only): the control ContentEditor4 is built on, with its DOM interfaces, events and EncodingType. It renders
// nothing; it holds the page as a DOM (HtmlDom.cs, parsed and serialised by AngleSharp) that the callers read,
// change and save.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Stubs.HtmlDom;

namespace onlyconnect
{
    /// <summary>
    /// Imitates the onlyconnect HTML editor control without drawing anything. LoadUrl parses either
    /// a fixed empty page for "about:blank" or the text of a local file (a file: URL, or a path
    /// made absolute) into a DomDocument. The document's Changed event is passed on as
    /// ContentChanged, and GetDocumentSource returns the serialised source. Copy, Cut and the
    /// selection formatting methods have empty bodies, and the control never raises HtmlEvent,
    /// BeforeShortcut or BeforeNavigate.
    /// </summary>
    public enum EncodingType
    {
        Utf8NoBom
    }

    public class ComposeSettings
    {
        public Color BackColor { get; set; }
        public Font DefaultFont { get; set; }
        public bool Enabled { get; set; }
        public Color ForeColor { get; set; }
    }

    public class HtmlEditor : UserControl
    {
        private DomDocument document;

        public HtmlEditor()
        {
            DefaultComposeSettings = new ComposeSettings();
            LoadUrl("about:blank");
        }

        public event HtmlEventHandler HtmlEvent;
        public event BeforeShortcutEventHandler BeforeShortcut;
        public event BeforeNavigateEventHandler BeforeNavigate;
        public event EventHandler ContentChanged;

        public ComposeSettings DefaultComposeSettings { get; private set; }
        public EncodingType DefaultPreamble { get; set; }
        public EncodingType DocumentEncoding { get; set; }
        public bool IsContextMenuEnabled { get; set; }
        public bool IsDesignMode { get; set; }
        public bool OpenLinksInNewWindow { get; set; }
        public bool IsActiveContentEnabled { get; set; }
        public HorizontalAlignment SelectionAlignment { get; set; }
        public Color SelectionBackColor { get; set; }
        public Color SelectionForeColor { get; set; }
        public Font SelectionFont { get; set; }
        public bool SelectionBullets { get; set; }
        public bool SelectionNumbering { get; set; }

        /// <summary>Loading is synchronous, so the document is always complete.</summary>
        public string ReadyState
        {
            get { return "complete"; }
        }

        public HTMLDocument Document
        {
            get { return document; }
        }

        /// <summary>Parses the page at an absolute file path, or an empty page for "about:blank".</summary>
        public void LoadUrl(string url)
        {
            if (url == "about:blank")
            {
                document = new DomDocument("<html><head></head><body></body></html>", url);
                document.Changed += OnContentChanged;
                return;
            }
            string path = url.StartsWith("file:", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : Path.GetFullPath(url);
            document = new DomDocument(File.ReadAllText(path), new Uri(path).AbsoluteUri);
            document.Changed += OnContentChanged;
        }

        public string GetDocumentSource()
        {
            return document.Source;
        }

        public void Copy() { }
        public void Cut() { }
        public void SetSelectionBold() { }
        public void SetSelectionItalic() { }
        public void ClearSelectionFormatting() { }

        private void OnContentChanged(object sender, EventArgs e)
        {
            if (ContentChanged != null)
                ContentChanged(this, e);
        }
    }

    public delegate void HtmlEventHandler(object s, HtmlEventArgs e);

    public class HtmlEventArgs : EventArgs
    {
        public IHTMLEventObj Event;
    }

    public delegate void BeforeShortcutEventHandler(HtmlEditor h, BeforeShortcutEventArgs e);

    public class BeforeShortcutEventArgs : EventArgs
    {
        public Keys Key { get; private set; }
        public bool Cancel { get; set; }
    }

    public delegate void BeforeNavigateEventHandler(object s, BeforeNavigateEventArgs e);

    public class BeforeNavigateEventArgs : CancelEventArgs
    {
    }

    public interface IHTMLEventObj
    {
        string EventType { get; }
        bool AltKey { get; }
        IHTMLElement SrcElement { get; }
        bool CancelBubble { set; }
    }

    public interface IHTMLDocument2
    {
        IHTMLElementCollection GetAll();
        IHTMLElementCollection GetScripts();
        IHTMLElement GetBody();
        IHTMLSelectionObject GetSelection();
        bool ExecCommand(string cmdID, bool showUI, object value);
    }

    public interface IHTMLDocument3
    {
        IHTMLElement documentElement();
        IHTMLElement getElementById(string v);
    }

    public interface HTMLDocument : IHTMLDocument2, IHTMLDocument3
    {
    }

    public interface IHTMLElement
    {
        string innerHTML { get; set; }
        IHTMLElement parentElement { get; }
        void SetAttribute(string strAttributeName, object AttributeValue, int lFlags);
    }

    public interface IHTMLElement2
    {
        IHTMLElementCollection GetElementsByTagName(string v);
    }

    public interface IHTMLElementCollection : IEnumerable
    {
    }

    public interface IHTMLSelectionObject
    {
        object createRange();
        void Clear();
        void Empty();
        string SelectionType { get; }
    }
}
