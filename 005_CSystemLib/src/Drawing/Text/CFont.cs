/*
 * Loads a fixed font file from the "font" folder under the application's base directory into a
 * private font collection. It hands the first family back to the caller through the ref parameter.
 * Any exception is logged through the shared logger, when one is set, and leaves the caller's
 * family null.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Reflection;
using ILoggerLib;

namespace CSystemLib.Drawing.Text
{
    public class CFont
    {
        /// <summary>
        /// The declaring type is passed to the logger as the source of every entry.
        /// </summary>
        private static readonly Type LOG_TAG = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType;

        /// <summary>
        /// The ref argument ends as the loaded family on success or null on any exception. A null
        /// ControlFont also ends in the catch.
        /// </summary>
        public static void fnFontIni(ref FontFamily G_sFontFamily, Font ControlFont)
        {
            try
            {
                PrivateFontCollection S_PrivateFontCollection = new PrivateFontCollection();
                // If the file cannot be loaded, AddFontFile throws and control goes straight to
                // the catch.
                S_PrivateFontCollection.AddFontFile(AppDomain.CurrentDomain.BaseDirectory + "font\\Exo2-Bold.ttf");
                S_PrivateFontCollection.Families[0].IsStyleAvailable(FontStyle.Regular);
                S_PrivateFontCollection.Families[0].IsStyleAvailable(FontStyle.Bold);
                // The family is bound to the private collection, so it resolves only through that
                // collection and not through installed fonts.
                G_sFontFamily = new FontFamily(S_PrivateFontCollection.Families[0].Name, S_PrivateFontCollection);

                // Building a Font with the caller's size and style checks the family against that
                // style: GDI+ throws when the style is unavailable, and the catch then clears the
                // family.
                using (Font S_TestFont = new Font(G_sFontFamily, ControlFont.Size, ControlFont.Style))
                {
                    if (S_TestFont == null)
                    {
                        G_sFontFamily = null;
                        GC.Collect();
                    }
                }
            }
            catch (Exception e)
            {
                if(CILogger.Logger != null)
                {
                    CILogger.Logger.LogError(LOG_TAG, e.ToString());
                }
                G_sFontFamily = null;
                GC.Collect();
            }
        }
    }
}
