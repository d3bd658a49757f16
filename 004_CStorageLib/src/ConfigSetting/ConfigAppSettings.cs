/*
 * Reads and writes appSettings entries in two ways: through ConfigurationManager on the entry
 * executable's own .config file, and by editing any XML file directly with XmlDocument and XPath.
 * MyKeyValue_GetSet builds a read-with-default or a write on top of GetKeyValue and SetKeyValue.
 * The GetConfigValue and SetConfigValue overloads load, query and save a given path on each call
 * and keep no state between calls. Missing keys, unreadable files and failed lookups come back
 * from the getters as an empty string rather than an exception.
 */
using CToolClassLib.StrDeal;
using ILoggerLib;
using System;
using System.Configuration;
using System.Reflection;
using System.Xml;

namespace CStorageLib.ConfigSetting
{
    public class ConfigAppSettings
    {
        /// <summary>
        /// 获取或设置程序配置相应key的值，如果设置的值为Null，则返回key的原始值
        /// </summary>
        /// <param name="sAppSettings_Key">需要取得或设置的key</param>
        /// <param name="sAppSettings_Value">相应key的原始值（无传入用途），也是返回该key的value；</param>
        /// <param name="sValue_Set">要设置的key值</param>
        /// <returns></returns>
        public static string MyKeyValue_GetSet(string sAppSettings_Key, ref string sAppSettings_Value, string sValue_Set)
        {
            // With no new value the call acts as a read: a stored value is copied into
            // sAppSettings_Value, and when nothing is stored the caller's current
            // sAppSettings_Value is written as the default.
            if (sValue_Set.bIsNullOrEmptyString() == true)
            {
                // GetKeyValue returns "" both for a missing key and for an empty stored value, so
                // both cases lead to writing the default.
                if (ConfigAppSettings.GetKeyValue(sAppSettings_Key).bIsNullOrEmptyString() == true)
                {
                    ConfigAppSettings.SetKeyValue(sAppSettings_Key, sAppSettings_Value);

                }
                else
                {
                    sAppSettings_Value = ConfigAppSettings.GetKeyValue(sAppSettings_Key);
                }
            }
            else
            {
                // The assignment inside the argument updates the ref parameter before saving, so
                // the caller and the return value both see sValue_Set; e.g. key "Port" with
                // sValue_Set "8080" stores and returns "8080".
                ConfigAppSettings.SetKeyValue(sAppSettings_Key, sAppSettings_Value = sValue_Set);
            }


            return sAppSettings_Value;
        }
        /// <summary>
        /// 设置程序配置相应key的值
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void SetKeyValue(string key, string value)
        {
            // Opens the config file that belongs to the entry assembly (App.exe.config beside
            // App.exe), not one belonging to this library.
            Configuration config = ConfigurationManager.OpenExeConfiguration(Assembly.GetEntryAssembly().Location);//获取当前执行文件的Configuration
            if (config == null)
            {
                if (CILogger.Logger != null)
                    CILogger.Logger.LogInfo(LOG_TAG, "ERROR: " + "ConfigAppSettings");
                return;
            }
            // Settings[key] is null only when the key is absent, so new keys are added and
            // existing ones are overwritten.
            if (config.AppSettings.Settings[key] == null)//判断对应的key在Configuration中是否存在，如果不存在就新增一个
            {
                config.AppSettings.Settings.Add(key, value);
            }
            else//如果存在就修改为新值，然后保存
            {
                config.AppSettings.Settings[key].Value = value;
            }
            // Modified mode writes only changed settings; RefreshSection then drops the cached
            // appSettings section so later ConfigurationManager.AppSettings reads in this process
            // see the new value.
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
        }
        /// <summary>
        /// Type of this class, found by reflection and passed as the tag for log entries.
        /// </summary>
        static readonly Type LOG_TAG = MethodBase.GetCurrentMethod().DeclaringType;
        /// <summary>
        /// 得到程序配置相应key的值
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetKeyValue(string key)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(Assembly.GetEntryAssembly().Location);//获取当前执行文件的Configuration
            if (config == null)
            {
                if (CILogger.Logger != null)
                    CILogger.Logger.LogInfo(LOG_TAG, "ERROR: " + "ConfigAppSettings");
                return "";
            }
            if (config.AppSettings.Settings[key] == null)//判断对应的key在Configuration中是否存在，如果不存在就返回空，否则返回对应的Value
            {
                return "";
            }
            else
            {
                return config.AppSettings.Settings[key].Value;
            }
        }
        /// <summary>
        /// 将字符串转换为XPath字面量
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string ToXPathLiteral(string value)
        {
            if (value == null)
                value = "";
            // XPath 1.0 string literals have no escape, so the quote kind absent from value is
            // used, and a value with both kinds is split into pieces joined by concat; e.g. say
            // "hi" becomes 'say "hi"', and a"b'c becomes concat("a",'"',"b'c").
            if (value.IndexOf('"') < 0)
                return "\"" + value + "\"";
            if (value.IndexOf('\'') < 0)
                return "'" + value + "'";
            return "concat(\"" + value.Replace("\"", "\",'\"',\"") + "\")";
        }
        /// <summary>
        /// 获取XML节点中指定名称的节点
        /// </summary>
        /// <param name="path">配置文件</param>
        /// <param name="appKey">主节点名</param>
        /// <param name="NodesName">子节点名</param>
        /// <param name="KeyName">Key属性</param>
        /// <param name="ValueName">Value属性</param>
        /// <returns></returns>
        public static string GetConfigValue(string path, string appKey, string NodesName, string KeyName, string ValueName)
        {
            string sResult = "";
            XmlDocument xDoc = new XmlDocument();
            XmlElement xNode = null;

            try
            {
                xDoc.Load(path);
                // Finds the first NodesName element anywhere in the document, then its direct add
                // child whose KeyName attribute equals appKey; only appKey is quoted, KeyName goes
                // into the XPath as written.
                xNode = (XmlElement)xDoc.SelectSingleNode("//" + NodesName).SelectSingleNode("add[@" + KeyName + "=" + ToXPathLiteral(appKey) + "]");
                if (xNode != null)
                {
                    // GetAttribute gives "" when the element has no ValueName attribute.
                    sResult = xNode.GetAttribute(ValueName);
                }
                else
                {
                    sResult = "";
                }
                return sResult;
            }
            catch
            {
                // Any failure, including a missing file, malformed XML or no NodesName element,
                // yields "".
                return "";
            }
        }
        /// <summary>
        /// 修改XML文件中指定节点的值
        /// </summary>
        /// <param name="path">配置文件</param>
        /// <param name="appKey">节点名</param>
        /// <param name="appValue">修改值</param>
        /// <returns></returns>
        public static void SetConfigValue(string path, string appKey, string appValue)
        {
            XmlDocument xDoc = new XmlDocument();
            // This edits the file as raw XML, so the ConfigurationManager cache is not refreshed;
            // errors thrown before Save leave the file unchanged and never reach the caller.
            try
            {
                xDoc.Load(path);
                // Only the first appSettings element in the document is used.
                XmlNode xNode = xDoc.SelectSingleNode("//appSettings");
                XmlElement xElement = (XmlElement)xNode.SelectSingleNode("add[@key=" + ToXPathLiteral(appKey) + "]");
                if (xElement != null)
                {
                    xElement.SetAttribute("value", appValue);
                }
                else
                {
                    // An absent key is appended as a new add element carrying key and value
                    // attributes.
                    XmlElement xNewElement = xDoc.CreateElement("add");
                    xNewElement.SetAttribute("key", appKey);
                    xNewElement.SetAttribute("value", appValue);
                    xNode.AppendChild(xNewElement);
                }
                xDoc.Save(path);
            }
            catch { }
        }
        /// <summary>
        /// 根据KEY获取value
        /// </summary>
        /// <param name="sPath">path</param>
        /// <param name="appKey">节点名</param>
        /// <returns></returns>
        public static string GetConfigValue(string sPath, string appKey)
        {
            string sResult = "";
            XmlDocument xDoc = new XmlDocument();
            XmlElement xNode = null;

            try
            {
                xDoc.Load(sPath);
                // Same lookup as the five-argument overload, with the section, key attribute and
                // value attribute fixed to appSettings, key and value.
                xNode = (XmlElement)xDoc.SelectSingleNode("//appSettings").SelectSingleNode("add[@key=" + ToXPathLiteral(appKey) + "]");
                if (xNode != null)
                {
                    sResult = xNode.GetAttribute("value");
                }
                else
                {
                    sResult = "";
                }
                return sResult;
            }
            catch
            {
                return "";
            }
        }

    }
}
