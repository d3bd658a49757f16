using System.Collections.Generic;
using System;

namespace Zenas.ClassLib
{
    /// <summary>The answer of an operation: err_code 0 is success, above 0 an error; Tag carries the data.</summary>
    [Serializable]
    public class JsonResult
    {
        public JsonResult() { }

        public JsonResult(string device)
        {
            Device = device;
        }

        /// <summary>The device that answered, where the caller names it.</summary>
        public string Device { get; set; }

        public int err_code { get; set; }

        public string err_msg { get; set; }

        public string RequestId { get; set; }

        public object Tag { get; set; }
    }

    [Serializable]
    public class EnumItem
    {
        public string Name { get; set; }

        public string Text { get; set; }

        public int Value { get; set; }
    }

    public enum ErrorCode
    {
        NOTSUPPORT = 1
    }

    public enum JsonResultStatus
    {
        成功 = 0,
        失败 = 9
    }

    public enum BoolType
    {
        Get,
        Set
    }
}

namespace Zenas.ClassLib.Others
{
    public class KeyValue
    {
        public KeyValue(string key, object value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; set; }

        public object Value { get; set; }
    }

    /// <summary>Describes one hub call: its title, signature, parameters and the answers it sends (Agreement).</summary>
    public class InterFunInfo
    {
        public InterFunInfo(string title, string fun, List<KeyValue> parmList, List<KeyValue> agreement)
        {
            Title = title;
            Fun = fun;
            ParmList = parmList;
            Agreement = agreement;
        }

        public string Title { get; set; }

        public string Fun { get; set; }

        public List<KeyValue> ParmList { get; set; }

        public List<KeyValue> Agreement { get; set; }
    }
}
