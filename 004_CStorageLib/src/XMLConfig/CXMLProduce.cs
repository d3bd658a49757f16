/*
 * Reads, appends and matches upgrade-unit records in an XML file whose root element is Upgrade,
 * where each unit is an UpgradeFileInfo element with one child element per CXMLUpgrade property.
 * The mapping is done by reflection: child element names are matched to property names, so
 * SelectXML, AddXMLNode and XMLNodeJudgeExist follow whatever public properties CXMLUpgrade has.
 * Each call loads the file again, and AddXMLNode also saves it.
 */
using System;
using System.Collections;

using System.Xml;
using System.Reflection;

namespace CStorageLib.XMLConfig
{
    public class CXMLProduce
    {
        //读取XML所有节点信息，存储于hashtable中
        public static Hashtable SelectXML(string strPath)
        {
            Hashtable myhashtable_SourceUpgradeXML = new Hashtable();
            CXMLUpgrade CXMLUpgrade_t = new CXMLUpgrade();


            XmlDocument docXML = new XmlDocument();
            docXML.Load(strPath);

            //获取文档XML属性和规则
            Type upgradeType = CXMLUpgrade_t.GetType();
            PropertyInfo[] upgradeProps = upgradeType.GetProperties();
            //获取所以升级单元节点数据
            foreach (XmlNode node in docXML.SelectSingleNode(CXMLUpgrade.Upgrade).ChildNodes)
            {
                // Comments, whitespace and text nodes are skipped; only UpgradeFileInfo elements
                // directly under the root count as units.
                if (node.NodeType != XmlNodeType.Element)
                    continue;
                XmlElement elem = (XmlElement)node;

                if (elem.Name == CXMLUpgrade.UpgradeFileInfo) //读取升级单元
                {
                    foreach (XmlNode node1 in elem.ChildNodes)
                    {
                        if (node1.NodeType != XmlNodeType.Element)
                            continue;
                        XmlElement elem_FileInfo = (XmlElement)node1;

                        // Children whose names match no property are ignored; ChangeType parses
                        // the text into the property type, e.g. "True" into updateFlag, and throws
                        // on text it cannot parse.
                        foreach (PropertyInfo prop in upgradeProps)
                        {
                            if (elem_FileInfo.Name.Equals(prop.Name))
                                prop.SetValue(CXMLUpgrade_t, Convert.ChangeType(elem_FileInfo.InnerText, prop.PropertyType), null);
                        }
                    }

                    // Units are keyed by FileName; Hashtable.Add throws on a repeated FileName and
                    // on a unit with no FileName element, whose key is then null.
                    myhashtable_SourceUpgradeXML.Add(CXMLUpgrade_t.FileName, CXMLUpgrade_t);
                    // A fresh object per unit keeps entries from sharing one instance, and
                    // elements missing from a unit keep the constructor's defaults.
                    CXMLUpgrade_t = new CXMLUpgrade();
                }
            }

            return myhashtable_SourceUpgradeXML;
        }

        //增加XML节点
        public static void AddXMLNode(string strPath, CXMLUpgrade CXMLUpgrade_c)
        {
            Type upgradeType = CXMLUpgrade_c.GetType();
            PropertyInfo[] upgradeProps = upgradeType.GetProperties();


            XmlDocument docXML = new XmlDocument();    //定义一个XML文档对象
            docXML.Load(strPath);                      //载入XML文档

            // Every public property becomes a child element, with null written as empty text and
            // booleans as True or False, which SelectXML reads back.
            XmlNode node = docXML.CreateElement(CXMLUpgrade.UpgradeFileInfo);     //升级单元节点
            foreach (PropertyInfo prop in upgradeProps)
            {
                XmlNode node1 = docXML.CreateElement(prop.Name);                //添加的节点
                node1.InnerText = Convert.ToString(prop.GetValue(CXMLUpgrade_c, null));
                node.AppendChild(node1);
            }

            // The unit goes under the document's root element, which SelectXML expects to be
            // Upgrade.
            docXML.DocumentElement.AppendChild(node);   //添加新节点到根节点下
            docXML.Save(strPath);                       //进行保存
        }

        //判断XML节点是否存在
        public static bool XMLNodeJudgeExist(string strPath, CXMLUpgrade CXMLUpgrade_c)
        {
            XmlDocument docXML = new XmlDocument();
            docXML.Load(strPath);

            //获取文档XML属性和规则
            Type upgradeType = CXMLUpgrade_c.GetType();
            PropertyInfo[] upgradeProps = upgradeType.GetProperties();

            //获取所以升级单元节点数据
            foreach (XmlNode node in docXML.SelectSingleNode(CXMLUpgrade.Upgrade).ChildNodes)
            {
                if (node.NodeType != XmlNodeType.Element)
                    continue;
                XmlElement elem = (XmlElement)node;

                if (elem.Name == CXMLUpgrade.UpgradeFileInfo) //读取升级单元
                {
                    // Starting from HasChildNodes means a unit with no children never matches.
                    bool allMatch = elem.HasChildNodes;
                    foreach (XmlNode node1 in elem.ChildNodes)
                    {
                        if (node1.NodeType != XmlNodeType.Element)
                            continue;
                        XmlElement elem_FileInfo = (XmlElement)node1;  //节点名称

                        // Only elements present in the unit are compared, case-sensitively,
                        // against each property's string form, and properties without an element
                        // are not checked; e.g. a unit holding only FileName a.dll matches any
                        // object whose FileName is a.dll.
                        foreach (PropertyInfo prop in upgradeProps)
                        {
                            if (elem_FileInfo.Name.Equals(prop.Name))
                            {
                                if (Convert.ToString(prop.GetValue(CXMLUpgrade_c, null)).Equals(elem_FileInfo.InnerText) == false)
                                    allMatch = false;
                            }
                        }
                    }
                    // The search returns at the first matching unit.
                    if (allMatch)
                        return true;
                }
            }

            return false;
        }




    }
}
