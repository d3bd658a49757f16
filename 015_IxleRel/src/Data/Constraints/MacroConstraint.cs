/*
 * Constants for device macro storage: a content offset, the byte sizes of a macro name and its
 * data, and the maximum number of macros.
 */
namespace IxleRel.Data.Constraints
{
    public static class MacroConstraint
    {
        public const uint MacroContentOffset = 0x1F0;
        public const int MacroNameSize = 16;
        public const int MacroDataSize = 512;
        public const int MaxMacroCount = 28;
    }
}
