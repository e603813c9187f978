// Stand-in for the force platform: command-line host of SimulatorePedana (see there).
using System;
using System.Globalization;
using System.Threading;

namespace PedanaSimulator
{
    static class Program
    {
        const string Uso =
            "PedanaSimulator [--porta N] [--v0] [--vuoto KG] [--secondi-vuoto S] [--oscillazione FRAZIONE PERIODO_S] [S1 S2 S3 D1 D2 D3]\n" +
            "  kg on each sensor once the empty time is over (default 70 kg spread evenly); port default:\n" +
            "  the one in VALBEFEN_PEDANA_TCP ([name@]host:port) or 47015. Faults on demand, one word per\n" +
            "  line on stdin: checksum | rumore | versione | stallo | zero";

        static int Main(string[] args)
        {
            SimulatorePedana sim = new SimulatorePedana();
            string imp = Environment.GetEnvironmentVariable("VALBEFEN_PEDANA_TCP");
            // Only the port after the last ':' of VALBEFEN_PEDANA_TCP is used; its name and host
            // are ignored, because the simulator always listens on loopback. A later --porta
            // argument overrides it.
            if (!string.IsNullOrEmpty(imp) && imp.LastIndexOf(':') >= 0)
                sim.Porta = int.Parse(imp.Substring(imp.LastIndexOf(':') + 1));
            CultureInfo ci = CultureInfo.InvariantCulture;
            int k = 0;
            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    switch (args[i])
                    {
                        case "--porta": sim.Porta = int.Parse(args[++i]); break;
                        case "--v0": sim.V0 = true; break;
                        case "--vuoto":
                            double v = double.Parse(args[++i], ci);
                            for (int j = 0; j < 6; j++) sim.Vuoto[j] = v;
                            break;
                        case "--secondi-vuoto": sim.SecondiVuoto = double.Parse(args[++i], ci); break;
                        case "--oscillazione":
                            sim.Oscillazione = double.Parse(args[++i], ci);
                            sim.PeriodoOscillazione_s = double.Parse(args[++i], ci);
                            break;
                        default:
                            if (k >= 6) throw new FormatException(args[i]);
                            sim.Carichi[k++] = double.Parse(args[i], ci);
                            break;
                    }
                }
                if (k != 0 && k != 6) throw new FormatException("six loads expected");
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.Error.WriteLine(e.Message);
                Console.Error.WriteLine(Uso);
                return 2;
            }
            if (k == 0)
                for (int j = 0; j < 6; j++) sim.Carichi[j] = 70.0 / 6;

            sim.Start();
            Console.WriteLine("PedanaSimulator on 127.0.0.1:{0}, {1} markers, empty {2} s, loads {3} kg",
                sim.Porta, sim.V0 ? "v0" : "v1", sim.SecondiVuoto.ToString(ci), string.Join(" ", Array.ConvertAll(sim.Carichi, c => c.ToString("0.##", ci))));
            string riga;
            while ((riga = Console.ReadLine()) != null)
            {
                riga = riga.Trim();
                if (riga.Length == 0) continue;
                try { sim.Guasto(riga); Console.WriteLine("guasto: " + riga); }
                catch (ArgumentException e) { Console.Error.WriteLine(e.Message); }
            }
            // stdin closed (e.g. started in the background): keep streaming until killed.
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
