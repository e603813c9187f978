/*
 * Event data that hands a raw pesata byte buffer to a handler together with a count of bytes read.
 */
using System;

namespace ValbeFen.Pedana
{
    public class BufferPesataLettoEventArgs : EventArgs
    {
        private byte[] _BufferPesata;
        private int _Byteread;
        public BufferPesataLettoEventArgs(byte[] bufferPesata, int byteread)
        {
            // The array is stored by reference, not copied, so later writes into the same buffer
            // by the sender show up here as well.
            this._BufferPesata = bufferPesata;
            this._Byteread = byteread;
        }

        public byte[] BufferPesata
        {
            get
            {
                return this._BufferPesata;
            }
            set
            {
                this._BufferPesata = value;
            }
        }

        public int Byteread
        {
            get
            {
                return this._Byteread;
            }
            set
            {
                this._Byteread = value;
            }
        }
    }
}
