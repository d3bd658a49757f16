/*
 * Flashes firmware to a HID device through feature reports. DoUpdate initializes the device once,
 * turns a hex-text firmware file into a 64 KB memory image, erases the needed 128-byte sectors,
 * writes them, sends each sector again under the read command, and then sends the end command.
 * Every protocol step goes through SendToDev, which stamps the report ID and checksum onto a
 * TUsb_TrPacket, sends it with a set-feature call, then polls get-feature until the device answers
 * with the same command and checks the echoed fields. The image is indexed by flash address, and
 * the firmware's last address is read from the image itself, which sizes the erase and write
 * passes.
 */
using CToolClassLib.StructDeal;
using GtoolBase.GTool.Dev;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using static USBHIDControl.WindowsUSBAPI;

namespace GToolBase.Option.JALBERIO.FWUpdate.M08Flash
{
    /// <summary>
    /// Packed with no padding, the struct marshals to 135 bytes in field order with checksum as the
    /// final byte, which is why CalcChecksum sums every byte but the last.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TUsb_TrPacket
    {
        /// <summary>
        /// Default allocates the 128-byte array that ByValArray marshalling expects; the Create*
        /// methods index into data, so packets must start from Default.
        /// </summary>
        public static TUsb_TrPacket Default => new TUsb_TrPacket
        {
            data = new byte[128]
        };

        public byte repId;
        public byte cmd;
        public byte sts;
        public ushort addr;
        public byte dataLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] data;
        public byte checksum;
    }

    class M80Updater : JalberioFWUpdaterBase
    {
        #region
        /// <summary>
        /// Set once InitDevice returns 0, after which DoUpdate skips initialization on later calls.
        /// </summary>
        public bool isDeviceInit = false;
        //! USB Report ID for SW mode
        private const int USB_FW_UPDATE_SW_MODE_REP_ID = 0x06;

        /// <summary>
        /// InitDevice sends each row in turn as a feature report under
        /// USB_FW_UPDATE_SW_MODE_REP_ID; onBoardUpdateFwErrorTabNum must not exceed the row count.
        /// </summary>
        private static readonly byte[][] onBoardUpdateFwTab =
        {
            new byte[] {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00},
            new byte[] {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00},
            new byte[] {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00},
            new byte[] {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00},
            new byte[] {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00},
            new byte[] {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00},
            new byte[] {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00},
            new byte[] {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00}
        };

        private const int onBoardUpdateFwErrorTabNum = 8;
        /// <summary>
        /// Returned by InitDevice when a table row cannot be sent; any nonzero result leaves
        /// isDeviceInit false.
        /// </summary>
        public const int DOWNLOAD_STS_INIT_FAIL = 2;

        #endregion

        /// <summary>
        /// The memory image is indexed by absolute address, so this is both the first flash address
        /// sent and the offset where sector data is taken from the image.
        /// </summary>
        private const ushort APP_FLASH_START_ADDR = 0x8000;

        public const int DOWNLOAD_CMD_INIT_DEVICE = 0x80; /* init device */

        public const int DOWNLOAD_CMD_ERASE_BLOCK = 0x81; /* erase */

        public const int DOWNLOAD_CMD_WRITE = 0x82; /* write */

        public const int DOWNLOAD_CMD_READ = 0x83; /* read */

        public const int DOWNLOAD_CMD_END = 0x84; /* end */

        public const int MEMORY_SIZE_64K = 0x10000; /* 64K(code) */

        /// <summary>
        /// Low byte of a two-byte little-endian field in the image, at 0x8004 and 0x8005, that
        /// holds the firmware's last address.
        /// </summary>
        public const int DEVICE_CODE_END_ADDRESS_ADDR = 0x8004;

        public const int FLASH_SECTOR_SIZE = 128;

        private const int USB_FW_UPDATE_REP_ID = 0x05;

        public M80Updater(CUSBDevice usbDevice) : base(usbDevice)
        {

        }

        /// <summary>
        /// Returns silently when init, erase or write fails, without throwing; the end packet goes
        /// out only after erase and write both succeed, and its result is not checked.
        /// </summary>
        public override void DoUpdate(string filePath)
        {
            if (!isDeviceInit)
            {
                isDeviceInit = (InitDevice() == 0);
            }
            if (!isDeviceInit)
            {
                return;
            }
            byte[] data = GetFirmwareUpdateData(filePath);
            if (!EraseBlock(data) || !MemoryWrite(data))
            {
                return;
            }
            SendToDev(CreateRestartUSBPacket());
        }

        /// <summary>
        /// The table rows are sent only if the first report succeeds, and a failed row returns
        /// DOWNLOAD_STS_INIT_FAIL. If the first report fails, the table is skipped and the init
        /// packet is still sent, so the result is SendToDev's, where 0 means the device accepted
        /// it.
        /// </summary>
        private int InitDevice()
        {
            Report report = new Report(USB_FW_UPDATE_SW_MODE_REP_ID, new byte[7]);

            if (HidD_SetFeatureReport(_deviceIO.G_HidDeviceObject, ref report, 0))
            {
                for (int i = 0; i < onBoardUpdateFwErrorTabNum; i++)
                {
                    report = new Report(USB_FW_UPDATE_SW_MODE_REP_ID, onBoardUpdateFwTab[i], 1);
                    if (!HidD_SetFeatureReport(_deviceIO.G_HidDeviceObject, ref report, 0))
                    {
                        return DOWNLOAD_STS_INIT_FAIL;
                    }
                }
            }
            return SendToDev(CreateInitUSBPacket());
        }

        public bool EraseBlock(byte[] data)
        {
            // A single erase packet carries the whole sector count, so GetFlashSectorCount must be
            // able to read the end address from the image first.
            return SendToDev(CreateEraseUSBPacket(GetFlashSectorCount(data))) == 0;
        }

        public bool MemoryWrite(byte[] data)
        {
            // Splits the firmware into chunks of at most 128 bytes: a size of 300 sends 128, 128
            // and 44 bytes at 0x8000, 0x8080 and 0x8100, taken from the same offsets of the image.
            // The first nonzero status stops the pass with false.
            int dataLen = GetFwSize(data);
            int i = 0;
            int remainLen = dataLen;
            while (i < dataLen)
            {
                int writeSize = remainLen > FLASH_SECTOR_SIZE ? FLASH_SECTOR_SIZE : remainLen;
                TUsb_TrPacket packet = CreateWriteUSBPacket(i, data.Skip(APP_FLASH_START_ADDR + i).Take(writeSize).ToArray());
                remainLen -= writeSize;
                i += writeSize;

                if (SendToDev(packet) != 0)
                {
                    return false;
                }
            }

            // Second pass over the same chunks, this time sent with the read command and the
            // expected image bytes; every chunk must also return status 0.
            int j = 0;
            int remainLen2 = dataLen;
            while (j < dataLen)
            {
                int writeSize = remainLen2 > FLASH_SECTOR_SIZE ? FLASH_SECTOR_SIZE : remainLen2;
                TUsb_TrPacket packet2 = CreateReadUSBPacket(j, data.Skip(APP_FLASH_START_ADDR + j).Take(writeSize).ToArray());
                remainLen2 -= writeSize;
                j += writeSize;
                if (SendToDev(packet2) != 0)
                {
                    return false;
                }
            }
            return true;
        }

        public static TUsb_TrPacket CreateInitUSBPacket()
        {
            TUsb_TrPacket packet = TUsb_TrPacket.Default;
            packet.cmd = DOWNLOAD_CMD_INIT_DEVICE;
            return packet;
        }

        /// <summary>
        /// The count goes through a byte cast, so only its low 8 bits reach the device: 128 stays
        /// 128, while 256 becomes 0.
        /// </summary>
        public static TUsb_TrPacket CreateEraseUSBPacket(int flashSectorCount)
        {
            TUsb_TrPacket packet = TUsb_TrPacket.Default;
            packet.cmd = DOWNLOAD_CMD_ERASE_BLOCK;
            packet.addr = APP_FLASH_START_ADDR;
            packet.dataLen = 0x01;
            packet.data[0] = (byte)flashSectorCount;
            return packet;
        }

        /// <summary>
        /// data may hold at most 128 bytes or CopyTo throws; the address is start plus idx
        /// truncated to 16 bits, so idx 0x80 gives 0x8080.
        /// </summary>
        public static TUsb_TrPacket CreateWriteUSBPacket(int idx, byte[] data)
        {
            TUsb_TrPacket packet = TUsb_TrPacket.Default;
            packet.cmd = DOWNLOAD_CMD_WRITE;
            packet.addr = (ushort)(APP_FLASH_START_ADDR + idx);
            packet.dataLen = (byte)data.Length;
            data.CopyTo(packet.data, 0);
            return packet;
        }

        public static TUsb_TrPacket CreateReadUSBPacket(int idx, byte[] data)
        {
            TUsb_TrPacket packet = TUsb_TrPacket.Default;
            packet.cmd = DOWNLOAD_CMD_READ;
            packet.addr = (ushort)(APP_FLASH_START_ADDR + idx);
            packet.dataLen = (byte)data.Length;
            data.CopyTo(packet.data, 0);
            return packet;
        }

        /// <summary>
        /// SendToDev sets sts to 50 on end packets and returns 0 as soon as the set-feature call
        /// succeeds and the parsed packet still carries the end command, without polling for an
        /// acknowledgement.
        /// </summary>
        public static TUsb_TrPacket CreateRestartUSBPacket()
        {
            TUsb_TrPacket packet = TUsb_TrPacket.Default;
            packet.cmd = DOWNLOAD_CMD_END;
            return packet;
        }

        public Report GetReport(TUsb_TrPacket packet)
        {
            byte[] reportBuff = CStructDeal.StructToBytes(packet);
            return new Report(packet.repId, reportBuff, 1);
        }

        /// <summary>
        /// The report buffer is shifted one byte right into a new array so it lines up with the
        /// struct from cmd onward; the zero at index 0 lands in repId, which callers overwrite with
        /// report.reportID. Fewer than 134 buffer bytes make BytesToStructure throw.
        /// </summary>
        public TUsb_TrPacket GetUsb_TrPacket(Report report)
        {
            byte[] reportBuff = new byte[report.reportBuff.Length + 1];
            Array.Copy(report.reportBuff, 0, reportBuff, 1, reportBuff.Length - 1);
            return BytesToStructure<TUsb_TrPacket>(reportBuff);
        }

        /// <summary>
        /// Copies exactly SizeOf(T) bytes into unmanaged memory, which is freed in finally, and
        /// marshals them; extra trailing bytes are ignored, and shorter input throws.
        /// </summary>
        private T BytesToStructure<T>(byte[] bytes)
        {
            int size = Marshal.SizeOf(typeof(T));
            if (bytes.Length < size)
            {
                throw new Exception("Invalid parameter");
            }
            IntPtr ptr = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.Copy(bytes, 0, ptr, size);
                return (T)Marshal.PtrToStructure(ptr, typeof(T));
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        /// <summary>
        /// 8-bit wrapping sum of all serialized bytes except the last, so the packet's old checksum
        /// never affects the result; for example 0xF0 plus 0x20 gives 0x10.
        /// </summary>
        public byte CalcChecksum(TUsb_TrPacket packet)
        {
            byte result = 0;
            byte[] array = CStructDeal.StructToBytes(packet);
            for (int i = 0; i < array.Length - 1; i++)
            {
                result += array[i];
            }
            return result;
        }

        /// <summary>
        /// Throws FileNotFoundException for a missing path; otherwise returns the full 64 KB image
        /// built from the file's records.
        /// </summary>
        public byte[] GetFirmwareUpdateData(string filePath)
        {
            if (!System.IO.File.Exists(filePath))
            {
                throw new System.IO.FileNotFoundException("Firmware Upadate File is Not Found");
            }
            var data = System.IO.File.ReadAllBytes(filePath);
            var baseData = HandleFirmwareBaseData(data);
            return HandleFirmwareUpdateDatas(baseData);
        }

        /// <summary>
        /// Splits the file on LF and ignores CR, then decodes and checksum-checks each line,
        /// throwing on a mismatch; a last line without LF is still processed. An empty line decodes
        /// to no bytes, so Last() throws there.
        /// </summary>
        private List<byte[]> HandleFirmwareBaseData(byte[] baseData)
        {
            List<byte[]> result = new List<byte[]>();
            void AddDataToResult(List<byte> data)
            {
                var fwData = HandleStringData(Encoding.ASCII.GetString(data.ToArray()));
                if (!VerifyChecksumByte(fwData))
                {
                    throw new Exception("Firmware Update Data Error");
                }
                result.Add(fwData.ToArray());
            }

            List<byte> subData = new List<byte>();

            foreach (var dta in baseData)
            {
                if (dta == '\r')
                {
                    continue;
                }
                else if (dta == '\n')
                {
                    AddDataToResult(subData);
                    subData.Clear();
                }
                else
                {
                    subData.Add(dta);
                }
            }
            if (subData.Count > 0)
            {
                AddDataToResult(subData);
            }
            return result;
        }

        /// <summary>
        /// Skips the first character and reads each following pair of hex digits as one byte; a
        /// line of even total length leaves a single digit at the end, and Substring throws.
        /// </summary>
        private List<byte> HandleStringData(string data)
        {
            List<byte> result = new List<byte>();
            for (int i = 1; i < data.Length; i += 2)
            {
                result.Add(Convert.ToByte(data.Substring(i, 2), 16));
            }
            return result;
        }

        private bool VerifyChecksumByte(List<byte> fwData)
        {
            return fwData.Last() == GetCheckSumByte(fwData);
        }

        /// <summary>
        /// Two's complement of the 8-bit sum of all bytes but the last: a sum of 0x90 becomes 0x6F,
        /// then 0x70, so a valid line's bytes total zero modulo 256.
        /// </summary>
        private byte GetCheckSumByte(List<byte> fwData)
        {
            byte result = 0;
            for (int i = 0; i < fwData.Count - 1; i++)
            {
                result += fwData[i];
            }
            result ^= 0xFF;
            result += 0x01;
            return result;
        }

        /// <summary>
        /// Byte 0 of each record is the data count, bytes 1 and 2 a big-endian address, byte 3 the
        /// type, and the data starts at byte 4. Only type 0 is copied, so 10 80 00 00 puts 16 bytes
        /// at 0x8000. Addresses no record covers stay zero, and a later record overwrites an
        /// earlier one at the same address.
        /// </summary>
        private byte[] HandleFirmwareUpdateDatas(List<byte[]> datas)
        {
            byte[] result = new byte[MEMORY_SIZE_64K];
            foreach (var data in datas)
            {
                if (data[3] == 0x00)
                {
                    Array.Copy(data, 4, result, (data[1] << 8) | data[2], data[0]);
                }
            }
            return result;
        }

        /// <summary>
        /// Little-endian read: 0xFF at 0x8004 and 0xBF at 0x8005 give 0xBFFF.
        /// </summary>
        public int GetFwEndAddr(byte[] abDeviceMemory)
        {
            return (abDeviceMemory[DEVICE_CODE_END_ADDRESS_ADDR + 1] << 8) |
                    abDeviceMemory[DEVICE_CODE_END_ADDRESS_ADDR];
        }

        /// <summary>
        /// The end address is inclusive, hence the +1: 0xBFFF gives 0x4000, which is 16384 bytes.
        /// </summary>
        public int GetFwSize(byte[] abDeviceMemory)
        {
            return GetFwEndAddr(abDeviceMemory) - APP_FLASH_START_ADDR + 1;
        }

        /// <summary>
        /// Rounds up to whole 128-byte sectors: 16384 bytes gives 128 sectors, and 16385 gives 129.
        /// </summary>
        public int GetFlashSectorCount(byte[] abDeviceMemory)
        {
            return (GetFwSize(abDeviceMemory) + FLASH_SECTOR_SIZE - 1) / FLASH_SECTOR_SIZE;
        }

        private int SendToDev(TUsb_TrPacket packet)
        {
            if (packet.cmd == DOWNLOAD_CMD_END)
            {
                packet.sts = 50;
            }
            packet.repId = USB_FW_UPDATE_REP_ID;
            // The checksum is computed after repId is set, because repId is among the summed
            // bytes.
            packet.checksum = CalcChecksum(packet);

            int num = 0;
            while (true)
            {
                // num runs from 0 to 100, so set-feature is tried at most 101 times before
                // returning -1.
                if (num > 100)
                {
                    return -1;
                }
                Report report;
                report = GetReport(packet);
                if (!HidD_SetFeatureReport(_deviceIO.G_HidDeviceObject, ref report, 0))
                {
                    num++;
                    continue;
                }
                // Whatever report holds after the call is parsed back into packet, and the
                // acknowledgement below is checked against this packet.
                packet = GetUsb_TrPacket(report);
                packet.repId = report.reportID;

                if (packet.cmd == DOWNLOAD_CMD_END)
                {
                    break;
                }

                TUsb_TrPacket ack;
                ack = TUsb_TrPacket.Default;
                ack.repId = packet.repId;
                // The request carries the inverted command, so 0x82 becomes 0x7D, while the loop
                // waits for a reply whose cmd equals the original.
                ack.cmd = (byte)(packet.cmd ^ 0xFF);
                Report ackReport = GetReport(ack);

                int num2 = 0;
                while (true)
                {
                    // At most 101 get-feature polls; failed calls and replies that do not match
                    // both count.
                    if (num2 > 100)
                    {
                        return -1;
                    }
                    if (HidD_GetFeatureReport(_deviceIO.G_HidDeviceObject, ref ackReport, 0))
                    {
                        ack = GetUsb_TrPacket(ackReport);
                        ack.repId = ackReport.reportID;
                        if (ack.repId == packet.repId && ack.cmd == packet.cmd)
                        {
                            break;
                        }
                    }
                    num2++;
                }
                // Returns -1 if the reply's checksum is wrong or its addr, dataLen or cmd differ
                // from the packet; otherwise returns the device's status byte, which callers treat
                // as success only when it is 0.
                return ack.checksum != CalcChecksum(ack) || packet.addr != ack.addr || packet.dataLen != ack.dataLen || packet.cmd != ack.cmd ? -1 : ack.sts;
            }

            return 0;
        }
    }
}
