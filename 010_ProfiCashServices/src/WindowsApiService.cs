/*
 * Opens a mail through Simple MAPI's MAPISendMail with a subject, body, recipients and
 * attachments. Recipient and attachment arrays are written into unmanaged memory, handed to MAPI
 * inside a MapiMessage, and freed right after the call. Errors other than success and user abort
 * become a LocalizableException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Services;

namespace ProfiCash.Services
{
    [IoCRegistration(typeof(IWindowsApiService))]
    public class WindowsApiService : IWindowsApiService
    {
        /// <summary>
        /// Sending mails via MAPI in C#
        /// </summary>
        [DllImport("MAPI32.DLL")]
        private static extern int MAPISendMail(IntPtr sess, IntPtr hwnd, MapiMessage message, int flg, int rsv);

        private const int ERROR_SUCCESS = 0;
        private const int MAPI_USER_ABORT = 1;
        private const int ERROR_BUFFER_TOO_SMALL = 603;
        private const int MAPI_LOGON_UI = 0x00000001;
        private const int MAPI_DIALOG = 0x00000008;

        public void CreateMail(string subject, string message, IEnumerable<string> receivers, IEnumerable<string> fileNames)
        {

            MapiMessage msg = new MapiMessage();
            msg.subject = subject;
            msg.noteText = message;
            msg.recips = GetMapiRecipients(receivers, out msg.recipCount);
            msg.files = GetMapiAttachments(fileNames, out msg.fileCount);

            // The flags combine to 9 (0x1 | 0x8), asking MAPI to allow a logon prompt and to show
            // the compose dialog. The session and window handles are zero.
            int err = MAPISendMail(new IntPtr(0), new IntPtr(0), msg, (MAPI_LOGON_UI | MAPI_DIALOG), 0);
            // Memory is released before the error check, so it is also freed when an exception
            // follows.
            CleanupMapi(ref msg);

            if (err != ERROR_SUCCESS && err != MAPI_USER_ABORT)
            {
                throw new LocalizableException($"Error creating mail via MAPI. Error code: {err}", "WinApi_Mapi_Create_Mail_Error");
            }
        }

        /// <summary>
        /// Writes all recipients into one block of Count × struct size bytes. For 3 receivers the
        /// structs sit at offsets 0, size and 2·size. With no receivers, the pointer is zero and
        /// the count 0.
        /// </summary>
        private IntPtr GetMapiRecipients(IEnumerable<string> receivers, out int recipCount)
        {
            recipCount = 0;

            if (receivers.Count() == 0)
            {
                return IntPtr.Zero;
            }

            int size = Marshal.SizeOf(typeof(MapiRecipDesc));
            IntPtr intPtr = Marshal.AllocHGlobal(receivers.Count() * size);
            long ptr = (long)intPtr;

            foreach (var receiver in receivers)
            {
                // Each entry is a To recipient, with the same string as both name and address.
                // fDeleteOld is false because the block was just allocated.
                Marshal.StructureToPtr(new MapiRecipDesc()
                {
                    recipClass = (int)MapiHowTo.MAPI_TO,
                    name = receiver,
                    address = receiver
                }, (IntPtr)ptr, false);

                ptr += size;
            }

            recipCount = receivers.Count();
            return intPtr;
        }

        private IntPtr GetMapiAttachments(IEnumerable<string> fileNames, out int fileCount)
        {
            fileCount = 0;

            // A null or empty list gives a zero pointer and a count of 0, so MAPI sends no
            // attachments.
            if (fileNames == null || fileNames.Count() == 0)
            {
                return IntPtr.Zero;
            }

            int size = Marshal.SizeOf(typeof(MapiFileDesc));
            IntPtr intPtr = Marshal.AllocHGlobal(fileNames.Count() * size);
            long ptr = (long)intPtr;

            foreach (string fileName in fileNames)
            {
                // name holds only the file name part and path the full path. position is -1.
                var item = new MapiFileDesc
                {
                    position = -1,
                    name = Path.GetFileName(fileName),
                    path = fileName
                };

                Marshal.StructureToPtr(item, (IntPtr)ptr, false);
                ptr += size;
            }

            fileCount = fileNames.Count();
            return intPtr;
        }

        /// <summary>
        /// DestroyStructure frees the strings marshaled into each element, and FreeHGlobal then
        /// releases the block. The element counts come from the message itself.
        /// </summary>
        private void CleanupMapi(ref MapiMessage msg)
        {
            int size = Marshal.SizeOf(typeof(MapiRecipDesc));
            long ptr = 0;

            if (msg.recips != IntPtr.Zero)
            {
                ptr = (long)msg.recips;

                for (int index = 0; index < msg.recipCount; index++)
                {
                    Marshal.DestroyStructure((IntPtr)ptr, typeof(MapiRecipDesc));
                    ptr += size;
                }

                Marshal.FreeHGlobal(msg.recips);
            }

            if (msg.files != IntPtr.Zero)
            {
                size = Marshal.SizeOf(typeof(MapiFileDesc));
                ptr = (long)msg.files;

                for (int i = 0; i < msg.fileCount; i++)
                {
                    Marshal.DestroyStructure((IntPtr)ptr, typeof(MapiFileDesc));
                    ptr += size;
                }

                Marshal.FreeHGlobal(msg.files);
            }
        }
        /// <summary>
        /// The values follow on from MAPI_ORIG = 0, so MAPI_TO is 1.
        /// </summary>
        private enum MapiHowTo
        {
            MAPI_ORIG = 0,
            MAPI_TO,
            MAPI_CC,
            MAPI_BCC,
        }

        /// <summary>
        /// These are classes with sequential layout, so they marshal as pointers to native structs.
        /// Their field order must match the native layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private class MapiMessage
        {
            public int reserved;
            public string subject;
            public string noteText;
            public string messageType;
            public string dateReceived;
            public string conversationID;
            public int flags;
            public IntPtr originator;
            public int recipCount;
            public IntPtr recips;
            public int fileCount;
            public IntPtr files;
        }

        [StructLayout(LayoutKind.Sequential)]
        private class MapiFileDesc
        {
            public int reserved;
            public int flags;
            public int position;
            public string path;
            public string name;
            public IntPtr type;
        }

        [StructLayout(LayoutKind.Sequential)]
        private class MapiRecipDesc
        {
            public int reserved;
            public int recipClass;
            public string name;
            public string address;
            public int eIDSize;
            public IntPtr entryID;
        }
    }
}
