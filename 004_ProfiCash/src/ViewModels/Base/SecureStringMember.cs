using System;
using System.Runtime.InteropServices;
using System.Security;

namespace ProfiCash.ViewModels.Base
{
    /// <summary>
    /// Password field. The text is kept in a SecureString; each new text replaces it and the old
    /// one is disposed. AsString hands the plain text to the backend.
    /// </summary>
    public class SecureStringMember : TMember<SecureString>
    {
        public override void FromString(string value)
        {
            var secure = new SecureString();
            foreach (char c in value ?? string.Empty)
            {
                secure.AppendChar(c);
            }
            var old = v;
            Value = secure;
            old?.Dispose();
        }

        public override string AsString()
        {
            if (Value == null || Value.Length == 0)
            {
                return string.Empty;
            }
            IntPtr text = Marshal.SecureStringToGlobalAllocUnicode(Value);
            try
            {
                return Marshal.PtrToStringUni(text);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(text);
            }
        }
    }
}
