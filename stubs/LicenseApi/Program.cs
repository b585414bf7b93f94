// Stand-in for the maker's licence server, which can't be had here. It listens on 127.0.0.1 and
// refuses every request, as a licence server stand-in must, with the server's error codes: L021
// for the CNPJ check, L001 for any other request that names a hash_license_id, L002 for the rest.
// It never issues a licence. One line per request, with its body, goes to standard output.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace LicenseApi
{
    public class LicenseServerStandIn : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        public LicenseServerStandIn(int port)
        {
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return; // closed
                }
                Refuse(context);
            }
        }

        private static void Refuse(HttpListenerContext context)
        {
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();

            var path = context.Request.Url.AbsolutePath;
            var code = path.EndsWith("/cnpj") ? "L021"
                     : Regex.IsMatch(body, "\"hash_license_id\"\\s*:\\s*\"") ? "L001"
                     : "L002";
            Console.WriteLine($"{context.Request.HttpMethod} {path} {body} -> {code}");

            var reply = Encoding.UTF8.GetBytes($"{{\"erro\":\"{code}\",\"mensagem\":\"Recusado pelo servidor de licença de teste\"}}");
            context.Response.StatusCode = 400;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(reply, 0, reply.Length);
            context.Response.Close();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        public static void Main(string[] args)
        {
            var port = int.Parse(args[0]);
            using (new LicenseServerStandIn(port))
            {
                Console.WriteLine($"Licence server stand-in on http://127.0.0.1:{port}/ (refuses every request)");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
