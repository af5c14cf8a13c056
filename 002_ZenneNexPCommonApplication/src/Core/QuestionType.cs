/*
 * Enumerates question kinds, whose members take implicit values 0 to 7 in declaration order, so
 * inserting a member shifts every value after it.
 */
namespace ZenneNexPCommon.Application.Core
{
    public enum QuestionType
    {
        Singleline,
        Multiline,
        Multichoice,
        Checkedchoice,
        FillinTheBlank,
        OrderingAnswer,
        Randomisation,
        Matching
    }
}
