/*
 * Exposes a full name and a shortened name, both read-only.
 */
namespace ZenneNexPCommon.Application.Core
{
    public interface INamed
    {
        string Name { get; }
        string ShortenedName { get; }
    }
}
