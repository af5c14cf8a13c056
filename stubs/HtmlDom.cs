// The DOM behind the onlyconnect HtmlEditor stand-in (OnlyConnect.cs): IE's document, elements, selection and
// text range as MSHTML gives them to the editor, implementing both the onlyconnect and the mshtml interfaces
// on the same objects. Parsing and serialising are AngleSharp's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AngleSharp;
using AngleSharp.Dom;
using AngleSharp.Html;
using AngleSharp.Html.Dom;
using AngleSharp.Html.Parser;

namespace Stubs.HtmlDom
{
    internal class DomDocument : onlyconnect.HTMLDocument, mshtml.IHTMLDocument2
    {
        private readonly IHtmlDocument doc;
        private readonly string address;

        public DomDocument(string source, string address)
        {
            this.doc = new HtmlParser().ParseDocument(source);
            this.address = address;
        }

        public event EventHandler Changed;

        public string Source
        {
            get { return doc.ToHtml(HtmlMarkupFormatter.Instance); }
        }

        public onlyconnect.IHTMLElementCollection GetAll()
        {
            return new DomCollection(this, doc.All);
        }

        public onlyconnect.IHTMLElementCollection GetScripts()
        {
            return new DomCollection(this, doc.Scripts);
        }

        public onlyconnect.IHTMLElement GetBody()
        {
            return Wrap(doc.Body);
        }

        public onlyconnect.IHTMLSelectionObject GetSelection()
        {
            return new DomSelection(this);
        }

        /// <summary>Formatting commands act on a selection, and the caret selects nothing.</summary>
        public bool ExecCommand(string cmdID, bool showUI, object value)
        {
            // Always false here and nothing changes. MSHTML's document execCommand carries out the
            // named command and returns true when it succeeds.
            return false;
        }

        public onlyconnect.IHTMLElement documentElement()
        {
            return Wrap(doc.DocumentElement);
        }

        public onlyconnect.IHTMLElement getElementById(string v)
        {
            return Wrap(doc.GetElementById(v));
        }

        public IEnumerable forms
        {
            get { return new DomCollection(this, doc.Forms); }
        }

        public string url
        {
            get { return address; }
        }

        public mshtml.IHTMLElement body
        {
            get { return Wrap(doc.Body); }
        }

        /// <summary>The caret sits at the end of the body's content, inside a trailing form or div as Ctrl+End puts it.</summary>
        internal IElement CaretHolder
        {
            get
            {
                IElement holder = doc.Body;
                for (INode last = LastContent(holder); last is IHtmlFormElement || last is IHtmlDivElement; last = LastContent(holder))
                    holder = (IElement)last;
                return holder;
            }
        }

        private static INode LastContent(IElement element)
        {
            return element.ChildNodes.LastOrDefault(n => !(n is IText) || n.TextContent.Trim().Length > 0);
        }

        internal void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        internal string Resolve(string href)
        {
            Uri resolved;
            if (href == null)
                return String.Empty;
            if (Uri.TryCreate(new Uri(address), href, out resolved))
                return resolved.AbsoluteUri;
            return href;
        }

        /// <summary>Each element kind implements its own mshtml interface, as in IE.</summary>
        internal DomElement Wrap(IElement element)
        {
            if (element == null)
                return null;
            switch (element.LocalName)
            {
                case "a": return new DomAnchorElement(this, element);
                case "img": return new DomImgElement(this, element);
                case "body": return new DomBodyElement(this, element);
                case "form": return new DomFormElement(this, element);
                case "input": return new DomInputElement(this, element);
                default: return new DomElement(this, element);
            }
        }
    }

    /// <summary>A snapshot, so callers may replace elements while they enumerate it.</summary>
    internal class DomCollection : onlyconnect.IHTMLElementCollection
    {
        private readonly List<DomElement> items;

        public DomCollection(DomDocument document, IEnumerable<IElement> elements)
        {
            items = elements.Select(document.Wrap).ToList();
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    internal class DomElement : onlyconnect.IHTMLElement, onlyconnect.IHTMLElement2, mshtml.IHTMLElement
    {
        protected readonly DomDocument document;
        protected readonly IElement element;

        public DomElement(DomDocument document, IElement element)
        {
            this.document = document;
            this.element = element;
        }

        /// <summary>"" when absent, as in IE.</summary>
        public string id
        {
            get { return element.Id ?? String.Empty; }
        }

        /// <summary>Setting it on an element already taken out of the page does nothing.</summary>
        public string outerHTML
        {
            get { return element.OuterHtml; }
            set
            {
                if (element.Parent != null)
                    element.OuterHtml = value;
            }
        }

        public string innerHTML
        {
            get { return element.InnerHtml; }
            set { element.InnerHtml = value; }
        }

        public onlyconnect.IHTMLElement parentElement
        {
            get { return document.Wrap(element.ParentElement); }
        }

        public object getAttribute(string strAttributeName, int lFlags)
        {
            // lFlags is ignored here. In MSHTML the flags choose case-sensitive lookup or how the
            // value is returned.
            return element.GetAttribute(strAttributeName);
        }

        public void setAttribute(string strAttributeName, object AttributeValue, int lFlags)
        {
            element.SetAttribute(strAttributeName, Convert.ToString(AttributeValue));
        }

        public void SetAttribute(string strAttributeName, object AttributeValue, int lFlags)
        {
            setAttribute(strAttributeName, AttributeValue, lFlags);
        }

        public void insertAdjacentHTML(string where, string html)
        {
            element.Insert((AdjacentPosition)Enum.Parse(typeof(AdjacentPosition), where, true), html);
        }

        public onlyconnect.IHTMLElementCollection GetElementsByTagName(string v)
        {
            return new DomCollection(document, element.GetElementsByTagName(v));
        }
    }

    internal class DomAnchorElement : DomElement, mshtml.IHTMLAnchorElement
    {
        public DomAnchorElement(DomDocument document, IElement element) : base(document, element) { }

        /// <summary>The absolute URL, resolved against the page's own, as in IE.</summary>
        public string href
        {
            get { return document.Resolve(element.GetAttribute("href")); }
        }
    }

    internal class DomImgElement : DomElement, mshtml.IHTMLImgElement
    {
        public DomImgElement(DomDocument document, IElement element) : base(document, element) { }
    }

    internal class DomBodyElement : DomElement, mshtml.IHTMLBodyElement
    {
        public DomBodyElement(DomDocument document, IElement element) : base(document, element) { }
    }

    internal class DomFormElement : DomElement, mshtml.IHTMLFormElement
    {
        public DomFormElement(DomDocument document, IElement element) : base(document, element) { }

        /// <summary>The index-th control of the form with that name or id.</summary>
        public object item(object name, object index)
        {
            string key = Convert.ToString(name);
            IElement found = ((IHtmlFormElement)element).Elements
                .Where(e => e.GetAttribute("name") == key || e.Id == key)
                .ElementAtOrDefault(Convert.ToInt32(index));
            return document.Wrap(found);
        }
    }

    internal class DomInputElement : DomElement, mshtml.IHTMLInputElement
    {
        public DomInputElement(DomDocument document, IElement element) : base(document, element) { }

        public bool @checked
        {
            set { ((IHtmlInputElement)element).IsChecked = value; }
        }

        public bool disabled
        {
            set { ((IHtmlInputElement)element).IsDisabled = value; }
        }
    }

    /// <summary>An empty selection: a caret (see DomDocument.CaretHolder).</summary>
    internal class DomSelection : onlyconnect.IHTMLSelectionObject
    {
        private readonly DomDocument document;

        public DomSelection(DomDocument document)
        {
            this.document = document;
        }

        public object createRange()
        {
            return new DomTxtRange(document);
        }

        public void Clear() { }

        public void Empty() { }

        public string SelectionType
        {
            // Always "None" here. MSHTML also reports "Text" or "Control" when something is
            // selected.
            get { return "None"; }
        }
    }

    /// <summary>The empty range at the caret: what is pasted or typed is inserted there.</summary>
    internal class DomTxtRange : mshtml.IHTMLTxtRange
    {
        private readonly DomDocument document;

        public DomTxtRange(DomDocument document)
        {
            this.document = document;
        }

        private IElement link;

        public mshtml.IHTMLElement parentElement()
        {
            return document.Wrap(link ?? document.CaretHolder);
        }

        public string text
        {
            get { return String.Empty; }
            set
            {
                IElement holder = document.CaretHolder;
                holder.AppendChild(holder.Owner.CreateTextNode(value));
                document.OnChanged();
            }
        }

        /// <summary>
        /// Nothing can be selected in this stand-in, so CreateLink puts a link at the caret with its address as the
        /// text (the range then lies in it); other commands need selected text and do nothing.
        /// </summary>
        public bool execCommand(string cmdID, bool showUI, object value)
        {
            if (cmdID != "CreateLink" || value == null)
                return false;
            link = document.CaretHolder.Owner.CreateElement("a");
            link.SetAttribute("href", value.ToString());
            link.TextContent = value.ToString();
            document.CaretHolder.AppendChild(link);
            document.OnChanged();
            return true;
        }

        public void pasteHTML(string html)
        {
            document.CaretHolder.Insert(AdjacentPosition.BeforeEnd, html);
            document.OnChanged();
        }
    }
}
