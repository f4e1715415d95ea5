/*
 * Declares assembly-level marker attributes named CppInlineNamespaceAttribute in namespaces c and
 * e through n, each taking one string argument that it does not store. It also declares the empty
 * marker classes IsChar8_t, IsChar16_t, IsChar32_t and ThisPointer. Finally, it declares
 * std.exception_ptr, an 8-byte struct whose assign and destroy operators hand the actual work to
 * Module1.
 */
using System;

namespace vc.cppcli.attributes.e
{
/// <summary>
/// AllowMultiple lets the same attribute appear several times on one assembly, each time with its
/// own string.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
internal class CppInlineNamespaceAttribute : Attribute
{
	/// <summary>
	/// The argument is not kept in a field, but reflection through CustomAttributeData still
	/// reports the constructor argument as written.
	/// </summary>
	public CppInlineNamespaceAttribute(string _) {}
}
}
namespace vc.cppcli.attributes.f
{
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
internal class CppInlineNamespaceAttribute : Attribute
{
	public CppInlineNamespaceAttribute(string _) {}
}
}
namespace vc.cppcli.attributes.g
{
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
internal class CppInlineNamespaceAttribute : Attribute
{
	public CppInlineNamespaceAttribute(string _) {}
}
}
namespace vc.cppcli.attributes.h
{
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
internal class CppInlineNamespaceAttribute : Attribute
{
	public CppInlineNamespaceAttribute(string _) {}
}
}
namespace vc.cppcli.attributes.i
{
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
internal class CppInlineNamespaceAttribute : Attribute
{
	public CppInlineNamespaceAttribute(string _) {}
}
}
namespace vc.cppcli.attributes.j
{
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
internal class CppInlineNamespaceAttribute : Attribute
{
	public CppInlineNamespaceAttribute(string _) {}
}
}
namespace vc.cppcli.attributes.k
{
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
internal class CppInlineNamespaceAttribute : Attribute
{
	public CppInlineNamespaceAttribute(string _) {}
}
}
namespace vc.cppcli.attributes.l
{
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
internal class CppInlineNamespaceAttribute : Attribute
{
	public CppInlineNamespaceAttribute(string _) {}
}
}
namespace vc.cppcli.attributes.m
{
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
internal class CppInlineNamespaceAttribute : Attribute
{
	public CppInlineNamespaceAttribute(string _) {}
}
}
namespace vc.cppcli.attributes.n
{
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
internal class CppInlineNamespaceAttribute : Attribute
{
	public CppInlineNamespaceAttribute(string _) {}
}
}
namespace vc.cppcli.attributes.c
{
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
internal class CppInlineNamespaceAttribute : Attribute
{
	public CppInlineNamespaceAttribute(string _) {}
}
}
namespace vc.cppcli.modopts {
	/// <summary>
	/// Has no members, so only the type itself carries meaning where it is referenced.
	/// </summary>
	internal class IsChar8_t {};
}
namespace vc.cppcli.modopts {
	internal class IsChar16_t {};
}
namespace vc.cppcli.modopts {
	internal class IsChar32_t {};
}
namespace vc.cppcli.modopts {
	/// <summary>
	/// Has a public parameterless constructor but no fields, so every instance is the same.
	/// </summary>
	internal class ThisPointer {
		public ThisPointer() {}
	};
}
namespace std {
	/// <summary>
	/// Size = 8 fixes the struct at two 4-byte halves. op_Assign zeroes both halves before copying
	/// into them.
	/// </summary>
	[System.Runtime.CompilerServices.NativeCppClass]
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
	internal struct exception_ptr {
		[System.Runtime.CompilerServices.SpecialName]
		unsafe public static void op_Assign(exception_ptr *pexcptr0, exception_ptr *pexcptr) {
			// A null destination returns at once, and nothing is copied.
			if (pexcptr0 == null)
				return;
			*(int*)pexcptr0 = 0;
			*(int*)((byte*)pexcptr0 + 4) = 0;
			Module1.__ExceptionPtrCopy(pexcptr0, pexcptr);
		}
		[System.Runtime.CompilerServices.SpecialName]
		unsafe public static void op_BitwiseNot(exception_ptr *pexcptr) {
			// Does not clear the bytes itself. Releasing the value is left entirely to
			// Module1.__ExceptionPtrDestroy.
			Module1.__ExceptionPtrDestroy(pexcptr);
		}
	};
}
