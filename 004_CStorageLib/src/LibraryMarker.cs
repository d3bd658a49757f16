/*
 * Holds an empty public class that only names this assembly.
 */
namespace CStorageLib
{
    public class LibraryMarker
    {
    }
}
