/*
 * Exposes a read-only Report together with a method that initialises it.
 */
namespace ZenneNexPCommon.Application.Core
{
    public interface IReportContainer
    {
        Report Report { get; }

        void InitialiseReport();
    }
}
