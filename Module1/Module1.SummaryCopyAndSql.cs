/*
 * Copies fixed-layout summary records between native arrays, builds records in place, and wraps
 * ODBC connection, statement and recordset handles. The range copiers step over each record by its
 * byte size. They copy each embedded string through drq, each plain integer by a direct store, and
 * each nested member through its own helper, which returns the end of the destination. The
 * construct-in-place helpers skip a null target and copy the source into a non-null one, calling
 * delete on the target only if the copy throws. The SQL helpers keep handles and the last ODBC
 * return code at fixed offsets of the same object, so connect, execute, commit and disconnect
 * share that state.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Assigns each record in [_First, _Last) onto existing records at _Dest, 64 bytes (16 ints)
	/// per record, and returns the end of the written range. ptr marks the source record start and
	/// ptr2 sits 11 ints (44 bytes) in, so ptr2 - 7 is the string at byte 16. ptr2[0..4] are the
	/// ints at bytes 44, 48, 52, 56 and 60, and hew copies the member at byte 0. A source equal to
	/// its destination is skipped. Example: two records move _Dest forward by 128 bytes; an empty
	/// range returns _Dest unchanged.
	/// </summary>
	internal static unsafe OPMMonthlySummaryField* hue(OPMMonthlySummaryField* _First, OPMMonthlySummaryField* _Last, OPMMonthlySummaryField* _Dest, std._Nonscalar_ptr_iterator_tag __unnamed003)
	{
		if ((IntPtr)_First != (IntPtr)_Last)
		{
			int* ptr = (int*)_First;
			int* ptr2 = ptr + 11;
			do
			{
				if ((IntPtr)_Dest != (IntPtr)(ptr2 - 11))
				{
					drq((std.gw*)((byte*)_Dest + 16), (std.gw*)(ptr2 - 7), 0u, uint.MaxValue);
					*(int*)((byte*)_Dest + 44) = *ptr2;
					*(int*)((byte*)_Dest + 52) = ptr2[2];
					*(int*)((byte*)_Dest + 48) = ptr2[1];
					*(int*)((byte*)_Dest + 56) = ptr2[3];
					*(int*)((byte*)_Dest + 60) = ptr2[4];
					hew((std.xe*)_Dest, (std.xe*)(ptr2 - 11));
				}
				// Advances both cursors by one record: ptr moves 16 ints, and ptr2 is reset to the
				// new ptr plus 11, so the loop test ptr2 - 11 compares the record start with
				// _Last.
				_Dest = (OPMMonthlySummaryField*)((byte*)_Dest + 64);
				int* num = ptr;
				ptr = num + 16;
				ptr2 = num + 27;
			}
			while (ptr2 - 11 != (int*)_Last);
		}
		return _Dest;
	}

	/// <summary>
	/// Forwards to hxz with a zero argument and a default tag. The same pattern repeats in the
	/// wrappers down to hwp, each with its own record type.
	/// </summary>
	internal static unsafe DetailedCropSummaryRecord* hwh(DetailedCropSummaryRecord* _First, DetailedCropSummaryRecord* _Last, DetailedCropSummaryRecord* _Dest, std.wq* _Al)
	{
		std._Nonscalar_ptr_iterator_tag nonscalar_ptr_iterator_tag = default(std._Nonscalar_ptr_iterator_tag);
		return hxz(_First, _Last, _Dest, _Al, 0, nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Same assignment loop for 156-byte (39-int) records, with ptr2 placed 20 ints (80 bytes) in.
	/// The three strings are at bytes 48, 80 and 108. The ints are at byte 76 (ptr2[-1]) and at
	/// bytes 136 to 152 (ptr2[14..18]). The nested members at bytes 0, 16 and 32 are copied by hfa,
	/// hfe and hfi. Example: three records advance _Dest by 468 bytes.
	/// </summary>
	internal static unsafe DetailedCropSummaryRecord* huh(DetailedCropSummaryRecord* _First, DetailedCropSummaryRecord* _Last, DetailedCropSummaryRecord* _Dest, std._Nonscalar_ptr_iterator_tag __unnamed003)
	{
		if ((IntPtr)_First != (IntPtr)_Last)
		{
			int* ptr = (int*)_First;
			int* ptr2 = ptr + 20;
			do
			{
				if ((IntPtr)_Dest != (IntPtr)(ptr2 - 20))
				{
					drq((std.gw*)((byte*)_Dest + 48), (std.gw*)(ptr2 - 8), 0u, uint.MaxValue);
					drq((std.gw*)((byte*)_Dest + 80), (std.gw*)ptr2, 0u, uint.MaxValue);
					drq((std.gw*)((byte*)_Dest + 108), (std.gw*)(ptr2 + 7), 0u, uint.MaxValue);
					*(int*)((byte*)_Dest + 76) = ptr2[-1];
					*(int*)((byte*)_Dest + 136) = ptr2[14];
					*(int*)((byte*)_Dest + 140) = ptr2[15];
					*(int*)((byte*)_Dest + 144) = ptr2[16];
					*(int*)((byte*)_Dest + 148) = ptr2[17];
					*(int*)((byte*)_Dest + 152) = ptr2[18];
					hfa((std.ws*)_Dest, (std.ws*)(ptr2 - 20));
					hfe((std.wt*)((byte*)_Dest + 16), (std.wt*)(ptr2 - 16));
					hfi((std.wu*)((byte*)_Dest + 32), (std.wu*)(ptr2 - 12));
				}
				_Dest = (DetailedCropSummaryRecord*)((byte*)_Dest + 156);
				int* num = ptr;
				// ptr advances 39 ints, and ptr2 becomes old ptr + 59, which is the new ptr plus
				// 20, keeping the 80-byte offset for the next record.
				ptr = num + 39;
				ptr2 = num + 59;
			}
			while (ptr2 - 20 != (int*)_Last);
		}
		return _Dest;
	}

	internal static unsafe DetailedYearSummaryRecord* hwi(DetailedYearSummaryRecord* _First, DetailedYearSummaryRecord* _Last, DetailedYearSummaryRecord* _Dest, std.wi* _Al)
	{
		std._Nonscalar_ptr_iterator_tag nonscalar_ptr_iterator_tag = default(std._Nonscalar_ptr_iterator_tag);
		return hyb(_First, _Last, _Dest, _Al, 0, nonscalar_ptr_iterator_tag);
	}

	internal static unsafe WellDataRecord* hwj(WellDataRecord* _First, WellDataRecord* _Last, WellDataRecord* _Dest, std.wk* _Al)
	{
		std._Nonscalar_ptr_iterator_tag nonscalar_ptr_iterator_tag = default(std._Nonscalar_ptr_iterator_tag);
		return hyc(_First, _Last, _Dest, _Al, 0, nonscalar_ptr_iterator_tag);
	}

	internal static unsafe DetailedSM* hwk(DetailedSM* _First, DetailedSM* _Last, DetailedSM* _Dest, std.wm* _Al)
	{
		std._Nonscalar_ptr_iterator_tag nonscalar_ptr_iterator_tag = default(std._Nonscalar_ptr_iterator_tag);
		return hyd(_First, _Last, _Dest, _Al, 0, nonscalar_ptr_iterator_tag);
	}

	internal static unsafe DetailedBasinSummaryRecord* hwl(DetailedBasinSummaryRecord* _First, DetailedBasinSummaryRecord* _Last, DetailedBasinSummaryRecord* _Dest, std.vr* _Al)
	{
		std._Nonscalar_ptr_iterator_tag nonscalar_ptr_iterator_tag = default(std._Nonscalar_ptr_iterator_tag);
		return hye(_First, _Last, _Dest, _Al, 0, nonscalar_ptr_iterator_tag);
	}

	internal static unsafe RefETDebug* hwm(RefETDebug* _First, RefETDebug* _Last, RefETDebug* _Dest, std.vt* _Al)
	{
		std._Nonscalar_ptr_iterator_tag nonscalar_ptr_iterator_tag = default(std._Nonscalar_ptr_iterator_tag);
		return hyg(_First, _Last, _Dest, _Al, 0, nonscalar_ptr_iterator_tag);
	}

	internal static unsafe OWB_ET* hwn(OWB_ET* _First, OWB_ET* _Last, OWB_ET* _Dest, std.vv* _Al)
	{
		std._Nonscalar_ptr_iterator_tag nonscalar_ptr_iterator_tag = default(std._Nonscalar_ptr_iterator_tag);
		return hyh(_First, _Last, _Dest, _Al, 0, nonscalar_ptr_iterator_tag);
	}

	internal static unsafe WellBasinRecord* hwo(WellBasinRecord* _First, WellBasinRecord* _Last, WellBasinRecord* _Dest, std.vx* _Al)
	{
		std._Nonscalar_ptr_iterator_tag nonscalar_ptr_iterator_tag = default(std._Nonscalar_ptr_iterator_tag);
		return hyi(_First, _Last, _Dest, _Al, 0, nonscalar_ptr_iterator_tag);
	}

	internal static unsafe ProjSummary* hwp(ProjSummary* _First, ProjSummary* _Last, ProjSummary* _Dest, std.vz* _Al)
	{
		std._Nonscalar_ptr_iterator_tag nonscalar_ptr_iterator_tag = default(std._Nonscalar_ptr_iterator_tag);
		return hyj(_First, _Last, _Dest, _Al, 0, nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Copies _Val into the storage at _Ptr through hes; a null _Ptr is a no-op. flag is set only
	/// once the copy finishes, so the finally block calls delete on the storage only when hes
	/// throws. The exception still propagates to the caller afterward. The other construct helpers
	/// below follow this same shape with their own copy routine.
	/// </summary>
	internal static unsafe void hwq(RefETDebug* _Ptr, RefETDebug* _Val)
	{
		RefETDebug* ptr = _Ptr;
		void* obj = _Ptr;
		bool flag = false;
		try
		{
			if (_Ptr == null)
			{
				flag = true;
				return;
			}
			hes(_Ptr, _Val);
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, obj);
			}
		}
	}

	/// <summary>
	/// Builds a WellDataRecord at _Pdest from _Src via hda; the allocator argument is never read.
	/// </summary>
	internal static unsafe void hwz(std.wk* _Alval, WellDataRecord* _Pdest, WellDataRecord* _Src)
	{
		WellDataRecord* ptr = _Pdest;
		bool flag = false;
		try
		{
			if (_Pdest == null)
			{
				flag = true;
				return;
			}
			hda(_Pdest, _Src);
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Pdest);
			}
		}
	}

	internal static unsafe void hxb(std.vr* _Alval, DetailedBasinSummaryRecord* _Pdest, DetailedBasinSummaryRecord* _Src)
	{
		DetailedBasinSummaryRecord* ptr = _Pdest;
		bool flag = false;
		try
		{
			if (_Pdest == null)
			{
				flag = true;
				return;
			}
			hcy(_Pdest, _Src);
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Pdest);
			}
		}
	}

	internal static unsafe void hxc(std.vv* _Alval, OWB_ET* _Pdest, OWB_ET* _Src)
	{
		OWB_ET* ptr = _Pdest;
		bool flag = false;
		try
		{
			if (_Pdest == null)
			{
				flag = true;
				return;
			}
			hde(_Pdest, _Src);
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Pdest);
			}
		}
	}

	internal static unsafe void hxd(std.vx* _Alval, WellBasinRecord* _Pdest, WellBasinRecord* _Src)
	{
		WellBasinRecord* ptr = _Pdest;
		bool flag = false;
		try
		{
			if (_Pdest == null)
			{
				flag = true;
				return;
			}
			hdc(_Pdest, _Src);
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Pdest);
			}
		}
	}

	internal static unsafe void hxe(std.vz* _Alval, ProjSummary* _Pdest, ProjSummary* _Src)
	{
		ProjSummary* ptr = _Pdest;
		bool flag = false;
		try
		{
			if (_Pdest == null)
			{
				flag = true;
				return;
			}
			hck(_Pdest, _Src);
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Pdest);
			}
		}
	}

	/// <summary>
	/// Returns the pointer unchanged. The other one-line helpers that take and return _Arg do the
	/// same.
	/// </summary>
	internal static unsafe DetailedYearSummaryRecord* hxf(DetailedYearSummaryRecord* _Arg)
	{
		return _Arg;
	}

	internal static unsafe WellDataRecord* hxg(WellDataRecord* _Arg)
	{
		return _Arg;
	}

	internal static unsafe DetailedSM* hxh(DetailedSM* _Arg)
	{
		return _Arg;
	}

	internal static unsafe DetailedBasinSummaryRecord* hxi(DetailedBasinSummaryRecord* _Arg)
	{
		return _Arg;
	}

	internal static unsafe OWB_ET* hxj(OWB_ET* _Arg)
	{
		return _Arg;
	}

	internal static unsafe WellBasinRecord* hxk(WellBasinRecord* _Arg)
	{
		return _Arg;
	}

	internal static unsafe ProjSummary* hxl(ProjSummary* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Returns null whatever is passed in. The other helpers with a self parameter and a body that
	/// returns null behave the same way.
	/// </summary>
	internal static unsafe OPMSummaryField* hxm(OPMSummaryField* self)
	{
		return null;
	}

	internal static unsafe OPMSummaryField* hxo(OPMSummaryField* _Arg)
	{
		return _Arg;
	}

	internal static unsafe OBCSummaryField* hxp(OBCSummaryField* self)
	{
		return null;
	}

	internal static unsafe OBCSummaryField* hxr(OBCSummaryField* _Arg)
	{
		return _Arg;
	}

	internal static unsafe OKPSummaryField* hxs(OKPSummaryField* self)
	{
		return null;
	}

	internal static unsafe OKPSummaryField* hxu(OKPSummaryField* _Arg)
	{
		return _Arg;
	}

	internal static unsafe OPMMonthlySummaryField* hxv(OPMMonthlySummaryField* self)
	{
		return null;
	}

	internal static unsafe OPMMonthlySummaryField* hxx(OPMMonthlySummaryField* _Arg)
	{
		return _Arg;
	}

	internal static unsafe DetailedCropSummaryRecord* hxy(DetailedCropSummaryRecord* self)
	{
		return null;
	}

	internal static unsafe DetailedCropSummaryRecord* hya(DetailedCropSummaryRecord* _Arg)
	{
		return _Arg;
	}

	internal static unsafe RefETDebug* hyf(RefETDebug* self)
	{
		return null;
	}

	internal static unsafe void hyl(std.wk* allocator, WellDataRecord* _Ptr, WellDataRecord* _Val)
	{
		WellDataRecord* ptr = _Ptr;
		bool flag = false;
		try
		{
			if (_Ptr == null)
			{
				flag = true;
				return;
			}
			hda(_Ptr, _Val);
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	internal static unsafe void hyn(std.vr* allocator, DetailedBasinSummaryRecord* _Ptr, DetailedBasinSummaryRecord* _Val)
	{
		DetailedBasinSummaryRecord* ptr = _Ptr;
		bool flag = false;
		try
		{
			if (_Ptr == null)
			{
				flag = true;
				return;
			}
			hcy(_Ptr, _Val);
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	internal static unsafe void hyo(std.vv* allocator, OWB_ET* _Ptr, OWB_ET* _Val)
	{
		OWB_ET* ptr = _Ptr;
		bool flag = false;
		try
		{
			if (_Ptr == null)
			{
				flag = true;
				return;
			}
			hde(_Ptr, _Val);
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	internal static unsafe void hyp(std.vx* allocator, WellBasinRecord* _Ptr, WellBasinRecord* _Val)
	{
		WellBasinRecord* ptr = _Ptr;
		bool flag = false;
		try
		{
			if (_Ptr == null)
			{
				flag = true;
				return;
			}
			hdc(_Ptr, _Val);
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	internal static unsafe void hyq(std.vz* allocator, ProjSummary* _Ptr, ProjSummary* _Val)
	{
		ProjSummary* ptr = _Ptr;
		bool flag = false;
		try
		{
			if (_Ptr == null)
			{
				flag = true;
				return;
			}
			hck(_Ptr, _Val);
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	internal static unsafe void hyr(std.xg* _Alval, OPMSummaryField* _Pdest, OPMSummaryField* _Src)
	{
		OPMSummaryField* ptr = _Pdest;
		bool flag = false;
		try
		{
			if (_Pdest == null)
			{
				flag = true;
				return;
			}
			hcq(_Pdest, _Src);
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Pdest);
			}
		}
	}

	internal static unsafe void hys(std.wy* _Alval, OBCSummaryField* _Pdest, OBCSummaryField* _Src)
	{
		OBCSummaryField* ptr = _Pdest;
		bool flag = false;
		try
		{
			if (_Pdest == null)
			{
				flag = true;
				return;
			}
			hcm(_Pdest, _Src);
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Pdest);
			}
		}
	}

	internal static unsafe void hyt(std.xa* _Alval, OKPSummaryField* _Pdest, OKPSummaryField* _Src)
	{
		OKPSummaryField* ptr = _Pdest;
		bool flag = false;
		try
		{
			if (_Pdest == null)
			{
				flag = true;
				return;
			}
			hco(_Pdest, _Src);
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Pdest);
			}
		}
	}

	internal static unsafe void hyu(std.xc* _Alval, OPMMonthlySummaryField* _Pdest, OPMMonthlySummaryField* _Src)
	{
		OPMMonthlySummaryField* ptr = _Pdest;
		bool flag = false;
		try
		{
			if (_Pdest == null)
			{
				flag = true;
				return;
			}
			hcs(_Pdest, _Src);
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Pdest);
			}
		}
	}

	internal static unsafe void hyv(std.wq* _Alval, DetailedCropSummaryRecord* _Pdest, DetailedCropSummaryRecord* _Src)
	{
		DetailedCropSummaryRecord* ptr = _Pdest;
		bool flag = false;
		try
		{
			if (_Pdest == null)
			{
				flag = true;
				return;
			}
			hcu(_Pdest, _Src);
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Pdest);
			}
		}
	}

	internal static unsafe DetailedYearSummaryRecord* hyx(DetailedYearSummaryRecord* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void hyy(std.wk* _Alval, WellDataRecord* _Pdest, WellDataRecord* _Src)
	{
		WellDataRecord* ptr = _Pdest;
		bool flag = false;
		try
		{
			if (_Pdest == null)
			{
				flag = true;
				return;
			}
			hda(_Pdest, _Src);
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Pdest);
			}
		}
	}

	internal static unsafe WellDataRecord* hyz(WellDataRecord* _Arg)
	{
		return _Arg;
	}

	internal static unsafe DetailedSM* hza(DetailedSM* _Arg)
	{
		return _Arg;
	}

	internal static unsafe DetailedBasinSummaryRecord* hzb(DetailedBasinSummaryRecord* _Arg)
	{
		return _Arg;
	}

	internal static unsafe OWB_ET* hzc(OWB_ET* _Arg)
	{
		return _Arg;
	}

	internal static unsafe WellBasinRecord* hzd(WellBasinRecord* _Arg)
	{
		return _Arg;
	}

	internal static unsafe ProjSummary* hze(ProjSummary* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void hzf(std.vt* _Alval, RefETDebug* _Pdest, RefETDebug* _Src)
	{
		RefETDebug* ptr = _Pdest;
		bool flag = false;
		try
		{
			if (_Pdest == null)
			{
				flag = true;
				return;
			}
			hes(_Pdest, _Src);
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Pdest);
			}
		}
	}

	internal static unsafe void itk(std.vt* allocator, RefETDebug* _Ptr, RefETDebug* _Val)
	{
		RefETDebug* ptr = _Ptr;
		bool flag = false;
		try
		{
			if (_Ptr == null)
			{
				flag = true;
				return;
			}
			hes(_Ptr, _Val);
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	internal static unsafe OPMSummaryField* hzg(OPMSummaryField* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void hzh(std.xg* allocator, OPMSummaryField* _Ptr, OPMSummaryField* _Val)
	{
		OPMSummaryField* ptr = _Ptr;
		bool flag = false;
		try
		{
			if (_Ptr == null)
			{
				flag = true;
				return;
			}
			hcq(_Ptr, _Val);
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	internal static unsafe OBCSummaryField* hzi(OBCSummaryField* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void hzj(std.wy* allocator, OBCSummaryField* _Ptr, OBCSummaryField* _Val)
	{
		OBCSummaryField* ptr = _Ptr;
		bool flag = false;
		try
		{
			if (_Ptr == null)
			{
				flag = true;
				return;
			}
			hcm(_Ptr, _Val);
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	internal static unsafe OKPSummaryField* hzk(OKPSummaryField* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void hzl(std.xa* allocator, OKPSummaryField* _Ptr, OKPSummaryField* _Val)
	{
		OKPSummaryField* ptr = _Ptr;
		bool flag = false;
		try
		{
			if (_Ptr == null)
			{
				flag = true;
				return;
			}
			hco(_Ptr, _Val);
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	internal static unsafe OPMMonthlySummaryField* hzm(OPMMonthlySummaryField* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void hzn(std.xc* allocator, OPMMonthlySummaryField* _Ptr, OPMMonthlySummaryField* _Val)
	{
		OPMMonthlySummaryField* ptr = _Ptr;
		bool flag = false;
		try
		{
			if (_Ptr == null)
			{
				flag = true;
				return;
			}
			hcs(_Ptr, _Val);
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	internal static unsafe DetailedCropSummaryRecord* hzo(DetailedCropSummaryRecord* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void hzp(std.wq* allocator, DetailedCropSummaryRecord* _Ptr, DetailedCropSummaryRecord* _Val)
	{
		DetailedCropSummaryRecord* ptr = _Ptr;
		bool flag = false;
		try
		{
			if (_Ptr == null)
			{
				flag = true;
				return;
			}
			hcu(_Ptr, _Val);
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	internal static unsafe DetailedYearSummaryRecord* hzq(DetailedYearSummaryRecord* _Arg)
	{
		return _Arg;
	}

	internal static unsafe WellDataRecord* hzs(WellDataRecord* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void hzt(std.wk* allocator, WellDataRecord* _Ptr, WellDataRecord* _Val)
	{
		WellDataRecord* ptr = _Ptr;
		bool flag = false;
		try
		{
			if (_Ptr == null)
			{
				flag = true;
				return;
			}
			hda(_Ptr, _Val);
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	internal static unsafe RefETDebug* hzu(RefETDebug* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Passes the int at byte 4 of the module state to iot and returns self for chaining.
	/// </summary>
	internal static unsafe CWaitCursor* hzw(CWaitCursor* self)
	{
		iot(*(int*)((byte*)AfxGetModuleState() + 4));
		return self;
	}

	internal static unsafe sbyte* strstr(sbyte* _Str, sbyte* _SubStr)
	{
		return itl(_Str, _SubStr);
	}

	/// <summary>
	/// Duplicates the null-terminated string s into a fresh buffer from inv, and stores the
	/// buffer's address in the first word of self. count includes the terminator: for "abc" the
	/// scan stops after 3 characters, giving count 4. The copy loop stops only after writing the
	/// zero byte. An empty string allocates and writes one byte.
	/// </summary>
	internal static unsafe rval_psz* hzx(rval_psz* self, sbyte* s)
	{
		sbyte* ptr = s;
		if (*s != 0)
		{
			do
			{
				ptr++;
			}
			while (*ptr != 0);
		}
		// ptr points at the terminator, so + 1 makes the byte count cover it.
		uint count = (uint)(ptr + 1 - s);
		void* ptr2 = (void*)(*(int*)self = (int)inv(count));
		while (true)
		{
			sbyte* obj = s;
			s = obj + 1;
			sbyte current = *obj;
			*(sbyte*)ptr2 = current;
			ptr2 = (void*)((byte*)ptr2 + 1);
			if (current == 0)
			{
				break;
			}
		}
		return self;
	}

	/// <summary>
	/// Measures tableName by scanning for its zero byte and assigns that many characters to the
	/// string member at byte 4; the terminator is not counted. For "WELLS" num is 5.
	/// </summary>
	internal static unsafe void iaa(CSQLBase* self, sbyte* tableName)
	{
		sbyte* ptr = tableName;
		if (*tableName != 0)
		{
			do
			{
				ptr++;
			}
			while (*ptr != 0);
		}
		int num = (int)(ptr - tableName);
		drq((std.gw*)((byte*)self + 4), tableName, (uint)num);
	}

	/// <summary>
	/// Same assignment into the string member at byte 4 as iaa, but it returns self so calls can be
	/// chained.
	/// </summary>
	internal static unsafe CSQLBase* iab(CSQLBase* self, sbyte* text)
	{
		sbyte* ptr = text;
		if (*text != 0)
		{
			do
			{
				ptr++;
			}
			while (*ptr != 0);
		}
		int num = (int)(ptr - text);
		drq((std.gw*)((byte*)self + 4), text, (uint)num);
		return self;
	}

	/// <summary>
	/// Stores the statement text in the string member at byte 32, using the same length scan.
	/// </summary>
	internal static unsafe void iaf(CSQLBase* self, sbyte* a_szStmt)
	{
		sbyte* ptr = a_szStmt;
		if (*a_szStmt != 0)
		{
			do
			{
				ptr++;
			}
			while (*ptr != 0);
		}
		int num = (int)(ptr - a_szStmt);
		drq((std.gw*)((byte*)self + 32), a_szStmt, (uint)num);
	}

	/// <summary>
	/// Measures _Ptr up to its terminator and forwards to the overload that takes an explicit
	/// count, replacing _N0 characters at _Off.
	/// </summary>
	internal static unsafe std.gw* iag(std.gw* self, uint _Off, uint _N0, sbyte* _Ptr)
	{
		sbyte* ptr = _Ptr;
		if (*_Ptr != 0)
		{
			do
			{
				ptr++;
			}
			while (*ptr != 0);
		}
		int num = (int)(ptr - _Ptr);
		return iag(self, _Off, _N0, _Ptr, (uint)num);
	}

	/// <summary>
	/// Stores the order-by text in the string member at byte 92 of the where-builder.
	/// </summary>
	internal static unsafe void ian(CSQLBaseWhere* self, sbyte* a_szOrderBy)
	{
		sbyte* ptr = a_szOrderBy;
		if (*a_szOrderBy != 0)
		{
			do
			{
				ptr++;
			}
			while (*ptr != 0);
		}
		int num = (int)(ptr - a_szOrderBy);
		drq((std.gw*)((byte*)self + 92), a_szOrderBy, (uint)num);
	}

	internal unsafe static void iao(CSQLBaseWhere* self, sbyte* columnName, std.gw* value, sbyte a_DataType, [MarshalAs(UnmanagedType.U1)] bool a_bUseLike, [MarshalAs(UnmanagedType.U1)] bool a_bUseOr)
	{
		// Reads the string's characters in place when the word at byte 20 is below 16. Otherwise
		// the first word holds a pointer to the characters. The chosen pointer is passed to the
		// char-pointer overload with the other arguments unchanged.
		iao(self, columnName, (16u > (uint)(*(int*)((byte*)value + 20))) ? (sbyte*)value : (*(sbyte**)value), a_DataType, a_bUseLike, a_bUseOr);
	}

	/// <summary>
	/// Runs iar on a non-null exception object and then frees it; a null self does nothing.
	/// </summary>
	internal static unsafe void ias(CSQLException* self)
	{
		if (self != null)
		{
			iar(self);
			delete((void*)self);
		}
	}

	/// <summary>
	/// Runs iar, then frees the object only when bit 0 of flags is set. The returned pointer equals
	/// self even if the memory was just freed, so callers must not use it in that case.
	/// </summary>
	internal static unsafe void* iat(CSQLException* self, uint flags)
	{
		iar(self);
		if ((flags & 1u) != 0)
		{
			delete((void*)self);
		}
		return self;
	}

	/// <summary>
	/// Disconnects only when the connected flag at byte 20 is set; otherwise it returns false
	/// without touching any handle. Each ODBC return code is written to the short at byte 4.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ibe(CSQLDatabase* self)
	{
		if (*((byte*)self + 20) == 0)
		{
			return false;
		}
		uint num = (uint)(*(int*)((byte*)self + 12));
		if (num != 0)
		{
			// The connection handle is freed only if SQLDisconnect returned SQL_SUCCESS (0) or
			// SQL_SUCCESS_WITH_INFO (1). Its field is zeroed either way, so a failed disconnect
			// leaves the handle unfreed and no longer reachable from this object.
			short num2 = SQLDisconnect(num);
			*(short*)((byte*)self + 4) = num2;
			if (num2 == 0 || num2 == 1)
			{
				*(short*)((byte*)self + 4) = SQLFreeHandle(2, *(int*)((byte*)self + 12));
			}
			*(int*)((byte*)self + 12) = 0;
		}
		// Frees the environment handle at byte 8, clears the connected flag, and returns true even
		// if one of the ODBC calls failed.
		num = (uint)(*(int*)((byte*)self + 8));
		if (num != 0)
		{
			*(short*)((byte*)self + 4) = SQLFreeHandle(1, num);
			*(int*)((byte*)self + 8) = 0;
		}
		*(sbyte*)((byte*)self + 20) = 0;
		return true;
	}

	/// <summary>
	/// Connects in a fixed order: allocate the environment handle (type 1), select ODBC 3
	/// behaviour, allocate the connection handle (type 2), set the login timeout, then call
	/// SQLConnect. Each step stores its code at byte 4, and the method returns false at the first
	/// code other than 0 or 1. Handles allocated before a failure stay in their fields.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ibf(CSQLDatabase* self, sbyte* dsn, sbyte* user, sbyte* password)
	{
		short num = SQLAllocHandle(1, 0, (void**)((byte*)self + 8));
		*(short*)((byte*)self + 4) = num;
		if (num != 0 && num != 1)
		{
			return false;
		}
		num = SQLSetEnvAttr(*(int*)((byte*)self + 8), 200, 3, 0);
		*(short*)((byte*)self + 4) = num;
		if (num != 0 && num != 1)
		{
			return false;
		}
		num = SQLAllocHandle(2, *(int*)((byte*)self + 8), (void**)((byte*)self + 12));
		*(short*)((byte*)self + 4) = num;
		if (num != 0 && num != 1)
		{
			return false;
		}
		num = SQLSetConnectAttr(*(int*)((byte*)self + 12), 103, 7, 0);
		*(short*)((byte*)self + 4) = num;
		if (num != 0 && num != 1)
		{
			return false;
		}
		// -3 is SQL_NTS, so ODBC reads dsn, user and password up to their terminators. Success
		// sets the connected flag at byte 20, which ibe checks.
		num = SQLConnect(*(int*)((byte*)self + 12), (byte*)dsn, -3, (byte*)user, -3, (byte*)password, -3);
		*(short*)((byte*)self + 4) = num;
		byte result = (byte)((num == 0 || num == 1) ? 1 : 0);
		*((byte*)self + 20) = result;
		return result != 0;
	}

	/// <summary>
	/// Runs one statement on a statement handle kept at byte 16 for the duration of the call.
	/// Failures are reported through ibk with 2 for a handle error and 3 for an execution error.
	/// The return value comes from the last code stored at byte 4.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ibg(CSQLDatabase* self, sbyte* a_szStmt)
	{
		int* statementHandle = (int*)((byte*)self + 16);
		short num = SQLAllocHandle(3, *(int*)((byte*)self + 12), (void**)statementHandle);
		*(short*)((byte*)self + 4) = num;
		switch (num)
		{
		case 0:
		case 1:
			break;
		default:
			ibk(self, 2);
			break;
		}
		num = SQLExecDirect(*statementHandle, (byte*)a_szStmt, -3);
		*(short*)((byte*)self + 4) = num;
		// 100 is SQL_NO_DATA. For that result the error check and the commit are both skipped, and
		// the method returns false because 100 is neither 0 nor 1.
		if (num != 100)
		{
			switch (num)
			{
			case 0:
			case 1:
				break;
			default:
				ibk(self, 3);
				break;
			}
			// When the byte at 136 is set, each successful execution is committed at once;
			// SQLEndTran with type 2 and 0 commits on the connection.
			if (*((byte*)self + 136) != 0)
			{
				num = SQLEndTran(2, *(int*)((byte*)self + 12), 0);
				*(short*)((byte*)self + 4) = num;
				switch (num)
				{
				case 0:
				case 1:
					break;
				default:
					ibk(self, 2);
					break;
				}
			}
		}
		// The statement handle is freed and zeroed on every path that reaches this point, so the
		// next ibg call allocates a new one.
		if (*statementHandle != 0)
		{
			SQLFreeHandle(3, *statementHandle);
			*statementHandle = 0;
		}
		short num2 = *(short*)((byte*)self + 4);
		return num2 == 0 || num2 == 1;
	}

	/// <summary>
	/// Reports the flag at byte 136 that makes ibg commit after each statement.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ibn(CSQLDatabase* self)
	{
		return *((byte*)self + 136) != 0;
	}

	/// <summary>
	/// Commits on the connection handle, passes a failure to ibk, and returns true in every case.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ibo(CSQLDatabase* self)
	{
		short num = SQLEndTran(2, *(int*)((byte*)self + 12), 0);
		*(short*)((byte*)self + 4) = num;
		switch (num)
		{
		default:
			ibk(self, 2);
			break;
		case 0:
		case 1:
			break;
		}
		return true;
	}

	/// <summary>
	/// Same as ibo but passes 1 to SQLEndTran, which rolls back instead of committing.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ibp(CSQLDatabase* self)
	{
		short num = SQLEndTran(2, *(int*)((byte*)self + 12), 1);
		*(short*)((byte*)self + 4) = num;
		switch (num)
		{
		default:
			ibk(self, 2);
			break;
		case 0:
		case 1:
			break;
		}
		return true;
	}

	/// <summary>
	/// Closes any open statement on the handle at byte 128 (SQLFreeStmt option 1), then zeroes that
	/// field. The recordset then takes the connection handle from byte 12 of db.
	/// </summary>
	internal static unsafe void ibt(CSQLRecordset* self, CSQLDatabase* db)
	{
		uint num = (uint)(*(int*)((byte*)self + 128));
		if (num != 0)
		{
			*(short*)((byte*)self + 120) = SQLFreeStmt(num, 1);
		}
		*(int*)((byte*)self + 128) = 0;
		// When the handle was already 0 no call is made, so the code checked here is whatever an
		// earlier call left at byte 120. A code other than 0 or 1 is passed to icj.
		short num2 = *(short*)((byte*)self + 120);
		switch (num2)
		{
		default:
			icj(self, false);
			break;
		case 0:
		case 1:
			break;
		}
		*(int*)((byte*)self + 124) = *(int*)((byte*)db + 12);
	}

	/// <summary>
	/// Stores the statement text in the string member at byte 36, with the length found by scanning
	/// for the terminator.
	/// </summary>
	internal static unsafe void ibu(CSQLRecordset* self, sbyte* statement)
	{
		sbyte* ptr = statement;
		if (*statement != 0)
		{
			do
			{
				ptr++;
			}
			while (*ptr != 0);
		}
		int num = (int)(ptr - statement);
		drq((std.gw*)((byte*)self + 36), statement, (uint)num);
	}

	/// <summary>
	/// Same store from a string object, copying its whole content (offset 0, count uint.MaxValue).
	/// </summary>
	internal static unsafe void ibu(CSQLRecordset* self, std.gw* statement)
	{
		drq((std.gw*)((byte*)self + 36), statement, 0u, uint.MaxValue);
	}
}
