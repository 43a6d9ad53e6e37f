/*
 * Helpers that copy, fill, construct in place and tear down elements of raw record arrays, working
 * directly on byte offsets within each record. Range copies either assign record by record at
 * fixed offsets (cuWellTable records are 152 bytes apart) or use memmove for int, float and double
 * runs. The construct-at helpers copy into a destination only when it is non-null, and call delete
 * on it if the copy throws. Destroy helpers run per-element teardown, free any block an element
 * holds and zero the words that pointed to it. Pointer-valued fields are read and written as
 * 32-bit ints, so every offset here assumes 4-byte pointers.
 */
using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
	/// <summary>
	/// Assigns each 152-byte cuWellTable in [_First, _Last) onto the record at the same position
	/// from _Dest onward, field by field, and returns the first destination record it did not
	/// write.
	/// </summary>
	internal static unsafe cuWellTable* fdr(cuWellTable* _First, cuWellTable* _Last, cuWellTable* _Dest, std._Nonscalar_ptr_iterator_tag __unnamed003)
	{
		// An empty range writes nothing and returns _Dest unchanged.
		if ((nint)_First != (nint)_Last)
		{
			// ptr runs 56 bytes into the current source record, so a field read at ptr + k lands
			// at _Dest + 56 + k. Source and destination therefore use the same record offsets,
			// e.g. ptr + 48 maps to _Dest + 104.
			cuWellTable* ptr = (cuWellTable*)((nint)_First + 56);
			do
			{
				// When the destination is the source record itself, the copy is skipped and only
				// the two cursors advance.
				if ((nint)_Dest != (nint)ptr - 56)
				{
					// The part at offset 28 is handed to drq with offset 0 and count
					// uint.MaxValue, the same call fsb makes.
					drq((std.gw*)((nint)_Dest + 28), (std.gw*)((nint)ptr - 28), 0u, uint.MaxValue);
					*(int*)((nint)_Dest + 56) = *(int*)((nint)ptr + 0);
					*(double*)((nint)_Dest + 104) = *(double*)((nint)ptr + 48);
					*(float*)((nint)_Dest + 60) = *(float*)((nint)ptr + 4);
					*(float*)((nint)_Dest + 64) = *(float*)((nint)ptr + 8);
					*(float*)((nint)_Dest + 68) = *(float*)((nint)ptr + 12);
					*(float*)((nint)_Dest + 72) = *(float*)((nint)ptr + 16);
					*(int*)((nint)_Dest + 76) = *(int*)((nint)ptr + 20);
					*(int*)((nint)_Dest + 112) = *(int*)((nint)ptr + 56);
					*(byte*)((nint)_Dest + 116) = *(byte*)((nint)ptr + 60);
					*(int*)((nint)_Dest + 120) = *(int*)((nint)ptr + 64);
					// The part at offset 124 is copied through dgy rather than by plain stores.
					dgy((std.it*)((nint)_Dest + 124), (std.it*)((nint)ptr + 68));
					*(float*)((nint)_Dest + 80) = *(float*)((nint)ptr + 24);
					*(float*)((nint)_Dest + 84) = *(float*)((nint)ptr + 28);
					*(float*)((nint)_Dest + 88) = *(float*)((nint)ptr + 32);
					*(float*)((nint)_Dest + 92) = *(float*)((nint)ptr + 36);
					*(float*)((nint)_Dest + 96) = *(float*)((nint)ptr + 40);
					*(int*)((nint)_Dest + 144) = *(int*)((nint)ptr + 88);
					*(float*)((nint)_Dest + 140) = *(float*)((nint)ptr + 84);
					// The part at the start of the record is copied last through ghw, after all
					// the scalar fields.
					ghw((TimeData*)_Dest, (TimeData*)((nint)ptr - 56));
				}
				// Both cursors step one 152-byte record. The loop stops only when the source
				// reaches _Last exactly, so the range length must be a multiple of 152.
				_Dest = (cuWellTable*)((nint)_Dest + 152);
				ptr = (cuWellTable*)((nint)ptr + 152);
			}
			while ((nint)ptr - 56 != (nint)_Last);
		}
		// For a 3-record range this is _Dest + 456 bytes.
		return _Dest;
	}

	/// <summary>
	/// Runs fsz on every 152-byte cuWellTable in [_First, _Last). The allocator and tag arguments
	/// are not used.
	/// </summary>
	internal static unsafe void fds(cuWellTable* _First, cuWellTable* _Last, std.md* _Al, std._Nonscalar_ptr_iterator_tag __unnamed003)
	{
		if ((nint)_First != (nint)_Last)
		{
			do
			{
				fsz(_First);
				_First = (cuWellTable*)((nint)_First + 152);
			}
			while ((nint)_First != (nint)_Last);
		}
	}

	/// <summary>
	/// Returns true whatever the two arguments are.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool fqm(std.mf* b, std.mf* c)
	{
		return true;
	}

	/// <summary>
	/// Copies a run of ints with memmove, which allows overlapping ranges, and returns the end of
	/// the written destination.
	/// </summary>
	internal static unsafe int* fdy(int* _First, int* _Last, int* _Dest, std._Scalar_ptr_iterator_tag __unnamed003)
	{
		// The byte distance is shifted down to a count and scaled back up, dropping any partial
		// int. For example, 40 bytes gives 10 ints and 40 bytes moved, so the result is _Dest +
		// 10.
		uint num = (uint)(int)(((byte*)_Last - (byte*)_First >> 2) * 4);
		memmove(_Dest, _First, num);
		return (int*)((int)num + (int)_Dest);
	}

	/// <summary>
	/// For each 224-byte cuKcTable, frees the block owned by the three-word part at offset 12 and
	/// zeroes those three words.
	/// </summary>
	internal static unsafe void fea(cuKcTable* _First, cuKcTable* _Last, std.mk* _Al, std._Nonscalar_ptr_iterator_tag __unnamed003)
	{
		if ((nint)_First != (nint)_Last)
		{
			do
			{
				std.jn* ptr = (std.jn*)((nint)_First + 12);
				// A zero first word means no block is held, so imw and delete are skipped. The
				// words are still zeroed.
				if (*(int*)ptr != 0)
				{
					// imw runs on the part before its block is passed to delete.
					imw((std._Container_base0*)ptr);
					delete(*(void**)ptr);
				}
				*(int*)ptr = 0;
				*(int*)((nint)ptr + 4) = 0;
				*(int*)((nint)ptr + 8) = 0;
				_First = (cuKcTable*)((nint)_First + 224);
			}
			while ((nint)_First != (nint)_Last);
		}
	}

	/// <summary>
	/// For each 24-byte cuWellData, tears down the cuWellTable records it points to, frees their
	/// block and zeroes its three words.
	/// </summary>
	internal static unsafe void feb(cuWellData* _First, cuWellData* _Last, std.mn* _Al, std._Nonscalar_ptr_iterator_tag __unnamed003)
	{
		if ((nint)_First != (nint)_Last)
		{
			do
			{
				if (*(int*)_First != 0)
				{
					imw((std._Container_base0*)_First);
					// The first word is the start of the record array and the second word is its
					// end. Each 152-byte record between them goes through fsz before the array
					// itself is freed.
					cuWellTable* ptr = *(cuWellTable**)((nint)_First + 4);
					for (cuWellTable* ptr2 = *(cuWellTable**)_First; ptr2 != ptr; ptr2 = (cuWellTable*)((nint)ptr2 + 152))
					{
						fsz(ptr2);
					}
					// The whole array is deleted through its start pointer, which is why element
					// teardown must come first.
					delete(*(void**)_First);
				}
				*(int*)(_First) = 0;
				*(int*)((nint)_First + 4) = 0;
				*(int*)((nint)_First + 8) = 0;
				// Step one 24-byte cuWellData record.
				_First = (cuWellData*)((nint)_First + 24);
			}
			while ((nint)_First != (nint)_Last);
		}
	}

	/// <summary>
	/// Returns true whatever the two arguments are.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool fqn(std.mp* b, std.mp* c)
	{
		return true;
	}

	/// <summary>
	/// Does nothing; SortStation ranges get no per-element teardown here.
	/// </summary>
	internal static unsafe void fed(SortStation* _First, SortStation* _Last, std.mp* _Al, std._Nonscalar_ptr_iterator_tag __unnamed003)
	{
	}

	/// <summary>
	/// Writes *_Pval into _Count consecutive floats from _First. A count of 0 writes nothing.
	/// </summary>
	internal static unsafe void fqo(float* _First, uint _Count, float* _Pval, std.lb* __unnamed003, float* __unnamed004, std._Scalar_ptr_iterator_tag __unnamed005)
	{
		float* ptr = _First;
		for (; _Count > 0u; _Count--)
		{
			*ptr = *_Pval;
			ptr += 1;
		}
	}

	/// <summary>
	/// This and the following wrappers forward the range, destination and allocator to a per-type
	/// routine, adding 0 and a default non-scalar tag. The result is whatever that routine returns.
	/// </summary>
	internal static unsafe cuAcreageTableFields* fqp(cuAcreageTableFields* _First, cuAcreageTableFields* _Last, cuAcreageTableFields* _Dest, std.le* _Al)
	{
		return fxn(_First, _Last, _Dest, _Al, 0, default(std._Nonscalar_ptr_iterator_tag));
	}

	internal static unsafe cuCropTableFields* fqq(cuCropTableFields* _First, cuCropTableFields* _Last, cuCropTableFields* _Dest, std.lg* _Al)
	{
		return fxo(_First, _Last, _Dest, _Al, 0, default(std._Nonscalar_ptr_iterator_tag));
	}

	internal static unsafe cuSoilTableFields* fqr(cuSoilTableFields* _First, cuSoilTableFields* _Last, cuSoilTableFields* _Dest, std.li* _Al)
	{
		return fxp(_First, _Last, _Dest, _Al, 0, default(std._Nonscalar_ptr_iterator_tag));
	}

	internal static unsafe cuAcreageTable* fqs(cuAcreageTable* _First, cuAcreageTable* _Last, cuAcreageTable* _Dest, std.lk* _Al)
	{
		return fxq(_First, _Last, _Dest, _Al, 0, default(std._Nonscalar_ptr_iterator_tag));
	}
	internal static unsafe cuWSTableFields* fqu(cuWSTableFields* _First, cuWSTableFields* _Last, cuWSTableFields* _Dest, std.lo* _Al)
	{
		return fxr(_First, _Last, _Dest, _Al, 0, default(std._Nonscalar_ptr_iterator_tag));
	}

	internal static unsafe cuDailyMWTable* fqv(cuDailyMWTable* _First, cuDailyMWTable* _Last, cuDailyMWTable* _Dest, std.lr* _Al)
	{
		return fxs(_First, _Last, _Dest, _Al, 0, default(std._Nonscalar_ptr_iterator_tag));
	}

	internal static unsafe cuMonthlyMWTable* fqw(cuMonthlyMWTable* _First, cuMonthlyMWTable* _Last, cuMonthlyMWTable* _Dest, std.lt* _Al)
	{
		return fxt(_First, _Last, _Dest, _Al, 0, default(std._Nonscalar_ptr_iterator_tag));
	}

	/// <summary>
	/// Same forwarding pattern, for std.gw ranges through fxu.
	/// </summary>
	internal static unsafe std.gw* fqx(std.gw* _First, std.gw* _Last, std.gw* _Dest, std.lv* _Al)
	{
		return fxu(_First, _Last, _Dest, _Al, 0, default(std._Nonscalar_ptr_iterator_tag));
	}

	/// <summary>
	/// Writes *_Pval into _Count consecutive doubles. _Pval is read again on every pass.
	/// </summary>
	internal static unsafe void fqy(double* _First, uint _Count, double* _Pval, std.lx* __unnamed003, double* __unnamed004, std._Scalar_ptr_iterator_tag __unnamed005)
	{
		double* ptr = _First;
		for (; _Count > 0u; _Count--)
		{
			*ptr = *_Pval;
			ptr += 1;
		}
	}
	internal static unsafe cuDitchData* fqz(cuDitchData* _First, cuDitchData* _Last, cuDitchData* _Dest, std.lz* _Al)
	{
		return fxv(_First, _Last, _Dest, _Al, 0, default(std._Nonscalar_ptr_iterator_tag));
	}

	internal static unsafe cuKcTableFields* fra(cuKcTableFields* _First, cuKcTableFields* _Last, cuKcTableFields* _Dest, std.mb* _Al)
	{
		return fxw(_First, _Last, _Dest, _Al, 0, default(std._Nonscalar_ptr_iterator_tag));
	}

	internal static unsafe cuWellTable* frb(cuWellTable* _First, cuWellTable* _Last, cuWellTable* _Dest, std.md* _Al)
	{
		return fxx(_First, _Last, _Dest, _Al, 0, default(std._Nonscalar_ptr_iterator_tag));
	}

	/// <summary>
	/// Same memmove copy as fdy, but the end pointer is taken from memmove's return value plus the
	/// byte count.
	/// </summary>
	internal static unsafe int* frc(int* _First, int* _Last, int* _Dest, std.mf* _Al)
	{
		uint num = (uint)(int)(((byte*)_Last - (byte*)_First >> 2) * 4);
		return (int*)((byte*)memmove(_Dest, _First, num) + (int)num);
	}

	/// <summary>
	/// Does nothing for int ranges.
	/// </summary>
	internal static unsafe void ffn(int* _First, int* _Last, std.mf* _Al, std._Scalar_ptr_iterator_tag __unnamed003)
	{
	}

	internal static unsafe cuWaterSupplyData* frd(cuWaterSupplyData* _First, cuWaterSupplyData* _Last, cuWaterSupplyData* _Dest, std.mi* _Al)
	{
		return fxz(_First, _Last, _Dest, _Al, 0, default(std._Nonscalar_ptr_iterator_tag));
	}

	internal static unsafe cuKcTable* fre(cuKcTable* _First, cuKcTable* _Last, cuKcTable* _Dest, std.mk* _Al)
	{
		return fya(_First, _Last, _Dest, _Al, 0, default(std._Nonscalar_ptr_iterator_tag));
	}

	internal static unsafe cuWellData* frf(cuWellData* _First, cuWellData* _Last, cuWellData* _Dest, std.mn* _Al)
	{
		return fyb(_First, _Last, _Dest, _Al, 0, default(std._Nonscalar_ptr_iterator_tag));
	}

	internal static unsafe SortStation* frg(SortStation* _First, SortStation* _Last, SortStation* _Dest, std.mp* _Al)
	{
		return fyd(_First, _Last, _Dest, _Al, 0, default(std._Nonscalar_ptr_iterator_tag));
	}

	/// <summary>
	/// Returns its argument unchanged; the same holds for the other single-argument pass-through
	/// methods below.
	/// </summary>
	internal static unsafe std.jk* frh(std.jk* _Arg)
	{
		return _Arg;
	}

	internal static unsafe sbyte* fri(sbyte* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.ku* frj(std.ku* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copy-constructs into _Pdest from the two parts of _Src, at offsets 0 and 28, using gea.
	/// </summary>
	internal static unsafe void frk(std.nt* _Alval, std.ku* _Pdest, std.ku* _Src)
	{
		std.ku* ptr = _Pdest;
		bool exceptionContinuationToken = false;
		try
		{
			// A null destination skips the copy, still sets the flag, and so deletes nothing.
			if (_Pdest != null)
			{
				gea((std.mv*)_Pdest, (std.gw*)_Src, (std.gw*)((nint)_Src + 28));
			}
			// The flag is set only after gea returns. If gea throws, the finally block sees false
			// and passes the destination to delete.
			exceptionContinuationToken = true;
		}
		finally
		{
			if (!exceptionContinuationToken)
			{
				delete(ptr, _Pdest);
			}
		}
	}

	internal static unsafe std.kv* frl(std.kv* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same guarded construct-at pattern as frk, copying the whole _Src through gbp.
	/// </summary>
	internal static unsafe void frm(std.ny* _Alval, std.kv* _Pdest, std.kv* _Src)
	{
		std.kv* ptr = _Pdest;
		bool exceptionContinuationToken = false;
		try
		{
			if (_Pdest != null)
			{
				gbp(_Pdest, _Src);
			}
			exceptionContinuationToken = true;
		}
		finally
		{
			if (!exceptionContinuationToken)
			{
				delete(ptr, _Pdest);
			}
		}
	}

	internal static unsafe std.kw* frn(std.kw* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same guarded pattern, passing _Src and the PDFDataRec part at offset 32 to gec.
	/// </summary>
	internal static unsafe void fro(std.od* _Alval, std.kw* _Pdest, std.kw* _Src)
	{
		std.kw* ptr = _Pdest;
		bool exceptionContinuationToken = false;
		try
		{
			if (_Pdest != null)
			{
				gec((std.mx*)_Pdest, (std.gw*)_Src, (PDFDataRec*)((nint)_Src + 32));
			}
			exceptionContinuationToken = true;
		}
		finally
		{
			if (!exceptionContinuationToken)
			{
				delete(ptr, _Pdest);
			}
		}
	}

	/// <summary>
	/// Stores *_Val into *_Ptr when _Ptr is non-null. The flag and finally block follow the same
	/// shape as the other construct helpers.
	/// </summary>
	internal static unsafe void frp(float* _Ptr, float* _Val)
	{
		float* ptr = _Ptr;
		bool exceptionContinuationToken = false;
		try
		{
			if (_Ptr != null)
			{
				*_Ptr = *_Val;
			}
			exceptionContinuationToken = true;
		}
		finally
		{
			if (!exceptionContinuationToken)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	/// <summary>
	/// Does nothing; float elements need no teardown.
	/// </summary>
	internal static unsafe void frq(float* _Ptr)
	{
	}

	/// <summary>
	/// Tears down one ItemData through ftf without freeing it, unlike fta.
	/// </summary>
	internal static unsafe void frr(ItemData* _Ptr)
	{
		ftf(_Ptr);
	}

	internal static unsafe void frs(ItemData** _Ptr)
	{
	}
	/// <summary>
	/// Guarded construct-at for cuCropTableFields, copying through cwv.
	/// </summary>
	internal static unsafe void frt(cuCropTableFields* _Ptr, cuCropTableFields* _Val)
	{
		cuCropTableFields* ptr = _Ptr;
		bool exceptionContinuationToken = false;
		try
		{
			if (_Ptr != null)
			{
				cwv(_Ptr, _Val);
			}
			exceptionContinuationToken = true;
		}
		finally
		{
			if (!exceptionContinuationToken)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	/// <summary>
	/// Guarded construct-at for cuAcreageTable, copying through cwe.
	/// </summary>
	internal static unsafe void frv(cuAcreageTable* _Ptr, cuAcreageTable* _Val)
	{
		cuAcreageTable* ptr = _Ptr;
		bool exceptionContinuationToken = false;
		try
		{
			if (_Ptr != null)
			{
				cwe(_Ptr, _Val);
			}
			exceptionContinuationToken = true;
		}
		finally
		{
			if (!exceptionContinuationToken)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	/// <summary>
	/// Copies a cuFDField as eight 4-byte words, 32 bytes in all.
	/// </summary>
	internal static unsafe void frw(cuFDField* _Ptr, cuFDField* _Val)
	{
		cuFDField* ptr = _Ptr;
		bool exceptionContinuationToken = false;
		try
		{
			if (_Ptr != null)
			{
				*(int*)_Ptr = *(int*)_Val;
				*(int*)((int)_Ptr + 4) = *(int*)((int)_Val + 4);
				*(int*)((int)_Ptr + 8) = *(int*)((int)_Val + 8);
				*(int*)((int)_Ptr + 12) = *(int*)((int)_Val + 12);
				*(int*)((int)_Ptr + 16) = *(int*)((int)_Val + 16);
				*(int*)((int)_Ptr + 20) = *(int*)((int)_Val + 20);
				*(int*)((int)_Ptr + 24) = *(int*)((int)_Val + 24);
				*(int*)((int)_Ptr + 28) = *(int*)((int)_Val + 28);
			}
			exceptionContinuationToken = true;
		}
		finally
		{
			if (!exceptionContinuationToken)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	internal static unsafe void frx(cuFDField* _Ptr)
	{
	}

	/// <summary>
	/// Guarded construct-at for cuWSTableFields, copying through cye.
	/// </summary>
	internal static unsafe void fry(cuWSTableFields* _Ptr, cuWSTableFields* _Val)
	{
		cuWSTableFields* ptr = _Ptr;
		bool exceptionContinuationToken = false;
		try
		{
			if (_Ptr != null)
			{
				cye(_Ptr, _Val);
			}
			exceptionContinuationToken = true;
		}
		finally
		{
			if (!exceptionContinuationToken)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	/// <summary>
	/// Sets up the destination's words first: 15 at offset 20, 0 at offset 16 and a zero first
	/// byte, the same values fwc leaves after a reset. It then hands the destination to drq with
	/// _Val, offset 0 and count uint.MaxValue.
	/// </summary>
	internal static unsafe void fsb(std.gw* _Ptr, std.gw* _Val)
	{
		std.gw* ptr = _Ptr;
		bool exceptionContinuationToken = false;
		try
		{
			if (_Ptr != null)
			{
				*(int*)((int)_Ptr + 20) = 15;
				*(int*)((int)_Ptr + 16) = 0;
				*(sbyte*)_Ptr = 0;
				drq(_Ptr, _Val, 0u, uint.MaxValue);
			}
			exceptionContinuationToken = true;
		}
		finally
		{
			if (!exceptionContinuationToken)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	/// <summary>
	/// Same as frp, for doubles.
	/// </summary>
	internal static unsafe void fsc(double* _Ptr, double* _Val)
	{
		double* ptr = _Ptr;
		bool exceptionContinuationToken = false;
		try
		{
			if (_Ptr != null)
			{
				*_Ptr = *_Val;
			}
			exceptionContinuationToken = true;
		}
		finally
		{
			if (!exceptionContinuationToken)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	internal static unsafe void fsd(double* _Ptr)
	{
	}

	/// <summary>
	/// Guarded construct-at for cuDitchData, copying through czs.
	/// </summary>
	internal static unsafe void fse(cuDitchData* _Ptr, cuDitchData* _Val)
	{
		cuDitchData* ptr = _Ptr;
		bool exceptionContinuationToken = false;
		try
		{
			if (_Ptr != null)
			{
				czs(_Ptr, _Val);
			}
			exceptionContinuationToken = true;
		}
		finally
		{
			if (!exceptionContinuationToken)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	/// <summary>
	/// Tears down one std.ku by passing it to drn as a std.mv.
	/// </summary>
	internal static unsafe void fsf(std.ku* _Ptr)
	{
		drn((std.mv*)_Ptr);
	}

	/// <summary>
	/// Tears down one std.kw by passing it to drp as a std.mx.
	/// </summary>
	internal static unsafe void fsh(std.kw* _Ptr)
	{
		drp((std.mx*)_Ptr);
	}

	/// <summary>
	/// Same as frp, for ints.
	/// </summary>
	internal static unsafe void fsi(int* _Ptr, int* _Val)
	{
		int* ptr = _Ptr;
		bool exceptionContinuationToken = false;
		try
		{
			if (_Ptr != null)
			{
				*_Ptr = *_Val;
			}
			exceptionContinuationToken = true;
		}
		finally
		{
			if (!exceptionContinuationToken)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	internal static unsafe void fsj(int* _Ptr)
	{
	}

	/// <summary>
	/// Guarded construct-at for cuWaterSupplyData through czw.
	/// </summary>
	internal static unsafe void fsk(cuWaterSupplyData* _Ptr, cuWaterSupplyData* _Val)
	{
		cuWaterSupplyData* ptr = _Ptr;
		bool exceptionContinuationToken = false;
		try
		{
			if (_Ptr != null)
			{
				czw(_Ptr, _Val);
			}
			exceptionContinuationToken = true;
		}
		finally
		{
			if (!exceptionContinuationToken)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	/// <summary>
	/// Guarded construct-at for cuKcTable through dad.
	/// </summary>
	internal static unsafe void fsl(cuKcTable* _Ptr, cuKcTable* _Val)
	{
		cuKcTable* ptr = _Ptr;
		bool exceptionContinuationToken = false;
		try
		{
			if (_Ptr != null)
			{
				dad(_Ptr, _Val);
			}
			exceptionContinuationToken = true;
		}
		finally
		{
			if (!exceptionContinuationToken)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	/// <summary>
	/// Guarded construct-at for std.jk through dkh.
	/// </summary>
	internal static unsafe void fso(std.jk* _Ptr, std.jk* _Val)
	{
		std.jk* ptr = _Ptr;
		bool exceptionContinuationToken = false;
		try
		{
			if (_Ptr != null)
			{
				dkh(_Ptr, _Val);
			}
			exceptionContinuationToken = true;
		}
		finally
		{
			if (!exceptionContinuationToken)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	/// <summary>
	/// Tears down the part of the node at offset 8 through dxp and leaves the node itself
	/// allocated.
	/// </summary>
	internal static unsafe void fsp(std.ou._Node* _Ptr)
	{
		dxp((std.jk*)((int)_Ptr + 8));
	}

	internal static unsafe void fsq(std._Container_proxy* _Ptr)
	{
	}

	internal static unsafe std.gs* fsu(std.gs* _Arg)
	{
		return _Arg;
	}

	internal static unsafe bool* fsv(bool* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.jq* fsw(std.jq* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.js* fsx(std.js* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.ju* fsy(std.ju* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Tears down an ItemData, then frees it only when bit 0 of c is set. c = 1 frees it and c = 0
	/// only tears it down. The pointer is returned either way.
	/// </summary>
	internal static unsafe void* fta(ItemData* b, uint c)
	{
		ftf(b);
		if ((c & 1) != 0)
		{
			delete(b);
		}
		return b;
	}

	/// <summary>
	/// Same flag-driven teardown as fta, using drn.
	/// </summary>
	internal static unsafe void* ftb(std.ku* b, uint c)
	{
		drn((std.mv*)b);
		if ((c & 1) != 0)
		{
			delete(b);
		}
		return b;
	}

	/// <summary>
	/// Same flag-driven teardown as fta, using drp.
	/// </summary>
	internal static unsafe void* ftd(std.kw* b, uint c)
	{
		drp((std.mx*)b);
		if ((c & 1) != 0)
		{
			delete(b);
		}
		return b;
	}

	/// <summary>
	/// Same flag-driven teardown as fta, for the node part at offset 8.
	/// </summary>
	internal static unsafe void* fte(std.ou._Node* b, uint c)
	{
		dxp((std.jk*)((int)b + 8));
		if ((c & 1) != 0)
		{
			delete(b);
		}
		return b;
	}

	internal static unsafe void ftg(std.ou._Node* b)
	{
		dxp((std.jk*)((int)b + 8));
	}

	/// <summary>
	/// Frees the block referenced by the first word of a YearlyData, if that word is non-zero,
	/// after imw runs. All three words are then zeroed.
	/// </summary>
	internal static unsafe void fth(YearlyData* b)
	{
		if (*(int*)((int)b + 0) != 0)
		{
			imw((std._Container_base0*)b);
			delete(*(void**)b);
		}
		*(int*)((int)b + 0) = 0;
		*(int*)((int)b + 4) = 0;
		*(int*)((int)b + 8) = 0;
	}

	/// <summary>
	/// Reads the word at offset 0 as a byte pointer.
	/// </summary>
	internal static unsafe sbyte* ftj(std.ch* b)
	{
		return (sbyte*)*(int*)((int)b + 0);
	}

	/// <summary>
	/// Increments the stored word by 1, moving the pointer that ftj reads forward one byte. Returns
	/// b so calls can be chained.
	/// </summary>
	internal static unsafe std.ch* ftk(std.ch* b)
	{
		*(int*)((int)b + 0) = *(int*)((int)b + 0) + 1;
		return b;
	}

	/// <summary>
	/// Reads the word at offset 0 as the pointer type named in the return; ftn, ftp, ftr, ftt and
	/// ftv do the same.
	/// </summary>
	internal static unsafe cuCropTableFields* ftm(std.ck* b)
	{
		return (cuCropTableFields*)*(int*)((int)b + 0);
	}

	internal static unsafe SortStation* ftn(std.cq* b)
	{
		return (SortStation*)*(int*)((int)b + 0);
	}

	/// <summary>
	/// Stores _Right at offset 0 and returns b; ftq and ftu follow the same pattern.
	/// </summary>
	internal static unsafe std.cs* fto(std.cs* b, int* _Right)
	{
		*(int*)((int)b + 0) = (int)_Right;
		return b;
	}

	internal static unsafe int* ftp(std.cs* b)
	{
		return (int*)*(int*)((int)b + 0);
	}

	internal static unsafe std.cz* ftq(std.cz* b, std.gw* _Right)
	{
		*(int*)((int)b + 0) = (int)_Right;
		return b;
	}

	internal static unsafe std.gw* ftr(std.cz* b)
	{
		return (std.gw*)*(int*)((int)b + 0);
	}

	/// <summary>
	/// Converts the byte distance between the two stored pointers into a count of 28-byte elements.
	/// For example, 84 bytes gives 3.
	/// </summary>
	internal static unsafe int fts(std.cz* b, std.gh* _Right)
	{
		return (*(int*)((int)b + 0) - *(int*)((int)_Right + 0)) / 28;
	}

	internal static unsafe double* ftt(std.da* b)
	{
		return (double*)*(int*)((int)b + 0);
	}

	internal static unsafe std.fz* ftu(std.fz* b, cuAcreageTable* _Right)
	{
		*(int*)((int)b + 0) = (int)_Right;
		return b;
	}

	internal static unsafe cuAcreageTable* ftv(std.fz* b)
	{
		return (cuAcreageTable*)*(int*)((int)b + 0);
	}

	/// <summary>
	/// Same 28-byte element distance as fts, between two std.gh.
	/// </summary>
	internal static unsafe int fty(std.gh* b, std.gh* _Right)
	{
		return (*(int*)((int)b + 0) - *(int*)((int)_Right + 0)) / 28;
	}

	/// <summary>
	/// True when the int at offset 16 is zero.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ftz(std.iv* b)
	{
		return *((int*)((int)b + 16)) == 0;
	}

	/// <summary>
	/// The count argument is ignored; only the pointer is passed to delete.
	/// </summary>
	internal static unsafe void fub(std.qb* b, YearlyData* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}

	internal static unsafe void fuc(std.qf* b, YearlyData** _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Calls gaf only when the range holds more than one 100-byte element. For example, 300 bytes
	/// is 3 elements, so gaf runs; 100 bytes is 1 element, so it does not.
	/// </summary>
	internal static unsafe void fue(cuCropTableFields* _First, cuCropTableFields* _Last)
	{
		if (1 < ((byte*)_Last - (byte*)_First) / 100)
		{
			gaf(_First, _Last, 0, 0);
		}
	}

	internal static unsafe void fuf(cuCropTableFields* _First, cuCropTableFields* _Last)
	{
		gag(_First, _Last);
	}

	internal static unsafe void fug(cuCropTableFields* _First, cuCropTableFields* _Last)
	{
		gah(_First, _Last, 0);
	}

	/// <summary>
	/// Rounds the byte length down to a multiple of 16 and calls gan only when more than one
	/// 16-byte SortStation remains. 32 bytes runs gan; 16 or 31 bytes does not.
	/// </summary>
	internal static unsafe void fui(SortStation* _First, SortStation* _Last)
	{
		if (16 < ((byte*)_Last - (byte*)_First & -16))
		{
			gan(_First, _Last, 0, 0);
		}
	}

	internal static unsafe void fuj(SortStation* _First, SortStation* _Last)
	{
		gao(_First, _Last);
	}

	internal static unsafe void fuk(SortStation* _First, SortStation* _Last)
	{
		gap(_First, _Last, 0);
	}

	/// <summary>
	/// Calls gav only for more than one 160-byte cuAcreageTable; 320 bytes qualifies.
	/// </summary>
	internal static unsafe void fum(cuAcreageTable* _First, cuAcreageTable* _Last)
	{
		if (1 < ((byte*)_Last - (byte*)_First) / 160)
		{
			gav(_First, _Last, 0, 0);
		}
	}

	internal static unsafe void fun(cuAcreageTable* _First, cuAcreageTable* _Last)
	{
		gaw(_First, _Last);
	}
	internal static unsafe void fuo(cuAcreageTable* _First, cuAcreageTable* _Last)
	{
		gax(_First, _Last, 0);
	}

	/// <summary>
	/// Returns a default non-scalar tag; both arguments are ignored, as in fve and fvz.
	/// </summary>
	internal static unsafe std._Nonscalar_ptr_iterator_tag fup(std.fv* b, float** __unnamed001)
	{
		return default(std._Nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Same memmove copy as frc, for floats.
	/// </summary>
	internal static unsafe float* fur(float* _First, float* _Last, float* _Dest, std.lb* __unnamed003, std._Scalar_ptr_iterator_tag __unnamed004)
	{
		uint num = (uint)(int)(((byte*)_Last - (byte*)_First >> 2) * 4);
		return (float*)((byte*)memmove(_Dest, _First, num) + (int)num);
	}

	/// <summary>
	/// Same fill as fqo, without the unused trailing arguments.
	/// </summary>
	internal static unsafe void fus(float* _Dest, uint _Count, float* _Val)
	{
		for (; _Count > 0u; _Count--)
		{
			*_Dest = *_Val;
			_Dest += 1;
		}
	}

	/// <summary>
	/// Guarded construct-at for cuAcreageTableFields through cvz.
	/// </summary>
	internal static unsafe void fuu(std.le* _Alval, cuAcreageTableFields* _Pdest, cuAcreageTableFields* _Src)
	{
		cuAcreageTableFields* ptr = _Pdest;
		bool exceptionContinuationToken = false;
		try
		{
			if (_Pdest != null)
			{
				cvz(_Pdest, _Src);
			}
			exceptionContinuationToken = true;
		}
		finally
		{
			if (!exceptionContinuationToken)
			{
				delete(ptr, _Pdest);
			}
		}
	}

	internal static unsafe void fux(std.lg* _Alval, cuCropTableFields* _Pdest, cuCropTableFields* _Src)
	{
		cuCropTableFields* ptr = _Pdest;
		bool exceptionContinuationToken = false;
		try
		{
			if (_Pdest != null)
			{
				cwv(_Pdest, _Src);
			}
			exceptionContinuationToken = true;
		}
		finally
		{
			if (!exceptionContinuationToken)
			{
				delete(ptr, _Pdest);
			}
		}
	}

	/// <summary>
	/// Resets the part at offset 12. Its buffer pointer is freed only when the word at offset 20 is
	/// 16 or more. It is then left with 15 at offset 20, 0 at offset 16 and a zero first byte.
	/// </summary>
	internal static unsafe void fuy(std.lg* _Alval, cuCropTableFields* _Pdest)
	{
		std.gw* ptr = (std.gw*)((int)_Pdest + 12);
		if (16u <= (uint)*((int*)((int)ptr + 20)))
		{
			delete(*(void**)ptr);
		}
		*((int*)((int)ptr + 20)) = 15;
		*((int*)((int)ptr + 16)) = 0;
		*(sbyte*)ptr = 0;
	}

	internal static unsafe cuCropTableFields* fuz(cuCropTableFields* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Forwards directly to iso, without a null check of its own.
	/// </summary>
	internal static unsafe void fvb(std.li* _Alval, cuSoilTableFields* _Pdest, cuSoilTableFields* _Src)
	{
		iso(_Alval, _Pdest, _Src);
	}

	/// <summary>
	/// Same reset as fuy, for the part at offset 4 of a cuSoilTableFields.
	/// </summary>
	internal static unsafe void fvc(std.li* _Alval, cuSoilTableFields* _Pdest)
	{
		std.gw* ptr = (std.gw*)((int)_Pdest + 4);
		if (16u <= (uint)*((int*)((int)ptr + 20)))
		{
			delete(*(void**)ptr);
		}
		*((int*)((int)ptr + 20)) = 15;
		*((int*)((int)ptr + 16)) = 0;
		*(sbyte*)ptr = 0;
	}

	internal static unsafe cuSoilTableFields* fvd(cuSoilTableFields* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std._Nonscalar_ptr_iterator_tag fve(std.fy* b, cuAcreageTable** __unnamed001)
	{
		return default(std._Nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Guarded construct-at for cuAcreageTable through cwe, the same copy frv performs.
	/// </summary>
	internal static unsafe void fvh(std.lk* _Alval, cuAcreageTable* _Pdest, cuAcreageTable* _Src)
	{
		cuAcreageTable* ptr = _Pdest;
		bool exceptionContinuationToken = false;
		try
		{
			if (_Pdest != null)
			{
				cwe(_Pdest, _Src);
			}
			exceptionContinuationToken = true;
		}
		finally
		{
			if (!exceptionContinuationToken)
			{
				delete(ptr, _Pdest);
			}
		}
	}

	/// <summary>
	/// Destroys one cuAcreageTable in place through cwf; the allocator is not used. fvp, fvt and
	/// fvx do the same through cyp, cyq and cyr.
	/// </summary>
	internal static unsafe void fvi(std.lk* _Alval, cuAcreageTable* _Pdest)
	{
		cwf(_Pdest);
	}

	internal static unsafe cuAcreageTable* fvj(cuAcreageTable* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Forwards directly to isq.
	/// </summary>
	internal static unsafe void fvl(std.lm* _Alval, cuFDField* _Pdest, cuFDField* _Src)
	{
		isq(_Alval, _Pdest, _Src);
	}

	internal static unsafe cuFDField* fvm(cuFDField* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void fvo(std.lo* _Alval, cuWSTableFields* _Pdest, cuWSTableFields* _Src)
	{
		cuWSTableFields* ptr = _Pdest;
		bool exceptionContinuationToken = false;
		try
		{
			if (_Pdest != null)
			{
				cye(_Pdest, _Src);
			}
			exceptionContinuationToken = true;
		}
		finally
		{
			if (!exceptionContinuationToken)
			{
				delete(ptr, _Pdest);
			}
		}
	}

	internal static unsafe void fvp(std.lo* _Alval, cuWSTableFields* _Pdest)
	{
		cyp(_Pdest);
	}

	internal static unsafe cuWSTableFields* fvq(cuWSTableFields* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void fvt(std.lr* _Alval, cuDailyMWTable* _Pdest)
	{
		cyq(_Pdest);
	}

	internal static unsafe cuDailyMWTable* fvu(cuDailyMWTable* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void fvx(std.lt* _Alval, cuMonthlyMWTable* _Pdest)
	{
		cyr(_Pdest);
	}

	internal static unsafe cuMonthlyMWTable* fvy(cuMonthlyMWTable* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std._Nonscalar_ptr_iterator_tag fvz(std.gh* b, std.gw** __unnamed001)
	{
		return default(std._Nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Same reset as fuy, applied at offset 0 of _Pdest. A value of 15 or less at offset 20 means
	/// nothing is deleted.
	/// </summary>
	internal static unsafe void fwc(std.lv* _Alval, std.gw* _Pdest)
	{
		if (16u <= (uint)*((int*)((int)_Pdest + 20)))
		{
			delete(*(void**)_Pdest);
		}
		*((int*)((int)_Pdest + 20)) = 15;
		*((int*)((int)_Pdest + 16)) = 0;
		*(sbyte*)_Pdest = 0;
	}

	/// <summary>
	/// Copies doubles with memmove. The byte distance is rounded down to whole 8-byte elements, so
	/// 24 bytes moves 3 doubles and returns _Dest + 3.
	/// </summary>
	internal static unsafe double* fwd(double* _First, double* _Last, double* _Dest, std.lx* __unnamed003, std._Scalar_ptr_iterator_tag __unnamed004)
	{
		uint num = (uint)(int)(((byte*)_Last - (byte*)_First >> 3) * 8);
		return (double*)((byte*)memmove(_Dest, _First, num) + (int)num);
	}

	/// <summary>
	/// Fills _Count doubles with *_Val, the same as fqy but written as a while loop.
	/// </summary>
	internal static unsafe void fwe(double* _Dest, uint _Count, double* _Val)
	{
		while (_Count > 0u)
		{
			*_Dest = *_Val;
			_Count--;
			_Dest += 1;
		}
	}

	/// <summary>
	/// Destroys one cuDitchData in place through dcd.
	/// </summary>
	internal static unsafe void fwg(std.lz* _Alval, cuDitchData* _Pdest)
	{
		dcd(_Pdest);
	}
}
