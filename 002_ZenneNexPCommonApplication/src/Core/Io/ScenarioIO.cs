/*
 * Defines a delegate for progress callbacks and an interface for types that write themselves to an
 * XmlTextWriter.
 */
using System.Xml;

namespace ZenneNexPCommon.Application.Core.Io
{
    public delegate void ScenarioIOProgressEventHandler(ScenarioIOProgressEventArgs e);

    public interface ICanWriteXml
    {
        void WriteXml(XmlTextWriter xmlTextWriter);
    }
}
