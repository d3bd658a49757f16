/*
 * Abstract base for firmware updaters: the constructor throws on a null CUSBDevice and keeps it in
 * _deviceIO for subclasses, which implement DoUpdate for a file path.
 */
using GtoolBase.GTool.Dev;
using System;

namespace GToolBase.Option.JALBERIO.FWUpdate
{
    public abstract class JalberioFWUpdaterBase
    {
        protected CUSBDevice _deviceIO;

        public abstract void DoUpdate(string filePath);

        public JalberioFWUpdaterBase(CUSBDevice usbDevice)
        {
            if (usbDevice == null)
            {
                throw new Exception("CUSBDevice is not null");
            }
            _deviceIO = usbDevice;
        }
    }
}
