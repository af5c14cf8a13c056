/*
 * Describes a content page by two read-only paths and a name that callers may also set.
 */
namespace ZenneNexPCommon.Application.Core
{
    public interface IContentProvider
    {
        string ContentPageAbsolutePath { 
            get; }
        string ContentPageRelativePath { 
            get; }
        string ContentPageName { 
            get;
            set;
        }
    }
}
