/*
 * Holds one upgrade unit's fields, plus the element names that the XML readers and writers use.
 */
using System;

namespace CStorageLib.XMLConfig
{
    public class CXMLUpgrade
    {
        public static string Upgrade = "Upgrade";               //升级信息
        public static string UpgradeFileInfo = "UpgradeFileInfo";     //升级单元信息
      
        enum XMLUpgrade_E
        {
            A0_Upgrade = 0,
            ZLastOne,
        };
        public CXMLUpgrade()
        {
            // updateFlag starts true, so a unit loaded without an updateFlag element keeps true.
            updateFlag = true;

        }
        public string FileName { get; set; }
        public string Version { get; set; }
        public string Size { get; set; }
        public string dateTime { get; set; }
        /// <summary>
        /// 更新标志
        /// </summary>
        public Boolean updateFlag { get; set; }
    }
}
