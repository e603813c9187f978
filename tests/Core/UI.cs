using System;
using System.Threading;
using System.Windows.Forms;

namespace ValbeFen.Tests
{
    /// <summary>Message-loop helpers for the tests that drive Forms timers (platform, display, glasses).</summary>
    public static class UI
    {
        /// <summary>Pumps the WinForms message loop (Forms timers, Invoke from player threads) until cond or the deadline.</summary>
        public static bool Attendi(Func<bool> cond, double secondi)
        {
            DateTime fine = DateTime.Now.AddSeconds(secondi);
            while (!cond())
            {
                if (DateTime.Now > fine) return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>Runs corpo on a fresh STA thread. Mono starts a Forms timer only on a thread that already has
        /// a message queue: DoEvents makes it.</summary>
        public static void SuThreadUI(Action corpo)
        {
            Exception errore = null;
            Thread t = new Thread(() => { try { Application.DoEvents(); corpo(); } catch (Exception e) { errore = e; } });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            t.Join();
            if (errore != null) throw new Exception("UI thread", errore);
        }
    }
}
