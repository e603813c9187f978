using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace ValbeFen
{
    /// <summary>
    /// Small helpers shared by the data layer: images to and from bytes, numeric ids from text,
    /// and the limits of the workstation service proxies.
    /// </summary>
    public static class Uty
    {
        /// <summary>
        /// Raises the message, array and object-graph limits of a workstation proxy, since
        /// patients carry photos and exams carry their whole sample blob.
        /// </summary>
        public static void ImpostaParametriWebService(BasicHttpBinding b, ServiceEndpoint ep)
        {
            b.MaxReceivedMessageSize = int.MaxValue;
            b.MaxBufferSize = int.MaxValue;
            b.MaxBufferPoolSize = int.MaxValue;
            b.ReaderQuotas.MaxArrayLength = int.MaxValue;
            b.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            b.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            b.ReaderQuotas.MaxDepth = 64;
            foreach (OperationDescription op in ep.Contract.Operations)
            {
                DataContractSerializerOperationBehavior dc = op.Behaviors.Find<DataContractSerializerOperationBehavior>();
                if (dc != null)
                    dc.MaxItemsInObjectGraph = int.MaxValue;
            }
        }

        /// <summary>
        /// Null for null or empty data. The bitmap is a copy, so it does not hold the stream.
        /// </summary>
        public static Bitmap BitmapFromBitmapData(byte[] data)
        {
            if (data == null || data.Length == 0)
                return null;
            using (MemoryStream ms = new MemoryStream(data))
            using (Image img = Image.FromStream(ms))
                return new Bitmap(img);
        }

        public static byte[] BitmapDataFromBitmap(Bitmap b, ImageFormat f)
        {
            if (b == null)
                return null;
            using (MemoryStream ms = new MemoryStream())
            {
                b.Save(ms, f);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// The integer written in s (spaces ignored); 0 when s is empty or not a number.
        /// </summary>
        public static int ParseNumericID(string s)
        {
            int id;
            if (s != null && int.TryParse(s.Trim(), out id))
                return id;
            return 0;
        }
    }
}
