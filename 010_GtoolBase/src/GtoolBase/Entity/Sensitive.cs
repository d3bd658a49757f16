/*
 * Holds mouse sensitivity settings and DPI stages. Each int setting has a lowercase uint twin that
 * passes the value through ToUInt16 to produce the value sent to the device, and min/max pairs
 * hold the allowed range for each setting. deviceList fills itself from Equipment_E when the
 * stored list is unusable. DPIInfo describes one DPI stage with its value, range, step, gear
 * values, flags and colour.
 */
using CSystemLib;
using GtoolBase.DevUSBEvent;
using System.Collections.Generic;
using ToolClassLib;
using Zenas.ClassLib;

namespace GToolBase.Entity
{
    public class SensitiveInfo
    {
        /// <summary>
        /// 响应时间（延迟时间）
        /// </summary>
        public DelayTime DelayTime { get; set; } = DelayTime.Delay1;

        /// <summary>
        /// 响应时间（延迟时间）
        /// </summary>
        public uint delayTime
        {
            get
            {
                // Takes the enum's underlying value through GetHashCode, narrows it with ToUInt16,
                // and widens the result back to uint.
                return this.DelayTime.GetHashCode().ToUInt16();
            }
        }

        /// <summary>
        /// 速度 灵敏度
        /// </summary>
        public int Speed { get; set; } = 31;

        /// <summary>
        /// 灵敏度
        /// </summary>
        public uint speed
        {
            get
            {
                // With the default Speed of 31 this yields 31.
                return Speed.ToUInt16();
            }
        }

        /// <summary>
        /// 最大速度
        /// </summary>
        public int MaxSpeed { get; set; }

        /// <summary>
        /// 回报频率
        /// </summary>
        public ReportRate Rate { get; set; }
        /// <summary>
        /// 报告率列表
        /// </summary>
        public List<EnumItem> RateList { get; set; }

        /// <summary>
        /// Dpi模式（档位模式）
        /// </summary>
        public List<EnumItem> DPIType { get; set; }

        public int MouseCpi { get; set; }

        /// <summary>
        /// 轮询率
        /// </summary>
        public PollingType PollingType { get; set; } = PollingType.Polling1000;
        public List<EnumItem> PollingTypeList { get; set; }

        /// <summary>
        /// 双击间隔时间
        /// 两下击键成功启用双击的时间范围（毫秒）
        /// </summary>
        public int DoubleClick { get; set; } = 350;

        /// <summary>
        /// 获取滑鼠双击间隔时间
        /// </summary>
        public uint doubleClick
        {
            get
            {
                // With the default of 350 ms this yields 350.
                return DoubleClick.ToUInt16();
            }
        }

        public int MaxDoubleClick { get; set; }

        public int MinDoubleClick { get; set; }

        /// <summary>
        /// 开启指针增强模式
        /// </summary>

        public bool PointEnhance { get; set; }

        /// <summary>
        /// 指针加速速度
        /// </summary>
        public int PointSpeed { get; set; } = 10;

        public uint pointSpeed
        {
            get
            {
                // With the default PointSpeed of 10 this yields 10.
                return PointSpeed.ToUInt16();
            }

        }

        public int MaxPointSpeed { get; set; }

        public int MinPointSpeed { get; set; }

        /// <summary>
        /// 卷动行数
        /// </summary>
        public int ScrollSpeed { get; set; } = 2;
        /// <summary>
        /// 卷动行数
        /// </summary>
        public uint scrollSpeed
        {
            get
            {
                // With the default ScrollSpeed of 2 this yields 2.
                return ScrollSpeed.ToUInt16();
            }
        }

        public int MaxScrollSpeed { get; set; }

        public int MinScrollSpeed { get; set; }

        /// <summary>
        /// 一次卷动一个画面
        /// </summary>

        public bool ScrollOnePage { get; set; }
        /// <summary>
        /// 是否进行设备的灵敏度校正
        /// </summary>
        public bool SensitivityCheck { get; set; }

        /// <summary>
        /// 获取参数时滑鼠的lightType和咱的不一样，测试不传，但实际使用要传
        /// 0主灯光，1侧灯光
        /// </summary>
        public LightType LightType { get; set; }

        /// <summary>
        /// 是否客户调用
        /// </summary>
        public bool customer { get; set; }

        public EnumItem[] DeviceList { get; set; }

        /// <summary>
        /// 获取设备类型
        /// </summary>
        public EnumItem[] deviceList
        {
            // Reading this property can replace DeviceList. A null or empty list, or one longer
            // than the Equipment_E item count, is swapped for all Equipment_E items. A shorter
            // non-empty list is kept, so with 5 enum items a 3-item list stays and a 6-item list
            // is replaced.
            get
            {
                // GetDatas runs on every read, even when the stored list ends up being kept.
                var datas = Zenas.ClassLib.EnumExtender.GetDatas(typeof(Equipment_E));
                if (this.DeviceList == null || this.DeviceList.Length == 0 || this.DeviceList.Length > datas.Count)
                    this.DeviceList = datas.ToArray();

                return DeviceList;
            }

        }

        /// <summary>
        /// 步长
        /// </summary>
        public int ScrollStep { get; set; } = 1;

        /// <summary>
        /// 初始参数
        /// </summary>
        public List<DPIInfo> DPIList { get; set; } = new List<DPIInfo>();
    }

    /// <summary>
    /// 灵敏度各个参数信息
    /// </summary>
    public class DPIInfo
    {
        public DPIType DPIType { get; set; }

        public string _DPITypeText { get; set; }

        public string DPITypeText
        {
            get
            {
                // An explicit non-empty text overrides the enum's GetText, so a custom label wins
                // over the built-in one.
                if (!string.IsNullOrEmpty(this._DPITypeText))
                    return _DPITypeText;

                return this.DPIType.GetText();
            }
        }

        public string DPITypeName
        {
            get
            {
                return DPIType.ToString();
            }
        }

        /// <summary>
        /// DPI值
        /// </summary>
        public int DpiValue { get; set; }

        /// <summary>
        /// 每个档位值
        /// 固定3个[0],[1],[2]
        /// </summary>
        public int[] GearList { get; set; }

        /// <summary>
        /// 灵敏度步长
        /// </summary>
        public int DpiStep { get; set; } = 1;

        public int MinDpiValue { get; set; }
        /// <summary>
        /// 最大
        /// </summary>
        public int MaxDpiValue { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool isEnable { get; set; }

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool isChecked { get; set; }

        /// <summary>
        /// DPI灯光颜色
        /// </summary>
        public ColorInfo DpiColor { get; set; }
        public DPIInfo()
        {

        }
    }
}
