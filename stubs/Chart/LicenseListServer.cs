// Stand-in for the maker's licence-list server: an HTTP server on this machine that answers every request
// with a licence list that grants no machine. It never grants, whatever it is asked.
// Its address is the setting WELVAVIO_LICENSE_LIST, the same one the obfuscator stand-in gives the indicators.
using System;
using System.Net;
using System.Text;
using System.Threading;
using Security.Native;

namespace NinjaTrader.Chart
{
    public class LicenseListServer : IDisposable
    {
        // count|product|licensee|expiry|machine, for no machine: no machine id stands in it
        private const string List = "0|WelvaVio|unlicensed|-|-|0|WelvaVioHD|unlicensed|-|-";

        private readonly HttpListener listener = new HttpListener();

        /// <summary>Starts listening at the licence list's address; throws if the address is taken.</summary>
        public LicenseListServer()
        {
            Uri address = new Uri(NativeCryptoHelper.DecodeResourceString(1166));
            listener.Prefixes.Add(address.GetLeftPart(UriPartial.Authority) + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>Starts the server unless one already answers at the address; null then.</summary>
        public static LicenseListServer StartOrExpect()
        {
            try
            {
                return new LicenseListServer();
            }
            catch (HttpListenerException)
            {
                return null;
            }
            catch (System.Net.Sockets.SocketException) // what Mono throws when the address is taken
            {
                return null;
            }
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                byte[] body = Encoding.UTF8.GetBytes(List);
                context.Response.ContentType = "text/plain; charset=utf-8";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
