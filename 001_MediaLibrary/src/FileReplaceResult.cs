/*
 * Choices for replacing an existing file, including answers for all files.
 */
namespace MediaLibrary
{
    public enum FileReplaceResult
    {
        Yes,
        YesToAll,
        No,
        NoToAll,
        Cancel
    }
}
