/*
 * Reads and writes the global settings as one config file through CXMLConfigManage, returning the
 * results wrapped in JsonResult.
 */
using GToolBase.Entity;
using

GToolBase.Entity.Profile;
using
 GToolBase.Entity.Common;
using GToolBase;
using CStorageLib.

XMLConfig;
using Zenas.ClassLib;
using ILoggerLib;

namespace GToolBase.Option
{
    public class GlobalOper
    {
        /// <summary>
        /// 获取当前配置信息
        /// </summary>
        /// <returns></returns>
        public static GlobalInfo GetGlobalData()
        {
            GlobalInfo info = new GlobalInfo();
            CXMLConfigManage.LoadTXTConfig(ref info, FilePathConfig.Global);
            // Falls back to a new GlobalInfo if the loader leaves the reference null.
            return info ?? new GlobalInfo();
        }
        /// <summary>
        /// 获取全局数据
        /// </summary>
        /// <returns></returns>
        public static JsonResult GetGlobal()
        {
            return new JsonResult { Tag = GetGlobalData() };
        }
        /// <summary>
        /// 设置全局数据
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static JsonResult SetGlobal(GlobalInfo info)
        {
            JsonResult tresult = CXMLConfigManage.SaveTXTConfig(info, FilePathConfig.Global);

            // On success the settings are read back from the file, so the caller gets what was
            // stored. On failure the save result, with its error, is returned.
            if (tresult.err_code == 0)
            {
                return GlobalOper.GetGlobal();
            }
            return tresult;
        }
    }
}
