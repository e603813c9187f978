/*
 * Keeps a per-year log file, writes or appends text files, and reads and rewrites key=value lines
 * in ValbeFen.ini, all under Data.Istanze.PathDati; only the license text is read by a relative
 * path. The ini writers also pass their error message to writeLog, and the ini reader does too.
 * Ini reads take lock_ini. The two rewriters hold lock_iniWrite for the whole read-modify-write
 * and take lock_ini again only around the rewrite, so two rewrites cannot interleave and lose each
 * other's change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing.Drawing2D;

using System.ServiceModel;
using Newtonsoft.Json;

namespace ValbeFen
{
    /// <summary>
    /// Shared static helpers for the yearly log and ValbeFen.ini. Failures never propagate to
    /// callers. Access and missing-path errors set DirittoNegatoScrittura; other errors are only
    /// swallowed.
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// Stays true once set: no method here clears it, and it is a plain static field with no
        /// locking. Callers can check it after a write that gave no error.
        /// </summary>
        public static bool DirittoNegatoScrittura = false;
        public static bool DirittoNegatoScritturaAvvisato = false;
        public static bool DirittoNegatoLettura = false;

        /// <summary>
        /// Replaces the whole content of FullPathFileName with strMessage exactly as given, with no
        /// newline added. An empty strMessage leaves an empty file.
        /// </summary>
        public static void writeFileOverwrite(string FullPathFileName, string strMessage)
        {
            try
            {
                // Opening with OpenOrCreate and closing at once creates the file if it is absent,
                // because the Truncate open below throws FileNotFoundException on a file that does
                // not exist.
                System.IO.FileStream logFileStream = new System.IO.FileStream(FullPathFileName, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                logFileStream.Close();
                // Truncate empties the existing file. FileShare.Read lets others open it for
                // reading while it is written, but not for writing.
                System.IO.FileStream logFileStream2 = new System.IO.FileStream(FullPathFileName, System.IO.FileMode.Truncate, System.IO.FileAccess.Write, System.IO.FileShare.Read);
                System.IO.StreamWriter logFileStreamWriter = new System.IO.StreamWriter(logFileStream2);
                logFileStreamWriter.Write(strMessage);
                logFileStreamWriter.Close();
                logFileStream2.Close();
            }
            catch (Exception e) { 
                if (e is System.Security.SecurityException) DirittoNegatoScrittura = true;
                if (e is UnauthorizedAccessException) DirittoNegatoScrittura = true;
                if (e is System.IO.DirectoryNotFoundException) DirittoNegatoScrittura = true;
                if (e is System.IO.FileNotFoundException) DirittoNegatoScrittura = true;
                
            }
        }

        /// <summary>
        /// Appends strMessage to the end of FullPathFileName, creating the file when needed. It
        /// adds no newline or timestamp, so callers supply their own line breaks.
        /// </summary>
        public static void writeFile(string FullPathFileName, string strMessage)
        {
            try
            {
                System.IO.FileStream logFileStream = new System.IO.FileStream(FullPathFileName, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                logFileStream.Close();
                System.IO.FileStream logFileStream2 = new System.IO.FileStream(FullPathFileName, System.IO.FileMode.Append, System.IO.FileAccess.Write, System.IO.FileShare.Read);
                System.IO.StreamWriter logFileStreamWriter = new System.IO.StreamWriter(logFileStream2);
                logFileStreamWriter.Write(strMessage);
                logFileStreamWriter.Close();
                logFileStream2.Close();
            }
            catch (Exception e)
            {
                if (e is System.Security.SecurityException) DirittoNegatoScrittura = true;
                if (e is UnauthorizedAccessException) DirittoNegatoScrittura = true;
                if (e is System.IO.DirectoryNotFoundException) DirittoNegatoScrittura = true;
                if (e is System.IO.FileNotFoundException) DirittoNegatoScrittura = true;	
            }
        }

        /// <summary>
        /// Appends one line of the form "date time - message" to the current year's log. A call
        /// made in year N goes to ValbeFen-N.log, so output moves to a new file at the first write
        /// after New Year.
        /// </summary>
        public static void writeLog(string strMessage)
        {
            try
            {
                // The year fills the {0} placeholder, so each calendar year gets its own
                // ValbeFen-<year>.log file.
                string FullPathLogFileName = Data.Istanze.PathDati + System.IO.Path.DirectorySeparatorChar + "ValbeFen-{0}.log";
                FullPathLogFileName = string.Format(FullPathLogFileName, DateTime.Now.Date.Year);
                System.IO.FileStream logFileStream = new System.IO.FileStream(FullPathLogFileName, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                logFileStream.Close();
                System.IO.FileStream logFileStream2 = new System.IO.FileStream(FullPathLogFileName, System.IO.FileMode.Append, System.IO.FileAccess.Write, System.IO.FileShare.Read);
                System.IO.StreamWriter logFileStreamWriter = new System.IO.StreamWriter(logFileStream2);
                // DateTime.Now.ToString() follows the current culture, so the timestamp format
                // depends on the machine's regional settings.
                logFileStreamWriter.WriteLine(DateTime.Now.ToString() + " - " + strMessage);
                logFileStreamWriter.Close();
                logFileStream2.Close();
            }
            catch (Exception e)
            {
                // When the log itself cannot be written, the message is dropped and only the flag
                // records the failure.
                if (e is System.Security.SecurityException) DirittoNegatoScrittura = true;
                if (e is UnauthorizedAccessException) DirittoNegatoScrittura = true;
                if (e is System.IO.DirectoryNotFoundException) DirittoNegatoScrittura = true;
                if (e is System.IO.FileNotFoundException) DirittoNegatoScrittura = true;
            }

        }

        /// <summary>
        /// lock_ini guards every read of ValbeFen.ini and each rewrite of it. lock_iniWrite is held
        /// across a whole read-modify-write. Whenever both are held, lock_iniWrite is always taken
        /// first.
        /// </summary>
        private static object lock_ini = new object();
        private static object lock_iniWrite = new object();

        /// <summary>
        /// Returns the lines of FileName under PathDati, in order and untrimmed. On any error, such
        /// as a missing file, it logs the message and returns the lines read so far, which may be
        /// an empty list but is never null.
        /// </summary>
        public static List<string> readIni_array(String FileName)
        {
            lock (lock_ini)
            {
                List<string> listaStrInLines = new List<string>();
                System.IO.FileStream fs;
                System.IO.StreamReader sr;
                try
                {
                    // FileShare.ReadWrite lets the read proceed even while another handle has the
                    // file open for writing.
                    fs = new System.IO.FileStream(Data.Istanze.PathDati + System.IO.Path.DirectorySeparatorChar + FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                    sr = new System.IO.StreamReader(fs);
                    while (sr.EndOfStream == false)
                    {
                        string str = sr.ReadLine();
                        listaStrInLines.Add(str);
                    }
                    sr.Close();
                    fs.Close();
                }
                catch (Exception e)
                {
                    writeLog(e.Message);
                }
                return listaStrInLines;
            }
        }

        /// <summary>
        /// Sets nome=valore in ValbeFen.ini. Each line whose text before the first '=' equals nome
        /// exactly (case-sensitive, no trimming) is replaced, other lines are copied unchanged, and
        /// the pair is appended if no line matched. Example: lines A=1, B=2 with nome B and valore
        /// 5 give A=1, B=5; with nome C they give A=1, B=2, C=5.
        /// </summary>
        public static void RiscriviValoresuIni(string nome, string valore)
        {
            lock (lock_iniWrite)
            
            {
                try
                {
                    bool SostituitoValore = false;
                    // The read takes lock_ini by itself and releases it. lock_iniWrite, still
                    // held, keeps other rewrites from slipping in before the write below.
                    List<string> IniLines = readIni_array("ValbeFen.ini");
                    lock (lock_ini)
                    {
                        string FileIni = "ValbeFen.ini";
                        // When the ini is missing, unreadable or empty, nothing is written, so
                        // this method never creates the file; RiscriviValoresuIniSuper does.
                        if (IniLines != null && IniLines.Count > 0)
                        {

                            // FileMode.Create truncates the existing file before the saved lines
                            // are written back.
                            System.IO.FileStream fs = new System.IO.FileStream(Data.Istanze.PathDati + System.IO.Path.DirectorySeparatorChar + FileIni, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite);
                            System.IO.StreamWriter sw = new System.IO.StreamWriter(fs);

                            for (int i = 0; i < IniLines.Count; i++)
                            {
                                // Every matching line is replaced, so duplicate keys all end up
                                // with the new value.
                                if (IniLines[i].Split('=')[0] == nome)
                                {
                                    sw.WriteLine(nome + "=" + valore);
                                    SostituitoValore = true;
                                }
                                else
                                {
                                    sw.WriteLine(IniLines[i]);
                                }
                            }
                            if(!SostituitoValore) sw.WriteLine(nome + "=" + valore);
                            sw.Close();
                            fs.Close();
                        }
                    }
                }
                catch (Exception e)
                {
                    if (e is System.Security.SecurityException) DirittoNegatoScrittura = true;
                    if (e is UnauthorizedAccessException) DirittoNegatoScrittura = true;
                    if (e is System.IO.DirectoryNotFoundException) DirittoNegatoScrittura = true;
                    if (e is System.IO.FileNotFoundException) DirittoNegatoScrittura = true;

                    writeLog(e.Message);
                }
            }

           
        }

        /// <summary>
        /// Works like RiscriviValoresuIni, except that it rewrites even when the ini is missing or
        /// empty.
        /// </summary>
        public static void RiscriviValoresuIniSuper(string nome, string valore)
        {
            lock (lock_iniWrite)
            {
                try
                {
                    bool SostituitoValore = false;
                    List<string> IniLines = readIni_array("ValbeFen.ini");
                    lock (lock_ini)
                    {
                        string FileIni = "ValbeFen.ini";
                        

                            System.IO.FileStream fs = new System.IO.FileStream(Data.Istanze.PathDati + System.IO.Path.DirectorySeparatorChar + FileIni, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite);
                            System.IO.StreamWriter sw = new System.IO.StreamWriter(fs);

                            for (int i = 0; i < IniLines.Count; i++)
                            {
                                if (IniLines[i].Split('=')[0] == nome)
                                {
                                    sw.WriteLine(nome + "=" + valore);
                                    SostituitoValore = true;
                                }
                                else
                                {
                                    sw.WriteLine(IniLines[i]);
                                }
                            }
                            // With no lines read, the loop is skipped and this line writes the new
                            // pair alone, creating ValbeFen.ini if it did not exist.
                            if (!SostituitoValore) sw.WriteLine(nome + "=" + valore);
                            sw.Close();
                            fs.Close();
                        
                    }
                }
                catch (Exception e)
                {
                    if (e is System.Security.SecurityException) DirittoNegatoScrittura = true;
                    if (e is UnauthorizedAccessException) DirittoNegatoScrittura = true;
                    if (e is System.IO.DirectoryNotFoundException) DirittoNegatoScrittura = true;
                    if (e is System.IO.FileNotFoundException) DirittoNegatoScrittura = true;
                    writeLog(e.Message);
                }
            }


        }



        /// <summary>
        /// Returns the value of nome from ValbeFen.ini, or an empty string when the file or key is
        /// missing. If the key appears more than once, the last matching line wins, because the
        /// loop never stops early.
        /// </summary>
        public static string LeggiValoresuIni(string nome)
        {
            string Risposta = string.Empty;
            string FileIni = "ValbeFen.ini";
            try
            {
                List<string> IniLines = readIni_array(FileIni);
                if (IniLines != null && IniLines.Count > 0)
                {
                    for (int i = 0; i < IniLines.Count; i++)
                    {
                        // A value may itself contain '='. For "Url=a?b=1" the split gives Url, a?b
                        // and 1, and the later parts are joined back with '=' into "a?b=1". A line
                        // holding only the key and no '=' has a single part and leaves the answer
                        // unchanged.
                        string[] campi = IniLines[i].Split('=');
                        if (campi[0] == nome)
                        {
                            if (campi.Length == 2) Risposta = campi[1];
                            else if (campi.Length > 2)
                            {
                                Risposta = campi[1];
                                for (int j = 2; j < campi.Length; j++)
                                {
                                    Risposta = Risposta + "=" + campi[j];
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
                
            if(Risposta==null) Risposta = string.Empty;

            return Risposta;
        }

        /// <summary>
        /// Returns the whole of License.txt, an empty string for an empty file, or the fixed text
        /// "Nessuna licenza trovata!" after logging any error. The path is relative, so it resolves
        /// against the process's current directory, not PathDati.
        /// </summary>
        public static string LeggiLicenzaTesto()
        {
            string Risposta = string.Empty;
            try
            {
                System.IO.FileStream fs = new System.IO.FileStream("License.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                System.IO.StreamReader sr = new System.IO.StreamReader(fs);
                if (sr.EndOfStream == false)
                {
                    Risposta = sr.ReadToEnd();
                }
                fs.Close();
            }
            catch (Exception e)
            {
                writeLog(e.Message);
                Risposta = "Nessuna licenza trovata!";
            }
            return Risposta;
        }

    }

}
