/*
 * Reads and writes objects as XML files or strings through one XmlSerializer per manager instance.
 * The generic class holds the serializer, indented writer settings and a default encoding. Its
 * overloads all funnel into one full Deserialize and one full Serialize method, filling in the
 * missing encoding, default content or previous item. The non-generic class offers static versions
 * of the same calls, each of which builds a new generic manager, and it supplies the shared
 * default encoding.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace BelteTia
{
    public class XmlSerializationManager<T>
    {
        private XmlSerializer _serializer;
        private XmlWriterSettings _settings;
        private Encoding _encoding;

        public XmlSerializationManager()
        {
            this._serializer = new XmlSerializer(typeof(T));
            // CloseOutput makes disposing the XmlWriter also close the StreamWriter it wraps, and
            // the ownership handling in Serialize depends on this.
            this._settings = new XmlWriterSettings()
            {
                IndentChars = "    ",
                Indent = true,
                CloseOutput = true
            };

            this._encoding = XmlSerializationManager.DefaultEncoding;
        }

        public T Deserialize(string filePath)
        {
            return this.Deserialize(filePath, this._encoding, null);
        }

        public T Deserialize(string filePath, string defaultContent)
        {
            return this.Deserialize(filePath, this._encoding, defaultContent);
        }

        public T Deserialize(string filePath, Encoding encoding)
        {
            return this.Deserialize(filePath, encoding, null);
        }

        public T Deserialize(string filePath, Encoding encoding, string defaultContent)
        {
            // When default content is given and the file is missing, that content is first written
            // to a new file in the same encoding so the read below parses it; an existing file is
            // never overwritten.
            if (defaultContent != null && !File.Exists(filePath))
            {
                using (var writer = new StreamWriter(filePath, false, encoding))
                {
                    writer.Write(defaultContent);
                }
            }

            using (var reader = new StreamReader(filePath, encoding))
            {
                return (T)this._serializer.Deserialize(reader);
            }
        }

        public void Serialize(string filePath, T item)
        {
            this.Serialize(filePath, this._encoding, item);
        }

        public void Serialize(string filePath, Encoding encoding, T item)
        {
            this.Serialize(filePath, encoding, item, default(T));
        }

        public void Serialize(string filePath, T item, T oldItem)
        {
            this.Serialize(filePath, this._encoding, item, oldItem);
        }

        public void Serialize(string filePath, Encoding encoding, T item, T oldItem)
        {
            // If the previous item serializes to exactly the same bytes, the file is left
            // untouched. A null oldItem, which the shorter overloads pass for reference types,
            // always leads to a write.
            if (oldItem != null && this.SerializedEquals(item, oldItem))
            {
                return;
            }

            StreamWriter stream = null;

            try
            {
                stream = new StreamWriter(filePath, false, encoding);
                using (var xmlWriter = XmlWriter.Create(stream, this._settings))
                {
                    // From this point the XmlWriter owns the stream and closes it when disposed.
                    // Clearing the local keeps finally from disposing it a second time, while a
                    // failure inside XmlWriter.Create still leaves the stream for finally to
                    // release.
                    stream = null;
                    this._serializer.Serialize(xmlWriter, item);
                }
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
        }

        /// <summary>
        /// Compares two items by serializing each to memory and checking that the byte arrays
        /// match, so the result reflects only what the serializer writes and not any members it
        /// skips.
        /// </summary>
        private bool SerializedEquals(T first, T second)
        {
            using (var firstStream = new MemoryStream())
            {
                this._serializer.Serialize(firstStream, first);
                using (var secondStream = new MemoryStream())
                {
                    this._serializer.Serialize(secondStream, second);
                    return firstStream.ToArray().SequenceEqual(secondStream.ToArray());
                }
            }
        }

        public string Serialize(T item)
        {
            var builder = new StringBuilder();
            using (var writer = new StringWriter(builder, CultureInfo.CurrentCulture))
            {
                this._serializer.Serialize(writer, item);
            }

            return builder.ToString();
        }

        public T DeserializeString(string input)
        {
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            using (var reader = new StringReader(input))
            {
                return (T)this._serializer.Deserialize(reader);
            }
        }
    }

    public sealed class XmlSerializationManager
    {
        /// <summary>
        /// The private constructor leaves only the static members usable.
        /// </summary>
        private XmlSerializationManager()
        {
        }

        public static TResult Deserialize<TResult>(string filePath)
        {
            return XmlSerializationManager.Deserialize<TResult>(filePath, DefaultEncoding, null);
        }

        public static TResult Deserialize<TResult>(string filePath, string defaultContent)
        {
            return XmlSerializationManager.Deserialize<TResult>(filePath, DefaultEncoding, defaultContent);
        }

        public static TResult Deserialize<TResult>(string filePath, Encoding encoding)
        {
            return XmlSerializationManager.Deserialize<TResult>(filePath, encoding, null);
        }

        public static TResult Deserialize<TResult>(string filePath, Encoding encoding, string defaultContent)
        {
            // Each call creates a new manager, and with it a new XmlSerializer.
            var manager = new XmlSerializationManager<TResult>();
            return manager.Deserialize(filePath, encoding, defaultContent);
        }

        public static TResult DeserializeString<TResult>(string input)
        {
            var manager = new XmlSerializationManager<TResult>();
            return manager.DeserializeString(input);
        }

        public static void Serialize<TResult>(string filePath, TResult item)
        {
            XmlSerializationManager.Serialize(filePath, item, default(TResult));
        }

        public static void Serialize<TResult>(string filePath, TResult item, TResult oldItem)
        {
            Serialize(filePath, DefaultEncoding, item, oldItem);
        }

        public static void Serialize<TResult>(string filePath, Encoding encoding, TResult item, TResult oldItem)
        {
            var manager = new XmlSerializationManager<TResult>();
            manager.Serialize(filePath, encoding, item, oldItem);
        }

        public static string Serialize<TResult>(TResult item)
        {
            var manager = new XmlSerializationManager<TResult>();
            return manager.Serialize(item);
        }

        public static Encoding DefaultEncoding
        {
            get
            {
                // Each read returns a new UTF-8 encoding, and the true argument makes it emit a
                // byte order mark when writing files.
                return new UTF8Encoding(true);
            }
        }
    }
}
