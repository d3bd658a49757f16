/*
 * Event data carrying one step of a calibration sequence, from preparing through running to
 * failure or success.
 */
using System.ComponentModel;
using Zenas.ClassLib;

namespace DraraNo.GTool.DevUSBEvent
{
    public class CDeviceAZ2Event : System.EventArgs
    {
        public enum ECalibrationEvent
        {
            [Description("准备校验")]
            A0_Step0 = 0x0,
            [Description("开始校验")]
            A1_Step1 = 0x1,
            [Description("校验中")]
            A2_Step2 = 0x2,
            /// <summary>
            /// A3_Step3 carries no description, unlike the other steps.
            /// </summary>
            A3_Step3 = 0x3,

            [Description("校验失败")]
            Z_Fail = 0x4,
            [Description("校验成功")]
            Z_Success = 0x5,
            /// <summary>
            /// 枚举属性
            /// </summary>
            [UnbindEnumExtended]
            ZZ_LastOne,

        }

        /// <summary>
        /// The constructor, the only one declared, always replaces this initial end-marker value
        /// with the real step.
        /// </summary>
        public CDeviceAZ2Event.ECalibrationEvent eCalibrationEvent = CDeviceAZ2Event.ECalibrationEvent.ZZ_LastOne;

        public CDeviceAZ2Event(CDeviceAZ2Event.ECalibrationEvent eCalibrationEventTmp)
        {
            eCalibrationEvent = eCalibrationEventTmp;
        }
    }
}
