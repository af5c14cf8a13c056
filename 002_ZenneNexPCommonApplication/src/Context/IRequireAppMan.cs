/*
 * Declares a setter through which an implementer is handed an ApplicationManager.
 */
namespace ZenneNexPCommon.Application.Context
{
    public interface IRequireAppMan
    {
        void SetAppManager(ApplicationManager appMan);
    }
}
