/*
 * Pairs a program with its path; _ProgramPath passes ProgramPath through FileExtend.GetFileName on
 * each read.
 */
namespace GToolBase.Entity.Common.Profile
{
    public class ProgramAndPathInfo
    {
        public string Program { get; set; }
        public string ProgramPath { get; set; }

        public string _ProgramPath { get { return Zenas.ClassLib.FileExtend.GetFileName(ProgramPath); } }
    }
}
