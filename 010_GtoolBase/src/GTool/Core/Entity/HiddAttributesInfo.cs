using System;
using Zenas.ClassLib;

namespace GTool.Core.Entity
{
   public class HiddAttributesInfo
    {
        /// <summary>
        /// VendorID
        /// </summary>
       public UInt16 VendorID { get; set; }
        /// <summary>
        /// 产品ID
        /// </summary>
       public UInt16 ProductID { get; set; }
        /// <summary>
        /// 文件路径
        /// </summary>
       public string FileName { get; set; }
        /// <summary>
        /// 是否检测到
        /// </summary>
       public bool IsDectected { get; set; }
        /// <summary>
        /// 版本号
        /// </summary>
       public string VersionNumber { get; set; }
    }
}
