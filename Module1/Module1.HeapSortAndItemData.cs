/*
 * Mostly works on raw memory through fixed byte offsets. Release helpers reset an embedded buffer
 * field and free the object when bit 0 of their flag is set. Three families of heap routines sift
 * records of 100, 16 and 160 bytes down and up an array and copy records backward. Each sift-down
 * routine (gdb, gdj, gdr) ends by calling its sift-up partner (geh, gej, gel), and gep, geq and
 * ger drive them to take the top off a heap. Smaller helpers copy, compare, search and measure
 * char and byte runs and raise a double to an integer power. The ItemData routines index a list of
 * per-year entries by an offset from the base year at byte 48, read the entry count at byte 16,
 * and treat the double at byte 64 as a value meaning no data.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Resets the field at byte 12 of b. When its word at index 5 is 16 or more, the pointer in its
	/// first word is freed; then the words are set to 15 and 0 and its first byte to 0. Bit 0 of c
	/// decides whether b itself is also freed, and b is returned either way.
	/// </summary>
	internal unsafe static void* gck(cuCropTableFields* b, uint c)
	{
		std.gw* ptr = (std.gw*)((long)b + 12L);
		if (16u <= (uint)(*((int*)ptr + 5)))
		{
			Module1.delete((void*)(*(int*)ptr));
		}
		*((int*)ptr + 5) = 15;
		*((int*)ptr + 4) = 0;
		*(sbyte*)ptr = 0;
		if ((c & 1u) != 0u)
		{
			Module1.delete((void*)b);
		}
		return (void*)b;
	}

	/// <summary>
	/// Same reset as gck, but the field lies at byte 4 of b.
	/// </summary>
	internal unsafe static void* gcl(cuSoilTableFields* b, uint c)
	{
		std.gw* ptr = (std.gw*)((long)b + 4L);
		if (16u <= (uint)(*((int*)ptr + 5)))
		{
			Module1.delete((void*)(*(int*)ptr));
		}
		*((int*)ptr + 5) = 15;
		*((int*)ptr + 4) = 0;
		*(sbyte*)ptr = 0;
		if ((c & 1u) != 0u)
		{
			Module1.delete((void*)b);
		}
		return (void*)b;
	}

	/// <summary>
	/// Runs cwf on b, then frees b only when bit 0 of c is set. gcn, gco, gcp, gcr, gcs and gcv
	/// follow the same shape, each with its own routine.
	/// </summary>
	internal unsafe static void* gcm(cuAcreageTable* b, uint c)
	{
		Module1.cwf(b);
		if ((c & 1u) != 0u)
		{
			Module1.delete((void*)b);
		}
		return (void*)b;
	}

	internal unsafe static void* gcn(cuWSTableFields* b, uint c)
	{
		Module1.cyp(b);
		if ((c & 1u) != 0u)
		{
			Module1.delete((void*)b);
		}
		return (void*)b;
	}

	internal unsafe static void* gco(cuDailyMWTable* b, uint c)
	{
		Module1.cyq(b);
		if ((c & 1u) != 0u)
		{
			Module1.delete((void*)b);
		}
		return (void*)b;
	}

	internal unsafe static void* gcp(cuMonthlyMWTable* b, uint c)
	{
		Module1.cyr(b);
		if ((c & 1u) != 0u)
		{
			Module1.delete((void*)b);
		}
		return (void*)b;
	}

	/// <summary>
	/// The gck reset applied to b itself, with bit 0 of c again deciding whether b is freed
	/// afterwards.
	/// </summary>
	internal unsafe static void* gcq(std.gw* b, uint c)
	{
		if (16u <= (uint)(*((int*)b + 5)))
		{
			Module1.delete((void*)(*(int*)b));
		}
		*((int*)b + 5) = 15;
		*((int*)b + 4) = 0;
		*(sbyte*)b = 0;
		if ((c & 1u) != 0u)
		{
			Module1.delete((void*)b);
		}
		return (void*)b;
	}

	internal unsafe static void* gcr(cuDitchData* b, uint c)
	{
		Module1.dcd(b);
		if ((c & 1u) != 0u)
		{
			Module1.delete((void*)b);
		}
		return (void*)b;
	}

	internal unsafe static void* gcs(cuWellTable* b, uint c)
	{
		Module1.fsz(b);
		if ((c & 1u) != 0u)
		{
			Module1.delete((void*)b);
		}
		return (void*)b;
	}

	/// <summary>
	/// The three words at byte 12 are processed only when the first is nonzero: imw runs on them
	/// and the first word is freed as a pointer. All three are then zeroed, so a second call finds
	/// nothing to free.
	/// </summary>
	internal unsafe static void* gcu(cuKcTable* b, uint c)
	{
		std.jn* ptr = (std.jn*)((long)b + 12L);
		if (*(int*)ptr != 0)
		{
			Module1.imw((std._Container_base0*)ptr);
			Module1.delete((void*)(*(int*)ptr));
		}
		*(int*)ptr = 0;
		*((int*)ptr + 1) = 0;
		*((int*)ptr + 2) = 0;
		if ((c & 1u) != 0u)
		{
			Module1.delete((void*)b);
		}
		return (void*)b;
	}

	internal unsafe static void* gcv(cuWellData* b, uint c)
	{
		Module1.dzv((std.jo*)b);
		if ((c & 1u) != 0u)
		{
			Module1.delete((void*)b);
		}
		return (void*)b;
	}

	internal unsafe static cuCropTableFields** gcy(cuCropTableFields** _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.qj* gcz(std.qj* b, cuCropTableFields** _Val1, cuCropTableFields** _Val2)
	{
		*(int*)b = *(int*)_Val1;
		*((int*)b + 1) = *(int*)_Val2;
		return b;
	}

	internal unsafe static cuCropTableFields* gda(cuCropTableFields* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Moves the hole at _Hole down a heap of _Bottom records of 100 bytes, pulling up one child
	/// per level. When cwx(right, left) is nonzero the left child at num - 1 is taken instead of
	/// the right. At the end geh places _Val, climbing no higher than the starting hole saved in
	/// num2.
	/// </summary>
	internal unsafe static void gdb(cuCropTableFields* _First, int _Hole, int _Bottom, cuCropTableFields* _Val)
	{
		int num;
		int num2 = _Hole;
		for (num = _Hole * 2 + 2; num < _Bottom; num = num * 2 + 2)
		{
			if (Module1.cwx((cuCropTableFields*)((long)_First + (long)num * 100L), (cuCropTableFields*)((long)_First + (long)(num - 1) * 100L)) != 0)
			{
				num--;
			}
			Module1.cww((cuCropTableFields*)((long)(_Hole * 100) + (long)_First), (cuCropTableFields*)((long)(num * 100) + (long)_First));
			_Hole = num;
		}
		// A last parent with only a left child leaves num equal to _Bottom, and that child at
		// _Bottom - 1 is moved into the hole. Example: _Hole 0, _Bottom 4, left child 1 taken, num
		// becomes 4, element 3 fills slot 1.
		if (num == _Bottom)
		{
			Module1.cww((cuCropTableFields*)((long)(_Hole * 100) + (long)_First), (cuCropTableFields*)((long)_First + (long)(_Bottom - 1) * 100L));
			_Hole = _Bottom - 1;
		}
		Module1.geh(_First, _Hole, num2, _Val);
	}

	internal unsafe static void gdc(cuCropTableFields* _First, cuCropTableFields* _Last)
	{
		Module1.gei(_First, _Last, (int*)0);
	}

	internal unsafe static cuCropTableFields* gdd(cuCropTableFields* _First, cuCropTableFields* _Last, cuCropTableFields* _Dest)
	{
		std._Nonscalar_ptr_iterator_tag nonscalar_ptr_iterator_tag = new std._Nonscalar_ptr_iterator_tag();
		return Module1.gdd(_First, _Last, _Dest, nonscalar_ptr_iterator_tag);
	}

	internal unsafe static SortStation** gdg(SortStation** _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.qk* gdh(std.qk* b, SortStation** _Val1, SortStation** _Val2)
	{
		*(int*)b = (int)(*_Val1);
		*((int*)b + 1) = (int)(*_Val2);
		return b;
	}

	internal unsafe static SortStation* gdi(SortStation* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// The same sift-down for 16-byte records ordered by the double at byte 8. The left child is
	/// taken when the right one's double is smaller, so larger values rise and index 0 holds the
	/// maximum. Example: _Hole 0, _Bottom 5, doubles 1 at index 1 and 3 at index 2: index 2 moves
	/// into slot 0, and the loop stops because the next child index, 6, passes _Bottom.
	/// </summary>
	internal unsafe static void gdj(SortStation* _First, int _Hole, int _Bottom, SortStation* _Val)
	{
		int num;
		int num2 = _Hole;
		for (num = _Hole * 2 + 2; num < _Bottom; num = num * 2 + 2)
		{
			int num3;
			if (*(double*)((long)_First + (long)num * 16L + 8L) < *(double*)((long)_First + (long)(num - 1) * 16L + 8L))
			{
				num3 = 1;
			}
			else
			{
				num3 = 0;
			}
			if ((byte)num3 != 0)
			{
				num--;
			}
			SortStation* ptr = (SortStation*)((long)_First + (long)num * 16L);
			SortStation* ptr2 = (SortStation*)((long)_First + (long)_Hole * 16L);
			// Copying a slot onto itself is skipped. Each record copy takes the int at byte 0 and
			// the double at byte 8.
			if (ptr2 != ptr)
			{
				*(int*)ptr2 = *(int*)ptr;
				*(double*)((long)ptr2 + 8L) = *(double*)((long)ptr + 8L);
			}
			_Hole = num;
		}
		if (num == _Bottom)
		{
			SortStation* ptr3 = (SortStation*)((long)_First + (long)(_Bottom - 1) * 16L);
			SortStation* ptr4 = (SortStation*)((long)_First + (long)_Hole * 16L);
			if (ptr4 != ptr3)
			{
				*(int*)ptr4 = *(int*)ptr3;
				*(double*)((long)ptr4 + 8L) = *(double*)((long)ptr3 + 8L);
			}
			_Hole = _Bottom - 1;
		}
		Module1.gej(_First, _Hole, num2, _Val);
	}

	internal unsafe static cuAcreageTable** gdo(cuAcreageTable** _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.ql* gdp(std.ql* b, cuAcreageTable** _Val1, cuAcreageTable** _Val2)
	{
		*(int*)b = *(int*)_Val1;
		*((int*)b + 1) = *(int*)_Val2;
		return b;
	}

	internal unsafe static cuAcreageTable* gdq(cuAcreageTable* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// The same sift-down for 160-byte records, with cwj choosing the child and cwi copying. gel
	/// then places _Val.
	/// </summary>
	internal unsafe static void gdr(cuAcreageTable* _First, int _Hole, int _Bottom, cuAcreageTable* _Val)
	{
		int num;
		int num2 = _Hole;
		for (num = _Hole * 2 + 2; num < _Bottom; num = num * 2 + 2)
		{
			if (Module1.cwj((cuAcreageTable*)((long)_First + (long)num * 160L), (cuAcreageTable*)((long)_First + (long)(num - 1) * 160L)) != 0)
			{
				num--;
			}
			Module1.cwi((cuAcreageTable*)((long)(_Hole * 160) + (long)_First), (cuAcreageTable*)((long)(num * 160) + (long)_First));
			_Hole = num;
		}
		if (num == _Bottom)
		{
			Module1.cwi((cuAcreageTable*)((long)(_Hole * 160) + (long)_First), (cuAcreageTable*)((long)_First + (long)(_Bottom - 1) * 160L));
			_Hole = _Bottom - 1;
		}
		Module1.gel(_First, _Hole, num2, _Val);
	}

	internal unsafe static cuAcreageTable* gdt(cuAcreageTable* _First, cuAcreageTable* _Last, cuAcreageTable* _Dest)
	{
		std._Nonscalar_ptr_iterator_tag nonscalar_ptr_iterator_tag = new std._Nonscalar_ptr_iterator_tag();
		return Module1.gdt(_First, _Last, _Dest, nonscalar_ptr_iterator_tag);
	}

	internal unsafe static cuAcreageTableFields* gdu(cuAcreageTableFields* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copy-constructs the record at _Ptr from _Val through cvz and does nothing when _Ptr is null.
	/// If cvz throws, the finally block calls the two-argument delete, whose body in this class is
	/// empty, so the exception passes on with nothing freed.
	/// </summary>
	internal unsafe static void gdv(std.le* b, cuAcreageTableFields* _Ptr, cuAcreageTableFields* _Val)
	{
		cuAcreageTableFields* ptr = _Ptr;
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				Module1.cvz(_Ptr, _Val);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)ptr, (void*)_Ptr);
			}
		}
	}

	internal unsafe static cuKcTableFields* gdw(cuKcTableFields* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Like gdv, but copies five 4-byte fields directly: two floats, an int, then two more floats.
	/// </summary>
	internal unsafe static void gdx(std.mb* b, cuKcTableFields* _Ptr, cuKcTableFields* _Val)
	{
		cuKcTableFields* ptr = _Ptr;
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				*(float*)_Ptr = *(float*)_Val;
				*((float*)_Ptr + 1) = *((float*)_Val + 1);
				*((int*)_Ptr + 2) = *((int*)_Val + 2);
				*((float*)_Ptr + 3) = *((float*)_Val + 3);
				*((float*)_Ptr + 4) = *((float*)_Val + 4);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)ptr, (void*)_Ptr);
			}
		}
	}

	internal unsafe static cuWellTable* gdy(cuWellTable* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void gdz(std.md* b, cuWellTable* _Ptr, cuWellTable* _Val)
	{
		cuWellTable* ptr = _Ptr;
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				Module1.dag(_Ptr, _Val);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)ptr, (void*)_Ptr);
			}
		}
	}

	internal unsafe static std.gw* ged(std.gw* _Arg)
	{
		return _Arg;
	}

	internal unsafe static WellDistributionRec* gee(WellDistributionRec* _Arg)
	{
		return _Arg;
	}

	internal unsafe static PDFDataRec* gef(PDFDataRec* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.gw* geg(std.gw* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Moves the hole at _Hole up toward _Top. While cwx ranks the parent at (hole - 1) / 2 below
	/// _Val, that parent drops into the hole; _Val is stored where the climb stops. Example: _Hole
	/// 6, _Top 0 checks parent 2 and then parent 0.
	/// </summary>
	internal unsafe static void geh(cuCropTableFields* _First, int _Hole, int _Top, cuCropTableFields* _Val)
	{
		int num = (_Hole - 1) / 2;
		if (_Top < _Hole)
		{
			cuCropTableFields* ptr;
			do
			{
				ptr = (cuCropTableFields*)((long)_First + (long)num * 100L);
				if (Module1.cwx(ptr, _Val) == 0)
				{
					break;
				}
				Module1.cww((cuCropTableFields*)((long)(_Hole * 100) + (long)_First), ptr);
				_Hole = num;
				num = (num - 1) / 2;
			}
			while (_Top < _Hole);
		}
		Module1.cww((cuCropTableFields*)((long)(_Hole * 100) + (long)_First), _Val);
	}

	/// <summary>
	/// Copies the 100-byte records in [_First, _Last) backward, so the last one lands just before
	/// _Dest, and returns the new start of the destination. Working from the end keeps overlapping
	/// ranges correct when the destination lies after the source. ptr runs 8 bytes past each source
	/// record, so ptr - 8 is the record itself.
	/// </summary>
	internal unsafe static cuCropTableFields* gdd(cuCropTableFields* _First, cuCropTableFields* _Last, cuCropTableFields* _Dest, std._Nonscalar_ptr_iterator_tag __unnamed003)
	{
		if (_First != _Last)
		{
			cuCropTableFields* ptr = (cuCropTableFields*)((long)_Last + 8L);
			for (;;)
			{
				ptr = (cuCropTableFields*)((long)ptr - 100L);
				_Dest = (cuCropTableFields*)((long)_Dest - 100L);
				// A record is never copied onto itself. The field at byte 12 goes through drq with
				// 0 and uint.MaxValue; every other field is copied word by word.
				if (_Dest != (cuCropTableFields*)((long)ptr - 8L))
				{
					*(int*)_Dest = *(int*)((long)ptr - 8L);
					*(int*)((long)_Dest + 4L) = *(int*)((long)ptr - 4L);
					*(int*)((long)_Dest + 8L) = *(int*)ptr;
					Module1.drq((std.gw*)((long)_Dest + 12L), (std.gw*)((long)ptr + 4L), 0u, uint.MaxValue);
					*(int*)((long)_Dest + 40L) = *((int*)ptr + 8);
					*(int*)((long)_Dest + 44L) = *((int*)ptr + 9);
					*(int*)((long)_Dest + 48L) = *((int*)ptr + 10);
					*(int*)((long)_Dest + 52L) = *((int*)ptr + 11);
					*(int*)((long)_Dest + 56L) = *((int*)ptr + 12);
					*(int*)((long)_Dest + 60L) = *((int*)ptr + 13);
					*(float*)((long)_Dest + 64L) = *((float*)ptr + 14);
					*(float*)((long)_Dest + 68L) = *((float*)ptr + 15);
					*(float*)((long)_Dest + 72L) = *((float*)ptr + 16);
					*(float*)((long)_Dest + 76L) = *((float*)ptr + 17);
					*(float*)((long)_Dest + 80L) = *((float*)ptr + 18);
					*(int*)((long)_Dest + 84L) = *((int*)ptr + 19);
					*(int*)((long)_Dest + 88L) = *((int*)ptr + 20);
					*(int*)((long)_Dest + 92L) = *((int*)ptr + 21);
					*(int*)((long)_Dest + 96L) = *((int*)ptr + 22);
				}
				// Stops after the record at _First is copied. An empty range returns _Dest
				// unchanged.
				if (_First == (cuCropTableFields*)((long)ptr - 8L))
				{
					break;
				}
			}
		}
		return _Dest;
	}

	/// <summary>
	/// Sift-up for 16-byte records. A parent whose double at byte 8 is below _Val's moves down into
	/// the hole, and the climb stops at _Top or at the first parent that is not below. ptr holds
	/// the address of _Val's double and is read on each pass.
	/// </summary>
	internal unsafe static void gej(SortStation* _First, int _Hole, int _Top, SortStation* _Val)
	{
		int num = (_Hole - 1) / 2;
		if (_Top < _Hole)
		{
			SortStation* ptr2;
			SortStation* ptr = (SortStation*)((long)_Val + 8L);
			SortStation* ptr3;
			int num2;
			do
			{
				ptr3 = (SortStation*)((long)_First + (long)num * 16L);
				if (*(double*)((long)ptr3 + 8L) < *(double*)ptr)
				{
					num2 = 1;
				}
				else
				{
					num2 = 0;
				}
				if ((byte)num2 == 0)
				{
					break;
				}
				ptr2 = (SortStation*)((long)_First + (long)_Hole * 16L);
				if (ptr2 != ptr3)
				{
					*(int*)ptr2 = *(int*)ptr3;
					*(double*)((long)ptr2 + 8L) = *(double*)((long)ptr3 + 8L);
				}
				_Hole = num;
				num = (num - 1) / 2;
			}
			while (_Top < _Hole);
		}
		// The final store is skipped when _Val already occupies the target slot.
		SortStation* ptr4 = (SortStation*)((long)_First + (long)_Hole * 16L);
		if (ptr4 != _Val)
		{
			*(int*)ptr4 = *(int*)_Val;
			*(double*)((long)ptr4 + 8L) = *(double*)((long)_Val + 8L);
		}
	}

	/// <summary>
	/// Backward copy of 16-byte records with a self-copy check, returning the start of the filled
	/// destination. An empty range returns _Dest unchanged.
	/// </summary>
	internal unsafe static SortStation* gdl(SortStation* _First, SortStation* _Last, SortStation* _Dest, std._Nonscalar_ptr_iterator_tag __unnamed003)
	{
		if (_First != _Last)
		{
			do
			{
				_Last = (SortStation*)((long)_Last - 16L);
				_Dest = (SortStation*)((long)_Dest - 16L);
				if (_Dest != _Last)
				{
					*(int*)_Dest = *(int*)_Last;
					*(double*)((long)_Dest + 8L) = *(double*)((long)_Last + 8L);
				}
			}
			while (_First != _Last);
		}
		return _Dest;
	}

	/// <summary>
	/// Sift-up for 160-byte records, using cwj to compare a parent with _Val and cwi to copy.
	/// </summary>
	internal unsafe static void gel(cuAcreageTable* _First, int _Hole, int _Top, cuAcreageTable* _Val)
	{
		int num = (_Hole - 1) / 2;
		if (_Top < _Hole)
		{
			cuAcreageTable* ptr;
			do
			{
				ptr = (cuAcreageTable*)((long)_First + (long)num * 160L);
				if (Module1.cwj(ptr, _Val) == 0)
				{
					break;
				}
				Module1.cwi((cuAcreageTable*)((long)(_Hole * 160) + (long)_First), ptr);
				_Hole = num;
				num = (num - 1) / 2;
			}
			while (_Top < _Hole);
		}
		Module1.cwi((cuAcreageTable*)((long)(_Hole * 160) + (long)_First), _Val);
	}

	/// <summary>
	/// Backward copy of 160-byte records through cwi. Unlike the 16-byte version, there is no
	/// self-copy check here.
	/// </summary>
	internal unsafe static cuAcreageTable* gdt(cuAcreageTable* _First, cuAcreageTable* _Last, cuAcreageTable* _Dest, std._Nonscalar_ptr_iterator_tag __unnamed003)
	{
		if (_First != _Last)
		{
			do
			{
				_Last = (cuAcreageTable*)((long)_Last - 160L);
				_Dest = (cuAcreageTable*)((long)_Dest - 160L);
				Module1.cwi(_Dest, _Last);
			}
			while (_First != _Last);
		}
		return _Dest;
	}

	internal unsafe static WellDistributionRec* gen(WellDistributionRec* _Arg)
	{
		return _Arg;
	}

	internal unsafe static PDFDataRec* geo(PDFDataRec* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Removes the top of a heap of 100-byte records. The first record is copied to _Dest, then gdb
	/// refills slot 0 with _Val across (_Last - _First) / 100 records. _Val is read only after
	/// _Dest is written, so it must not point at _Dest. The last parameter is ignored.
	/// </summary>
	internal unsafe static void gep(cuCropTableFields* _First, cuCropTableFields* _Last, cuCropTableFields* _Dest, cuCropTableFields* _Val, int* __unnamed004)
	{
		Module1.cww(_Dest, _First);
		Module1.gdb(_First, 0, (int)(((long)_Last - (long)_First) / 100L), _Val);
	}

	internal unsafe static void geq(SortStation* _First, SortStation* _Last, SortStation* _Dest, SortStation* _Val, int* __unnamed004)
	{
		if (_Dest != _First)
		{
			*(int*)_Dest = *(int*)_First;
			*(double*)((long)_Dest + 8L) = *(double*)((long)_First + 8L);
		}
		// Shifting the byte distance right by 4 divides it by the 16-byte record size: 80 bytes
		// gives 5 records.
		Module1.gdj(_First, 0, (int)((long)_Last - (long)_First >> 4), _Val);
	}

	internal unsafe static void ger(cuAcreageTable* _First, cuAcreageTable* _Last, cuAcreageTable* _Dest, cuAcreageTable* _Val, int* __unnamed004)
	{
		Module1.cwi(_Dest, _First);
		Module1.gdr(_First, 0, (int)(((long)_Last - (long)_First) / 160L), _Val);
	}

	internal unsafe static void ges(CObject* b, CDumpContext* dc)
	{
	}

	internal unsafe static void geu(CObject* b)
	{
	}

	internal unsafe static void gev(CObject* b, CArchive* ar)
	{
	}

	internal unsafe static void delete(void* b, void* c)
	{
	}

	internal unsafe static void* @new(uint __unnamed000, void* _Where)
	{
		return _Where;
	}

	internal unsafe static std._Iterator_base12* gey(std._Iterator_base12* b)
	{
		*(int*)b = 0;
		*((int*)b + 1) = 0;
		return b;
	}

	internal unsafe static void gfa(std._Iterator_base0* b, void* c)
	{
	}

	internal unsafe static void gfb(char* _Left, char* _Right)
	{
		*_Left = *_Right;
	}

	internal unsafe static void gfd(std._Iterator_base12* b, std._Container_base12* _Parent)
	{
		if (_Parent != null)
		{
			*(int*)b = *(int*)_Parent;
		}
	}

	/// <summary>
	/// _N &lt;&lt; 1 turns a count of 2-byte chars into bytes, so 5 chars become 10 bytes. gff does
	/// the same, and memmove handles overlapping ranges.
	/// </summary>
	internal unsafe static char* wmemmove(char* _S1, char* _S2, uint _N)
	{
		return (char*)Module1.memmove((void*)_S1, (void*)_S2, _N << 1);
	}

	internal unsafe static char* gff(char* _First1, char* _First2, uint _Count)
	{
		return (char*)Module1.memmove((void*)_First1, (void*)_First2, _Count << 1);
	}

	internal unsafe static void gfc(sbyte* _Left, sbyte* _Right)
	{
		*_Left = *_Right;
	}

	/// <summary>
	/// Compares up to _Count bytes as unsigned values. It returns -1 or 1 at the first difference,
	/// and 0 when all match or _Count is 0. Example: 0x61 0x62 against 0x61 0x63 with count 2 gives
	/// -1. Bytes above 0x7F count as large because they are read unsigned.
	/// </summary>
	internal unsafe static int gfg(sbyte* _First1, sbyte* _First2, uint _Count)
	{
		uint num = _Count;
		sbyte* ptr = _First2;
		sbyte* ptr2 = _First1;
		int result = 0;
		if (_Count != 0u)
		{
			byte b2;
			byte b3;
			for (;;)
			{
				b2 = (byte)(*ptr2);
				b3 = (byte)(*ptr);
				if ((uint)b2 < (uint)b3)
				{
					result = -1;
					break;
				}
				if ((uint)b2 > (uint)b3)
				{
					result = 1;
					break;
				}
				if (num == 1u)
				{
					break;
				}
				--num;
				ptr += 1;
				ptr2 += 1;
			}
		}
		return result;
	}

	internal unsafe static sbyte* gfh(sbyte* _First, uint _Count, sbyte* _Ch)
	{
		return (sbyte*)Module1.memchr((void*)_First, (int)(*_Ch), _Count);
	}

	internal unsafe static void gfi(std._Iterator_base12* b)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool gfj(sbyte* _Left, sbyte* _Right)
	{
		return (byte)((*_Left == *_Right) ? 1 : 0) != 0;
	}

	internal unsafe static sbyte* gfm(sbyte* _First1, sbyte* _First2, uint _Count)
	{
		return (sbyte*)Module1.memmove((void*)_First1, (void*)_First2, _Count);
	}

	/// <summary>
	/// Counts the bytes before the first zero byte, so _First must point at a zero-terminated run.
	/// An empty run returns 0 without entering the loop.
	/// </summary>
	internal unsafe static uint gfn(sbyte* _First)
	{
		sbyte* ptr = _First;
		if (*_First != 0)
		{
			do
			{
				ptr++;
			}
			while (*ptr != 0);
		}
		return (uint)(ptr - _First);
	}

	internal unsafe static int CopyFile(sbyte* lpExistingFileName, sbyte* lpNewFileName, int bFailIfExists)
	{
		return Module1.CopyFileA(lpExistingFileName, lpNewFileName, bFailIfExists);
	}

	/// <summary>
	/// Both versions compute in double and narrow to float: zero gives negative infinity and a
	/// negative input gives NaN.
	/// </summary>
	internal static float logf(float _X)
	{
		return (float)Math.Log((double)_X);
	}

	internal static float log(float _X)
	{
		return (float)Math.Log((double)_X);
	}

	/// <summary>
	/// Raises _X to an integer power by squaring, multiplying in _X for each set bit of the
	/// exponent. Example: 2 to the 5th: the bits 101 multiply in 2 and then 16, giving 32. An
	/// exponent of 0 gives 1.0, and a negative one returns the reciprocal, so 2 to the -2nd gives
	/// 0.25.
	/// </summary>
	internal static double gfo(double _X, int _Y)
	{
		uint num;
		if (_Y >= 0)
		{
			num = (uint)_Y;
		}
		else
		{
			// For int.MinValue the negation wraps back to itself, but the uint cast gives
			// 2147483648, the correct magnitude.
			num = (uint)(-_Y);
		}
		double num2 = 1.0;
		while (true)
		{
			if ((num & 1u) != 0u)
			{
				num2 *= _X;
			}
			num = num >> 1;
			if (num == 0u)
			{
				break;
			}
			// Squaring is skipped once no exponent bits remain, saving one multiply.
			_X *= _X;
		}
		double result;
		if (_Y < 0)
		{
			result = 1.0 / num2;
		}
		else
		{
			result = num2;
		}
		return result;
	}

	internal static double pow(double _X, int _Y)
	{
		return Module1.gfo(_X, _Y);
	}

	internal unsafe static void gfp(CObject* b)
	{
	}

	internal unsafe static CObject* gfq(CObject* b)
	{
		return b;
	}

	/// <summary>
	/// The one HRESULT compared here goes to AfxThrowMemoryException. Any other value, success
	/// codes included, goes to AfxThrowOleException.
	/// </summary>
	internal static void gft(int hr)
	{
		if (hr == -2147024882)
		{
			Module1.AfxThrowMemoryException();
		}
		Module1.AfxThrowOleException(hr);
	}

	internal unsafe static sbyte gfw(int* _Meta)
	{
		return (sbyte)(*_Meta);
	}

	internal static int gfx()
	{
		return -1;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool gfy(int* _Left, int* _Right)
	{
		return (byte)((*_Left == *_Right) ? 1 : 0) != 0;
	}

	internal unsafe static void gfz(std._Bool_struct* b)
	{
	}

	/// <summary>
	/// Subtracts the first word from the second and shifts right by 2 to count 4-byte elements.
	/// Example: 100 and 116 give 4.
	/// </summary>
	internal unsafe static int gga(YearlyData* b)
	{
		return *((int*)b + 1) - *(int*)b >> 2;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ggb(ItemData* b)
	{
		// True when the int at byte 44 is 1. gho passes that same field to ghm as a TimeEnum.
		return (byte)((*(int*)((long)b + 44L) == 1) ? 1 : 0) != 0;
	}

	internal unsafe static YearlyData* ggf(YearlyData* b)
	{
		*(int*)b = 0;
		*((int*)b + 1) = 0;
		*((int*)b + 2) = 0;
		return b;
	}

	/// <summary>
	/// Tests the word at byte 20 but frees the pointer held in b's first word, then resets the
	/// words to 15 and 0 and the first byte to 0.
	/// </summary>
	internal unsafe static void ggj(ItemError* b)
	{
		ItemError* ptr = (ItemError*)((long)b + 20L);
		if (16u <= (uint)(*(int*)ptr))
		{
			Module1.delete((void*)(*(int*)b));
		}
		*(int*)ptr = 15;
		*((int*)b + 4) = 0;
		*(sbyte*)b = 0;
	}

	/// <summary>
	/// The three writes put b in the empty state before drq copies c into it. ggc and gge do the
	/// same for their types.
	/// </summary>
	internal unsafe static ItemError* ggd(ItemError* b, ItemError* c)
	{
		*((int*)b + 5) = 15;
		*((int*)b + 4) = 0;
		*(sbyte*)b = 0;
		Module1.drq((std.gw*)b, (std.gw*)c, 0u, uint.MaxValue);
		return b;
	}

	internal unsafe static GenericError* ggc(GenericError* b, GenericError* c)
	{
		*((int*)b + 5) = 15;
		*((int*)b + 4) = 0;
		*(sbyte*)b = 0;
		Module1.drq((std.gw*)b, (std.gw*)c, 0u, uint.MaxValue);
		return b;
	}

	internal unsafe static void ggm(YearlyData* b, int nperiods)
	{
		Module1.dha((std.it*)b, (uint)nperiods);
	}

	internal unsafe static double ggq(YearlyData* b, int iper)
	{
		return Module1.ggi(b, iper);
	}

	/// <summary>
	/// Copies every field of c into b, returning at once on self-assignment. gjb resizes b's year
	/// list to c's count from byte 16 before the loop, so dhi and irt address only entries that
	/// exist in both.
	/// </summary>
	internal unsafe static ItemData* ggx(ItemData* b, ItemData* c)
	{
		if (b == c)
		{
			return b;
		}
		*(int*)((long)b + 44L) = *(int*)((long)c + 44L);
		*(sbyte*)((long)b + 40L) = *(sbyte*)((long)c + 40L);
		*(int*)((long)b + 48L) = *(int*)((long)c + 48L);
		*(sbyte*)((long)b + 56L) = *(sbyte*)((long)c + 56L);
		*(int*)((long)b + 52L) = *(int*)((long)c + 52L);
		Module1.dgy((std.it*)((long)b + 24L), (std.it*)((long)c + 24L));
		*(double*)((long)b + 64L) = *(double*)((long)c + 64L);
		Module1.gjb((std.iv*)b, *(uint*)((long)c + 16L));
		uint num2 = 0u;
		while (num2 < *(uint*)((long)b + 16L))
		{
			Module1.dgy((std.it*)Module1.dhi((std.iv*)b, num2), (std.it*)Module1.irt((std.iv*)c, num2));
			num2 += 1u;
		}
		return b;
	}

	internal unsafe static YearlyData* ggy(YearlyData* b, YearlyData* c)
	{
		Module1.dgy((std.it*)b, (std.it*)c);
		return b;
	}

	/// <summary>
	/// Combines each year entry of b with the entry of c for the same absolute year, passing b's
	/// no-data value to ggh. Years outside c's list are left alone.
	/// </summary>
	internal unsafe static ItemData* ggz(ItemData* b, ItemData* c)
	{
		uint num = 0u;
		while (num < *(uint*)((long)b + 16L))
		{
			// Example: b's base 2000, c's base 1998, num 0 gives c index 2. Negative results and
			// results past c's count are skipped.
			int num2 = *(int*)((long)b + 48L) - *(int*)((long)c + 48L) + (int)num;
			if (num2 >= 0 && num2 < *(int*)((long)c + 16L))
			{
				Module1.ggh(Module1.dhi((std.iv*)b, num), Module1.irt((std.iv*)c, (uint)num2), *(double*)((long)b + 64L));
			}
			num += 1u;
		}
		return b;
	}

	/// <summary>
	/// Same year alignment as ggz but computed from absolute years, using ggg. Example: b's base
	/// 2000, rhs base 1995, count 10: num 0 gives year 2000, which lies in 1995 to 2004, so rhs
	/// index 5 is used.
	/// </summary>
	internal unsafe static void gha(ItemData* b, ItemData* rhs)
	{
		uint num = 0u;
		while (num < *(uint*)((long)b + 16L))
		{
			int num2 = (int)num + *(int*)((long)b + 48L);
			int num3 = *(int*)((long)rhs + 48L);
			if (num2 >= num3)
			{
				// The unsigned comparison admits only years below rhs's base plus its count.
				if ((uint)num2 < (uint)(*(int*)((long)rhs + 16L) + num3))
				{
					Module1.ggg(Module1.dhi((std.iv*)b, num), Module1.irt((std.iv*)rhs, (uint)(num2 - num3)), *(double*)((long)b + 64L));
				}
			}
			num += 1u;
		}
	}

	/// <summary>
	/// Shrinks or grows the year list to exactly one entry, then sizes that entry to nrecords via
	/// dha.
	/// </summary>
	internal unsafe static void ghh(ItemData* b, int nrecords)
	{
		Module1.gjb((std.iv*)b, 1u);
		Module1.dha((std.it*)Module1.dhi((std.iv*)b, 0u), (uint)nrecords);
	}

	/// <summary>
	/// Adds one year whenever the list is empty, so year 0 exists before it is written.
	/// </summary>
	internal unsafe static void ghi(ItemData* b, int loc, int nrecs)
	{
		if (*(int*)((long)b + 16L) == 0)
		{
			Module1.gjb((std.iv*)b, 1u);
		}
		Module1.ggs(Module1.dhi((std.iv*)b, 0u), loc, nrecs);
	}

	internal unsafe static void ghj(ItemData* b, std.hi* recVector)
	{
		Module1.ggr(Module1.dhi((std.iv*)b, 0u), (std.hi*)recVector);
	}

	/// <summary>
	/// year is used directly as an index, with no conversion from absolute years as in gho.
	/// </summary>
	internal unsafe static double ghk(ItemData* b, int year, int period)
	{
		return Module1.ggi(Module1.dhi((std.iv*)b, (uint)year), period);
	}

	internal unsafe static DataError* gge(DataError* b, DataError* c)
	{
		*((int*)b + 5) = 15;
		*((int*)b + 4) = 0;
		*(sbyte*)b = 0;
		Module1.drq((std.gw*)b, (std.gw*)c, 0u, uint.MaxValue);
		return b;
	}

	/// <summary>
	/// Adds val to the stored value for one date. A stored no-data value counts as zero, so the
	/// first addition replaces it instead of adding to it.
	/// </summary>
	internal unsafe static void gho(ItemData* b, ItemData.YearTypeEnum yearType, double val, int year, int month, int day)
	{
		// Years above 1000 are taken as absolute and turned into an offset from the base year.
		// Example: base 1990, year 1995 gives index 5.
		if (year > 1000)
		{
			year = year - *(int*)((long)b + 48L);
		}
		double num = Module1.ghm(b, yearType, *(ItemData.TimeEnum*)((long)b + 44L), year, month, day);
		if (num == *(double*)((long)b + 64L))
		{
			num = 0.0;
		}
		Module1.ghn(b, yearType, num + val, year, month, day);
	}

	/// <summary>
	/// Passes initVal to ggo for every year index from startYear to endYear. An empty year list
	/// leaves everything untouched.
	/// </summary>
	internal unsafe static void ghq(ItemData* b, double initVal, int startYear, int endYear, [MarshalAs(UnmanagedType.U1)] bool noDataValsOnly)
	{
		if (startYear > 1000)
		{
			startYear = startYear - *(int*)((long)b + 48L);
		}
		if (endYear > 1000)
		{
			endYear = endYear - *(int*)((long)b + 48L);
		}
		if (*(int*)((long)b + 16L) != 0)
		{
			uint num = (uint)startYear;
			// The unsigned comparison makes a negative start year larger than any non-negative end
			// year, so in that case no year is visited.
			if ((uint)startYear <= (uint)endYear)
			{
				double* ptr = (double*)((long)b + 64L);
				do
				{
					Module1.ggo(Module1.dhi((std.iv*)b, num), initVal, noDataValsOnly, *ptr);
					num += 1u;
				}
				while (num <= (uint)((ulong)endYear));
			}
		}
	}

	/// <summary>
	/// Like ghq, but the first and last years are limited to a month range through ggp, while the
	/// years between are set whole through ggo.
	/// </summary>
	internal unsafe static void ghr(ItemData* b, double initVal, int startYear, int startMonth, int endYear, int endMonth, [MarshalAs(UnmanagedType.U1)] bool noDataValsOnly)
	{
		if (startYear > 1000)
		{
			startYear = startYear - *(int*)((long)b + 48L);
		}
		if (endYear > 1000)
		{
			endYear = endYear - *(int*)((long)b + 48L);
		}
		if (*(int*)((long)b + 16L) != 0)
		{
			// A negative end month means December of the previous year. Example: endYear 5,
			// endMonth -1 becomes year 4, month 11.
			if (endMonth < 0)
			{
				endMonth = 11;
				endYear--;
			}
			uint num = (uint)startYear;
			if ((uint)startYear <= (uint)endYear)
			{
				int* ptr = (int*)((long)b + 48L);
				do
				{
					// ggp receives the absolute year, the base year plus the index.
					int num2 = *ptr + (int)num;
					// If the start and end years are the same, ggp covers startMonth to endMonth.
					// Otherwise the start year runs to month 11 and the end year starts from month
					// 0.
					if ((int)num == startYear)
					{
						if ((int)num == endYear)
						{
							Module1.ggp(Module1.dhi((std.iv*)b, num), num2, initVal, startMonth, endMonth, noDataValsOnly, *(double*)((long)b + 64L));
						}
						else
						{
							Module1.ggp(Module1.dhi((std.iv*)b, num), num2, initVal, startMonth, 11, noDataValsOnly, *(double*)((long)b + 64L));
						}
					}
					else if ((int)num == endYear)
					{
						Module1.ggp(Module1.dhi((std.iv*)b, num), num2, initVal, 0, endMonth, noDataValsOnly, *(double*)((long)b + 64L));
					}
					else
					{
						Module1.ggo(Module1.dhi((std.iv*)b, num), initVal, noDataValsOnly, *(double*)((long)b + 64L));
					}
					num += 1u;
				}
				while (num <= (uint)((ulong)endYear));
			}
		}
	}
}
