// Stand-in for the native backend's C structs that DatabaseCallbacks (002) uses unqualified:
// the XVT string list (s_slist, s_slist_elt) and the dialog data-transfer block (datatransfer).
// Same layouts as the managed mirrors in ProfiCash.Common.Datatypes (xal_xax.cs).
using System;

/// <summary>Head of a native string list.</summary>
public unsafe struct s_slist
{
    public s_slist_elt* head;
    public int magic;
}

/// <summary>One element of a native string list: ANSI key, data word and selection flag.</summary>
public unsafe struct s_slist_elt
{
    public s_slist_elt* next;
    public sbyte* key;
    public IntPtr data;
    public int selected;
}

/// <summary>A dialog's link to its view model: the registered callback and one pointer slot.</summary>
public struct datatransfer
{
    public IntPtr callback;
    public IntPtr pointer;
}
