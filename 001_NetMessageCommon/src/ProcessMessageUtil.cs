/*
 * Moves one value of type T as raw bytes through a named shared-memory area whose size comes from
 * Marshal.SizeOf(T), so every process must use the same T layout. Both methods call Init on the
 * single static ShareMemUtil before each access. Failures never escape: a read returns a fallback
 * value and a write returns false.
 */
using System;
using System.Runtime.InteropServices;
using ProtocolBuffer;
using ProtoBuf;
using System.Linq.Expressions;

//共享内存
public static class ProcessMessageUtil
{

    static ShareMemUtil Data = new ShareMemUtil();


    public static T GetShareMem<T>(string shareMemName) where T : new()
    {
        int size = Marshal.SizeOf(typeof(T));
      
        if(Data.Init<T>(shareMemName, size)!=0)
        {
            // For a struct T, default(T) is non-null, so a zeroed struct is returned; for a class
            // T, a fresh new T() is returned instead of null.
            return default(T) != null ? default(T) : new T();
        }

        byte[] buffer = new byte[size];


        try
        {
            Data.Read(ref buffer, 0, buffer.Length);

            // Any exception from the read or the byte-to-T conversion is caught below and yields
            // the same fallback as a failed Init.
            T obj = (T)DataAndMemConvertorUtil.BytesToStuct(buffer, typeof(T));

            return obj;
        }
        catch(Exception ex )
        {
            return default(T) != null ? default(T) : new T();
        }
    }


    public static bool SetShareMem<T>(string shareMemName, T data) where T : new()
    {
        int size = Marshal.SizeOf(typeof(T));
       

        if (Data.Init<T>(shareMemName, size) != 0)
        {
            return false;
        }

        try
        {
            byte[] buffer = DataAndMemConvertorUtil.StructToBytes(data);// 结构体转化为byte            
            Data.Write(buffer, 0, buffer.Length);
        }
        catch (Exception ex)
        {
            return false;
        }
         return true;
    }

  
}
