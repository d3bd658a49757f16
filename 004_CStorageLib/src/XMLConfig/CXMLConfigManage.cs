/*
 * Persists settings objects to files and reads them back, either as XML through XmlSerializer or
 * as a single JSON line in a text file, and compares objects by their binary serialized form.
 * Paths come from fnConfigFileNamePath or from the two static defaults built from the entry
 * assembly's name in the application base directory. SaveTXTConfig refuses content that would not
 * reload, so a file it writes can be read by LoadTXTConfig, which deserializes only the first
 * line. The text-file methods log errors and return empty or default results, while the XML
 * methods let exceptions propagate to the caller.
 */
using CToolClassLib.StrDeal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using ILoggerLib;
using Zenas.ClassLib;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Runtime.Serialization.Formatters.Binary;

namespace CStorageLib.XMLConfig
{
    public static class CXMLConfigManage
    {
        static readonly Type LOG_TAG = MethodBase.GetCurrentMethod().DeclaringType;
        //文件名路径处理
        public static string fnConfigFileNamePath(string sFileBasePath, bool bClone, string sName, string sSuffix = ".xml")
        {

            // Parts are joined with no separator, so sFileBasePath must end in one; e.g.
            // ("C:\cfg\", true, "Main") gives "C:\cfg\MainClone.xml".
            if (bClone == true)
            {
                return sFileBasePath + sName + "Clone" + sSuffix;
            }

            return sFileBasePath + sName + sSuffix;
        }
        //定义配置文件路径
        public static string sConfigFileName = AppDomain.CurrentDomain.BaseDirectory
                + Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().GetName().Name) + ".xml";
        //定义配置备份文件路径
        public static string sConfigFileNameClone = AppDomain.CurrentDomain.BaseDirectory
            + Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().GetName().Name) + "Clone.xml";
        //加载配置文件
        public static void LoadXMLConfig<T>(ref T obj, string sConfigFileNameTmp)
        {
            // A missing file leaves obj untouched, so callers can pre-fill defaults; obj must be
            // non-null because its runtime type picks the serializer.
            if (File.Exists(sConfigFileNameTmp))
            {
                if (CILogger.Logger != null)
                    CILogger.Logger.LogInfo(LOG_TAG, "sConfigFileName=" + sConfigFileNameTmp);
                using (StreamReader sr = File.OpenText(sConfigFileNameTmp))
                {
                    // Using obj.GetType() rather than typeof(T) lets a derived instance held in a
                    // base-typed variable load its own fields.
                    XmlSerializer xrs = new XmlSerializer(obj.GetType());
                    obj = (T)xrs.Deserialize(sr);
                }
            }

        }
        /// <summary>
        /// 加载txt文件内容，并json反序列化为对象（文件最首行必须为被序列化的对象）
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <param name="sConfigFileNameTmp"></param>
        public static void LoadTXTConfig<T>(ref T obj, string sConfigFileNameTmp)
        {
            try
            {
                List<string> jsonList = new List<string>();
                if (File.Exists(sConfigFileNameTmp))
                {
                    // FileShare.ReadWrite allows reading while another handle has the file open
                    // for writing, and the File.Exists check keeps OpenOrCreate from creating a
                    // file here.
                    using (FileStream fs = new FileStream(sConfigFileNameTmp, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite))
                    {
                        //使用WorkConfigFlag.txt里面使用的默认编码：UTF-8（不带签名）
                        using (StreamReader sr = new StreamReader(fs, new UTF8Encoding(true)))
                        {
                            //一行一行读
                            string line;
                            while ((line = sr.ReadLine()) != null)
                            {
                                // All lines are collected, but only the first one is deserialized
                                // below.
                                jsonList.Add(line.ToString());
                            }
                            //close
                            sr.Close();
                            sr.Dispose();
                        };
                    }
                }
                // An empty or missing file sets obj to default(T), which is null for reference
                // types, unlike LoadXMLConfig, which keeps obj as it was.
                if (jsonList.Count == 0)
                    obj = default(T);
                else
                    obj = jsonList[0].JsonDeserialize<T>();
            }
            catch (Exception err)
            {
                // Errors are written to the console and the log and are not rethrown, so obj keeps
                // whatever it held before the failure.
                Console.WriteLine(err.ToString());
                if (CILogger.Logger != null)
                    CILogger.Logger.LogError(LOG_TAG, err.ToString());
            }
        }
        public static string GetTXTData(string sConfigFileNameTmp)
        {
            try
            {
                string sData = String.Empty;
                if (File.Exists(sConfigFileNameTmp))
                {
                    using (FileStream fs = new FileStream(sConfigFileNameTmp, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite))
                    {
                        //使用WorkConfigFlag.txt里面使用的默认编码：UTF-8（不带签名）
                        using (StreamReader sr = new StreamReader(fs))
                        {
                            //一行一行读
                            string line;
                            while ((line = sr.ReadLine()) != null)
                            {
                                // Lines are joined with no separator, so a file holding the lines
                                // "ab" and "cd" returns "abcd".
                                sData += line.ToString();
                            }
                            //close
                            sr.Close();
                            sr.Dispose();
                        };
                    }
                }
                return sData;
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
                if (CILogger.Logger != null)
                    CILogger.Logger.LogError(LOG_TAG, err.ToString());
                return String.Empty;
            }
        }
        //保存配置文件
        public static void SaveXMLConfig<T>(T obj, string sConfigFileNameTmp)
        {
            Type t = obj.GetType();
            // IsSerializable is true for types marked [Serializable]; any other type is skipped
            // silently and no file is written.
            if (t.IsSerializable == true)
            {
                //create a serializer for the type
                XmlSerializer xs = new XmlSerializer(t);
                //write to file
                using (StreamWriter sw = File.CreateText(sConfigFileNameTmp))
                {
                    // File.CreateText replaces any existing file at that path.
                    xs.Serialize(sw, obj);
                }
            }
        }
        /// <summary>
        /// 写入配置文件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <param name="sConfigFileNameTmp"></param>
        public static JsonResult SaveTXTConfig<T>(this T obj, string sConfigFileNameTmp)
        {
            // An empty path returns err_code 9 before any serialization is attempted.
            if (String.IsNullOrEmpty(sConfigFileNameTmp))
                return new JsonResult() { err_code = 9, err_msg = "保存文件路径为空", Tag = "Save the file path is empty" };
            try
            {
                // Round-trip check: the object is serialized, trimmed and parsed back, and a null
                // result rejects the save before the file is touched.
                string content = obj.JsonSerialize().Trim();
                var jsonResult = content.JsonDeserialize<T>();
                if (jsonResult == null)
                {
                    Console.WriteLine("文件保存内容序列化出错，无法反序列化！");
                    if (CILogger.Logger != null)
                        CILogger.Logger.LogError(LOG_TAG, "文件保存内容序列化出错，无法反序列化：" + content);

                    return new JsonResult() { err_code = 9, err_msg = "文件保存内容序列化出错，无法反序列化！", Tag = "Error file content serialization, cannot deserialize" };
                }
                else
                if (content.IndexOf("\r\n") >= 0)
                {
                    // Multi-line content is refused because LoadTXTConfig deserializes only the
                    // first line; this check looks for the CRLF pair.
                    Console.WriteLine("文件保存内容序列化出错，存在换行符！");
                    if (CILogger.Logger != null)
                        CILogger.Logger.LogError(LOG_TAG, "文件保存内容序列化出错，存在换行符：" + content);

                    return new JsonResult() { err_code = 9, err_msg = "文件保存内容序列化出错，存在换行符！", Tag = "Error file content serialization, exist a newline character" };
                }
                else
                {
                    sConfigFileNameTmp.CreateFile();
                    // Overwrites the file (append is false) and writes a UTF-8 byte order mark
                    // before the JSON, which the reader in LoadTXTConfig skips.
                    using (StreamWriter writer = new StreamWriter(sConfigFileNameTmp, false, new UTF8Encoding(true)))
                    {
                        writer.Write(content);
                        writer.Flush();
                        writer.Close();
                        writer.Dispose();
                    };
                }
                // Success returns a JsonResult with its default fields; every failure path uses
                // err_code 9.
                return new JsonResult();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                if (CILogger.Logger != null)
                    CILogger.Logger.LogError(LOG_TAG, e.ToString());
                // The exception text goes into both err_msg and Tag.
                return new JsonResult() { err_code = 9, err_msg = e.ToString(), Tag = e.ToString() };
            }
        }
        /// <summary>
        /// 序列化对象为base64字符串
        /// </summary>
        /// <param name="obj">被序列化对象</param>
        /// <param name="serializedStr">序列化输出字符串</param>
        /// <returns>成功或失败</returns>
        private static bool serializeObjToStr(object obj, out string serializedStr)
        {
            bool ret = false;
            serializedStr = "";
            try
            {
                //创建一个内存流  
                MemoryStream meStream = new MemoryStream();
                //创建一个二进制序列化流  
                BinaryFormatter binFormat = new BinaryFormatter();
                //把内存流对象，格式化对象，对象序列化  
                binFormat.Serialize(meStream, obj);
                // The BinaryFormatter bytes are base64 encoded so two object graphs can be
                // compared as strings; any serialization failure, such as a type not marked
                // [Serializable], returns false with an empty string.
                serializedStr = Convert.ToBase64String(meStream.ToArray());
                ret = true;
            }
            catch (Exception)
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// 比较两个对象序列化后的字符串对象是否一致
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool serializeObjToStrCompare(object obj1, object obj2)
        {
            string strObj1, strObj2;

            // A failure on either side returns false, so objects that cannot be serialized never
            // compare equal, not even the same instance with itself.
            if (false == serializeObjToStr(obj1, out strObj1))
                return false;

            if (false == serializeObjToStr(obj2, out strObj2))
                return false;

            // Equal strings mean identical serialized bytes, so field values across the whole
            // object graph are compared rather than references.
            if (strObj1 == strObj2) //序列化后的对象比较相等
                return true;

            return false;
        }
    }
}
