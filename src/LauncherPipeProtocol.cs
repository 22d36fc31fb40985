/*
 * Sends and receives Msg objects over a stream, such as a pipe, as frames made of a two-byte
 * big-endian length followed by a BinaryFormatter payload. SendMsg writes one frame, and ReadMsg
 * and ReadMsg<T> each read one. On reading, a binder limits deserialization to an allowed set of
 * types. Both ends must use this framing.
 */
namespace Launcher
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;

    // Defines the data protocol for reading and writing messages on our stream
    public class LauncherPipeProtocol
    {
        /// <summary>
        /// The stream is used here but never closed or disposed by this class.
        /// </summary>
        private readonly Stream _ioStream;
        private readonly Encoding _streamEncoding;

        public LauncherPipeProtocol(Stream ioStream)
        {
            _ioStream = ioStream;
            _streamEncoding = new UTF8Encoding();
        }

        public T ReadMsg<T>() where T : Msg
        {
            int len = 0;

            // The high byte comes first: bytes 1 and 44 give 1 * 256 + 44 = 300 payload bytes.
            len = _ioStream.ReadByte() * 256;
            len += _ioStream.ReadByte();
            var inBuffer = new byte[len];
            ReadWhole(inBuffer);

            var serialize = new BinaryFormatter { Binder = new MsgSerializationBinder() };

            // "as T" yields null when the message is a different Msg type, whereas ReadMsg() casts
            // and throws instead.
            return serialize.Deserialize(new MemoryStream(inBuffer)) as T;
        }

        public Msg ReadMsg()
        {
            int len = 0;
            len = _ioStream.ReadByte() * 256;
            len += _ioStream.ReadByte();
            var inBuffer = new byte[len];
            ReadWhole(inBuffer);

            var serialize = new BinaryFormatter { Binder = new MsgSerializationBinder() };

            return (Msg)serialize.Deserialize(new MemoryStream(inBuffer));
        }

        // A pipe may hand a message over in several chunks, so reads go on until the buffer is full
        private void ReadWhole(byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = _ioStream.Read(buffer, read, buffer.Length - read);
                // A result of 0 means the stream ended; the loop stops instead of spinning, and
                // the unread bytes stay zero.
                if (n <= 0)
                {
                    break;
                }

                read += n;
            }
        }

        public void SendMsg(Msg msg)
        {
            using (var ms = new MemoryStream())
            {
                var bf = new BinaryFormatter();
                bf.Serialize(ms, msg);

                int len = (int)ms.Length;
                if (len > UInt16.MaxValue)
                {
                    len = UInt16.MaxValue;
                }

                // The length goes out high byte first, then low byte, matching ReadMsg.
                _ioStream.WriteByte((byte)(len / 256));
                _ioStream.WriteByte((byte)(len & 255));
                // GetBuffer returns the stream's whole internal array, which can be longer than
                // the data, so the count must be ms.Length.
                _ioStream.Write(ms.GetBuffer(), 0, (int)ms.Length);
                // Flush pushes the complete frame out so the reader isn't left waiting for it.
                _ioStream.Flush();
            }
        }

        // Only types of the message assembly and plain data types of the core library
        // (primitives, strings, enums, System value types and generic collections) may be deserialized
        private sealed class MsgSerializationBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // With throwOnError false, an unknown type gives null, which raises the same
                // SerializationException as a disallowed type.
                var type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsAllowedType(type))
                {
                    throw new SerializationException("Unexpected type in pipe message: " + typeName);
                }

                return type;
            }

            private static bool IsAllowedType(Type type)
            {
                if (type.IsArray)
                {
                    // Arrays are judged by their element type and generics by every type argument,
                    // recursively: List<string> passes, while a generic from another assembly does
                    // not.
                    return IsAllowedType(type.GetElementType());
                }

                if (type.IsGenericType && type.GetGenericArguments().Any(arg => !IsAllowedType(arg)))
                {
                    return false;
                }

                if (type.Assembly == typeof(Msg).Assembly)
                {
                    return true;
                }

                if (type.Assembly != typeof(object).Assembly)
                {
                    return false;
                }

                // DateTime and Guid pass as System value types, while reference types outside
                // System.Collections.Generic, apart from string, are refused.
                return type.IsPrimitive
                    || type.IsEnum
                    || type == typeof(string)
                    || (type.IsValueType && type.Namespace == "System")
                    || type.Namespace == "System.Collections.Generic";
            }
        }
    }
}
