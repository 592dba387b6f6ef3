/*
 * Named shared memory for ProcessMessageUtil: a memory-mapped file of the given size under the
 * temp folder, which every process that names it maps, and the struct-to-bytes conversion of the
 * values passed through it.
 */
using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Runtime.InteropServices;

namespace ProtocolBuffer
{
    /// <summary>
    /// Init must return 0 before Read or Write is called, because both use m_accessor directly.
    /// </summary>
    public class ShareMemUtil
    {
        private string m_name;
        private MemoryMappedFile m_memoryMappedFile;
        private MemoryMappedViewAccessor m_accessor;

        /// <summary>
        /// 0 when the area can be used, -1 otherwise.
        /// </summary>
        public int Init<T>(string name, int size)
        {
            try
            {
                // The current view is reused when the same name is asked for and it is large
                // enough. For example, Init with size 64 and then with size 32 keeps the 64-byte
                // view.
                if (m_accessor != null && m_name == name && m_accessor.Capacity >= size)
                {
                    return 0;
                }
                // Any earlier mapping is dropped first, so a different name or a larger size
                // replaces it.
                Close();
                string path = Path.Combine(Path.GetTempPath(), "sharemem_" + name);
                // Every process that passes the same name opens the same temp file with shared
                // read and write access, so they all see one area. Because of the final false,
                // disposing the mapping also closes the FileStream.
                m_memoryMappedFile = MemoryMappedFile.CreateFromFile(new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite), null, size, MemoryMappedFileAccess.ReadWrite, HandleInheritability.None, false);
                m_accessor = m_memoryMappedFile.CreateViewAccessor(0, size);
                m_name = name;
                return 0;
            }
            catch (Exception)
            {
                // After a failure the half-built state is cleared, so a later Init call starts
                // fresh.
                Close();
                return -1;
            }
        }

        public void Read(ref byte[] buffer, int offset, int count)
        {
            // Reads always begin at position 0 of the area.
            m_accessor.ReadArray(0, buffer, offset, count);
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            // Writes also begin at position 0 and overwrite what another process last wrote there.
            m_accessor.WriteArray(0, buffer, offset, count);
            m_accessor.Flush();
        }

        private void Close()
        {
            if (m_accessor != null)
            {
                m_accessor.Dispose();
                m_accessor = null;
            }
            if (m_memoryMappedFile != null)
            {
                m_memoryMappedFile.Dispose();
                m_memoryMappedFile = null;
            }
            m_name = null;
        }
    }

    public static class DataAndMemConvertorUtil
    {
        public static byte[] StructToBytes(object structure)
        {
            // Marshal.SizeOf gives the unmanaged size, which the layout rules can make differ from
            // the managed one.
            int size = Marshal.SizeOf(structure);
            byte[] bytes = new byte[size];
            IntPtr ptr = Marshal.AllocHGlobal(size);
            try
            {
                // false, because the newly allocated block holds no earlier structure that would
                // need freeing.
                Marshal.StructureToPtr(structure, ptr, false);
                Marshal.Copy(ptr, bytes, 0, size);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
            return bytes;
        }

        public static object BytesToStuct(byte[] bytes, Type type)
        {
            int size = Marshal.SizeOf(type);
            // An array that is too short returns null instead of reading past its end. Bytes after
            // size are ignored.
            if (bytes.Length < size)
            {
                return null;
            }
            IntPtr ptr = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.Copy(bytes, 0, ptr, size);
                return Marshal.PtrToStructure(ptr, type);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }
    }
}
