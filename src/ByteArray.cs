/*
 * Serializes and parses binary message bodies. An instance is either a writer, built with no
 * arguments, or a reader over a byte array or UTF-8 string, with a cursor that each read advances.
 * Integers travel in network byte order, floats and doubles stay in host order, and strings and
 * byte arrays carry a 2-byte length prefix.
 */
using System;
using System.Net;
using System.Text;
using System.Collections.Generic;

public class ByteArray
{
	/// <summary>
	/// Only the no-argument constructor creates this list, and write, insert, update, size,
	/// getBytes and getStr all use it.
	/// </summary>
	List<Byte> writeBytes;
	Byte[] readBytes;
	/// <summary>
	/// Read cursor that every read and readByteArray advance by the bytes they consume; since it is
	/// public, callers can also move it.
	/// </summary>
	public int readPos;

	public ByteArray ()
	{
		writeBytes = new List<byte>();
	}
	
	public ByteArray (Byte[] data,int pos=0)
	{
        readBytes = data; 
		readPos=pos;
	}
	public ByteArray (string data ,int pos=0)
	{
		readBytes=Encoding.UTF8.GetBytes(data);
		readPos=pos;
	}	

	public int size
	{
		get{return writeBytes.Count;}
	}
	public bool end
	{
		get{return readPos>=readBytes.Length;}
	}
	
	// output stream 
	public byte[] getBytes()
	{
		return writeBytes.ToArray();
	}
    /// <summary>
    /// Builds a hex dump of the written bytes, each as two uppercase digits and a space, so {0x0A,
    /// 0xFF} gives "0A FF ".
    /// </summary>
    public string getStr()
    {
        string str = string.Empty; 
        byte[] bytes = getBytes();
        foreach (byte b in bytes)
        {
            str += b.ToString("X2")+" "; 
        }
        return str; 
    }
    // output stream end 

	// 写入stream 修改 类型标准C Sharp
	public void insert(ushort v ,int p)
	{	
		// Unlike write(ushort), these bytes are inserted in host byte order, and every later byte
		// shifts up by two.
		Byte[] add = BitConverter.GetBytes(v);
		writeBytes.InsertRange(p,add);
	}

	public void update(uint v,int p)
	{	
		// Overwrites four bytes already written at p in big-endian order, so 0x01020304 gives 01
		// 02 03 04; p+3 must be below size.
		v=(uint) IPAddress.HostToNetworkOrder((int)v);
		byte[] tem = BitConverter.GetBytes(v);
		for(int i=0;i<tem.Length;i++)
		{
			writeBytes[p+i]=tem[i];
		}
	}

    public void update(ulong v, int p)
    {
        v = (ulong)IPAddress.HostToNetworkOrder((long)v);
        byte[] tem = BitConverter.GetBytes(v);
        for (int i = 0; i < tem.Length; i++)
        {
            writeBytes[p + i] = tem[i];
        }
    }
    // 写入stream 修改 类型标准C Sharp
    public void write(sbyte v)
	{
		writeBytes.Add((Byte)v); 
	}
	public void write(byte v)
	{
		writeBytes.Add(v); 
	}		
	public void write(short v)
	{
		// HostToNetworkOrder swaps the bytes on little-endian hosts, so 0x1234 is written as 12
		// 34.
		v=IPAddress.HostToNetworkOrder(v); 
		Byte[] tem = BitConverter.GetBytes(v);
		writeBytes.AddRange(tem); 
	}	
	public void write(ushort v)
	{	
		// The cast through short only reaches the IPAddress overload and leaves the bit pattern
		// unchanged, so 0xFFFF still writes FF FF.
		v=(ushort)IPAddress.HostToNetworkOrder((short)v); 
		Byte[] tem = BitConverter.GetBytes(v);
		writeBytes.AddRange(tem); 
	}
	public void write(int v)
	{
		v=IPAddress.HostToNetworkOrder(v); 
		Byte[] tem = BitConverter.GetBytes(v);
		writeBytes.AddRange(tem); 
	}
	public void write(uint v) 
	{
		v=(uint) IPAddress.HostToNetworkOrder((int)v);
		Byte[] tem = BitConverter.GetBytes(v);
		writeBytes.AddRange(tem); 
	}
    public void write(long v)
    {
        v = IPAddress.HostToNetworkOrder(v);
        Byte[] tem = BitConverter.GetBytes(v);
        writeBytes.AddRange(tem);
    }
    public void write(ulong v)
    {
        v = (ulong)IPAddress.HostToNetworkOrder((long)v);
        Byte[] tem = BitConverter.GetBytes(v);
        writeBytes.AddRange(tem);
    }
    public void write(float v)
	{		
		// Floats and doubles skip byte-order conversion, and read(ref float) and read(ref double)
		// skip it as well.
		byte[] tem = BitConverter.GetBytes(v);
		writeBytes.AddRange(tem); 
	}
	public void write(double v)
	{		
		Byte[] tem = BitConverter.GetBytes(v);
		writeBytes.AddRange(tem); 
	}	
	public void write(string v)
	{
		// The prefix counts UTF-8 bytes, not characters, so "ab" becomes 00 02 61 62.
		Byte[] tem =UTF8Encoding.UTF8.GetBytes(v);
		write(tem);
	}
	public void write(byte[] v)
    {
        // The length is written as a big-endian ushort, so a length above 65535 wraps modulo 65536
        // in the prefix.
        write((ushort)v.Length); 
        writeBytes.AddRange(v);
    }

	// 写入stream 结束 

	// 读取stream 修改 类型标准C Sharp
    public void read(ref sbyte v)
    {
        // Byte reads index readBytes directly and multi-byte reads go through BitConverter, so
        // reading past the end throws rather than returning a default.
        v = (sbyte)readBytes[readPos];
        readPos++;
    }
    public void read(ref byte v)
	{
		v = readBytes[readPos]; 
		readPos++;
	}	
	public void read(ref short v)
	{
		v = BitConverter.ToInt16(readBytes,readPos); 
		v = IPAddress.NetworkToHostOrder(v);
		readPos+=2;
	}
	public void read(ref ushort v)
	{
		v = BitConverter.ToUInt16(readBytes,readPos); 
		v = (ushort) IPAddress.NetworkToHostOrder((short)v);
		readPos+=2;
	}
	public void read(ref int v)
	{
		v = BitConverter.ToInt32(readBytes,readPos); 
		v = IPAddress.NetworkToHostOrder(v);
		readPos+=4;
	}
	public void read(ref uint v)
	{
		v = BitConverter.ToUInt32(readBytes,readPos); 
		v = (uint) IPAddress.NetworkToHostOrder((int)v);
		readPos+=4;
	}
    public void read(ref long v)
    {
        v = BitConverter.ToInt64(readBytes, readPos);
        v = IPAddress.NetworkToHostOrder(v);
        readPos += 8;
    }
    public void read(ref ulong v)
    {
        v = BitConverter.ToUInt64(readBytes, readPos);
        v = (ulong)IPAddress.NetworkToHostOrder((long)v);
        readPos += 8;
    }

    public void read (ref float v)
	{
		v = BitConverter.ToSingle(readBytes,readPos);
		readPos+=4;
	}
	public void read (ref double v)
	{
		v = BitConverter.ToDouble(readBytes,readPos);
		readPos+=8;
	}
	public void read (ref string str)
	{   
		short len=0;
		read(ref len);
		// Decodes len bytes after the 2-byte prefix as UTF-8; a length of zero yields an empty
		// string.
		str= Encoding.UTF8.GetString(readBytes,readPos,len);
		readPos+=len;
	}
    public byte[] readByteArray(int length)
    {
        Byte[] tem = new Byte[length];
        // Copies length raw bytes with no prefix, and Array.Copy throws if fewer than that remain
        // after readPos.
        Array.Copy(readBytes, readPos, tem, 0, length);
        readPos += length;
        return tem;
    }
	// 读取stream 结束
}
