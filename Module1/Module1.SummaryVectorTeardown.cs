/*
 * Tears down native vector-like containers of summary and record structures held in unmanaged
 * memory. Each container is three 32-bit words (first element, end of elements, end of storage)
 * with an allocator slot at offset 12. The vector routines call imw on the container, destroy the
 * elements in [first, end) through a per-type routine or a range helper, pass the storage to
 * delete, and then zero all three words so a repeated call finds an empty container. Per-element
 * wrappers all reach one destroy routine per type, and the scalar-delete forms also free the
 * element when bit 0 of their flag is set. String fields inside records are reset in place, and a
 * heap buffer is freed only when the capacity is 16 or more.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using std;

internal partial class Module1
{
	/// <summary>
	/// Each vector routine below calls this on the container's base address before its elements are
	/// destroyed; ThisCall passes p0 as the instance pointer.
	/// </summary>
	[DllImport("", EntryPoint = "??1?$_Vector_val@U?$_Simple_types@USummaryRecord@@@std@@@std@@QAE@XZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static unsafe extern void imw(_Container_base0* p0);

	/// <summary>
	/// Receives every block this file releases: vector storage, single elements from the
	/// scalar-delete forms, and heap string buffers.
	/// </summary>
	[DllImport("", EntryPoint = "??3@YAXPAX@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static unsafe extern void delete(void* p0);

	/// <summary>
	/// Empties a WellBasinRecord vector. A non-zero first word means storage exists, so the range
	/// up to the end word at offset 4 goes to gvj with the allocator slot at offset 12, and then
	/// the block goes to delete. The three words are zeroed either way: an empty vector (0,0,0)
	/// stays (0,0,0) and nothing is freed.
	/// </summary>
	internal static unsafe void gur(vk* b)
	{
		// The first word is read as a 32-bit int and later cast back to a pointer, which matches
		// the 4-byte spacing of the words at offsets 4 and 8.
		int num = *(int*)b;
		if (num != 0)
		{
			imw((_Container_base0*)b);
			gvj((WellBasinRecord*)num, *(WellBasinRecord**)(checked((nint)b) + 4), (vx*)(checked((nint)b) + 12), default(_Nonscalar_ptr_iterator_tag));
			delete(*(sbyte**)b);
		}
		*(int*)b = 0;
		*(int*)(checked((nint)b) + 4) = 0;
		*(int*)(checked((nint)b) + 8) = 0;
	}

	/// <summary>
	/// Empty body; b is left untouched.
	/// </summary>
	internal static unsafe void gus(vp* b)
	{
	}

	/// <summary>
	/// Same teardown for a ProjSummary vector, but the elements are walked inline, calling gwo on
	/// each one from the first word up to, but not including, the end word at offset 4.
	/// </summary>
	internal static unsafe void gut(vl* b)
	{
		int num = *(int*)b;
		if (num != 0)
		{
			imw((_Container_base0*)b);
			ProjSummary* ptr = *(ProjSummary**)(checked((nint)b) + 4);
			for (ProjSummary* ptr2 = *(ProjSummary**)b; ptr2 != ptr; ptr2++)
			{
				gwo(ptr2);
			}
			delete(*(ProjSummary**)b);
		}
		*(int*)b = 0;
		*(int*)(checked((nint)b) + 4) = 0;
		*(int*)(checked((nint)b) + 8) = 0;
	}

	internal static unsafe void guu(vq* b)
	{
	}

	/// <summary>
	/// Runs gwk on each DetailedBasinSummaryRecord in the half-open range [_First, _Last). b is not
	/// read, and an equal pair of pointers does nothing.
	/// </summary>
	internal static unsafe void guv(vh* b, DetailedBasinSummaryRecord* _First, DetailedBasinSummaryRecord* _Last)
	{
		for (DetailedBasinSummaryRecord* ptr = _First; ptr != _Last; ptr++)
		{
			gwk(ptr);
		}
	}

	/// <summary>
	/// Frees the block at _Ptr without touching its elements; b and the count argument are ignored,
	/// so the caller must already have destroyed the elements.
	/// </summary>
	internal static unsafe void guw(vr* b, DetailedBasinSummaryRecord* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Runs gwl on each RefETDebug in [_First, _Last) without freeing any memory.
	/// </summary>
	internal static unsafe void gux(vi* b, RefETDebug* _First, RefETDebug* _Last)
	{
		for (RefETDebug* ptr = _First; ptr != _Last; ptr++)
		{
			gwl(ptr);
		}
	}

	internal static unsafe void guy(vt* b, RefETDebug* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Runs gwm on each OWB_ET in [_First, _Last) without freeing any memory.
	/// </summary>
	internal static unsafe void guz(vj* b, OWB_ET* _First, OWB_ET* _Last)
	{
		for (OWB_ET* ptr = _First; ptr != _Last; ptr++)
		{
			gwm(ptr);
		}
	}

	internal static unsafe void gva(vv* b, OWB_ET* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Destroys a WellBasinRecord range, passing the allocator slot at offset 12 of b; b's three
	/// words and its storage are left unchanged.
	/// </summary>
	internal static unsafe void gvb(vk* b, WellBasinRecord* _First, WellBasinRecord* _Last)
	{
		gvj(_First, _Last, (vx*)(checked((nint)b) + 12), default(_Nonscalar_ptr_iterator_tag));
	}

	internal static unsafe void gvc(vx* b, WellBasinRecord* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}

	internal static unsafe void gvd(vl* b, ProjSummary* _First, ProjSummary* _Last)
	{
		for (ProjSummary* ptr = _First; ptr != _Last; ptr++)
		{
			gwo(ptr);
		}
	}

	internal static unsafe void gve(vz* b, ProjSummary* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Reports whether _Ptr points into the current characters of the string object b. A capacity
	/// word at offset 20 of 7 or less means the characters sit inline at b itself; otherwise the
	/// first word holds a heap pointer. The range checked runs from that start to start plus the
	/// length word at offset 16, counted in chars. For example, with length 5, start+4 gives true
	/// and start+5 gives false; null always gives false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool gvf(hh* b, char* _Ptr)
	{
		if (_Ptr != null)
		{
			uint num = *(uint*)(checked((nint)b) + 20);
			// Bytes 0 to 15 are the inline area, which holds 8 two-byte chars, so a capacity of 7
			// or less selects it instead of the stored pointer.
			char* ptr = ((7 >= num) ? ((char*)b) : (*(char**)b));
			if ((void*)_Ptr >= ptr)
			{
				char* ptr2 = ((7 >= num) ? ((char*)b) : (*(char**)b));
				// The upper bound is exclusive, so a pointer exactly at the end of the content is
				// reported as outside.
				if ((void*)_Ptr < (ptr2 + *(int*)(checked((nint)b) + 16)))
				{
					return true;
				}
				return false;
			}
		}
		return false;
	}

	/// <summary>
	/// The allocator argument _Al is not read; each element in the range gets gwk and nothing is
	/// freed.
	/// </summary>
	internal static unsafe void gvg(DetailedBasinSummaryRecord* _First, DetailedBasinSummaryRecord* _Last, vr* _Al)
	{
		for (DetailedBasinSummaryRecord* ptr = _First; ptr != _Last; ptr++)
		{
			gwk(ptr);
		}
	}

	internal static unsafe void gvh(RefETDebug* _First, RefETDebug* _Last, vt* _Al)
	{
		for (RefETDebug* ptr = _First; ptr != _Last; ptr++)
		{
			gwl(ptr);
		}
	}

	internal static unsafe void gvi(OWB_ET* _First, OWB_ET* _Last, vv* _Al)
	{
		for (OWB_ET* ptr = _First; ptr != _Last; ptr++)
		{
			gwm(ptr);
		}
	}

	/// <summary>
	/// Forwards to the overload that takes the iterator tag, passing a default tag.
	/// </summary>
	internal static unsafe void gvj(WellBasinRecord* _First, WellBasinRecord* _Last, vx* _Al)
	{
		gvj(_First, _Last, _Al, default(_Nonscalar_ptr_iterator_tag));
	}

	internal static unsafe void gvk(ProjSummary* _First, ProjSummary* _Last, vz* _Al)
	{
		for (ProjSummary* ptr = _First; ptr != _Last; ptr++)
		{
			gwo(ptr);
		}
	}

	/// <summary>
	/// Returns the default tag whatever the two pointers are; the four-argument range overloads
	/// accept the tag but never read it.
	/// </summary>
	internal static unsafe _Nonscalar_ptr_iterator_tag gvl(DetailedBasinSummaryRecord* b, DetailedBasinSummaryRecord* c)
	{
		return default(_Nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Same walk as the three-argument gvg, written as a while loop that advances _First itself.
	/// </summary>
	internal static unsafe void gvg(DetailedBasinSummaryRecord* _First, DetailedBasinSummaryRecord* _Last, vr* _Al, _Nonscalar_ptr_iterator_tag __unnamed003)
	{
		while (_First != _Last)
		{
			gwk(_First);
			_First++;
		}
	}

	internal static unsafe _Nonscalar_ptr_iterator_tag gvm(RefETDebug* b, RefETDebug* c)
	{
		return default(_Nonscalar_ptr_iterator_tag);
	}

	internal static unsafe void gvh(RefETDebug* _First, RefETDebug* _Last, vt* _Al, _Nonscalar_ptr_iterator_tag __unnamed003)
	{
		while (_First != _Last)
		{
			gwl(_First);
			_First++;
		}
	}

	internal static unsafe _Nonscalar_ptr_iterator_tag gvn(OWB_ET* b, OWB_ET* c)
	{
		return default(_Nonscalar_ptr_iterator_tag);
	}

	internal static unsafe void gvi(OWB_ET* _First, OWB_ET* _Last, vv* _Al, _Nonscalar_ptr_iterator_tag __unnamed003)
	{
		while (_First != _Last)
		{
			gwm(_First);
			_First++;
		}
	}

	internal static unsafe _Nonscalar_ptr_iterator_tag gvo(WellBasinRecord* b, WellBasinRecord* c)
	{
		return default(_Nonscalar_ptr_iterator_tag);
	}

	internal static unsafe _Nonscalar_ptr_iterator_tag gvp(ProjSummary* b, ProjSummary* c)
	{
		return default(_Nonscalar_ptr_iterator_tag);
	}

	internal static unsafe void gvk(ProjSummary* _First, ProjSummary* _Last, vz* _Al, _Nonscalar_ptr_iterator_tag __unnamed003)
	{
		while (_First != _Last)
		{
			gwo(_First);
			_First++;
		}
	}

	/// <summary>
	/// Destroys the single element at _Pdest with gwk; _Alval is not used and no memory is freed.
	/// </summary>
	internal static unsafe void gvq(vr* _Alval, DetailedBasinSummaryRecord* _Pdest)
	{
		gwk(_Pdest);
	}

	internal static unsafe void gvr(vt* _Alval, RefETDebug* _Pdest)
	{
		gwl(_Pdest);
	}

	internal static unsafe void gvs(vv* _Alval, OWB_ET* _Pdest)
	{
		gwm(_Pdest);
	}

	internal static unsafe void gvu(vz* _Alval, ProjSummary* _Pdest)
	{
		gwo(_Pdest);
	}

	/// <summary>
	/// Per-element wrapper; like gvq it only runs gwk and frees nothing.
	/// </summary>
	internal static unsafe void gvv(vr* b, DetailedBasinSummaryRecord* _Ptr)
	{
		gwk(_Ptr);
	}

	internal static unsafe void gvw(vt* b, RefETDebug* _Ptr)
	{
		gwl(_Ptr);
	}

	internal static unsafe void gvx(vv* b, OWB_ET* _Ptr)
	{
		gwm(_Ptr);
	}

	internal static unsafe void gvz(vz* b, ProjSummary* _Ptr)
	{
		gwo(_Ptr);
	}

	/// <summary>
	/// Argument-free wrapper around gwk for one element.
	/// </summary>
	internal static unsafe void gwa(DetailedBasinSummaryRecord* _Ptr)
	{
		gwk(_Ptr);
	}

	internal static unsafe void gwb(RefETDebug* _Ptr)
	{
		gwl(_Ptr);
	}

	internal static unsafe void gwc(OWB_ET* _Ptr)
	{
		gwm(_Ptr);
	}

	internal static unsafe void gwe(ProjSummary* _Ptr)
	{
		gwo(_Ptr);
	}

	/// <summary>
	/// Runs gwk on b, then passes b to delete only when bit 0 of c is set, and returns b in both
	/// cases. For example, c = 1 or 3 destroys and frees, while c = 0 or 2 only destroys and leaves
	/// the memory to the caller.
	/// </summary>
	internal static unsafe void* gwf(DetailedBasinSummaryRecord* b, uint c)
	{
		gwk(b);
		if ((c & 1) != 0)
		{
			delete(b);
		}
		return b;
	}

	/// <summary>
	/// Same pattern as gwf, using gwl for RefETDebug.
	/// </summary>
	internal static unsafe void* gwg(RefETDebug* b, uint c)
	{
		gwl(b);
		if ((c & 1) != 0)
		{
			delete(b);
		}
		return b;
	}

	/// <summary>
	/// Same pattern as gwf, using gwm for OWB_ET.
	/// </summary>
	internal static unsafe void* gwh(OWB_ET* b, uint c)
	{
		gwm(b);
		if ((c & 1) != 0)
		{
			delete(b);
		}
		return b;
	}

	/// <summary>
	/// Same pattern as gwf, using gwo for ProjSummary.
	/// </summary>
	internal static unsafe void* gwj(ProjSummary* b, uint c)
	{
		gwo(b);
		if ((c & 1) != 0)
		{
			delete(b);
		}
		return b;
	}

	/// <summary>
	/// Empties a DetailedYearSummaryRecord vector. The elements go to gxe, so each record's nested
	/// vector is released before the outer storage is freed.
	/// </summary>
	internal static unsafe void gwp(wb* b)
	{
		int num = *(int*)b;
		if (num != 0)
		{
			imw((_Container_base0*)b);
			// The four-argument gxe is called directly; it steps 20 bytes per record.
			gxe((DetailedYearSummaryRecord*)num, *(DetailedYearSummaryRecord**)(checked((nint)b) + 4), (wi*)(checked((nint)b) + 12), default(_Nonscalar_ptr_iterator_tag));
			delete(*(DetailedYearSummaryRecord**)b);
		}
		*(int*)b = 0;
		*(int*)(checked((nint)b) + 4) = 0;
		*(int*)(checked((nint)b) + 8) = 0;
	}

	/// <summary>
	/// Forwards to gwu, which does the actual teardown.
	/// </summary>
	internal static unsafe void gwq(wc* b)
	{
		gwu(b);
	}

	/// <summary>
	/// Empties a DetailedSM vector, handing the element range and the allocator slot at offset 12
	/// to gxg before freeing the storage.
	/// </summary>
	internal static unsafe void gwr(we* b)
	{
		int num = *(int*)b;
		if (num != 0)
		{
			imw((_Container_base0*)b);
			gxg((DetailedSM*)num, *(DetailedSM**)(checked((nint)b) + 4), (wm*)(checked((nint)b) + 12), default(_Nonscalar_ptr_iterator_tag));
			delete(*(DetailedSM**)b);
		}
		*(int*)b = 0;
		*(int*)(checked((nint)b) + 4) = 0;
		*(int*)(checked((nint)b) + 8) = 0;
	}

	/// <summary>
	/// Same steps as gwp for the wb layout.
	/// </summary>
	internal static unsafe void gws(wb* b)
	{
		int num = *(int*)b;
		if (num != 0)
		{
			imw((_Container_base0*)b);
			gxe((DetailedYearSummaryRecord*)num, *(DetailedYearSummaryRecord**)(checked((nint)b) + 4), (wi*)(checked((nint)b) + 12), default(_Nonscalar_ptr_iterator_tag));
			delete(*(DetailedYearSummaryRecord**)b);
		}
		*(int*)b = 0;
		*(int*)(checked((nint)b) + 4) = 0;
		*(int*)(checked((nint)b) + 8) = 0;
	}

	internal static unsafe void gwt(wf* b)
	{
	}

	/// <summary>
	/// Empties a WellDataRecord vector, running gxx on each element inline before the storage goes
	/// to delete.
	/// </summary>
	internal static unsafe void gwu(wc* b)
	{
		int num = *(int*)b;
		if (num != 0)
		{
			imw((_Container_base0*)b);
			WellDataRecord* ptr = *(WellDataRecord**)(checked((nint)b) + 4);
			for (WellDataRecord* ptr2 = *(WellDataRecord**)b; ptr2 != ptr; ptr2++)
			{
				gxx(ptr2);
			}
			delete(*(WellDataRecord**)b);
		}
		*(int*)b = 0;
		*(int*)(checked((nint)b) + 4) = 0;
		*(int*)(checked((nint)b) + 8) = 0;
	}

	internal static unsafe void gwv(wg* b)
	{
	}

	internal static unsafe void gww(we* b)
	{
		int num = *(int*)b;
		if (num != 0)
		{
			imw((_Container_base0*)b);
			gxg((DetailedSM*)num, *(DetailedSM**)(checked((nint)b) + 4), (wm*)(checked((nint)b) + 12), default(_Nonscalar_ptr_iterator_tag));
			delete(*(DetailedSM**)b);
		}
		*(int*)b = 0;
		*(int*)(checked((nint)b) + 4) = 0;
		*(int*)(checked((nint)b) + 8) = 0;
	}

	internal static unsafe void gwx(wh* b)
	{
	}

	/// <summary>
	/// Destroys a year-record range through gxe using b's allocator slot; b's own words and storage
	/// stay as they are.
	/// </summary>
	internal static unsafe void gwy(wb* b, DetailedYearSummaryRecord* _First, DetailedYearSummaryRecord* _Last)
	{
		gxe(_First, _Last, (wi*)(checked((nint)b) + 12), default(_Nonscalar_ptr_iterator_tag));
	}

	internal static unsafe void gwz(wi* b, DetailedYearSummaryRecord* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}

	internal static unsafe void gxa(wc* b, WellDataRecord* _First, WellDataRecord* _Last)
	{
		for (WellDataRecord* ptr = _First; ptr != _Last; ptr++)
		{
			gxx(ptr);
		}
	}

	internal static unsafe void gxb(wk* b, WellDataRecord* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}

	internal static unsafe void gxc(we* b, DetailedSM* _First, DetailedSM* _Last)
	{
		gxg(_First, _Last, (wm*)(checked((nint)b) + 12), default(_Nonscalar_ptr_iterator_tag));
	}

	internal static unsafe void gxd(wm* b, DetailedSM* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Forwards to the tagged overload with a default tag.
	/// </summary>
	internal static unsafe void gxe(DetailedYearSummaryRecord* _First, DetailedYearSummaryRecord* _Last, wi* _Al)
	{
		gxe(_First, _Last, _Al, default(_Nonscalar_ptr_iterator_tag));
	}

	internal static unsafe void gxf(WellDataRecord* _First, WellDataRecord* _Last, wk* _Al)
	{
		for (WellDataRecord* ptr = _First; ptr != _Last; ptr++)
		{
			gxx(ptr);
		}
	}

	internal static unsafe void gxg(DetailedSM* _First, DetailedSM* _Last, wm* _Al)
	{
		gxg(_First, _Last, _Al, default(_Nonscalar_ptr_iterator_tag));
	}

	internal static unsafe _Nonscalar_ptr_iterator_tag gxh(DetailedYearSummaryRecord* b, DetailedYearSummaryRecord* c)
	{
		return default(_Nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Each DetailedYearSummaryRecord starts with a nested DetailedCropSummaryRecord vector in the
	/// same three-word layout. That vector is released inline with the same steps as gya: gyk on
	/// each crop record, its storage passed to delete, then its words zeroed.
	/// </summary>
	internal static unsafe void gxe(DetailedYearSummaryRecord* _First, DetailedYearSummaryRecord* _Last, wi* _Al, _Nonscalar_ptr_iterator_tag __unnamed003)
	{
		while (_First != _Last)
		{
			if (*(int*)_First != 0)
			{
				imw((_Container_base0*)_First);
				DetailedCropSummaryRecord* ptr = *(DetailedCropSummaryRecord**)(checked((nint)_First) + 4);
				for (DetailedCropSummaryRecord* ptr2 = *(DetailedCropSummaryRecord**)_First; ptr2 != ptr; ptr2++)
				{
					gyk(ptr2);
				}
				delete(*(DetailedCropSummaryRecord**)_First);
			}
			*(int*)_First = 0;
			*(int*)(checked((nint)_First) + 4) = 0;
			*(int*)(checked((nint)_First) + 8) = 0;
			// Records are 20 bytes apart, so the step is done in bytes rather than by pointer
			// increment. For example, three records starting at A end at A + 60, which must equal
			// _Last for the loop to stop.
			_First = (DetailedYearSummaryRecord*)((byte*)_First + 20);
		}
	}

	internal static unsafe _Nonscalar_ptr_iterator_tag gxi(WellDataRecord* b, WellDataRecord* c)
	{
		return default(_Nonscalar_ptr_iterator_tag);
	}

	internal static unsafe void gxf(WellDataRecord* _First, WellDataRecord* _Last, wk* _Al, _Nonscalar_ptr_iterator_tag __unnamed003)
	{
		while (_First != _Last)
		{
			gxx(_First);
			_First++;
		}
	}

	internal static unsafe _Nonscalar_ptr_iterator_tag gxj(DetailedSM* b, DetailedSM* c)
	{
		return default(_Nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Treats the year record as its leading wo vector and empties it with gya, because the first
	/// 12 bytes of the record are that vector.
	/// </summary>
	internal static unsafe void gxk(wi* _Alval, DetailedYearSummaryRecord* _Pdest)
	{
		gya((wo*)_Pdest);
	}

	internal static unsafe void gxl(wk* _Alval, WellDataRecord* _Pdest)
	{
		gxx(_Pdest);
	}

	internal static unsafe void gxm(wm* _Alval, DetailedSM* _Pdest)
	{
		gxy(_Pdest);
	}

	internal static unsafe void gxn(wi* b, DetailedYearSummaryRecord* _Ptr)
	{
		gya((wo*)_Ptr);
	}

	internal static unsafe void gxo(wk* b, WellDataRecord* _Ptr)
	{
		gxx(_Ptr);
	}

	internal static unsafe void gxp(wm* b, DetailedSM* _Ptr)
	{
		gxy(_Ptr);
	}

	internal static unsafe void gxq(DetailedYearSummaryRecord* _Ptr)
	{
		gya((wo*)_Ptr);
	}

	internal static unsafe void gxr(WellDataRecord* _Ptr)
	{
		gxx(_Ptr);
	}

	internal static unsafe void gxs(DetailedSM* _Ptr)
	{
		gxy(_Ptr);
	}

	/// <summary>
	/// Empties the record's nested vector through gya, then frees the record itself only when bit 0
	/// of c is set.
	/// </summary>
	internal static unsafe void* gxt(DetailedYearSummaryRecord* b, uint c)
	{
		gya((wo*)b);
		if ((c & 1) != 0)
		{
			delete(b);
		}
		return b;
	}

	/// <summary>
	/// Same scalar-delete pattern, using gxx for WellDataRecord.
	/// </summary>
	internal static unsafe void* gxu(WellDataRecord* b, uint c)
	{
		gxx(b);
		if ((c & 1) != 0)
		{
			delete(b);
		}
		return b;
	}

	/// <summary>
	/// Same scalar-delete pattern, using gxy for DetailedSM.
	/// </summary>
	internal static unsafe void* gxv(DetailedSM* b, uint c)
	{
		gxy(b);
		if ((c & 1) != 0)
		{
			delete(b);
		}
		return b;
	}

	internal static unsafe void gxw(DetailedYearSummaryRecord* b)
	{
		gya((wo*)b);
	}

	internal static unsafe void gxz(wo* b)
	{
		gya(b);
	}

	/// <summary>
	/// Empties a DetailedCropSummaryRecord vector: gyk runs on each element, the storage is passed
	/// to delete, and the three words are zeroed so a second call does nothing.
	/// </summary>
	internal static unsafe void gya(wo* b)
	{
		int num = *(int*)b;
		if (num != 0)
		{
			imw((_Container_base0*)b);
			DetailedCropSummaryRecord* ptr = *(DetailedCropSummaryRecord**)(checked((nint)b) + 4);
			for (DetailedCropSummaryRecord* ptr2 = *(DetailedCropSummaryRecord**)b; ptr2 != ptr; ptr2++)
			{
				gyk(ptr2);
			}
			delete(*(DetailedCropSummaryRecord**)b);
		}
		*(int*)b = 0;
		*(int*)(checked((nint)b) + 4) = 0;
		*(int*)(checked((nint)b) + 8) = 0;
	}

	internal static unsafe void gyb(wp* b)
	{
	}

	/// <summary>
	/// Runs gyk over [_First, _Last); b is not read.
	/// </summary>
	internal static unsafe void gyc(wo* b, DetailedCropSummaryRecord* _First, DetailedCropSummaryRecord* _Last)
	{
		for (DetailedCropSummaryRecord* ptr = _First; ptr != _Last; ptr++)
		{
			gyk(ptr);
		}
	}

	internal static unsafe void gyd(wq* b, DetailedCropSummaryRecord* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}

	internal static unsafe void gye(DetailedCropSummaryRecord* _First, DetailedCropSummaryRecord* _Last, wq* _Al)
	{
		for (DetailedCropSummaryRecord* ptr = _First; ptr != _Last; ptr++)
		{
			gyk(ptr);
		}
	}

	internal static unsafe _Nonscalar_ptr_iterator_tag gyf(DetailedCropSummaryRecord* b, DetailedCropSummaryRecord* c)
	{
		return default(_Nonscalar_ptr_iterator_tag);
	}

	internal static unsafe void gye(DetailedCropSummaryRecord* _First, DetailedCropSummaryRecord* _Last, wq* _Al, _Nonscalar_ptr_iterator_tag __unnamed003)
	{
		while (_First != _Last)
		{
			gyk(_First);
			_First++;
		}
	}

	internal static unsafe void gyg(wq* _Alval, DetailedCropSummaryRecord* _Pdest)
	{
		gyk(_Pdest);
	}

	internal static unsafe void gyh(wq* b, DetailedCropSummaryRecord* _Ptr)
	{
		gyk(_Ptr);
	}

	internal static unsafe void gyi(DetailedCropSummaryRecord* _Ptr)
	{
		gyk(_Ptr);
	}

	/// <summary>
	/// Runs gyk on b and frees it when bit 0 of c is set, then returns b.
	/// </summary>
	internal static unsafe void* gyj(DetailedCropSummaryRecord* b, uint c)
	{
		gyk(b);
		if ((c & 1) != 0)
		{
			delete(b);
		}
		return b;
	}

	/// <summary>
	/// Empties an OBCSummaryField vector. gza resets each field's string before the storage block
	/// is passed to delete.
	/// </summary>
	internal static unsafe void gyl(ws* b)
	{
		int num = *(int*)b;
		if (num != 0)
		{
			imw((_Container_base0*)b);
			gza((OBCSummaryField*)num, *(OBCSummaryField**)(checked((nint)b) + 4), (wy*)(checked((nint)b) + 12));
			delete(*(sbyte**)b);
		}
		*(int*)b = 0;
		*(int*)(checked((nint)b) + 4) = 0;
		*(int*)(checked((nint)b) + 8) = 0;
	}

	/// <summary>
	/// Same as gyl for OKPSummaryField, using gzb and the allocator slot at offset 12.
	/// </summary>
	internal static unsafe void gym(wt* b)
	{
		int num = *(int*)b;
		if (num != 0)
		{
			imw((_Container_base0*)b);
			gzb((OKPSummaryField*)num, *(OKPSummaryField**)(checked((nint)b) + 4), (xa*)(checked((nint)b) + 12));
			delete(*(sbyte**)b);
		}
		*(int*)b = 0;
		*(int*)(checked((nint)b) + 4) = 0;
		*(int*)(checked((nint)b) + 8) = 0;
	}

	/// <summary>
	/// Forwards to gys.
	/// </summary>
	internal static unsafe void gyn(wu* b)
	{
		gys(b);
	}

	internal static unsafe void gyo(ws* b)
	{
		int num = *(int*)b;
		if (num != 0)
		{
			imw((_Container_base0*)b);
			gza((OBCSummaryField*)num, *(OBCSummaryField**)(checked((nint)b) + 4), (wy*)(checked((nint)b) + 12));
			delete(*(sbyte**)b);
		}
		*(int*)b = 0;
		*(int*)(checked((nint)b) + 4) = 0;
		*(int*)(checked((nint)b) + 8) = 0;
	}

	internal static unsafe void gyp(wv* b)
	{
	}

	internal static unsafe void gyq(wt* b)
	{
		int num = *(int*)b;
		if (num != 0)
		{
			imw((_Container_base0*)b);
			gzb((OKPSummaryField*)num, *(OKPSummaryField**)(checked((nint)b) + 4), (xa*)(checked((nint)b) + 12));
			delete(*(sbyte**)b);
		}
		*(int*)b = 0;
		*(int*)(checked((nint)b) + 4) = 0;
		*(int*)(checked((nint)b) + 8) = 0;
	}

	internal static unsafe void gyr(ww* b)
	{
	}

	/// <summary>
	/// Empties an OPMMonthlySummaryField vector, running gzu on each element inline before freeing
	/// the storage.
	/// </summary>
	internal static unsafe void gys(wu* b)
	{
		int num = *(int*)b;
		if (num != 0)
		{
			imw((_Container_base0*)b);
			OPMMonthlySummaryField* ptr = *(OPMMonthlySummaryField**)(checked((nint)b) + 4);
			for (OPMMonthlySummaryField* ptr2 = *(OPMMonthlySummaryField**)b; ptr2 != ptr; ptr2++)
			{
				gzu(ptr2);
			}
			delete(*(OPMMonthlySummaryField**)b);
		}
		*(int*)b = 0;
		*(int*)(checked((nint)b) + 4) = 0;
		*(int*)(checked((nint)b) + 8) = 0;
	}

	internal static unsafe void gyt(wx* b)
	{
	}

	internal static unsafe void gyu(ws* b, OBCSummaryField* _First, OBCSummaryField* _Last)
	{
		gza(_First, _Last, (wy*)(checked((nint)b) + 12));
	}

	internal static unsafe void gyv(wy* b, OBCSummaryField* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}

	internal static unsafe void gyw(wt* b, OKPSummaryField* _First, OKPSummaryField* _Last)
	{
		gzb(_First, _Last, (xa*)(checked((nint)b) + 12));
	}

	internal static unsafe void gyx(xa* b, OKPSummaryField* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}

	internal static unsafe void gyy(wu* b, OPMMonthlySummaryField* _First, OPMMonthlySummaryField* _Last)
	{
		for (OPMMonthlySummaryField* ptr = _First; ptr != _Last; ptr++)
		{
			gzu(ptr);
		}
	}

	internal static unsafe void gyz(xc* b, OPMMonthlySummaryField* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Resets the string at the start of each 72-byte OBCSummaryField. Bytes 0 to 15 hold the
	/// characters inline or a heap pointer, offset 16 holds the length and offset 20 the capacity.
	/// Only a capacity of 16 or more means there is a heap buffer to free. Afterwards the string is
	/// set to capacity 15, length 0 and a zero first byte, so resetting it again frees nothing.
	/// </summary>
	internal static unsafe void gza(OBCSummaryField* _First, OBCSummaryField* _Last, wy* _Al)
	{
		// The step is 72 bytes, the OBCSummaryField size used here, so the distance from _First to
		// _Last must be a whole multiple of 72.
		for (OBCSummaryField* ptr = _First; ptr != _Last; ptr = (OBCSummaryField*)((byte*)ptr + 72))
		{
			OBCSummaryField* ptr2 = (OBCSummaryField*)((byte*)ptr + 20);
			// A capacity of 15 means the 16 inline bytes are in use. For example, capacity 31
			// leads to delete on the stored pointer, while capacity 15 does not.
			if (16 <= *(uint*)ptr2)
			{
				delete(*(sbyte**)ptr);
			}
			*(int*)ptr2 = 15;
			*(int*)(checked((nint)ptr) + 16) = 0;
			*(sbyte*)ptr = 0;
		}
	}

	/// <summary>
	/// Same string reset for OKPSummaryField, whose elements are 56 bytes apart.
	/// </summary>
	internal static unsafe void gzb(OKPSummaryField* _First, OKPSummaryField* _Last, xa* _Al)
	{
		for (OKPSummaryField* ptr = _First; ptr != _Last; ptr = (OKPSummaryField*)((byte*)ptr + 56))
		{
			OKPSummaryField* ptr2 = (OKPSummaryField*)((byte*)ptr + 20);
			if (16 <= *(uint*)ptr2)
			{
				delete(*(sbyte**)ptr);
			}
			*(int*)ptr2 = 15;
			*(int*)(checked((nint)ptr) + 16) = 0;
			*(sbyte*)ptr = 0;
		}
	}

	/// <summary>
	/// Runs gzu on each OPMMonthlySummaryField; the allocator argument is not read.
	/// </summary>
	internal static unsafe void gzc(OPMMonthlySummaryField* _First, OPMMonthlySummaryField* _Last, xc* _Al)
	{
		for (OPMMonthlySummaryField* ptr = _First; ptr != _Last; ptr++)
		{
			gzu(ptr);
		}
	}

	internal static unsafe _Nonscalar_ptr_iterator_tag gzd(OBCSummaryField* b, OBCSummaryField* c)
	{
		return default(_Nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Same reset as the three-argument gza, written as a while loop over 72-byte steps.
	/// </summary>
	internal static unsafe void gza(OBCSummaryField* _First, OBCSummaryField* _Last, wy* _Al, _Nonscalar_ptr_iterator_tag __unnamed003)
	{
		while (_First != _Last)
		{
			OBCSummaryField* ptr = (OBCSummaryField*)((byte*)_First + 20);
			if (16 <= *(uint*)ptr)
			{
				delete(*(sbyte**)_First);
			}
			*(int*)ptr = 15;
			*(int*)(checked((nint)_First) + 16) = 0;
			*(sbyte*)_First = 0;
			_First = (OBCSummaryField*)((byte*)_First + 72);
		}
	}

	internal static unsafe _Nonscalar_ptr_iterator_tag gze(OKPSummaryField* b, OKPSummaryField* c)
	{
		return default(_Nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Same reset as the three-argument gzb, over 56-byte steps.
	/// </summary>
	internal static unsafe void gzb(OKPSummaryField* _First, OKPSummaryField* _Last, xa* _Al, _Nonscalar_ptr_iterator_tag __unnamed003)
	{
		while (_First != _Last)
		{
			OKPSummaryField* ptr = (OKPSummaryField*)((byte*)_First + 20);
			if (16 <= *(uint*)ptr)
			{
				delete(*(sbyte**)_First);
			}
			*(int*)ptr = 15;
			*(int*)(checked((nint)_First) + 16) = 0;
			*(sbyte*)_First = 0;
			_First = (OKPSummaryField*)((byte*)_First + 56);
		}
	}

	internal static unsafe _Nonscalar_ptr_iterator_tag gzf(OPMMonthlySummaryField* b, OPMMonthlySummaryField* c)
	{
		return default(_Nonscalar_ptr_iterator_tag);
	}

	internal static unsafe void gzc(OPMMonthlySummaryField* _First, OPMMonthlySummaryField* _Last, xc* _Al, _Nonscalar_ptr_iterator_tag __unnamed003)
	{
		while (_First != _Last)
		{
			gzu(_First);
			_First++;
		}
	}

	/// <summary>
	/// Resets the string of one OBCSummaryField in place; the field's own memory is not freed.
	/// </summary>
	internal static unsafe void gzg(wy* _Alval, OBCSummaryField* _Pdest)
	{
		OBCSummaryField* ptr = (OBCSummaryField*)((byte*)_Pdest + 20);
		if (16 <= *(uint*)ptr)
		{
			delete(*(sbyte**)_Pdest);
		}
		*(int*)ptr = 15;
		*(int*)(checked((nint)_Pdest) + 16) = 0;
		*(sbyte*)_Pdest = 0;
	}

	/// <summary>
	/// Single-field version of the OKPSummaryField string reset.
	/// </summary>
	internal static unsafe void gzh(xa* _Alval, OKPSummaryField* _Pdest)
	{
		OKPSummaryField* ptr = (OKPSummaryField*)((byte*)_Pdest + 20);
		if (16 <= *(uint*)ptr)
		{
			delete(*(sbyte**)_Pdest);
		}
		*(int*)ptr = 15;
		*(int*)(checked((nint)_Pdest) + 16) = 0;
		*(sbyte*)_Pdest = 0;
	}

	/// <summary>
	/// Runs gzu on one element; _Alval is not used.
	/// </summary>
	internal static unsafe void gzi(xc* _Alval, OPMMonthlySummaryField* _Pdest)
	{
		gzu(_Pdest);
	}

	/// <summary>
	/// Same in-place string reset as gzg; b is not read.
	/// </summary>
	internal static unsafe void gzj(wy* b, OBCSummaryField* _Ptr)
	{
		OBCSummaryField* ptr = (OBCSummaryField*)((byte*)_Ptr + 20);
		if (16 <= *(uint*)ptr)
		{
			delete(*(sbyte**)_Ptr);
		}
		*(int*)ptr = 15;
		*(int*)(checked((nint)_Ptr) + 16) = 0;
		*(sbyte*)_Ptr = 0;
	}
}
