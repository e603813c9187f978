/*
 * Shared static state for serial port selection: a list of port descriptors, the chosen port name
 * and a Bluetooth system string, all initially empty.
 */
using ValbeFen.Entita;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows.Forms;

namespace ValbeFen.Pedana
{
    public static class PortaCOM
    {
        public static List<PortaComDescriptor> listaPorteCom = new List<PortaComDescriptor>();

        public static string PortaCom = "";

        public static string SistemaBT = ""; 

    } 

}
