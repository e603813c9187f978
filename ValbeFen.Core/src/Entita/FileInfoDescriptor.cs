/*
 * Wraps a FileInfo whose ToString gives the name, last write time and size in MB, for example
 * 3145728 bytes as "3.00 MB".
 */
using System.IO;

namespace ValbeFen.Entita
{
    public class FileInfoDescriptor
    {
        public FileInfo FI;

        public FileInfoDescriptor(FileInfo fi)
        {
            FI = fi;
        }

        public override string ToString()
        {
            float sizeMb = FI.Length / 1048576F;
            return string.Format("{0} [{1}, {2:0.00} MB]", FI.Name, FI.LastWriteTime.ToString(), sizeMb);
        }
    }
}
