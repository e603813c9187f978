// Stand-in for the LAN workstation server of workgroup mode (the real server is not available).
// Usage: mono WorkstationServer.exe [base-url] [data-folder]
//   base-url    default http://127.0.0.1:8089/ (the services answer at <base-url>Service<X>/basic)
//   data-folder default the current folder; it holds Data/LizardDB.sdb (made from the shipped schema when
//               missing, as at a program start) and the server's log.
using System;
using System.IO;
using System.Threading;
using ValbeFen;
using ValbeFen.Data;

namespace WorkstationServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            // Mono's WCF keeps about three pool threads blocked per service (accept and receive loops) and needs
            // a free one to re-arm after each request; with the default minimum the pool grows one thread at a
            // time and a request waits seconds for it. Mono applies the minimum only when set before the pool
            // is first used, so it is set first (14 services).
            int w, io;
            ThreadPool.GetMinThreads(out w, out io);
            ThreadPool.SetMinThreads(Math.Max(w, 6 * 14), io);

            string url = args.Length > 0 ? args[0] : "http://127.0.0.1:8089/";
            string dati = Path.GetFullPath(args.Length > 1 ? args[1] : ".");

            // Set up like a program start, before any DM class is touched: the .NET connection string
            // is built from PathDati, the Mono one is relative to the working folder.
            Istanze.isMono = Type.GetType("Mono.Runtime") != null;
            Istanze.PathDati = dati;
            Directory.CreateDirectory(dati);
            Directory.SetCurrentDirectory(dati);
            DBSchema.CreaSeMancante(dati);

            ServerWorkstation.Avvia(url);
            Log.writeLog("WorkstationServer in ascolto su " + url + " (dati: " + dati + ")");
            Console.WriteLine("WorkstationServer in ascolto su " + url);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
