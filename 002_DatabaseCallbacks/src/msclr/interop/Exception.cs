/*
 * Defines msclr.interop.Exception, a serializable System.Exception whose three constructors pass
 * their message, inner exception or serialization data straight to the base class.
 */
using System;

namespace msclr.interop
{
   [Serializable]
   class Exception : System.Exception
   {
      protected Exception(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
         base(info, context)
      {}

      public Exception(String message, System.Exception innerException) :
         base(message, innerException)
      {}

      public Exception(String message) :
         base(message)
      {}
   }
}
