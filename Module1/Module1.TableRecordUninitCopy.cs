/*
 * Copies ranges of fixed-size records of several layouts, std.gw values and doubles from one
 * buffer to another, and builds single records in place at a given address. Each record-range copy
 * moves source and destination forward together by the record's byte stride. It copies plain ints,
 * floats and bytes directly, hands nested members to helpers such as drq, dgy, ghw, diy and cwi,
 * and returns the address just past the last written record. Small wrappers create a default tag
 * value and forward it, together with the allocator pointer, to other copy routines. The tag
 * functions return such a value so that the matching overload is chosen. The in-place builders
 * copy one value and pass the block to delete only if that copy throws.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Security.Permissions;
using System.Xml.Schema;
using Microsoft.VisualC;

internal partial class Module1
{
    /// <summary>
    /// Copies the 128-byte records in [_First, _Last) forward onto _Dest one at a time and returns
    /// the address just past the last record written. The tag parameter is never read; it only
    /// selects this overload. On an empty range _Dest comes back unchanged. Example: three records
    /// copy 3 × 128 = 384 bytes and the result is _Dest plus 384 bytes.
    /// </summary>
    internal static unsafe cuAcreageTableFields* exx(cuAcreageTableFields* _First, cuAcreageTableFields* _Last, cuAcreageTableFields* _Dest, std._Nonscalar_ptr_iterator_tag __unnamed003)
    {
        // With an empty range nothing is touched and the original _Dest is returned below.
        if (_First != _Last)
        {
            // Byte pointers let the fixed field offsets below be added directly in bytes.
            byte* target = (byte*)_Dest;
            byte* source = (byte*)_First;
            do
            {
                // A record whose destination is its own source is not rewritten; both pointers
                // still advance past it.
                if (target != source)
                {
                    *(int*)target = *(int*)source;
                    *(int*)(target + 4) = *(int*)(source + 4);
                    *(target + 56) = *(source + 56);
                    *(target + 57) = *(source + 57);
                    // The member at offset 60 is copied by dgy rather than field by field here.
                    dgy((std.it*)(target + 60), (std.it*)(source + 60));
                    // Both sides add the same 80 to pointers already known to differ, so this test
                    // holds whenever the outer one did. The member at offset 80 goes through ghw,
                    // then the double at 112 and the int at 120 are copied.
                    if (target + 80 != source + 80)
                    {
                        ghw((TimeData*)(target + 80), (TimeData*)(source + 80));
                        *(double*)(target + 112) = *(double*)(source + 112);
                        *(int*)(target + 120) = *(int*)(source + 120);
                    }
                    // Bytes 8 to 55 are copied as two passes of six floats each: 2 × 6 × 4 = 48
                    // bytes.
                    float* targetRow = (float*)(target + 8);
                    float* sourceRow = (float*)(source + 8);
                    // Pass counter; the do-while below runs exactly twice.
                    uint rowsLeft = 2u;
                    do
                    {
                        targetRow[0] = sourceRow[0];
                        targetRow[1] = sourceRow[1];
                        targetRow[2] = sourceRow[2];
                        targetRow[3] = sourceRow[3];
                        targetRow[4] = sourceRow[4];
                        targetRow[5] = sourceRow[5];
                        // Six floats are 24 bytes, so both row pointers now sit on the next group
                        // of six.
                        targetRow += 6;
                        sourceRow += 6;
                        rowsLeft--;
                    }
                    while (rowsLeft > 0u);
                }
                // The stride is 128 bytes on both sides. The loop ends only when source lands
                // exactly on _Last, so the range must span a whole number of 128-byte records.
                target += 128;
                source += 128;
            }
            while (source != (byte*)_Last);
            // The end of the written range is handed back so a caller can continue appending from
            // it.
            _Dest = (cuAcreageTableFields*)target;
        }
        return _Dest;
    }

    /// <summary>
    /// Builds a default tag value and passes it with the allocator pointer to fut, whose result is
    /// returned unchanged.
    /// </summary>
    internal static unsafe cuAcreageTableFields* flq(cuAcreageTableFields* _First, cuAcreageTableFields* _Last, cuAcreageTableFields* _Dest, std.le* _Al)
    {
        std._Nonscalar_ptr_iterator_tag need = default(std._Nonscalar_ptr_iterator_tag);
        return fut(_First, _Last, _Dest, (std.le*)_Al, need);
    }

    /// <summary>
    /// Ignores its argument and always returns null.
    /// </summary>
    internal static unsafe cuAcreageTableFields* flr(cuAcreageTableFields* _Ptr)
    {
        return null;
    }

    /// <summary>
    /// Returns a default tag value. Only its type matters, because it picks the overload that takes
    /// this tag.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag flt(cuCropTableFields* _First, cuCropTableFields* _Last)
    {
        std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
        return result;
    }

    /// <summary>
    /// Same scheme as exx, applied to 100-byte records. Each record gets three leading ints, the
    /// member at offset 12 through drq, ints at 40 to 60, floats at 64 to 80 and ints at 84 to 96.
    /// Returns _Dest advanced by 100 bytes per record, or _Dest itself for an empty range.
    /// </summary>
    internal static unsafe cuCropTableFields* eya(cuCropTableFields* _First, cuCropTableFields* _Last, cuCropTableFields* _Dest, std._Nonscalar_ptr_iterator_tag __unnamed003)
    {
        if (_First != _Last)
        {
            byte* target = (byte*)_Dest;
            byte* source = (byte*)_First;
            do
            {
                // Self-copy guard, as in the other field-by-field loops.
                if (target != source)
                {
                    *(int*)target = *(int*)source;
                    *(int*)(target + 4) = *(int*)(source + 4);
                    *(int*)(target + 8) = *(int*)(source + 8);
                    // drq receives 0 and uint.MaxValue as its last two arguments here, as at every
                    // drq call in this file.
                    drq((std.gw*)(target + 12), (std.gw*)(source + 12), 0u, uint.MaxValue);
                    *(int*)(target + 40) = *(int*)(source + 40);
                    *(int*)(target + 44) = *(int*)(source + 44);
                    *(int*)(target + 48) = *(int*)(source + 48);
                    *(int*)(target + 52) = *(int*)(source + 52);
                    *(int*)(target + 56) = *(int*)(source + 56);
                    *(int*)(target + 60) = *(int*)(source + 60);
                    *(float*)(target + 64) = *(float*)(source + 64);
                    *(float*)(target + 68) = *(float*)(source + 68);
                    *(float*)(target + 72) = *(float*)(source + 72);
                    *(float*)(target + 76) = *(float*)(source + 76);
                    *(float*)(target + 80) = *(float*)(source + 80);
                    *(int*)(target + 84) = *(int*)(source + 84);
                    *(int*)(target + 88) = *(int*)(source + 88);
                    *(int*)(target + 92) = *(int*)(source + 92);
                    *(int*)(target + 96) = *(int*)(source + 96);
                }
                // The stride is 100 bytes. The distance from _First to _Last must be a multiple of
                // it, or the loop never meets _Last.
                target += 100;
                source += 100;
            }
            while (source != (byte*)_Last);
            // Returned to the caller as the end of the destination range.
            _Dest = (cuCropTableFields*)target;
        }
        return _Dest;
    }

    /// <summary>
    /// Forwards to fuw with a fresh default tag and the allocator pointer.
    /// </summary>
    internal static unsafe cuCropTableFields* flu(cuCropTableFields* _First, cuCropTableFields* _Last, cuCropTableFields* _Dest, std.lg* _Al)
    {
        std._Nonscalar_ptr_iterator_tag need = default(std._Nonscalar_ptr_iterator_tag);
        return fuw(_First, _Last, _Dest, (std.lg*)_Al, need);
    }

    /// <summary>
    /// Always returns null, whatever the argument.
    /// </summary>
    internal static unsafe cuCropTableFields* flv(cuCropTableFields* _Ptr)
    {
        return null;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe cuCropTableFields* flx(cuCropTableFields* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Builds one record at _Ptr from _Val through cwv. A null _Ptr skips the copy and triggers
    /// nothing else. If cwv throws, the flag is still false when the finally block runs, so delete
    /// receives the block before the exception continues outward.
    /// </summary>
    internal static unsafe void fly(std.lg* _Al, cuCropTableFields* _Ptr, cuCropTableFields* _Val)
    {
        // Copy of the target address, kept for the cleanup path.
        cuCropTableFields* ptr = _Ptr;
        bool flag = false;
        try
        {
            if (_Ptr != null)
            {
                cwv(_Ptr, _Val);
            }
            // Reached only if cwv returned normally, which disarms the cleanup below.
            flag = true;
        }
        finally
        {
            // True only when the try block was left by an exception.
            if (!flag)
            {
                // Both arguments are the same address here.
                delete((void*)ptr, (void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe cuCropTableFields* flz(cuCropTableFields* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same body as eya: the same 100-byte layout, the same field copies and the same end-pointer
    /// result.
    /// </summary>
    internal static unsafe cuCropTableFields* eyg(cuCropTableFields* _First, cuCropTableFields* _Last, cuCropTableFields* _Dest, std._Nonscalar_ptr_iterator_tag __unnamed003)
    {
        if (_First != _Last)
        {
            byte* target = (byte*)_Dest;
            byte* source = (byte*)_First;
            do
            {
                if (target != source)
                {
                    *(int*)target = *(int*)source;
                    *(int*)(target + 4) = *(int*)(source + 4);
                    *(int*)(target + 8) = *(int*)(source + 8);
                    drq((std.gw*)(target + 12), (std.gw*)(source + 12), 0u, uint.MaxValue);
                    *(int*)(target + 40) = *(int*)(source + 40);
                    *(int*)(target + 44) = *(int*)(source + 44);
                    *(int*)(target + 48) = *(int*)(source + 48);
                    *(int*)(target + 52) = *(int*)(source + 52);
                    *(int*)(target + 56) = *(int*)(source + 56);
                    *(int*)(target + 60) = *(int*)(source + 60);
                    *(float*)(target + 64) = *(float*)(source + 64);
                    *(float*)(target + 68) = *(float*)(source + 68);
                    *(float*)(target + 72) = *(float*)(source + 72);
                    *(float*)(target + 76) = *(float*)(source + 76);
                    *(float*)(target + 80) = *(float*)(source + 80);
                    *(int*)(target + 84) = *(int*)(source + 84);
                    *(int*)(target + 88) = *(int*)(source + 88);
                    *(int*)(target + 92) = *(int*)(source + 92);
                    *(int*)(target + 96) = *(int*)(source + 96);
                }
                target += 100;
                source += 100;
            }
            while (source != (byte*)_Last);
            _Dest = (cuCropTableFields*)target;
        }
        return _Dest;
    }

    /// <summary>
    /// Tag selector for cuSoilTableFields ranges; the returned value carries no data.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag fma(cuSoilTableFields* _First, cuSoilTableFields* _Last)
    {
        std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
        return result;
    }

    /// <summary>
    /// Copies 36-byte records: the int at offset 0, the member at offset 4 through drq, and the
    /// float at 32. Returns _Dest plus 36 bytes per record. Example: five records give _Dest plus
    /// 180 bytes.
    /// </summary>
    internal static unsafe cuSoilTableFields* eyh(cuSoilTableFields* _First, cuSoilTableFields* _Last, cuSoilTableFields* _Dest, std._Nonscalar_ptr_iterator_tag __unnamed003)
    {
        if (_First != _Last)
        {
            byte* target = (byte*)_Dest;
            byte* source = (byte*)_First;
            do
            {
                if (target != source)
                {
                    *(int*)target = *(int*)source;
                    // The member starting at offset 4 is copied by drq.
                    drq((std.gw*)(target + 4), (std.gw*)(source + 4), 0u, uint.MaxValue);
                    *(float*)(target + 32) = *(float*)(source + 32);
                }
                // 36-byte stride. The range must be a whole number of records for the loop to stop
                // at _Last.
                target += 36;
                source += 36;
            }
            while (source != (byte*)_Last);
            _Dest = (cuSoilTableFields*)target;
        }
        return _Dest;
    }

    /// <summary>
    /// Forwards to fva with a default tag and the allocator pointer.
    /// </summary>
    internal static unsafe cuSoilTableFields* fmb(cuSoilTableFields* _First, cuSoilTableFields* _Last, cuSoilTableFields* _Dest, std.li* _Al)
    {
        std._Nonscalar_ptr_iterator_tag need = default(std._Nonscalar_ptr_iterator_tag);
        return fva(_First, _Last, _Dest, (std.li*)_Al, need);
    }

    /// <summary>
    /// Always returns null.
    /// </summary>
    internal static unsafe cuSoilTableFields* fmc(cuSoilTableFields* _Ptr)
    {
        return null;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe cuSoilTableFields* fme(cuSoilTableFields* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe cuSoilTableFields* fmg(cuSoilTableFields* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same body as eyh for 36-byte records.
    /// </summary>
    internal static unsafe cuSoilTableFields* eyn(cuSoilTableFields* _First, cuSoilTableFields* _Last, cuSoilTableFields* _Dest, std._Nonscalar_ptr_iterator_tag __unnamed003)
    {
        if (_First != _Last)
        {
            byte* target = (byte*)_Dest;
            byte* source = (byte*)_First;
            do
            {
                if (target != source)
                {
                    *(int*)target = *(int*)source;
                    drq((std.gw*)(target + 4), (std.gw*)(source + 4), 0u, uint.MaxValue);
                    *(float*)(target + 32) = *(float*)(source + 32);
                }
                target += 36;
                source += 36;
            }
            while (source != (byte*)_Last);
            _Dest = (cuSoilTableFields*)target;
        }
        return _Dest;
    }

    /// <summary>
    /// Takes the source range as std.fy values instead of raw pointers and forwards it with a
    /// default tag to fvf.
    /// </summary>
    internal static unsafe cuAcreageTable* fmh(std.fy _First, std.fy _Last, cuAcreageTable* _Dest, std.lk* _Al)
    {
        std._Nonscalar_ptr_iterator_tag need = default(std._Nonscalar_ptr_iterator_tag);
        return fvf(_First, _Last, _Dest, (std.lk*)_Al, need);
    }

    /// <summary>
    /// Tag selector for cuAcreageTable ranges.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag fmi(cuAcreageTable* _First, cuAcreageTable* _Last)
    {
        std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
        return result;
    }

    /// <summary>
    /// Copies 160-byte records by calling cwi once for each destination and source pair. Unlike the
    /// field-by-field loops, it has no self-copy check, so equal addresses still go through cwi.
    /// Returns _Dest moved past the last record, or unchanged when the range is empty.
    /// </summary>
    internal static unsafe cuAcreageTable* eyp(cuAcreageTable* _First, cuAcreageTable* _Last, cuAcreageTable* _Dest, std._Nonscalar_ptr_iterator_tag __unnamed003)
    {
        if (_First != _Last)
        {
            do
            {
                cwi(_Dest, _First);
                // The stride is 160 bytes on both sides. The loop stops only when _First equals
                // _Last exactly.
                _Dest = (cuAcreageTable*)((byte*)_Dest + 160);
                _First = (cuAcreageTable*)((byte*)_First + 160);
            }
            while (_First != _Last);
        }
        return _Dest;
    }

    /// <summary>
    /// Forwards to fvg with a default tag and the allocator pointer.
    /// </summary>
    internal static unsafe cuAcreageTable* fmj(cuAcreageTable* _First, cuAcreageTable* _Last, cuAcreageTable* _Dest, std.lk* _Al)
    {
        std._Nonscalar_ptr_iterator_tag need = default(std._Nonscalar_ptr_iterator_tag);
        return fvg(_First, _Last, _Dest, (std.lk*)_Al, need);
    }

    /// <summary>
    /// Always returns null.
    /// </summary>
    internal static unsafe cuAcreageTable* fmk(cuAcreageTable* _Ptr)
    {
        return null;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe cuAcreageTable* fmm(cuAcreageTable* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Builds one cuAcreageTable at _Ptr from _Val through cwe. It uses the same flag-and-finally
    /// cleanup as fly: delete runs only if cwe throws, and a null _Ptr does nothing.
    /// </summary>
    internal static unsafe void fmn(std.lk* _Al, cuAcreageTable* _Ptr, cuAcreageTable* _Val)
    {
        cuAcreageTable* ptr = _Ptr;
        bool flag = false;
        try
        {
            if (_Ptr != null)
            {
                cwe(_Ptr, _Val);
            }
            // Set only after cwe completed, so the finally block leaves the block alone.
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                // Both arguments are the same address here.
                delete((void*)ptr, (void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe cuAcreageTable* fmo(cuAcreageTable* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same body as eyp: a cwi call per 160-byte record, with no self-copy check.
    /// </summary>
    internal static unsafe cuAcreageTable* eyv(cuAcreageTable* _First, cuAcreageTable* _Last, cuAcreageTable* _Dest, std._Nonscalar_ptr_iterator_tag __unnamed003)
    {
        if (_First != _Last)
        {
            do
            {
                cwi(_Dest, _First);
                _Dest = (cuAcreageTable*)((byte*)_Dest + 160);
                _First = (cuAcreageTable*)((byte*)_First + 160);
            }
            while (_First != _Last);
        }
        return _Dest;
    }

    /// <summary>
    /// Tag selector for cuFDField ranges.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag fmp(cuFDField* _First, cuFDField* _Last)
    {
        std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
        return result;
    }

    /// <summary>
    /// Copies 32-byte records as eight consecutive ints at offsets 0 to 28, skipping any record
    /// whose destination is its own source. Example: two records copy 64 bytes and return _Dest
    /// plus 64.
    /// </summary>
    internal static unsafe cuFDField* eyw(cuFDField* _First, cuFDField* _Last, cuFDField* _Dest, std._Nonscalar_ptr_iterator_tag __unnamed003)
    {
        if (_First != _Last)
        {
            byte* target = (byte*)_Dest;
            byte* source = (byte*)_First;
            do
            {
                if (target != source)
                {
                    *(int*)target = *(int*)source;
                    *(int*)(target + 4) = *(int*)(source + 4);
                    *(int*)(target + 8) = *(int*)(source + 8);
                    *(int*)(target + 12) = *(int*)(source + 12);
                    *(int*)(target + 16) = *(int*)(source + 16);
                    *(int*)(target + 20) = *(int*)(source + 20);
                    *(int*)(target + 24) = *(int*)(source + 24);
                    *(int*)(target + 28) = *(int*)(source + 28);
                }
                // 32-byte stride. An uneven range never reaches _Last.
                target += 32;
                source += 32;
            }
            while (source != (byte*)_Last);
            _Dest = (cuFDField*)target;
        }
        return _Dest;
    }

    /// <summary>
    /// Forwards to fvk with a default tag and the allocator pointer.
    /// </summary>
    internal static unsafe cuFDField* fmq(cuFDField* _First, cuFDField* _Last, cuFDField* _Dest, std.lm* _Al)
    {
        std._Nonscalar_ptr_iterator_tag need = default(std._Nonscalar_ptr_iterator_tag);
        return fvk(_First, _Last, _Dest, (std.lm*)_Al, need);
    }

    /// <summary>
    /// Always returns null.
    /// </summary>
    internal static unsafe cuFDField* fmr(cuFDField* _Ptr)
    {
        return null;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe cuFDField* fmt(cuFDField* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Builds one 32-byte record at _Ptr from _Val. It uses the same guard as fly, but the
    /// eight-int copy is written inline instead of through a helper call.
    /// </summary>
    internal static unsafe void fmu(std.lm* _Al, cuFDField* _Ptr, cuFDField* _Val)
    {
        cuFDField* ptr = _Ptr;
        bool flag = false;
        try
        {
            if (_Ptr != null)
            {
                // Byte views of target and source, so the eight int offsets can be applied
                // directly.
                byte* target = (byte*)_Ptr;
                byte* source = (byte*)_Val;
                *(int*)target = *(int*)source;
                *(int*)(target + 4) = *(int*)(source + 4);
                *(int*)(target + 8) = *(int*)(source + 8);
                *(int*)(target + 12) = *(int*)(source + 12);
                *(int*)(target + 16) = *(int*)(source + 16);
                *(int*)(target + 20) = *(int*)(source + 20);
                *(int*)(target + 24) = *(int*)(source + 24);
                *(int*)(target + 28) = *(int*)(source + 28);
            }
            // Reached after the inline copy finishes, which disarms the cleanup.
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                delete((void*)ptr, (void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe cuFDField* fmv(cuFDField* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same body as eyw for 32-byte records.
    /// </summary>
    internal static unsafe cuFDField* ezd(cuFDField* _First, cuFDField* _Last, cuFDField* _Dest, std._Nonscalar_ptr_iterator_tag __unnamed003)
    {
        if (_First != _Last)
        {
            byte* target = (byte*)_Dest;
            byte* source = (byte*)_First;
            do
            {
                if (target != source)
                {
                    *(int*)target = *(int*)source;
                    *(int*)(target + 4) = *(int*)(source + 4);
                    *(int*)(target + 8) = *(int*)(source + 8);
                    *(int*)(target + 12) = *(int*)(source + 12);
                    *(int*)(target + 16) = *(int*)(source + 16);
                    *(int*)(target + 20) = *(int*)(source + 20);
                    *(int*)(target + 24) = *(int*)(source + 24);
                    *(int*)(target + 28) = *(int*)(source + 28);
                }
                target += 32;
                source += 32;
            }
            while (source != (byte*)_Last);
            _Dest = (cuFDField*)target;
        }
        return _Dest;
    }

    /// <summary>
    /// Tag selector for cuWSTableFields ranges.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag fmw(cuWSTableFields* _First, cuWSTableFields* _Last)
    {
        std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
        return result;
    }

    /// <summary>
    /// Copies 144-byte records. Each record gets five floats at 28 to 44, drq for the member at
    /// offset 0, four ints at 96 to 108, dgy for the members at 48 and 64, and diy for the member
    /// at 80. Then come the int at 112 and drq again for the member at 116. Returns _Dest moved by
    /// 144 bytes per record.
    /// </summary>
    internal static unsafe cuWSTableFields* eze(cuWSTableFields* _First, cuWSTableFields* _Last, cuWSTableFields* _Dest, std._Nonscalar_ptr_iterator_tag __unnamed003)
    {
        if (_First != _Last)
        {
            byte* target = (byte*)_Dest;
            byte* source = (byte*)_First;
            do
            {
                if (target != source)
                {
                    *(float*)(target + 28) = *(float*)(source + 28);
                    *(float*)(target + 32) = *(float*)(source + 32);
                    *(float*)(target + 36) = *(float*)(source + 36);
                    *(float*)(target + 40) = *(float*)(source + 40);
                    *(float*)(target + 44) = *(float*)(source + 44);
                    // drq copies the member that begins at offset 0 of the record.
                    drq((std.gw*)target, (std.gw*)source, 0u, uint.MaxValue);
                    *(int*)(target + 96) = *(int*)(source + 96);
                    *(int*)(target + 100) = *(int*)(source + 100);
                    *(int*)(target + 104) = *(int*)(source + 104);
                    *(int*)(target + 108) = *(int*)(source + 108);
                    // The members at offsets 48 and 64 are both copied through dgy.
                    dgy((std.it*)(target + 48), (std.it*)(source + 48));
                    dgy((std.it*)(target + 64), (std.it*)(source + 64));
                    // The member at offset 80 goes through diy.
                    diy((std.jc*)(target + 80), (std.jc*)(source + 80));
                    *(int*)(target + 112) = *(int*)(source + 112);
                    // A second drq copy, for the member at offset 116.
                    drq((std.gw*)(target + 116), (std.gw*)(source + 116), 0u, uint.MaxValue);
                }
                // The stride is 144 bytes on both sides.
                target += 144;
                source += 144;
            }
            while (source != (byte*)_Last);
            _Dest = (cuWSTableFields*)target;
        }
        return _Dest;
    }

    /// <summary>
    /// Forwards to fvn with a default tag and the allocator pointer.
    /// </summary>
    internal static unsafe cuWSTableFields* fmx(cuWSTableFields* _First, cuWSTableFields* _Last, cuWSTableFields* _Dest, std.lo* _Al)
    {
        std._Nonscalar_ptr_iterator_tag need = default(std._Nonscalar_ptr_iterator_tag);
        return fvn(_First, _Last, _Dest, (std.lo*)_Al, need);
    }

    /// <summary>
    /// Always returns null.
    /// </summary>
    internal static unsafe cuWSTableFields* fmy(cuWSTableFields* _Ptr)
    {
        return null;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe cuWSTableFields* fna(cuWSTableFields* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Builds one 144-byte record at _Ptr from _Val through cye, with the same flag-and-finally
    /// cleanup used by the other in-place builders.
    /// </summary>
    internal static unsafe void fnb(std.lo* _Al, cuWSTableFields* _Ptr, cuWSTableFields* _Val)
    {
        cuWSTableFields* ptr = _Ptr;
        bool flag = false;
        try
        {
            if (_Ptr != null)
            {
                // The whole record copy is delegated to cye.
                cye(_Ptr, _Val);
            }
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                delete((void*)ptr, (void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe cuWSTableFields* fnc(cuWSTableFields* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same body as eze for 144-byte records.
    /// </summary>
    internal static unsafe cuWSTableFields* ezk(cuWSTableFields* _First, cuWSTableFields* _Last, cuWSTableFields* _Dest, std._Nonscalar_ptr_iterator_tag __unnamed003)
    {
        if (_First != _Last)
        {
            byte* target = (byte*)_Dest;
            byte* source = (byte*)_First;
            do
            {
                if (target != source)
                {
                    *(float*)(target + 28) = *(float*)(source + 28);
                    *(float*)(target + 32) = *(float*)(source + 32);
                    *(float*)(target + 36) = *(float*)(source + 36);
                    *(float*)(target + 40) = *(float*)(source + 40);
                    *(float*)(target + 44) = *(float*)(source + 44);
                    drq((std.gw*)target, (std.gw*)source, 0u, uint.MaxValue);
                    *(int*)(target + 96) = *(int*)(source + 96);
                    *(int*)(target + 100) = *(int*)(source + 100);
                    *(int*)(target + 104) = *(int*)(source + 104);
                    *(int*)(target + 108) = *(int*)(source + 108);
                    dgy((std.it*)(target + 48), (std.it*)(source + 48));
                    dgy((std.it*)(target + 64), (std.it*)(source + 64));
                    diy((std.jc*)(target + 80), (std.jc*)(source + 80));
                    *(int*)(target + 112) = *(int*)(source + 112);
                    drq((std.gw*)(target + 116), (std.gw*)(source + 116), 0u, uint.MaxValue);
                }
                target += 144;
                source += 144;
            }
            while (source != (byte*)_Last);
            _Dest = (cuWSTableFields*)target;
        }
        return _Dest;
    }

    /// <summary>
    /// Tag selector for cuDailyMWTable ranges.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag fnd(cuDailyMWTable* _First, cuDailyMWTable* _Last)
    {
        std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
        return result;
    }

    /// <summary>
    /// Copies 28-byte records, handing each whole record to ghw as TimeData and skipping
    /// self-copies. Returns the end of the destination range. Example: 10 records move _Dest by 280
    /// bytes.
    /// </summary>
    internal static unsafe cuDailyMWTable* ezl(cuDailyMWTable* _First, cuDailyMWTable* _Last, cuDailyMWTable* _Dest, std._Nonscalar_ptr_iterator_tag __unnamed003)
    {
        if (_First != _Last)
        {
            do
            {
                // Equal addresses skip ghw, but both pointers still advance.
                if (_Dest != _First)
                {
                    ghw((TimeData*)_Dest, (TimeData*)_First);
                }
                // The stride is 28 bytes on both sides.
                _Dest = (cuDailyMWTable*)((byte*)_Dest + 28);
                _First = (cuDailyMWTable*)((byte*)_First + 28);
            }
            while (_First != _Last);
        }
        return _Dest;
    }

    /// <summary>
    /// Forwards to fvr with a default tag and the allocator pointer.
    /// </summary>
    internal static unsafe cuDailyMWTable* fne(cuDailyMWTable* _First, cuDailyMWTable* _Last, cuDailyMWTable* _Dest, std.lr* _Al)
    {
        std._Nonscalar_ptr_iterator_tag need = default(std._Nonscalar_ptr_iterator_tag);
        return fvr(_First, _Last, _Dest, (std.lr*)_Al, need);
    }

    /// <summary>
    /// Always returns null.
    /// </summary>
    internal static unsafe cuDailyMWTable* fnf(cuDailyMWTable* _Ptr)
    {
        return null;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe cuDailyMWTable* fnh(cuDailyMWTable* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe cuDailyMWTable* fnj(cuDailyMWTable* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same body as ezl: a ghw call per 28-byte record.
    /// </summary>
    internal static unsafe cuDailyMWTable* ezr(cuDailyMWTable* _First, cuDailyMWTable* _Last, cuDailyMWTable* _Dest, std._Nonscalar_ptr_iterator_tag __unnamed003)
    {
        if (_First != _Last)
        {
            do
            {
                if (_Dest != _First)
                {
                    ghw((TimeData*)_Dest, (TimeData*)_First);
                }
                _Dest = (cuDailyMWTable*)((byte*)_Dest + 28);
                _First = (cuDailyMWTable*)((byte*)_First + 28);
            }
            while (_First != _Last);
        }
        return _Dest;
    }

    /// <summary>
    /// Tag selector for cuMonthlyMWTable ranges.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag fnk(cuMonthlyMWTable* _First, cuMonthlyMWTable* _Last)
    {
        std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
        return result;
    }

    /// <summary>
    /// Same body as ezl, applied to cuMonthlyMWTable records of the same 28-byte stride.
    /// </summary>
    internal static unsafe cuMonthlyMWTable* ezs(cuMonthlyMWTable* _First, cuMonthlyMWTable* _Last, cuMonthlyMWTable* _Dest, std._Nonscalar_ptr_iterator_tag __unnamed003)
    {
        if (_First != _Last)
        {
            do
            {
                if (_Dest != _First)
                {
                    ghw((TimeData*)_Dest, (TimeData*)_First);
                }
                _Dest = (cuMonthlyMWTable*)((byte*)_Dest + 28);
                _First = (cuMonthlyMWTable*)((byte*)_First + 28);
            }
            while (_First != _Last);
        }
        return _Dest;
    }

    /// <summary>
    /// Forwards to fvv with a default tag and the allocator pointer.
    /// </summary>
    internal static unsafe cuMonthlyMWTable* fnl(cuMonthlyMWTable* _First, cuMonthlyMWTable* _Last, cuMonthlyMWTable* _Dest, std.lt* _Al)
    {
        std._Nonscalar_ptr_iterator_tag need = default(std._Nonscalar_ptr_iterator_tag);
        return fvv(_First, _Last, _Dest, (std.lt*)_Al, need);
    }

    /// <summary>
    /// Always returns null.
    /// </summary>
    internal static unsafe cuMonthlyMWTable* fnm(cuMonthlyMWTable* _Ptr)
    {
        return null;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe cuMonthlyMWTable* fno(cuMonthlyMWTable* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe cuMonthlyMWTable* fnq(cuMonthlyMWTable* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same body as ezs for 28-byte records.
    /// </summary>
    internal static unsafe cuMonthlyMWTable* ezy(cuMonthlyMWTable* _First, cuMonthlyMWTable* _Last, cuMonthlyMWTable* _Dest, std._Nonscalar_ptr_iterator_tag __unnamed003)
    {
        if (_First != _Last)
        {
            do
            {
                if (_Dest != _First)
                {
                    ghw((TimeData*)_Dest, (TimeData*)_First);
                }
                _Dest = (cuMonthlyMWTable*)((byte*)_Dest + 28);
                _First = (cuMonthlyMWTable*)((byte*)_First + 28);
            }
            while (_First != _Last);
        }
        return _Dest;
    }

    /// <summary>
    /// Takes the source range as std.gh values and forwards it with a default tag to fwa.
    /// </summary>
    internal static unsafe std.gw* fnr(std.gh _First, std.gh _Last, std.gw* _Dest, std.lv* _Al)
    {
        std._Nonscalar_ptr_iterator_tag need = default(std._Nonscalar_ptr_iterator_tag);
        return fwa(_First, _Last, _Dest, (std.lv*)_Al, need);
    }

    /// <summary>
    /// Tag selector for std.gw ranges.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag fns(std.gw* _First, std.gw* _Last)
    {
        std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
        return result;
    }

    /// <summary>
    /// Copies 28-byte std.gw values by calling drq once per element, with no self-copy check.
    /// Returns _Dest past the last element, or unchanged for an empty range.
    /// </summary>
    internal static unsafe std.gw* fac(std.gw* _First, std.gw* _Last, std.gw* _Dest, std._Nonscalar_ptr_iterator_tag __unnamed003)
    {
        if (_First != _Last)
        {
            do
            {
                // The same fixed 0 and uint.MaxValue arguments are passed to drq as elsewhere in
                // this file.
                drq(_Dest, _First, 0u, uint.MaxValue);
                _Dest = (std.gw*)((byte*)_Dest + 28);
                _First = (std.gw*)((byte*)_First + 28);
            }
            while (_First != _Last);
        }
        return _Dest;
    }

    /// <summary>
    /// Forwards to fwb with a default tag and the allocator pointer.
    /// </summary>
    internal static unsafe std.gw* fnt(std.gw* _First, std.gw* _Last, std.gw* _Dest, std.lv* _Al)
    {
        std._Nonscalar_ptr_iterator_tag need = default(std._Nonscalar_ptr_iterator_tag);
        return fwb(_First, _Last, _Dest, (std.lv*)_Al, need);
    }

    /// <summary>
    /// Always returns null.
    /// </summary>
    internal static unsafe std.gw* fnu(std.gw* _Ptr)
    {
        return null;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe std.gw* fnw(std.gw* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Builds one std.gw at _Ptr from _Val. First it writes 15 at offset 20, 0 at offset 16 and 0
    /// in the first byte, so these fields hold set values before drq runs on the target. The
    /// cleanup matches the other builders: delete is called only if the try block throws.
    /// </summary>
    internal static unsafe void fnx(std.lv* _Al, std.gw* _Ptr, std.gw* _Val)
    {
        std.gw* ptr = _Ptr;
        bool flag = false;
        try
        {
            if (_Ptr != null)
            {
                *(int*)((byte*)_Ptr + 20) = 15;
                *(int*)((byte*)_Ptr + 16) = 0;
                *(sbyte*)_Ptr = 0;
                // drq runs only after the three header writes, so it sees those values rather than
                // whatever the block held before.
                drq(_Ptr, _Val, 0u, uint.MaxValue);
            }
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                delete((void*)ptr, (void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe std.gw* fny(std.gw* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Returns the scalar tag, which routes double ranges to the memmove-based overloads instead of
    /// per-element loops.
    /// </summary>
    internal static unsafe std._Scalar_ptr_iterator_tag fnz(double* _First, double* _Last)
    {
        std._Scalar_ptr_iterator_tag result = default(std._Scalar_ptr_iterator_tag);
        return result;
    }

    /// <summary>
    /// Copies a range of doubles with a single memmove of count × 8 bytes and returns _Dest
    /// advanced by the same amount. memmove handles overlapping source and destination. Example:
    /// four doubles give 32 bytes and a result four doubles past _Dest. An empty range copies 0
    /// bytes and returns _Dest.
    /// </summary>
    internal static unsafe double* fai(double* _First, double* _Last, double* _Dest, std._Scalar_ptr_iterator_tag __unnamed003)
    {
        // The element difference times 8 gives the byte count, which is cast through int to uint
        // for memmove's size argument.
        uint num = (uint)(int)((_Last - _First) * 8);
        memmove((void*)_Dest, (void*)_First, num);
        // The offset is added in bytes, which gives the same address as stepping count doubles
        // forward.
        return (double*)((byte*)_Dest + (int)num);
    }

    /// <summary>
    /// Computes the same byte count as fai but uses memmove's return value, which is its
    /// destination argument, as the base of the result. The allocator pointer is not read.
    /// </summary>
    internal static unsafe double* foa(double* _First, double* _Last, double* _Dest, std.lx* _Al)
    {
        uint num = (uint)(int)((_Last - _First) * 8);
        return (double*)((byte*)memmove((void*)_Dest, (void*)_First, num) + (int)num);
    }

    /// <summary>
    /// Always returns null.
    /// </summary>
    internal static unsafe double* fob(double* _Ptr)
    {
        return null;
    }

    /// <summary>
    /// Writes 0.0 into _Count consecutive doubles starting at _First. Only _First and _Count are
    /// read. A zero count writes nothing.
    /// </summary>
    internal static unsafe void foc(double* _First, uint _Count, double* __unnamed002, std.lx* __unnamed003, double* __unnamed004, std._Scalar_ptr_iterator_tag __unnamed005)
    {
        double* ptr = _First;
        for (uint num = _Count; 0 < num; num--)
        {
            *ptr = 0.0;
            // 8 / sizeof(double) is 1, so each step moves forward exactly one double.
            ptr += 8 / unchecked(sizeof(double));
        }
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe double* fod(double* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores *_Val into *_Ptr when _Ptr is non-null. It uses the same flag-and-finally cleanup as
    /// the record builders.
    /// </summary>
    internal static unsafe void foe(std.lx* _Al, double* _Ptr, double* _Val)
    {
        double* ptr = _Ptr;
        bool flag = false;
        try
        {
            if (_Ptr != null)
            {
                *_Ptr = *_Val;
            }
            // Reached after the store, so the finally block does not call delete.
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                // Both arguments are the same address here.
                delete((void*)ptr, (void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe double* fof(double* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same body as fai: one memmove of count × 8 bytes, returning _Dest advanced by that many
    /// bytes.
    /// </summary>
    internal static unsafe double* fap(double* _First, double* _Last, double* _Dest, std._Scalar_ptr_iterator_tag __unnamed003)
    {
        uint num = (uint)(int)((_Last - _First) * 8);
        memmove((void*)_Dest, (void*)_First, num);
        return (double*)((byte*)_Dest + (int)num);
    }
}
