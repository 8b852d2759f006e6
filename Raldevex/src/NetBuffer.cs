using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Raldevex
{
	/// <summary>
	/// Sequential binary buffer for Marshaler: writes append at the end, reads go on from where the
	/// last read stopped. Little-endian; bool and byte take 1 byte, short and HostID 2, int and
	/// float 4, long 8; a string is its UTF-8 byte count as Int32, then the bytes. A read past the
	/// end throws, which Marshaler's readers turn into false.
	/// </summary>
	public class NetBuffer
	{
		private List<byte> m_Data = new List<byte>();
		private int m_Read = 0;

		public void Write(bool value) { m_Data.Add(value ? (byte)1 : (byte)0); }
		public void Write(byte value) { m_Data.Add(value); }
		public void Write(short value) { m_Data.AddRange(BitConverter.GetBytes(value)); }
		public void Write(int value) { m_Data.AddRange(BitConverter.GetBytes(value)); }
		public void Write(long value) { m_Data.AddRange(BitConverter.GetBytes(value)); }
		public void Write(float value) { m_Data.AddRange(BitConverter.GetBytes(value)); }
		public void Write(HostID value) { Write((short)value); }
		public void Write(string value)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(value ?? "");
			Write(bytes.Length);
			m_Data.AddRange(bytes);
		}

		public byte[] ReadBytes(int count)
		{
			if (count < 0 || m_Read + count > m_Data.Count) throw new EndOfStreamException();
			byte[] bytes = m_Data.GetRange(m_Read, count).ToArray();
			m_Read += count;
			return bytes;
		}
		public byte ReadByte() { return ReadBytes(1)[0]; }
		public short ReadInt16() { return BitConverter.ToInt16(ReadBytes(2), 0); }
		public int ReadInt32() { return BitConverter.ToInt32(ReadBytes(4), 0); }
		public long ReadInt64() { return BitConverter.ToInt64(ReadBytes(8), 0); }
		public float ReadFloat() { return BitConverter.ToSingle(ReadBytes(4), 0); }
		public string ReadString() { return Encoding.UTF8.GetString(ReadBytes(ReadInt32())); }
	}

	/// <summary>
	/// A binary table file of strings in sequence (BinaryWriter's length-prefixed UTF-8), written
	/// through to the file or read from it in order.
	/// </summary>
	public class BinTable : IDisposable
	{
		public enum MODE { READ, WRITE }

		private BinaryReader m_Reader;
		private BinaryWriter m_Writer;

		/// <summary>
		/// Null when the file can't be opened (for READ: when it doesn't exist). A file read is
		/// taken into memory at once, so the file is not held open.
		/// </summary>
		public static BinTable Create(string file_path, MODE mode = MODE.READ)
		{
			try
			{
				BinTable table = new BinTable();
				if (mode == MODE.WRITE)
					table.m_Writer = new BinaryWriter(File.Create(file_path), Encoding.UTF8);
				else
					table.m_Reader = new BinaryReader(new MemoryStream(File.ReadAllBytes(file_path)), Encoding.UTF8);
				return table;
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{
				return null;
			}
		}

		public string ToStr() { return m_Reader.ReadString(); }
		public void Write(string value) { m_Writer.Write(value ?? ""); }

		public void Dispose()
		{
			if (m_Writer != null) m_Writer.Dispose();
			if (m_Reader != null) m_Reader.Dispose();
		}
	}
}
