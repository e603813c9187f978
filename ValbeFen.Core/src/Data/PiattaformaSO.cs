/*
 * Maps Environment.OSVersion to a readable Windows or Unix name. GetMachineOS returns that name
 * followed by the full version string. As a side effect it writes a short name to Istanze.SO and
 * sets Istanze.SOisOK to true for the XP, Vista, 7, 8, 8.1 and 10 branches and for Unix. It never
 * sets the flag to false, and leaves both untouched when no branch matches.
 * GetMachineOSCompatibileAutodiagnosi is independent and reads only the version.
 */
using System;
using ValbeFen.Entita;


namespace ValbeFen.Data
{
	/// <summary>
	/// Descrizione di riepilogo per PiattaformaSO.
	/// </summary>
	public static class PiattaformaSO
	{



		#region METODI + PROPRIETA STATICHE

		public static string GetMachineOS()
		{
			if (Environment.OSVersion.Platform == PlatformID.Win32NT) // new system sign for 2k/XP/2K3
			{
                if (Environment.OSVersion.Version.Major <=4)
                {
                    Istanze.SO = "Windows NT";
                    return string.Format("Windows NT {0}", Environment.OSVersion.Version.ToString());
                }
                    // Only NT majors 4 or below, 5, 6 and 10 are matched; any other major falls
                    // through to the default return. Under major 5, minor 0 is 2000 and every
                    // other minor is XP.
                    if (Environment.OSVersion.Version.Major == 5)
                {
                    if (Environment.OSVersion.Version.Minor == 0)
                    {
                        Istanze.SO = "Windows 2000";
                        return string.Format("Windows 2000 {0}", Environment.OSVersion.Version.ToString());
                    }
                    else
                    {
                        Istanze.SO = "Windows XP";
                        Istanze.SOisOK = true;
                        return string.Format("Windows XP {0}", Environment.OSVersion.Version.ToString());
                    }
                }
                else if (Environment.OSVersion.Version.Major == 6)
                {
                    if (Environment.OSVersion.Version.Minor == 0)
                    {
                        Istanze.SO = "Windows Vista";
                        Istanze.SOisOK = true;
                        return string.Format("Windows Vista {0}", Environment.OSVersion.Version.ToString());
                    }
                    else if (Environment.OSVersion.Version.Minor == 2)
                    {
                        Istanze.SO = "Windows 8";
                        Istanze.SOisOK = true;
                        return string.Format("Windows 8 {0}", Environment.OSVersion.Version.ToString());
                    }
                    else if (Environment.OSVersion.Version.Minor == 3)
                    {
                        Istanze.SO = "Windows 8.1";
                        Istanze.SOisOK = true;
                        return string.Format("Windows 8.1 {0}", Environment.OSVersion.Version.ToString());
                    }
                    else
                    {
                        // Catches minor 1 and any other 6.x minor not listed above; for example,
                        // 6.1.7601.0 gives "Windows 7 6.1.7601.0".
                        Istanze.SO = "Windows 7";
                        Istanze.SOisOK = true;
                        return string.Format("Windows 7 {0}", Environment.OSVersion.Version.ToString());
                    }
                }
                else if (Environment.OSVersion.Version.Major == 10)
                {
                    Istanze.SO = "Windows 10";
                    Istanze.SOisOK = true;
                    return string.Format("Windows 10 {0}", Environment.OSVersion.Version.ToString());
                }
            }

            // For the 9x line, minor 0 is 95, minors 1 to 89 are 98, and 90 or more is Millennium,
            // so 4.10 reads as 98 and 4.90 as Millennium.
            if (Environment.OSVersion.Platform == PlatformID.Win32Windows && Environment.OSVersion.Version.Major >= 4) // line wih 9x/ME
            {
                if (Environment.OSVersion.Version.Minor == 0)
                {
                    Istanze.SO = "Windows 95";
                    return string.Format("Windows 95 {0}", Environment.OSVersion.Version.ToString());
                }
                else if (Environment.OSVersion.Version.Minor < 90)
                {
                    Istanze.SO = "Windows 98";
                    return string.Format("Windows 98 {0}", Environment.OSVersion.Version.ToString());
                }
                else
                {
                    Istanze.SO = "Windows Millennium";
                    return string.Format("Windows Millenim Edition {0}", Environment.OSVersion.Version.ToString());
                }
			}

			// Any Unix platform is labelled Mac OS X and flagged as supported.
			if (Environment.OSVersion.Platform == PlatformID.Unix)
			{
				Istanze.SO = "MAC OS X";
				Istanze.SOisOK = true;

				return (string.Format("Unix / Mac OS X {0}", Environment.OSVersion.Version.ToString()));
			}

			// default
			return Environment.OSVersion.ToString();
		}



		/// <summary>
		/// True only for NT with major 6 or higher: 5.1 gives false, while 6.1 and 10.0 give true;
		/// 9x and Unix platforms always give false.
		/// </summary>
		public static bool GetMachineOSCompatibileAutodiagnosi()
		{

			if (Environment.OSVersion.Platform == PlatformID.Win32NT && (Environment.OSVersion.Version.Major >=6))
				return true;

			return false;
		}

        /// <summary>
        /// Empty body; calling it has no effect.
        /// </summary>
        public static void DiabilitaAccessoriSuMac()
        {
        }

        #endregion
    }
}
