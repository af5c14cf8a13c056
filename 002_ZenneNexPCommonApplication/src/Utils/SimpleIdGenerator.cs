/*
 * Hands out increasing integer ids from one shared static counter; Initialise sets the next id,
 * GetLastId reads it without consuming.
 */
namespace ZenneNexPCommon.Application.Utils
{
    public static class SimpleIdGenerator
    {
        static int count = 0;

        public static void Initialise(int seed)
        {
            count = seed;
        }

        public static int GetUniqueId()
        {
            return count++;
        }

        public static int GetLastId()
        {
            return count;
        }
    }
}
