/*
 * Declares operations over Prereq objects: AddPrereq takes a list and returns one Prereq, while
 * removing or updating one Prereq returns a list.
 */
using System.Collections.Generic;

namespace ZenneNexPCommon.Application.Core
{
    public interface IPrereqContainer
    {
        Prereq AddPrereq(List<Prereq> p);
        List<Prereq> RemovePrereq(Prereq p);
        void RemoveAll(List<Prereq> p);
        List<Prereq> UpdatePrereq(Prereq p);
        List<Prereq> GetPrereqArray();
    }
}
