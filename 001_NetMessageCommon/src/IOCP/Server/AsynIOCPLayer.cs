/*
 * Provides per-connection building blocks: a lock-guarded stack that hands out and takes back
 * AsyncUserToken objects, and a byte buffer that appends at its end, grows when full and can drop
 * bytes from its front. Tokens are pushed once at setup, popped when a connection opens and pushed
 * again when it closes.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;

namespace IOCP.Server
{
    /// <summary>
    /// 用户令牌池
    /// </summary>
    public class AsyncUserTokenPool
    {
        /// <summary>
        /// 栈
        /// </summary>
        private Stack<AsyncUserToken> m_pool;
        
        /// <summary>
        /// 用户令牌池
        /// </summary>
        public AsyncUserTokenPool(int capacity)
        {
            // Capacity only presizes the stack; it does not cap how many tokens can be pushed.
            m_pool = new Stack<AsyncUserToken>(capacity);
        }

        /// <summary>
        /// 入池
        /// </summary>
        /// <param name="item"></param>
        public void Push(AsyncUserToken item)
        {
            // Nulls are rejected, so Pop never hands out a null token.
            if (item == null) { throw new ArgumentNullException("Items added to a SocketAsyncEventArgsPool cannot be null"); }
            lock (m_pool)
            {
                m_pool.Push(item);
            }
        }

        /// <summary>
        /// 出池
        /// </summary>
        /// <returns></returns>
        public AsyncUserToken Pop()
        {
            lock (m_pool)
            {
                // Stack.Pop throws InvalidOperationException when empty, so callers must not take
                // more tokens than were pushed.
                return m_pool.Pop();
            }
        }

        /// <summary>
        /// 获取池子数量
        /// </summary>
        public int Count
        {
            get
            {
                // Read without the lock, so while other threads push or pop it is only a snapshot.
                return m_pool.Count;
            }
        }
    }

    /// <summary>
    /// 动态数据缓存管理器
    /// </summary>
    public class DynamicBufferManager
    {
        /// <summary>
        /// 缓存区
        /// </summary>
        public byte[] Buffer { get;set; }

        /// <summary>
        /// 数据个数
        /// </summary>
        public int DataCount { get;set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="bufferSize"></param>
        public DynamicBufferManager(int bufferSize)
        {
            this.DataCount = 0;
            this.Buffer = new byte[bufferSize];
        }

        /// <summary>
        /// 获取数据个数
        /// </summary>
        /// <returns></returns>
        public int GetDataCount()
        {
            return this.DataCount;
        }

        /// <summary>
        /// 获取可写空间的大小
        /// </summary>
        /// <returns></returns>
        public int GetReserveCount()
        {
            // Free bytes after the data; the stored bytes always sit at the front, from index 0 to
            // DataCount.
            return this.Buffer.Length - this.DataCount;
        }

        /// <summary>
        /// 清除
        /// </summary>
        public void Clear()
        {
            this.DataCount = 0;
        }

        /// <summary>
        /// 清除
        /// </summary>
        /// <param name="count"></param>
        public void Clear(int count)
        {
            // Drops the first count bytes and shifts the rest forward: with DataCount 10 and count
            // 4, bytes 4..9 move to 0..5 and DataCount becomes 6; a count at or above DataCount
            // just empties the buffer.
            if (count >= this.DataCount)
            {
                this.DataCount = 0;
            }
            else
            {
                for (int i = 0; i < this.DataCount - count; i++)
                {
                    this.Buffer[i] = this.Buffer[count + i];
                }
                this.DataCount -= count;
            }
        }

        /// <summary>
        /// 设置缓冲区大小
        /// </summary>
        /// <param name="size"></param>
        public void SetBufferSize(int size)
        {
            // Only ever grows; a smaller size is ignored, and existing data is kept at the front.
            if (this.Buffer.Length < size)
            {
                byte[] nBuffer = new byte[size];
                System.Array.Copy(this.Buffer, 0, nBuffer, 0, this.DataCount);
                this.Buffer = nBuffer;
            }
        }

        /// <summary>
        /// 写入缓冲区
        /// </summary>
        /// <param name="buffer">源缓存区</param>
        /// <param name="offset">要写入的偏移位置</param>
        /// <param name="count">要写入的数据大小</param>
        public void WriteBuffer(byte[] buffer, int offset, int count)
        {
            if (this.GetReserveCount() >= count)
            {
                System.Array.Copy(buffer, offset, this.Buffer, this.DataCount, count);
                this.DataCount += count;
            }
            else
            {
                // Since Length minus the free space equals DataCount, the new length is exactly
                // DataCount + count: a 16-byte buffer holding 12 bytes with 10 incoming has 4
                // free, so nLen = 16 + 10 − 4 = 22.
                int nLen = this.Buffer.Length + count - this.GetReserveCount();
                byte[] nBuffer = new byte[nLen];
                System.Array.Copy(this.Buffer, 0, nBuffer, 0, this.DataCount);
                System.Array.Copy(buffer, offset, nBuffer, this.DataCount, count);
                this.DataCount += count;
                this.Buffer = nBuffer;
            }
        }
    }
}
