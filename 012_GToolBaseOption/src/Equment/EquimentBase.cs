/*
 * Keeps the registry of device interfaces and decides which one a call should use. EqumentDic maps
 * each Device_E to its IEqument, Device holds the selected device, and Equment reads the selected
 * entry straight from the dictionary. GetEqument takes a private lock and returns the registered
 * entry. On a missing key or any exception it falls back to DefaultEqument, which maps a Device_E
 * to a fallback interface without adding it to the dictionary. ConnectionState reports false
 * rather than throwing when the entry is absent or null. Device starts at (Device_E)(-1), and
 * Equment has no fallback, so reading it when no entry exists for Device throws
 * KeyNotFoundException.
 */
using GtoolBase.DevUSBEvent;
using GToolBase.Option.LANRALIN;
using GToolBase.Option.AZ7;
using GToolBase.Option.Common.Profile;
using GToolBase.Option.MNT;
using GToolBase.Option.Mouse;
using GToolBase.Option.MousePad;
using GToolBase.Option.MelviBex;
using GToolBase.Option.Sync;
using System.Collections.Concurrent;
using Evrenor.ClassLib;
using BeiYing = GToolBase.Option.BeiYing;
using Cmedia = GToolBase.Option.Cmedia;
using GToolBase.Option.KMB;
using DraraNo.GTool.Dev;
using GToolBase.Option.ValleTo;
using EqumentOpenBase.Option;

namespace GToolBase.Option.Equment
{
    /// <summary>
    /// 设备接口层
    /// </summary>
    public class EquimentBase
    {
        /// <summary>
        /// 同步锁
        /// </summary>
        private static readonly object obj = new object();

        #region 当前设备IEqument管理
        /// <summary>
        /// 当前设备IEqument管理
        /// </summary>
        public static ConcurrentDictionary<Device_E, IEqument> EqumentDic { get; set; } = new ConcurrentDictionary<Device_E, IEqument>();
        #endregion

        #region 获取设备的接口
        /// <summary>
        /// 获取设备的接口
        /// </summary>
        /// <param name="device">设备</param>
        /// <returns>接口</returns>
        public static IEqument GetEqument(Device_E device)
        {
            // obj is private, so only code in this class can take this lock; it makes the key
            // check and the read a single step for concurrent GetEqument callers.
            lock (obj)
            {
                try
                {
                    // A missing key is not an error: it is answered with a default, and the
                    // dictionary is left unchanged.
                    if (!EqumentDic.ContainsKey(device))
                    {
                        return DefaultEqument(device);
                    }
                    else
                    {
                        return EqumentDic[device];
                    }
                }
                catch
                {
                    // Any exception, such as the entry being removed between the check and the
                    // read, also gives the default rather than propagating.
                    return DefaultEqument(device);
                }
            }
        }
        #endregion
        /// <summary>
        /// 显示器列表中有这个设备，但是没有连接的时候返回对应的接口
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public static IEqument DefaultEqument(Device_E device)
        { 
            // Cases that pass device hand the exact Device_E to a per-family factory, because
            // several values share one family; for example HEADSET_Nahanni falls through to
            // KMBOper.Equipment(HEADSET_Nahanni). The other cases return a single Equipment
            // property.
            switch (device)
            {
                case Device_E.MOUSE_AZ2: return MouseAZ2Oper.Equipment;//AZ2鼠标 接口的默认类型
                case Device_E.AZ7: return MouseAZ7Oper.Equipment;//AZ7鼠标
                case Device_E.HEADSET_Groins:
                case Device_E.HEADSET_Nahanni:
                case Device_E.HEADSET_Pegasus: return KMBOper.Equipment(device);//AX140 耳麦
                case Device_E.LANRALIN: return LANRALINOper.Equipment;//LANRALIN 显示器
                case Device_E.KEYBOARD_GARNET:
                case Device_E.KEYBOARD_DIAMOND: return KMDOper.Equipment(device);//Gemstone 键盘
                case Device_E.MOUSEPAD: return MousePadOper.Equipment;//鼠标垫器
                case Device_E.A3_CDeviceMNTENE6K7750: return ENE6K7750Oper.Equipment;//调音同步器 
                case Device_E.HEADSET_RUGER:
                case Device_E.HEADSET_MK808:
                case Device_E.HEADSET_GLOCK:
                case Device_E.HEADSET_COLT: return BeiYing.GMBYOper.Equipment(device);//北鹰耳机
                case Device_E.HEADSET_SROG:
                case Device_E.HEADSET_QSROG: return BeiYing.GK530Oper.Equipment(device);//500系列
                case Device_E.HEADSET_MAGNIL:              
                case Device_E.HEADSET_YQKS: return Cmedia.GH300Oper.Equipment(device);//永乾 磁动 耳机
                case Device_E.SPEAKER_CHESPIN: return GM210Oper.Equipment;//华星
                case Device_E.HEADSET_TEAMC: return AGH600Oper.Equipment;
                case Device_E.HEADSET_DAVIDA: return OpenAGH600Oper.Equipment;
                // Any value without its own case gets SyncOper.Equipment.
                default://XTR_Bee等其他设备
                    return SyncOper.Equipment;
            }
           
        }
        /// <summary>
        /// 设备连接状态
        /// </summary>
        /// <param name="device">设备</param>
        /// <returns>接口</returns>
        public static bool ConnectionState(Device_E device)
        {
            try
            {
                // Each of these checks returns false instead of throwing: the dictionary is null
                // (its setter is public), the key is absent, or the entry is null.
                if (EqumentDic==null)
                {
                    return false;
                }
                if (!EqumentDic.ContainsKey(device))
                {
                    return false;
                }
                if (EqumentDic[device]==null)
                {
                    return false;
                }
                // Only at this point is the device itself asked; its GetConnectionState result is
                // returned as is.
                return EqumentDic[device].GetConnectionState();
            }
            catch (System.Exception ex)
            {
                // Exceptions from the lookup or from GetConnectionState are logged, and the device
                // is reported as not connected.
                ConsoleExtend.WriteLine(ex, true);
                return false;
            }
        }
        #region 当前设备
        /// <summary>
        /// 当前设备
        /// </summary>
        public static Device_E Device { get; set; } = (Device_E)(-1);
        #endregion

        #region 当前启动的设备标识
        /// <summary>
        /// 当前启动的设备
        /// </summary>
        public static IEqument Equment { get { return EqumentDic[EquimentBase.Device]; } }

        #endregion
    }
}
