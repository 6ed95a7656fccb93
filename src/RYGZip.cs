/*
 * Turns text into gzip-compressed Base64 and back, using UTF-8 for the text and the GZipStream
 * class from System.IO.Compression. Compress and DecompressBase64 write a log line and then hand
 * off to the two Universal methods, which do all the work. Each call builds its own streams and
 * keeps no state between calls, so Dispose has nothing to release.
 */
using System;
using System.Runtime.InteropServices;

using System.Text;

using System.IO;
using System.IO.Compression;

using UnityEngine;

public class RYGZip : System.IDisposable
{
    [DllImport("__Internal")]
    static extern string _Compress (string raw);
    [DllImport("__Internal")]
    static extern string _DecompressBase64(string gzip);

    #region Android
    private static AndroidJavaClass m_pluginGZAndroidJavaClass;

    public static void InitializeAndroidGZip()
    {
        var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJNI.AttachCurrentThread();
    }
    #endregion

    public static string Compress (string raw)
    {
        Debug.Log("haha--RYGZip--Compress");
        return UniversalGZCompress(raw);
    }

    public static string DecompressBase64 (string gzip)
    {
        Debug.Log("haha--RYGZip--DecompressBase64");
        return UniversalGZDecompress(gzip);
    }

    public static string UniversalGZDecompress (string inCompressedText)
    {
        // Convert.FromBase64String throws FormatException on input that is not valid Base64 and
        // ArgumentNullException on null, before any decompression starts.
        byte[] gzipBuffer = System.Convert.FromBase64String(inCompressedText);
        RYUtilities.GetUTF8EncodedString(gzipBuffer);
        using (GZipStream zipStream = new GZipStream(new MemoryStream(gzipBuffer), CompressionMode.Decompress)) 
        {
            // The chunk size is the compressed length plus one. For example, a 40-byte payload
            // reads in 41-byte chunks. The inflated output is usually larger, so the loop below
            // keeps reading until Read returns 0.
            int iSizeOffset = gzipBuffer.Length + 1;
            byte[] buffer = new byte[iSizeOffset];
            using (MemoryStream outMemoryStream = new MemoryStream()) 
            {
                int nbByteRead;
                do 
                {
                    nbByteRead = zipStream.Read(buffer, 0, iSizeOffset);
                    if(nbByteRead > 0)
                    {
                        outMemoryStream.Write(buffer, 0, nbByteRead);
                    }
                } while (nbByteRead > 0);

                // The decompressed bytes are read as UTF-8, matching the encoding used by
                // UniversalGZCompress.
                byte[] outBytes = outMemoryStream.ToArray();
                string outCompressedText = System.Text.Encoding.UTF8.GetString(outBytes, 0, outBytes.Length);
                return (outCompressedText);
            }
        }
    }
    public static string UniversalGZCompress(string inDecompressedText)
    {
        byte[] inBytes = System.Text.Encoding.UTF8.GetBytes(inDecompressedText);
        MemoryStream ms = new MemoryStream();
        // leaveOpen is true, so disposing the GZipStream flushes the gzip trailer into ms without
        // closing it. ms must be read only after this block ends, or the output would be cut
        // short.
        using (GZipStream zipStream = new GZipStream(ms, CompressionMode.Compress, true))
        {
            zipStream.Write(inBytes, 0, inBytes.Length);
        }
        // The write left the position at the end, so it is rewound before the whole buffer is
        // copied out.
        ms.Position = 0;
        byte[] compressed = new byte[ms.Length];
        ms.Read(compressed, 0, compressed.Length);
        
        return System.Convert.ToBase64String(compressed);
    }

    public void Dispose ()
    {
    }
}
