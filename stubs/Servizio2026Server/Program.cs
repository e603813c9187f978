// Stand-in for the Internet Servizio2026 SOAP service, as a console program.
// Usage: mono Servizio2026Server.exe <data-file> [url]
//   data-file  lines "key=value" (see Servizio2026.cs)
//   url        default http://127.0.0.1:8090/Servizio2026.asmx; give the same to the program in its ini key UrlServizio2026
using System;
using System.Threading;

namespace Servizio2026Server
{
    static class Program
    {
        static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("Uso: Servizio2026Server.exe <file dati> [url]");
                Environment.Exit(2);
            }
            string url = args.Length > 1 ? args[1] : "http://127.0.0.1:8090/Servizio2026.asmx";
            Servizio2026.Avvia(url, args[0]);
            Console.WriteLine("Servizio2026Server in ascolto su " + url);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
