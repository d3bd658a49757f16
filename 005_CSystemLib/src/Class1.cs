/*
 * Declares an empty public class with no members in the library's root namespace.
 */
namespace CSystemLib
{
    public class Class1
    {
    }
}
