/*
 * Exposes DTS audio settings as hub methods that clients invoke. Each method calls a matching
 * static DTSBase operation, stamps the returned result's RequestId with the operation's name,
 * serializes it to JSON and broadcasts it through StartClient.All. Every Set method and
 * GraphicEqRest reply on the shared "GetDtsData" client method, so a client listening there
 * receives each state change and tells them apart by RequestId. Numeric settings arrive as strings
 * and are converted inside each try block. Test also writes the shared static EquimentBase.Device,
 * and that value stays set after the call returns.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GToolBase.Option.Common;
using GToolBase.Option.Equment;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using Evrenor.ClassLib;
using Evrenor.ClassLib.Others;
using Evrenor.ClassLib.Service;

namespace G_Menu.Hubs
{
    /// <summary>
    /// Hub for DTS requests. It derives from GlobalHub and reaches SystemHub only through the
    /// static InterFunRun call in RequestMsg.
    /// </summary>
    public class DTSHub : GlobalHub
    {
        /// <summary>
        /// The logger is typed as ILogger&lt;GlobalHub&gt; and passed straight to the base. HubName
        /// is assigned after the base constructor has finished, so the base constructor cannot see
        /// this value.
        /// </summary>
        public DTSHub(ILogger<GlobalHub> logger) : base(logger)
        {
            HubName = nameof(DTSHub);
        }
        public async Task Test()
        {
            try
            {
                // Overwrites the static device selection shared by every reader of
                // EquimentBase.Device. The next line then uses the enum member's name as the
                // lookup key for the HID attributes.
                GToolBase.Option.Equment.EquimentBase.Device = GtoolBase.DevUSBEvent.Device_E.SLIMLOGITECH;
                var result = SystemOper.GetHIDD_ATTRIBUTES(GToolBase.Option.Equment.EquimentBase.Device.ToString());
                result.RequestId = "GetHIDD_ATTRIBUTES";
                // The HID result goes to the generic "revice" client method, while the DTS read
                // that follows goes to "GetDtsData".
                await StartClient.All.SendAsync("revice", result.JsonSerialize());

                // The same variable is reused for the DTS read. Because both steps share one try,
                // an exception in the HID step skips this read and the second broadcast.
                result = DTSBase.GetDtsData();
                result.RequestId = "GetDtsData";
                await StartClient.All.SendAsync("GetDtsData", result.JsonSerialize());
            }
            catch (Exception ex)
            {
                // The catch names "revice" as the client method and "GetDtsData" as the request,
                // whichever of the two steps failed.
                ThrowError(ex, "revice", "GetDtsData");
            }
        }
        /// <summary>
        /// Relays a protocol message. It is first handed to SystemHub.InterFunRun with the message
        /// and its RequestStr as inputs and a JSON copy keyed by msg.Protocol, then broadcast to
        /// the client method named by msg.Protocol. This method has no try block and returns
        /// without awaiting the send.
        /// </summary>
        public void RequestMsg(MethodResult msg)
        {
            SystemHub.InterFunRun("DTS通讯", "DTS(protocol)", new List<KeyValue>
            {
                new KeyValue("protocol",msg),
                new KeyValue("requestStr",msg.RequestStr),
            }, new List<KeyValue> { new KeyValue(msg.Protocol, msg.JsonSerialize()) });
            // RequestId is overwritten only after the JSON copy above was made. That copy keeps
            // the incoming RequestId, while the broadcast carries "RequestMsg".
            msg.RequestId = "RequestMsg";
            StartClient.All.SendAsync(msg.Protocol, msg.JsonSerialize());

        }
        /// <summary>
        /// 取得DTS資料 
        /// </summary>
        public async Task GetDtsData()
        {
            try
            {
                // This is a plain read, but it uses the same "GetDtsData" channel as the setters'
                // replies, so one client handler processes both.
                var result = DTSBase.GetDtsData();
                result.RequestId = "GetDtsData";
                await StartClient.All.SendAsync("GetDtsData", result.JsonSerialize());
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetDtsData", "GetDtsData");
            }
        }
        public async Task SetAPO(string iValue)
        {
            try
            {
                // ToInt32 runs inside the try, so any exception it raises lands in the catch just
                // like one from DTSBase.
                var result = DTSBase.SetAPO(iValue.ToInt32());
                result.RequestId = "SetAPO";

                // The reply goes to "GetDtsData" rather than a SetAPO channel, and the client
                // distinguishes setter replies by RequestId.
                await StartClient.All.SendAsync("GetDtsData", result.JsonSerialize());
            }
            catch (Exception ex)
            {
                // Error reporting mirrors the success path: client method "GetDtsData", request
                // name "SetAPO".
                ThrowError(ex, "GetDtsData", "SetAPO");
            }
        }
        /// <summary>
        /// 設定Content模式
        /// </summary>
        public async Task SetAutoContentMode(string iValue)
        {
            try
            {
                // The content mode is sent to DTSBase as an integer converted from the client's
                // string.
                var result = DTSBase.SetAutoContentMode(iValue.ToInt32());
                result.RequestId = "SetAutoContentMode";

                await StartClient.All.SendAsync("GetDtsData", result.JsonSerialize());
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetDtsData", "SetAutoContentMode");
            }
        }
        public async Task SetSpatial(string iValue)
        {
            try
            {
                var result = DTSBase.SetSpatial(iValue.ToInt32());
                result.RequestId = "SetSpatial";
                await StartClient.All.SendAsync("GetDtsData", result.JsonSerialize());
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetDtsData", "SetSpatial");
            }
        }
        public async Task SetCurrentOperateMode(string mode)
        {
            try
            {
                // Unlike the integer setters, the mode goes through to DTSBase as text, with no
                // conversion in the hub.
                var result = DTSBase.SetCurrentOperateMode(mode);
                result.RequestId = "SetCurrentOperateMode";
                await StartClient.All.SendAsync("GetDtsData", result.JsonSerialize());

            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetDtsData", "SetCurrentOperateMode");
            }
        }

        public async Task SetVirtualization(string iValue)
        {
            try
            {
                // Same pattern as SetAPO: convert, call DTSBase, tag and broadcast on
                // "GetDtsData".
                var result = DTSBase.SetVirtualization(iValue.ToInt32());
                result.RequestId = "SetVirtualization";
                await StartClient.All.SendAsync("GetDtsData", result.JsonSerialize());

            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetDtsData", "SetVirtualization");
            }
        }
        public async Task SetLoudnessControl(string iValue)
        {
            try
            {
                var result = DTSBase.SetLoudnessControl(iValue.ToInt32());
                result.RequestId = "SetLoudnessControl";
                await StartClient.All.SendAsync("GetDtsData", result.JsonSerialize());

            }
            catch (Exception ex)
            {
                // The request name passed here matches the RequestId used on success,
                // "SetLoudnessControl".
                ThrowError (ex, "GetDtsData", "SetLoudnessControl");
            }
        }
        public async Task SetDialogEnhancement(string iValue)
        {
            try
            {
                var result = DTSBase.SetDialogEnhancement(iValue.ToInt32());
                result.RequestId = "SetDialogEnhancement";
                await StartClient.All.SendAsync("GetDtsData", result.JsonSerialize());
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetDtsData", "SetDialogEnhancement");
            }
        }
        public async Task SetRooms(string room)
        {
            try
            {
                // The room is passed through as text, like the operate mode and stereo preference.
                var result = DTSBase.SetRooms(room);
                result.RequestId = "SetRooms";
                await StartClient.All.SendAsync("GetDtsData", result.JsonSerialize());

            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetDtsData", "SetRooms");
            }
        }
        public async Task SetBassTbhdx(string iValue)
        {
            try
            {
                var result = DTSBase.SetBassTbhdx(iValue.ToInt32());
                result.RequestId = "SetBassTbhdx";
                await StartClient.All.SendAsync("GetDtsData", result.JsonSerialize());

            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetDtsData", "SetBassTbhdx");
            }
        }
        public async Task SetHeadphoneEq(string iValue)
        {
            try
            {
                var result = DTSBase.SetHeadphoneEq(iValue.ToInt32());
                result.RequestId = "SetHeadphoneEq";
                await StartClient.All.SendAsync("GetDtsData", result.JsonSerialize());
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetDtsData", "SetHeadphoneEq");
            }
        }
        public async Task SetStereoPreference(string stereoPreference)
        {
            try
            {
                // The stereo preference string is forwarded as received, without conversion.
                var result = DTSBase.SetStereoPreference(stereoPreference);
                result.RequestId = "SetStereoPreference";
                await StartClient.All.SendAsync("GetDtsData", result.JsonSerialize());

            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetDtsData", "SetStereoPreference");
            }
        }
        public async Task SetGraphicEq(string iValue)
        {
            try
            {
                var result = DTSBase.SetGraphicEq(iValue.ToInt32());
                result.RequestId = "SetGraphicEq";
                await StartClient.All.SendAsync("GetDtsData", result.JsonSerialize());

            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetDtsData", "SetGraphicEq");
            }
        }
        public async Task GraphicEqRest()
        {
            try
            {
                // Takes no input, and its result is broadcast on "GetDtsData" like a setter's
                // reply.
                var result = DTSBase.GraphicEqRest();
                result.RequestId = "GraphicEqRest";
                await StartClient.All.SendAsync("GetDtsData", result.JsonSerialize());
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetDtsData", "GraphicEqRest");
            }
        }
        public async Task SetGeqBandGain(string iValues)
        {
            try
            {
                // iValues must be a JSON array of integers. For example, "[3,0,-2]" becomes three
                // values handed to DTSBase in that order, and the array length is not checked
                // here.
                var vals = iValues.JsonDeserialize<int[]>();
                var result = DTSBase.SetGeqBandGain(vals);
                result.RequestId = "SetGeqBandGain";
                await StartClient.All.SendAsync("GetDtsData", result.JsonSerialize());
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetDtsData", "SetGeqBandGain");
            }
        }
    }
}
