/*
 * Reads and writes UTF-8 text files that end in a three-byte marker. The content is XORed with a
 * repeating key built from a fixed table. Reading applies the same XOR again, which restores the
 * text, and unmarked files are decoded as plain UTF-8.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace ProfiCash.Common
{
    public static class FilePC11Crypt
    {
        private static readonly byte[] CRYPT_MARKER = { 0xa7, 0x56, 0xa7 };
        private static readonly byte[] keystore =
            {
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0xe2
            };

        public static string ReadFile(string file)
        {
            byte[] content = File.ReadAllBytes(file);
            int size = content.Length;
            if (iscrypt(content))
            {
                beilunbeil(ref content, size);
                // Example: the text "ab" is written as 5 bytes. After the XOR, the last 3 bytes
                // are dropped, leaving the 2 text bytes.
                size -= CRYPT_MARKER.Length;
            }

            return Encoding.UTF8.GetString(content, 0, size);
        }

        public static bool WriteFile(string file, string content)
        {
            // The appended "123" is three UTF-8 bytes, so setcrypt always has room and overwrites
            // only these bytes, never the text.
            byte[] bContent = Encoding.UTF8.GetBytes(content + "123");
            FilePC11Crypt.beilunbeil(ref bContent, bContent.Length);
            setcrypt(ref bContent);
            File.WriteAllBytes(file, bContent);
            return true;
        }

        /// <summary>
        /// Checks the marker on disk by reading only the last three bytes rather than the whole
        /// file.
        /// </summary>
        private static bool IsFilePC11Crypt(string file)
        {
            byte[] lastFiveBytes = new byte[3];
            using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
            {
                // Lesen ans Ende des Bereichs wechseln
                fs.Seek(-CRYPT_MARKER.Length, SeekOrigin.End);
                // Bytes vom Ende entnehmen
                fs.Read(lastFiveBytes, 0, CRYPT_MARKER.Length);
            }

            return (CRYPT_MARKER.SequenceEqual(lastFiveBytes));
        }

        private static bool iscrypt(byte[] buffer)
        {
            int position = buffer.Length;
            // Buffers shorter than the marker cannot carry it and count as unmarked.
            if (position < 3)
            {
                return false;
            }
            byte[] lastFiveBytes = new byte[3];
            lastFiveBytes[0] = buffer[position - 3];
            lastFiveBytes[1] = buffer[position - 2];
            lastFiveBytes[2] = buffer[position - 1];
            return (CRYPT_MARKER.SequenceEqual(lastFiveBytes));
        }

        private static void setcrypt(ref byte[] buffer)
        {
            int position = buffer.Length;
            buffer[position - 3] = CRYPT_MARKER[0];
            buffer[position - 2] = CRYPT_MARKER[1];
            buffer[position - 1] = CRYPT_MARKER[2];
        }

        /// <summary>
        /// Builds the eight-byte key from fixed table positions, so changing the indices or the
        /// table breaks reading existing files.
        /// </summary>
        private static byte[] getkey()
        {
            return new[] { keystore[1], keystore[5], keystore[3], keystore[11], keystore[7], keystore[17], keystore[13], keystore[19] };
        }

        public static void beilunbeil(ref byte[] buff, int size)
        {
            var key = getkey();
            int pos = 0;
            if (size > 0)
            {
                int shl = 0;
                pos = 0;
                while (pos < size)
                {
                    buff[pos] ^= key[shl];
                    pos++;
                    shl++;
                    // The key index restarts at 0 whenever the next key byte equals the compared
                    // value, so the key repeats in a cycle. Reading and writing both start at
                    // index 0, which lets the second XOR undo the first.
                    if (key[shl] == 14 * 16 + 2)
                    {
                        shl = 0;
                    }
                }
            }
        }

    }
}
