/*
 * Compresses and decompresses byte arrays and strings with SharpZipLib in two formats, Deflate and
 * GZip. Each compressor writes through a compression stream into a MemoryStream and takes the
 * bytes after closing that stream. Each decompressor wraps the input in a MemoryStream and reads
 * the decompressing stream to its end. The string compressors and all the decompressors wrap any
 * failure in an Exception that keeps the original as InnerException.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using ICSharpCode.SharpZipLib.GZip;

namespace TalviVel.Utility
{
	public class CompressionUtil
	{
		private CompressionUtil()
		{
		}

		public static byte[] Deflate(byte[] abyUncompressed)
		{
			MemoryStream memStream = new MemoryStream();
			Stream compressStream = new DeflaterOutputStream(memStream);

			compressStream.Write(abyUncompressed, 0, abyUncompressed.Length);
			// Close finishes the compressed data by writing the remaining output and the trailer.
			// Without it the array would be truncated. Closing also closes memStream, but ToArray
			// still works on a closed MemoryStream.
			compressStream.Flush();
			compressStream.Close();

			return memStream.ToArray();
		}

		public static byte[] Gzip(byte[] abyUncompressed)
		{
			MemoryStream memStream = new MemoryStream();
			Stream compressStream = new GZipOutputStream(memStream);

			compressStream.Write(abyUncompressed, 0, abyUncompressed.Length);
			compressStream.Flush();
			compressStream.Close();

			return memStream.ToArray();
		}

		public static byte[] DeflateString(string sString)
		{
			byte[] abyCompressed;

			try
			{
				MemoryStream memStream = new MemoryStream();
				Stream compressStream = new DeflaterOutputStream(memStream);

				// StreamWriter writes UTF-8 without a byte order mark by default. This matches the
				// default UTF-8 StreamReader in InflateString.
				StreamWriter sw = new StreamWriter(compressStream);
				sw.Write(sString);
				// The writer must be flushed before the compression stream closes, or its buffered
				// characters never reach the compressor.
				sw.Flush();
				compressStream.Close();

				abyCompressed = memStream.ToArray();
			}
			catch (Exception e)
			{
				throw new Exception("Error compressing message: " + e.Message, e);
			}

			return abyCompressed;
		}

		public static byte[] GzipString(string sString)
		{
			byte[] abyCompressed;

			try
			{
				MemoryStream memStream = new MemoryStream();
				Stream compressStream = new GZipOutputStream(memStream);

				// Follows the same write, flush and close order as DeflateString, but the output
				// is GZip-framed and is meant for GunzipString.
				StreamWriter sw = new StreamWriter(compressStream);
				sw.Write(sString);
				sw.Flush();
				compressStream.Close();

				abyCompressed = memStream.ToArray();
			}
			catch (Exception e)
			{
				throw new Exception("Error compressing message: " + e.Message, e);
			}

			return abyCompressed;
		}

		public static byte[] Inflate(byte[] abyCompressed)
		{
			try
			{
				Stream decompressStream = new InflaterInputStream(new MemoryStream(abyCompressed));

				MemoryStream memStream = new MemoryStream();

				byte[] abyBuffer = new byte[1024];
				int iBytesRead;

				// Copies in 1024-byte chunks until Read returns 0 at the end of the decompressed
				// data.
				while ((iBytesRead = decompressStream.Read(abyBuffer, 0, 1024)) > 0)
				{
					memStream.Write(abyBuffer, 0, iBytesRead);
				}

				memStream.Flush();

				return memStream.ToArray();
			}
			catch (Exception e)
			{
				// Corrupt input or input that is not Deflate data is rethrown here, wrapped with
				// the original exception as InnerException.
				throw new Exception("Error uncompressing data: " + e.Message, e);
			}
		}

		public static byte[] Gunzip(byte[] abyCompressed)
		{
			try
			{
				Stream decompressStream = new GZipInputStream(new MemoryStream(abyCompressed));

				MemoryStream memStream = new MemoryStream();

				byte[] abyBuffer = new byte[1024];
				int iBytesRead;

				// Uses the same chunked copy as Inflate. The input must be GZip data, as produced
				// by Gzip or GzipString.
				while ((iBytesRead = decompressStream.Read(abyBuffer, 0, 1024)) > 0)
				{
					memStream.Write(abyBuffer, 0, iBytesRead);
				}

				memStream.Flush();

				return memStream.ToArray();
			}
			catch (Exception e)
			{
				throw new Exception("Error uncompressing data: " + e.Message, e);
			}
		}

		public static string InflateString(byte[] abyCompressed)
		{
			try
			{
				Stream decompressStream = new InflaterInputStream(new MemoryStream(abyCompressed));

				// ReadToEnd decodes the decompressed bytes as UTF-8 by default, matching the
				// writer in DeflateString.
				return new StreamReader(decompressStream).ReadToEnd();
				
			}
			catch (Exception e)
			{
				throw new Exception("Error uncompressing message: " + e.Message, e);
			}

		}

		public static string GunzipString(byte[] abyCompressed)
		{
			try
			{
				Stream decompressStream = new GZipInputStream(new MemoryStream(abyCompressed));

				// Reverses GzipString, decoding the decompressed bytes as UTF-8.
				return new StreamReader(decompressStream).ReadToEnd();
				
			}
			catch (Exception e)
			{
				throw new Exception("Error uncompressing message: " + e.Message, e);
			}
		}
	}
}
