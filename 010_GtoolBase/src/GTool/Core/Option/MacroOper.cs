using System;
using System.Collections.Generic;
using Zenas.ClassLib;
using GToolBase.Entity;
using GtoolBase.DevUSBEvent;
using CDirectoryDealLib;
using CStorageLib.XMLConfig;
using GToolBase.Entity.Profile;

namespace GTool.Core.Option
{
    public class MacroOper
    {
        public static JsonResult MacroSuff()
        {
            return new JsonResult() { Tag = FilePathConfig.MacroSuff };
        }
        public static string GetMacoName(Facturer_E facturer, string macros)
        {
            var info = macros.JsonDeserialize<MacroList>();
            if (info == null) return System.String.Empty;
            foreach (var item in CDirDeal.GetFiles(FilePathConfig.MacroFilePath(facturer))) {
                MacroList mac = new MacroList();
                CXMLConfigManage.LoadTXTConfig(ref mac, item);
                if (mac != null && mac.macros_list.JsonSerialize() == info.macros_list.JsonSerialize()) {
                    return mac.JsonSerialize();
                }
            }
            info.Facturer = facturer;
            info.macro_name = GetFileName(facturer, "MacroFile");
            info.Facturer = facturer;
            CXMLConfigManage.SaveTXTConfig(info, info.macro_name);
            return info.JsonSerialize();
        }
        private static bool IsMacroName(string name)
        {
            if (name == null) return true;
            if (name.Trim() == "." || name.Trim() == "..") return false;
            return name.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) < 0;
        }
        public static string GetFileName(Facturer_E facturer, string file)
        {
            if (string.IsNullOrEmpty(file.Trim())) file = "Macro";
            string vNewFile = FilePathConfig.MacroFile(facturer, file);
            if (System.IO.File.Exists(vNewFile))
            {
                int i = 1;
                while (true)
                {
                    vNewFile = FilePathConfig.MacroFile(facturer, file + i.ToString()); i++;
                    if (System.IO.File.Exists(vNewFile) == false) break;
                }
            }
            return vNewFile;
        }
        public static JsonResult GetMacroList()
        {
            List<MacroResult> results = new List<MacroResult>();
            foreach (var item in typeof(Facturer_E).GetDatas()) {
                results.Add(new MacroResult()
                {
                    Facturer = item.Name.Parse<Facturer_E>(),
                    MacroList = CDirDeal.GetFileList(FilePathConfig.MacroFilePath(item.Name.Parse<Facturer_E>()))
                });
            }
            return new JsonResult() { Tag = results };
        }
        public static JsonResult GetMacro(string facturer, string sFileName)
        {
            if (!IsMacroName(sFileName)) return new JsonResult() { err_code = 9, Tag = GetMacroList(), err_msg = "未找到宏" };
            MacroList mac = new MacroList();
            CXMLConfigManage.LoadTXTConfig<MacroList>(ref mac, GToolBase.Entity.Profile.FilePathConfig.MacroFile(facturer.Parse<Facturer_E>(), sFileName));
            if (mac != null)
            {
                return new JsonResult() { Tag = mac };
            }
            return new JsonResult() { err_code = 9, Tag = GetMacroList(), err_msg = "未找到宏"};
        }
        public static JsonResult SaveMacro(MacroList macro)
        {
            var res = CXMLConfigManage.SaveTXTConfig<GToolBase.Entity.MacroList>(macro, macro.macro_name);
            if (res.err_code == 0)
            {
                return GetMacroList();
            }
            return res;
        }
        public static JsonResult MacroAdd(string macros)
        {
            var info = macros.JsonDeserialize<MacroList>();
            info.macro_name = info.macro_name.Trim();
            if (!IsMacroName(info.macro_name)) return new JsonResult() { err_code = 9, err_msg = "宏名称无效" };
            info.macro_name = GetFileName(info.Facturer, info.macro_name);
            return SaveMacro(info);
        }
        public static JsonResult MacroUpdate(string macros)
        {
            var info = macros.JsonDeserialize<MacroList>();
            if (!IsMacroName(info.macro_name)) return new JsonResult() { err_code = 9, err_msg = "宏名称无效" };
            info.macro_name = FilePathConfig.MacroFile(info.Facturer,info.macro_name);
            return SaveMacro(info);
        }
        public static JsonResult MacroRename(string facturer,string old_name, string new_name)
        {
            if (!IsMacroName(old_name) || !IsMacroName(new_name)) return new JsonResult() { err_code = 9, err_msg = "宏名称无效" };
            MacroList mac = new MacroList();
            string old_file = GToolBase.Entity.Profile.FilePathConfig.MacroFile(facturer.Parse<Facturer_E>(), old_name);
            CXMLConfigManage.LoadTXTConfig<MacroList>(ref mac, old_file);
            string new_file = GToolBase.Entity.Profile.FilePathConfig.MacroFile(facturer.Parse<Facturer_E>(), new_name);
            bool same_file = string.Equals(new_file, old_file, StringComparison.OrdinalIgnoreCase);
            if (!same_file && System.IO.File.Exists(new_file)) return new JsonResult() { err_code = 9, err_msg = "宏名称已存在" };
            mac.macro_name = new_file;
            var res = CXMLConfigManage.SaveTXTConfig<GToolBase.Entity.MacroList>(mac, mac.macro_name);
            if (res.err_code != 0) return res;
            if (!same_file) CDirDeal.DeleteFile(old_file);
            return GetMacroList();
        }
        public static JsonResult MacroDel(string facturer, string sFileName)
        {
            if (!IsMacroName(sFileName)) return new JsonResult() { err_code = 9, Tag = GetMacroList(), err_msg = "未找到宏" };
            CDirDeal.DeleteFile(GToolBase.Entity.Profile.FilePathConfig.MacroFile(facturer.Parse<Facturer_E>(), sFileName));
            return GetMacroList();
        }
        public static JsonResult MacroImport(string facturer, string file_name)
        {
            MacroList clist = new MacroList();
            CXMLConfigManage.LoadTXTConfig<MacroList>(ref clist, file_name);
            if (clist == null || clist.Facturer != facturer.Parse<Facturer_E>()) return new JsonResult() { err_code = 9, err_msg = "导入文件不匹配！" };
            var lis = GetMacroList().Tag as List<MacroResult>;
            clist.macro_name = GetFileName(facturer.Parse<Facturer_E>(), file_name.GetFileNameWithoutExtension());
            return SaveMacro(clist);
        }
        public static JsonResult MacroExport(string facturer,string file_name,string export_name)
        {
            if (!IsMacroName(file_name)) return new JsonResult() { err_code = 9, Tag = GetMacroList(), err_msg = "未找到宏" };
            MacroList mac = new MacroList();
            CXMLConfigManage.LoadTXTConfig<MacroList>(ref mac, GToolBase.Entity.Profile.FilePathConfig.MacroFile(facturer.Parse<Facturer_E>(), file_name));
            if (!export_name.EndsWith(GToolBase.Entity.Profile.FilePathConfig.MacroSuff, StringComparison.Ordinal))
                export_name += GToolBase.Entity.Profile.FilePathConfig.MacroSuff;
            mac.macro_name = export_name;
            return SaveMacro(mac);
        }
    }
}
