/*
 * Provides static, program-wide events for USB device state: device removed, device received,
 * profile, mode, DPI, lighting, calibration and plug changes. Every event follows one pattern: a
 * delegate type, a static event, a count property that reports how many handlers are attached, and
 * a raise method that calls the handlers only when at least one is attached. A raise runs each
 * handler synchronously on the caller's thread, in subscription order. Because the events are
 * static, each handler's target object stays reachable until it unsubscribes, so subscribers with
 * a shorter life must remove their handlers.
 */
using GtoolBase.DevUSBEvent;

namespace GToolBase.Option
{
    /// <summary>
    /// 事件操作
    /// </summary>
    public class EventOper
    {
        /// <summary>
        /// Usb设备失去
        /// </summary>
        public delegate void CUSBDeviceRemoved(Device_E device);

        /// <summary>
        /// Usb设备失去
        /// </summary>
        public static event CUSBDeviceRemoved CUSBDeviceRemovedEvent;

        /// <summary>
        /// Usb设备失去
        /// </summary>
        public static int CUSBDeviceRemovedEventCount
        {
            get
            {
                // GetInvocationList returns one entry per subscription, so a handler added twice
                // counts twice. With no subscribers the event is null and the count is 0; the
                // other count properties work the same way.
                return CUSBDeviceRemovedEvent?.GetInvocationList().Length ?? 0;
            }
        }

        /// <summary>
        /// Usb设备失去
        /// </summary>
        public static void DeviceRemoved(Device_E device)
        {
            // The null check lets DeviceRemoved be called safely when nothing is subscribed.
            if (CUSBDeviceRemovedEvent != null)
            {
                // If a handler throws, the handlers after it do not run and the exception reaches
                // the caller of DeviceRemoved; this holds for every raise method here.
                CUSBDeviceRemovedEvent.Invoke(device);
            }
        }

        /// <summary>
        /// Usb设备收到
        /// </summary>
        public delegate void CUSBDeviceReceived(Device_E device);

        /// <summary>
        /// Usb设备收到
        /// </summary>
        public static event CUSBDeviceReceived CUSBDeviceReceivedEvent;

        /// <summary>
        /// Usb设备收到
        /// </summary>
        public static int CUSBDeviceReceivedEventCount
        {
            get
            {
                return CUSBDeviceReceivedEvent?.GetInvocationList().Length ?? 0;
            }
        }

        /// <summary>
        /// Usb设备收到
        /// </summary>
        public static void DeviceReceived(Device_E device)
        {
            // Separate from DeviceRemoved, so a handler for one is not called for the other.
            if (CUSBDeviceReceivedEvent != null)
            {
                CUSBDeviceReceivedEvent.Invoke(device);
            }
        }

        /// <summary>
        /// 当前档位改变
        /// </summary>
        public delegate void CurProfileChange(Device_E device, byte profile);

        /// <summary>
        /// 当前档位改变
        /// </summary>
        public static event CurProfileChange CurProfileChangeEvent;

        /// <summary>
        /// 当前档位改变
        /// </summary>
        public static int CurProfileChangeEventCount
        {
            get
            {
                return CurProfileChangeEvent?.GetInvocationList().Length ?? 0;
            }
        }

        /// <summary>
        /// 当前档位改变
        /// </summary>
        public static void CurProfile(Device_E device, byte profile)
        {
            if (CurProfileChangeEvent != null)
            {
                // The profile byte reaches handlers exactly as given, with no range check at this
                // point.
                CurProfileChangeEvent.Invoke(device, profile);
            }
        }

        /// <summary>
        /// 当前模式改变
        /// </summary>
        public delegate void CurModelChange(Device_E device, byte model);

        /// <summary>
        /// 当前模式改变
        /// </summary>
        public static event CurModelChange CurModelChangeEvent;

        /// <summary>
        /// 当前模式改变
        /// </summary>
        public static int CurModelChangeEventCount
        {
            get
            {
                return CurModelChangeEvent?.GetInvocationList().Length ?? 0;
            }
        }

        /// <summary>
        /// 当前模式改变
        /// </summary>
        public static void CurModel(Device_E device, byte model)
        {
            if (CurModelChangeEvent != null)
            {
                // The model byte is passed on unchanged, like the profile and DPI values.
                CurModelChangeEvent.Invoke(device, model);
            }
        }

        /// <summary>
        /// 当前Dpi模式
        /// </summary>
        public delegate void CurDPIChange(Device_E device, byte dpi);

        /// <summary>
        /// 当前Dpi模式
        /// </summary>
        public static event CurDPIChange CurDPIChangeEvent;

        /// <summary>
        /// 当前Dpi模式
        /// </summary>
        public static int CurDPIChangeEventCount
        {
            get
            {
                return CurDPIChangeEvent?.GetInvocationList().Length ?? 0;
            }
        }

        /// <summary>
        /// 当前Dpi模式
        /// </summary>
        public static void CurDPI(Device_E device, byte dpi)
        {
            if (CurDPIChangeEvent != null)
            {
                // The dpi byte is handed to handlers as received, with no check.
                CurDPIChangeEvent.Invoke(device, dpi);
            }
        }

        /// <summary>
        /// 灯光事件
        /// </summary>
        public delegate void CurLightChange(Device_E device);

        /// <summary>
        /// 当前灯光更改
        /// </summary>
        public static event CurLightChange CurLightEvent;

        /// <summary>
        /// 灯光事件次数
        /// </summary>
        public static int CurLightChangeCount
        {
            get
            {
                return CurLightEvent?.GetInvocationList().Length ?? 0;
            }
        }

        /// <summary>
        /// 当前灯光更改
        /// </summary>
        public static void CurLight(Device_E device)
        {
            if (CurLightEvent != null)
            {
                // Only the device is passed and no lighting values come with it.
                CurLightEvent.Invoke(device);
            }
        }

        /// <summary>
        /// 校准事件处理
        /// </summary>
        public delegate void ECalibration(Device_E device, string eCalibrationEventTmp);

        /// <summary>
        /// 校准事件处理
        /// </summary>
        public static event ECalibration ECalibrationEvent;

        /// <summary>
        /// 校准事件处理次数
        /// </summary>
        public static int ECalibrationEventCount
        {
            get
            {
                return ECalibrationEvent?.GetInvocationList().Length ?? 0;
            }
        }

        /// <summary>
        /// 校准事件处理
        /// </summary>
        public static void CalibrationEvent(Device_E device, string eCalibrationEventTmp)
        {
            if (ECalibrationEvent != null)
            {
                // The calibration string is passed unchanged to every handler and may be null.
                ECalibrationEvent.Invoke(device, eCalibrationEventTmp);
            }
        }

        /// <summary>
        /// 拔插鼠标
        /// </summary>
        public delegate void PullOutPlug();

        /// <summary>
        /// 拔插鼠标
        /// </summary>
        public static event PullOutPlug PullOutPlugEvent;

        /// <summary>
        /// 拔插鼠标
        /// </summary>
        public static int PullOutPlugEventCount
        {
            get
            {
                return PullOutPlugEvent?.GetInvocationList().Length ?? 0;
            }
        }

        /// <summary>
        /// 拔插鼠标
        /// </summary>
        public static void PullOutPlugRun()
        {
            if (PullOutPlugEvent != null)
            {
                // PullOutPlug carries no arguments, so handlers are not told which device was
                // plugged or unplugged.
                PullOutPlugEvent.Invoke();
            }
        }
    }
}
