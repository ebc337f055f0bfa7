using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Runtime.CompilerServices;

namespace ZenreVex.Common
{
	public class CursorHelper
	{
		/// <summary>
		/// Created on first access and then reused for the rest of the process.
		/// </summary>
		static Cursor handCursor;
		public static Cursor HandCursor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (handCursor is null)
					handCursor = new Cursor(Environment.CurrentDirectory + "\\Cursor1.cur");
				return handCursor;
			}
		}
		/// <summary>
		/// Trick method - simply copies the .ico in a MemoryStream setting its type to 2 (cursor)
		/// It leaves intact the dimensions stored in the .ico
		/// and writes the given hotspot into the header.
		/// 
		/// REFERENCES:
		/// http://msdn.microsoft.com/en-us/library/ms904366.aspx#cursors_in_windows_theme_files (for the header of a .cur)
		/// </summary>
		/// <param name="uri">the uri in which the .ico is (resource)</param>
		/// <param name="hotspotx">X of point where the cursor should hotspot</param>
		/// <param name="hotspoty">Y of point where the cursor should hotspot</param>
		[MethodImpl( MethodImplOptions.NoInlining )]
		public static Stream GetCursorFromICO(Uri uri, byte hotspotx, byte hotspoty)
		{
			Stream streamIco = Application.GetResourceStream(uri).Stream;
			
			byte[] binaryData = new byte[streamIco.Length];

			streamIco.Read(binaryData, 0, (int)streamIco.Length);

			MemoryStream memoryStream = new MemoryStream();
			// Byte 2 is the file's image type (1 icon, 2 cursor). Bytes 10 and 12 are the low
			// bytes of the first directory entry's hotspot X and Y, so hotspots are limited to
			// 0–255 and the high bytes come from the .ico as they were.
			binaryData[2] = 2;
			binaryData[10] = hotspotx;
			binaryData[12] = hotspoty;

			// write it!
			memoryStream.Write(binaryData, 0, (int)streamIco.Length);
			memoryStream.Position = 0;

			return memoryStream;
		}

		/// <summary>
		/// Creates a Stream from a .ico file to load a cursor.
		/// It loads the .ico giving it the correct .cur headers.
		/// 
		/// more at: http://en.wikipedia.org/wiki/ICO_(file_format)#Icon_file_header
		/// </summary>
		/// <param name="uri">the uri in which my .ico is (resource)</param>
		/// <param name="hotspotx">X of point where the cursor should hotspot</param>
		/// <param name="hotspoty">Y of point where the cursor should hotspot</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Stream GetCURFromICOAlternativeMethod(Uri uri, byte hotspotx, byte hotspoty)
		{
			// get the ico image
			Stream istream = Application.GetResourceStream(uri).Stream;
			// The buffer holds the whole icon, so the tail copied after byte 14 always fits.
			byte[] buffer = new byte[istream.Length];

			// create a memory stream to put the usefull parts of the ico and header info
			MemoryStream imemstream = new MemoryStream();

			// create the header
			imemstream.WriteByte(0x00);
			imemstream.WriteByte(0x00);
			imemstream.WriteByte(0x02); //Specifies image type: 1 for icon (.ICO) image, 2 for cursor (.CUR) image. Other values are invalid.
			imemstream.WriteByte(0x00);
			imemstream.WriteByte(0x01); //Specifies number of images in the file.
			imemstream.WriteByte(0x00);

			// get the size
			istream.Position = 6;
			istream.Read(buffer, 0, 4); // at 6 position starting, there’re 4 bytes with size, we can read it directly in our buffer to save in the new
			imemstream.Write(buffer, 0, 4);

			// save here the hot spot
			imemstream.WriteByte(hotspotx); // xHotspot in icon info header
			imemstream.WriteByte(0x00);
			imemstream.WriteByte(hotspoty); //yHotspot in icon info header
			imemstream.WriteByte(0x00);

			// skip the 4 bytes of the original that the hotspot replaces and read from the 14 position
			istream.Position += 4;

			// The output is 6 + 4 + 4 + (Length − 14) bytes, the same length as the input. A
			// 1086-byte .ico copies 1072 tail bytes and gives 1086 bytes.
			int lengthData = (int)istream.Length - 14;
			istream.Read(buffer, 0, lengthData);
			imemstream.Write(buffer, 0, lengthData); // here we write the rest of the icon info, adapted as an icon

			imemstream.Position = 0;
			return imemstream;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Cursor GetCursorFromUri(string uriPath)
		{
			// The hotspot is fixed at (15, 15) for every cursor loaded this way.
			return new Cursor(GetCURFromICOAlternativeMethod(new Uri(uriPath), 15, 15));
		}
	}
}
