// Stand-in for the mshtml interop assembly (Internet Explorer's HTML DOM, Windows only): the interfaces
// HTMLEngine, ContentEditor4, ContentViewerNew and DocHostUIObjectModel name. The editor's DOM objects
// (OnlyConnect.cs, HtmlDom.cs) implement them, one interface per element kind as in IE.
using System.Collections;

namespace mshtml
{
    public interface IHTMLElement
    {
        string id { get; }
        string outerHTML { get; set; }
        string innerHTML { get; }
        object getAttribute(string strAttributeName, int lFlags);
        void setAttribute(string strAttributeName, object AttributeValue, int lFlags);
        void insertAdjacentHTML(string where, string html);
    }

    public interface IHTMLDocument2
    {
        IEnumerable forms { get; }
        string url { get; }
        IHTMLElement body { get; }
    }

    public interface IHTMLTxtRange
    {
        IHTMLElement parentElement();
        string text { get; set; }
        bool execCommand(string cmdID, bool showUI, object value);
        void pasteHTML(string html);
    }

    public interface IHTMLControlRange
    {
        IHTMLElement commonParentElement();
    }

    public interface IHTMLAnchorElement
    {
        string href { get; }
    }

    public interface IHTMLBodyElement
    {
    }

    public interface IHTMLImgElement
    {
    }

    public interface IHTMLFormElement
    {
        object item(object name, object index);
    }

    public interface IHTMLInputElement
    {
        bool @checked { set; }
        bool disabled { set; }
    }

    public struct tagPOINT
    {
        public int x;
        public int y;
    }

    public struct tagRECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}
