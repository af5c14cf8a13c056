/*
 * Exposes a contained collection as a non-generic ArrayList, so callers cast each element
 * themselves.
 */
using System.Collections;

namespace ZenneNexPCommon.Application.Core
{
    public interface IActionContainer
    {
        ArrayList Actions();
    }
}
