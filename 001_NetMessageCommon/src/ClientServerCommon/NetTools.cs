/*
 * Implements the binary wire format for NetMessage: fixed-width big-endian integer helpers, a
 * per-message record layout, and a length-prefixed frame that groups several records. getBytes and
 * GetNetMessage are the matching writer and reader of one record. serializeNetMessagesToBytes and
 * deserializeNetMessagesFromBytes handle an unframed run of records, while
 * encodeNetMessage2StreamSendPackage and writeTempReceiveBuff produce and consume framed data.
 * writeTempReceiveBuff keeps incomplete data between calls in the caller's tempReceiveStream, so
 * the caller must pass the same variable back on each receive from the same data source.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using NetMessageCommon;

namespace ClientServerCommon
{
    /// <summary>
    /// 该类提供了网络层需要的一些工具方法。比如对字节流的序列化和反序列化处理。
    /// </summary>
    public class NetTools
    {
        //读取整型的方法
        public static int readIntFromMemoryStream(MemoryStream memoryStream)
        {
            // Reads four bytes and converts them from network (big-endian) to host order; e.g.
            // bytes 00 00 01 00 yield 256.
            byte[] b = new byte[4];
            memoryStream.Read(b, 0, 4);
            int value = BitConverter.ToInt32(b, 0);
            value = IPAddress.NetworkToHostOrder(value);
            return value;
        }

        //读取短整型的方法
        public static Int16 readShortFromMemoryStream(MemoryStream memoryStream)
        {
            // Two-byte version of the int reader: bytes 01 02 yield 258.
            byte[] b = new byte[2];
            memoryStream.Read(b, 0, 2);
            Int16 value = BitConverter.ToInt16(b, 0);
            value = IPAddress.NetworkToHostOrder(value);
            return value;
        }

        //读取长整型的方法
        public static long readLongFromMemoryStream(MemoryStream memoryStream)
        {
            // Eight-byte version, used for context marks and for the binary-encoded generation
            // time.
            byte[] b = new byte[8];
            memoryStream.Read(b, 0, 8);
            long value = BitConverter.ToInt64(b, 0);
            value = IPAddress.NetworkToHostOrder(value);
            return value;
        }

        public static byte[] readBytesFromMemoryStream(MemoryStream memoryStream, int readLength)
        {
            // Validates first, so a negative or oversized length from a corrupt header throws
            // InvalidDataException instead of allocating.
            checkReadLength(memoryStream, readLength);
            byte[] b = new byte[readLength];
            memoryStream.Read(b, 0, readLength);
            return b;
        }

        private static void checkReadLength(MemoryStream memoryStream, int readLength)
        {
            // Example: a stream of length 100 at position 90 leaves 10 bytes; a readLength of 12
            // or -1 throws, while 10 passes.
            if (readLength < 0 || readLength > memoryStream.Length - memoryStream.Position)
            {
                throw new InvalidDataException("Invalid length " + readLength + ", remaining "
                                               + (memoryStream.Length - memoryStream.Position));
            }
        }

        //向内存流中写入整型的方法
        public static void writeIntToMemoryStream(MemoryStream memoryStream, int value)
        {
            // HostToNetworkOrder before GetBytes makes the bytes big-endian on any host; e.g. 256
            // is written as 00 00 01 00, which readIntFromMemoryStream turns back into 256.
            byte[] bValue = BitConverter.GetBytes(IPAddress.HostToNetworkOrder(value));
            memoryStream.Write(bValue, 0, bValue.Length);
        }

        //向内存流中写入短整型的方法
        public static void writeShortToMemoryStream(MemoryStream memoryStream, Int16 value)
        {
            byte[] bValue = BitConverter.GetBytes(IPAddress.HostToNetworkOrder(value));
            memoryStream.Write(bValue, 0, bValue.Length);
        }

        //向内存流中写入长整型的方法
        public static void writeLongToMemoryStream(MemoryStream memoryStream, long value)
        {
            byte[] b = BitConverter.GetBytes(IPAddress.HostToNetworkOrder(value));
            memoryStream.Write(b, 0, b.Length);
        }

        public static void writeBytesToMemoryStream(MemoryStream memoryStream, byte[] value)
        {
            // Raw copy with no length prefix; readers learn the length from a preceding field.
            memoryStream.Write(value, 0, value.Length);
        }

        /// <summary>
        /// Encodes each message with getBytes and concatenates the records with no outer length
        /// prefix, which is the form deserializeNetMessagesFromBytes reads. A message without
        /// cached bytes is serialized from its object here, but the bytes are not stored back on
        /// the message.
        /// </summary>
        public static byte[] serializeNetMessagesToBytes(List<NetMessage> allNetMessages, ProbuffRegister probuffRegister)
        {
            MemoryStream sendMemoryStream = new MemoryStream();
            foreach (NetMessage netMessage in allNetMessages)
            {
                byte[] contentBytes;
                if (netMessage.MessageContentBuff == null)
                {
                    var serializer = probuffRegister.getProbuffSerializer(netMessage.MessageId);
                    contentBytes = serializer.serialize(netMessage.ProbuffObject);
                }
                else
                {
                    contentBytes = netMessage.MessageContentBuff;
                }
                writeBytesToMemoryStream(sendMemoryStream,
                    getBytes(netMessage.MessageId, netMessage.Guid, netMessage.GenerateTime,
                        netMessage.SerialNumber,
                        netMessage.SourceNetChannel, netMessage.SourceNetContextMark,
                        netMessage.TargetNetChannel, netMessage.TargetNetContextMark,
                        contentBytes, probuffRegister));
            }
            return sendMemoryStream.ToArray();
        }

        /// <summary>
        /// Decodes records back to back until fewer than six bytes (a short plus an int) remain.
        /// Any exception, e.g. from a corrupt length, is printed and swallowed, and the messages
        /// decoded before it are still returned.
        /// </summary>
        public static List<NetMessage> deserializeNetMessagesFromBytes(byte[] allBytes,
            ProbuffRegister probuffRegister)
        {
            List<NetMessage> allNetMessages = new List<NetMessage>();
            try
            {
                MemoryStream readMemoryStream = new MemoryStream(allBytes);
                readMemoryStream.Position = 0;
                // Six bytes is only a lower bound, since a full record is 60 bytes plus content; a
                // shorter tail still reaches GetNetMessage, where a length check can throw and end
                // the loop through the catch.
                while (readMemoryStream.Length >= readMemoryStream.Position + sizeof (Int16) + sizeof (Int32))
                {
                    int messageContentLength;
                    allNetMessages.Add(GetNetMessage(readMemoryStream, probuffRegister, out messageContentLength));
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return allNetMessages;
        }

        /// <summary>
        /// 接收数据包长度处理
        /// </summary>
        /// <param name="receiveBytes"></param>
        /// <param name="receiveNumber"></param>
        /// <param name="tempReceiveStream"></param>
        public static List<NetMessage> writeTempReceiveBuff(byte[] receiveBytes, int receiveNumber,
            ref MemoryStream tempReceiveStream, string socketflag, ProbuffRegister probuffRegister)
        {
            // Reassembles frames (a four-byte big-endian body length, then that many body bytes)
            // from socket reads of any size. On entry tempReceiveStream holds unparsed bytes from
            // earlier calls, or null when nothing is pending; on return it holds any incomplete
            // frame, or null when every byte was used. Example: with 6 bytes pending and 20
            // received, 26 bytes are parsed; if the prefix says 30, all 26 bytes stay pending and
            // no messages are returned.
            var allNetMessages = new List<NetMessage>();
            int wantToRecevieBodyLength = 0;

            //如果接收数据的内存流不为null，把BUFF中接受到的数据放到内存流中
            if (tempReceiveStream != null)
            {
                // Joins the pending bytes with the new ones. Concat appends the whole receiveBytes
                // array, but the new stream is limited to receiveNumber new bytes, so any buffer
                // slack past receiveNumber is cut off.
                int firstLength = (int) tempReceiveStream.Length;
                var firstBuffBytes = new byte[firstLength];
                tempReceiveStream.Position = 0;
                tempReceiveStream.Read(firstBuffBytes, 0, firstLength);

                //将两个Byte数组拼接在一起
                firstBuffBytes = firstBuffBytes.Concat(receiveBytes).ToArray();
                receiveNumber = firstLength + receiveNumber;

                // 写入收到的数据
                tempReceiveStream = new MemoryStream(firstBuffBytes, 0, receiveNumber);
                // Fewer than four bytes in total means even the length prefix is incomplete; the
                // joined stream stays in tempReceiveStream for the next call.
                if (!parseMessageHead(ref tempReceiveStream, ref wantToRecevieBodyLength))
                {
                    return allNetMessages;
                }
            }
            else
            {
                // 清空流并写入收到的数据
                tempReceiveStream = new MemoryStream(receiveBytes, 0, receiveNumber);
            }

            // Each pass parses the prefix again at offset 0, so every branch that continues first
            // rebuilds tempReceiveStream to start at the next frame.
            while (parseMessageHead(ref tempReceiveStream, ref wantToRecevieBodyLength))
            {
                // 包体长度为0是心跳包，跳过包头继续处理后续数据
                if (wantToRecevieBodyLength == 0)
                {
                    // A zero-length body is a heartbeat, and only its four-byte prefix is dropped.
                    // E.g. a 4-byte heartbeat followed by a 10-byte frame leaves a 10-byte stream
                    // for the next pass, while exactly 4 bytes empty the buffer.
                    if (tempReceiveStream.Length > sizeof (Int32))
                    {
                        var heartbeatRestBuffer = new byte[tempReceiveStream.Length - sizeof (Int32)];
                        tempReceiveStream.Position = sizeof (Int32);
                        tempReceiveStream.Read(heartbeatRestBuffer, 0, heartbeatRestBuffer.Length);
                        tempReceiveStream = new MemoryStream(heartbeatRestBuffer);
                        continue;
                    }
                    tempReceiveStream.Dispose();
                    tempReceiveStream = null;
                    break;
                }

                // 数据够完成解析的话就继续
                if (tempReceiveStream.Length >= sizeof (Int32) + wantToRecevieBodyLength)
                {
                    // Decodes the records in this frame; the decoder moves the stream to offset 4
                    // and leaves it after the last record read, which the remainder copy below
                    // relies on.
                    List<NetMessage> secondAllRecevieNetMessageList = decodeStream2NetMessageReceviePackage(
                        tempReceiveStream, ref wantToRecevieBodyLength, probuffRegister);

                    allNetMessages.AddRange(secondAllRecevieNetMessageList);

                    // 如果当次只收到一个包的话，就关闭临时流
                    if (tempReceiveStream.Length > sizeof (Int32) + wantToRecevieBodyLength)
                    {
                        //创建中间流
                        var tempStreamToBuffer =
                            new byte[tempReceiveStream.Length - tempReceiveStream.Position];
                        // Copies everything from the decoder's final position onward into a new
                        // stream, so the next frame starts at offset 0. Example: 50 bytes holding
                        // a 4+30 frame leave a 16-byte stream when the decoder stops at offset 34.
                        tempReceiveStream.Read(tempStreamToBuffer, 0, tempStreamToBuffer.Length);
                        tempReceiveStream = new MemoryStream(tempStreamToBuffer);
                    }
                    else
                    {
                        // The frame used up every byte, so nothing is pending and the caller's
                        // stream is reset to null.
                        tempReceiveStream.Dispose();
                        tempReceiveStream = null;
                        break;
                    }
                }
                else
                {
                    // 数据没接收够就告诉循环外接收新数据
                    // If we didn't recevie all body data, we need recevie continuously as loop receive.
                    if (tempReceiveStream.Length < sizeof (Int32) + wantToRecevieBodyLength)
                    {
                        // Body incomplete: the loop stops, and the whole partial frame, prefix
                        // included, stays in tempReceiveStream to be joined with the next read.
                        LogUtilServer.All.DebugFormat("read partial message body.   {0}/{1}.  from: {2}",
                            tempReceiveStream.Length - sizeof (Int32), wantToRecevieBodyLength, socketflag);
                        break;
                    }
                    else
                    {
                        // 一般来说不应该进来, 进来的话说明没读破包，产生了多余的字节.
                        LogUtilServer.All.Error("------------------   ??????       ------------");
                    }
                }
            }

            return allNetMessages;
        }

        /// <summary>
        /// Reads the four-byte big-endian prefix at offset 0 into wantToRecevieBodyLength and
        /// leaves the position at 4. It returns false and changes nothing when fewer than four
        /// bytes are buffered.
        /// </summary>
        private static bool parseMessageHead(ref MemoryStream tempReceiveStream, ref int wantToRecevieBodyLength)
        {
            if (tempReceiveStream.Length < sizeof (Int32))
            {
                LogUtilServer.All.Info("message head only read partial");
                return false;
            }

            tempReceiveStream.Position = 0;

            //解析包头：从数据流的开头获取一个Int值。
            int bodyLength = 0;
            byte[] intBufferPackageName = BitConverter.GetBytes(bodyLength);

            bodyLength = tempReceiveStream.Read(intBufferPackageName, 0, intBufferPackageName.Length);
            bodyLength = BitConverter.ToInt32(intBufferPackageName, 0);

            // E.g. prefix bytes 00 00 00 3C give a body length of 60, exactly one record with
            // empty content.
            wantToRecevieBodyLength = IPAddress.NetworkToHostOrder(bodyLength);
            return true;
        }

        /// <summary>
        /// Starts just past the length prefix and calls GetNetMessage while the stream position is
        /// below wantToRecevieBodyLength; the position after the last record is left for the
        /// caller.
        /// </summary>
        public static List<NetMessage> decodeStream2NetMessageReceviePackage(MemoryStream memoryStream,
            ref int wantToRecevieBodyLength, ProbuffRegister probuffRegister)
        {
            List<NetMessage> allReceiveNetMessages = new List<NetMessage>();

            //当前流的位置设为包体处,开始逐一解析包体中的命令
            memoryStream.Position = sizeof (Int32);
            long decodeLength = 0;
            while (memoryStream.Position < wantToRecevieBodyLength)
            {
                int messageContentLength;
                NetMessage netMessage = GetNetMessage(memoryStream, probuffRegister, out messageContentLength);
                allReceiveNetMessages.Add(netMessage);
                decodeLength += messageContentLength;
            }
            return allReceiveNetMessages;
        }

        /// <summary>
        /// Reads one record in exactly the order getBytes writes it: type, Guid length and bytes,
        /// time, source channel and mark, target channel and mark, serial number, then content
        /// length and content. The content stays as bytes and is deserialized later through the
        /// ProbuffObject getter, since the register is handed to the message.
        /// </summary>
        public static NetMessage GetNetMessage(MemoryStream memoryStream, ProbuffRegister probuffRegister,
            out int messageContentLength)
        {
            MessageType messageType = (MessageType) readShortFromMemoryStream(memoryStream);
            Int16 guidLength = readShortFromMemoryStream(memoryStream);
            byte[] guidBytes = readBytesFromMemoryStream(memoryStream, guidLength);
            long generateFileTime = readLongFromMemoryStream(memoryStream);
            // The time travels as UTC in DateTime.ToBinary form and is converted back to local
            // time here.
            DateTime dataTime = DateTime.FromBinary(generateFileTime).ToLocalTime();
            int sourceNetChannelInt = readIntFromMemoryStream(memoryStream);
            long sourceNetContextMark = readLongFromMemoryStream(memoryStream);
            int targetNetChannelInt = readIntFromMemoryStream(memoryStream);
            long targetNetContextMark = readLongFromMemoryStream(memoryStream);
            int serialNumber = readIntFromMemoryStream(memoryStream);
            int netMessageContentLength = readIntFromMemoryStream(memoryStream);
            // Guards the content read; a zero length still yields an empty array, not null, so the
            // message takes the bytes path.
            checkReadLength(memoryStream, netMessageContentLength);
            byte[] netMessageContent = new byte[netMessageContentLength];
            messageContentLength = netMessageContent.Length;
            if (netMessageContentLength > 0)
            {
                memoryStream.Read(netMessageContent, 0, netMessageContentLength);
            }
            NetMessage netMessage = new NetMessage(messageType, netMessageContent, probuffRegister, serialNumber);
            netMessage.SetGuid(guidBytes);
            netMessage.SetGenerateTime(dataTime);
            // If a wire mark equals ConstantUtil.IntInvalid, the message stays unassigned at that
            // end, matching how getBytes writes an unassigned message.
            netMessage.SetSource((NetChannel) sourceNetChannelInt, sourceNetContextMark);
            netMessage.SetTarget((NetChannel) targetNetChannelInt, targetNetContextMark);
            return netMessage;
        }

        /// <summary>
        /// Uses the same per-record encoding as serializeNetMessagesToBytes, wrapped in one frame:
        /// a big-endian body length followed by the records, which is what writeTempReceiveBuff
        /// parses. After the writes the returned stream's position is at its end, so a caller must
        /// rewind it or use ToArray before sending.
        /// </summary>
        public static MemoryStream encodeNetMessage2StreamSendPackage(List<NetMessage> allNetMessage,
            ProbuffRegister probuffRegister)
        {
            MemoryStream sendBodyMemoryStream = new MemoryStream();

            foreach (NetMessage netMessage in allNetMessage)
            {
                byte[] contentBytes;
                if (netMessage.MessageContentBuff == null)
                {
                    var serializer = probuffRegister.getProbuffSerializer(netMessage.MessageId);
                    contentBytes = serializer.serialize(netMessage.ProbuffObject);
                }
                else
                {
                    contentBytes = netMessage.MessageContentBuff;
                }
                writeBytesToMemoryStream(sendBodyMemoryStream,
                    getBytes(netMessage.MessageId, netMessage.Guid, netMessage.GenerateTime,
                        netMessage.SerialNumber,
                        netMessage.SourceNetChannel, netMessage.SourceNetContextMark,
                        netMessage.TargetNetChannel, netMessage.TargetNetContextMark,
                        contentBytes, probuffRegister));
            }

            //总发送包体
            MemoryStream fullResquestMemoryStream = new MemoryStream();

            //接受到的包体大小
            int completeBuffLength = (int) sendBodyMemoryStream.Length;

            //设置发送数据大小的字节数组头
            int iLength2NetOrder = (int) IPAddress.HostToNetworkOrder(completeBuffLength);
            // Example: two records of 70 and 60 bytes give a prefix of 130, written as 00 00 00
            // 82, and a 134-byte frame.
            byte[] bSendLength = BitConverter.GetBytes(iLength2NetOrder);
            fullResquestMemoryStream.Write(bSendLength, 0, bSendLength.Length);

            //设置发送数据大小的字节数组包体
            {
                // GetBuffer can be longer than the data written, so the copy is limited to Length.
                fullResquestMemoryStream.Write(sendBodyMemoryStream.GetBuffer(), 0, (int) sendBodyMemoryStream.Length);
            }

            return fullResquestMemoryStream;
        }

        /// <summary>
        /// Builds one record in an array sized in advance: 60 header bytes (with the usual 16-byte
        /// Guid) plus the content, e.g. 70 bytes for 10 bytes of content. The stream wraps that
        /// fixed array, so the size sum must match the writes below field for field.
        /// </summary>
        public static byte[] getBytes(MessageType messageId, Guid guid, DateTime dateTime,
            int serialNumber,
            NetChannel sourceNetChannel, long sourceNetContextMark,
            NetChannel targetNetChannel, long targetNetContextMark,
            byte[] probuffContent, ProbuffRegister probuffRegister)
        {
            byte[] guidBytes = guid.ToByteArray();
            // ToUniversalTime before ToBinary means the reader gets a UTC value and converts it to
            // its own local time.
            long generateFileTime = dateTime.ToUniversalTime().ToBinary();
            int all = sizeof (short) + sizeof (short) + guidBytes.Length
                      + sizeof (long)
                      + sizeof (int)
                      + sizeof (long)
                      + sizeof (int)
                      + sizeof (long)
                      + sizeof (int)
                      + sizeof (int)
                      + probuffContent.Length;
            var bytes = new byte[all];
            MemoryStream memoryStream = new MemoryStream(bytes);

            writeShortToMemoryStream(memoryStream, (short) messageId);
            // The Guid length is written so GetNetMessage knows how many Guid bytes to read.
            writeShortToMemoryStream(memoryStream, (short) guidBytes.Length);
            writeBytesToMemoryStream(memoryStream, guid.ToByteArray());
            writeLongToMemoryStream(memoryStream, generateFileTime);
            writeIntToMemoryStream(memoryStream, (int) sourceNetChannel);
            writeLongToMemoryStream(memoryStream, sourceNetContextMark);
            writeIntToMemoryStream(memoryStream, (int) targetNetChannel);
            writeLongToMemoryStream(memoryStream, targetNetContextMark);
            writeIntToMemoryStream(memoryStream, serialNumber);
            writeIntToMemoryStream(memoryStream, probuffContent.Length);
            writeBytesToMemoryStream(memoryStream, probuffContent);

            memoryStream.Position = 0;
            memoryStream.Read(bytes, 0, all);
            memoryStream.Dispose();
            return bytes;
        }
    }
}
