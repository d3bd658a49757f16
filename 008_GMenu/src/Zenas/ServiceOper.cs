using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Zenas.ClassLib.Service
{
    /// <summary>One request to, or answer from, a local service: the request's JSON and the client method it answers on.</summary>
    public class MethodResult : JsonResult
    {
        public string RequestStr { get; set; }

        public string Protocol { get; set; }
    }

    /// <summary>
    /// Client of a local service that listens on this machine's loopback port: each request is one line of JSON,
    /// and the service answers with one line of JSON, which is handed to RequestEvent.
    /// </summary>
    public class ServiceOper
    {
        public delegate void RequestBack(MethodResult result);

        public event RequestBack RequestEvent;

        public ServiceOper(string serviceName, int port)
        {
            ServiceName = serviceName;
            Port = port;
        }

        public string ServiceName { get; }

        public int Port { get; }

        /// <summary>Sends the request and returns once RequestEvent has had the service's answer, or after as many
        /// milliseconds as the number the service was created with (DTSDevice: 3000, 3 s), whichever comes first.</summary>
        public void Request(MethodResult request)
        {
            Task.Run(() =>
            {
                MethodResult result;
                try
                {
                    using (TcpClient client = new TcpClient())
                    {
                        client.Connect(IPAddress.Loopback, Port);
                        using (NetworkStream stream = client.GetStream())
                        using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                        {
                            byte[] line = Encoding.UTF8.GetBytes(request.JsonSerialize() + "\n");
                            stream.Write(line, 0, line.Length);
                            result = reader.ReadLine().JsonDeserialize<MethodResult>()
                                ?? new MethodResult { err_code = 9, err_msg = ServiceName + " gave no answer" };
                        }
                    }
                }
                catch (Exception ex)
                {
                    result = new MethodResult { err_code = 9, err_msg = ServiceName + ": " + ex.Message };
                }
                result.Protocol ??= request.Protocol;
                result.RequestStr ??= request.RequestStr;
                RequestEvent?.Invoke(result);
            }).Wait(Port);
        }
    }
}
