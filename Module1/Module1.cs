/*
 * Static helpers that work on native records through raw pointers and fixed byte offsets. Most of
 * them copy every field of one record into another and return the destination; most of these
 * return early when source and destination are the same address, and they hand embedded blocks to
 * helpers such as drq, dgy and ghw. Others empty a text field's buffer, fill a record with
 * starting values, derive counts from begin and end addresses, or walk arrays of 28-byte entries.
 * The well-table lookups dai and daj combine up to three items, fetched through gim or gis, into
 * one value. Pointers inside these records are held in 32-bit int fields, so every stored address
 * goes through an int cast.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1 {
    /// <summary>
    /// Passes the record to ink through the std.exception pointer type; cve and cvg do the same for
    /// their own types.
    /// </summary>
    internal unsafe static void cuy(std.runtime_error* b) {
        ink((std.exception*)b);
    }

    internal unsafe static void cuz(std.locale.facet* b) {
        ijg(b);
    }

    [SpecialName]
    internal unsafe static std.locale* cva(std.locale* b, std.locale* _Right) {
        // The first 4-byte field of _Right is stored into b before ijz is called with it, and the
        // returned pointer is b itself.
        int localeImpl = *(int*)_Right;
        *(int*)b = localeImpl;
        ijz(localeImpl);
        return b;
    }

    internal unsafe static void cve(std.system_error* b) {
        ink((std.exception*)b);
    }

    internal unsafe static void cvg(std.ios_base.failure* b) {
        ink((std.exception*)b);
    }

    /// <summary>
    /// Calls ikj with value 8192 and mask 12288, then returns the pointer it received; 8192 lies
    /// inside the mask, since 8192 &amp; 12288 == 8192.
    /// </summary>
    internal unsafe static std.ios_base* cvj(std.ios_base* _Iosbase) {
        ikj(_Iosbase, 8192, 12288);
        return _Iosbase;
    }

    /// <summary>
    /// cvk and cvl share mask 448 and differ only in value, 64 here and 128 in cvl; both values lie
    /// within the mask.
    /// </summary>
    internal unsafe static std.ios_base* cvk(std.ios_base* _Iosbase) {
        ikj(_Iosbase, 64, 448);
        return _Iosbase;
    }

    internal unsafe static std.ios_base* cvl(std.ios_base* _Iosbase) {
        ikj(_Iosbase, 128, 448);
        return _Iosbase;
    }

    /// <summary>
    /// iyear is reinterpreted as unsigned before it reaches dhi, so a negative year such as -1
    /// arrives as 4294967295 rather than being rejected here.
    /// </summary>
    internal unsafe static YearlyData* cvn(ItemData* b, int iyear) {
        return dhi((std.iv*)b, (uint)iyear);
    }

    /// <summary>
    /// Reads the 4-byte integer at byte offset 16 of the record.
    /// </summary>
    internal unsafe static int cvo(ItemData* b) {
        return *(int*)((long)b + 16L);
    }

    /// <summary>
    /// Empties the text field at the start of the record. Offset 0 holds the characters inline, or
    /// a pointer to a separate buffer once the capacity at offset 20 is 16 or more, and offset 16
    /// holds the length. Afterwards capacity 15, length 0 and a zero first byte leave an empty
    /// inline buffer.
    /// </summary>
    internal unsafe static void cvp(GenericError* b) {
        int* capacity = (int*)((long)b + 20L);
        // Only a capacity of 16 or more means a separate buffer exists, so smaller capacities
        // release nothing.
        if (16u <= (uint)(*capacity)) {
            delete((void*)(*(int*)b));
        }
        *capacity = 15;
        *(int*)((long)b + 16L) = 0;
        *(sbyte*)b = 0;
    }

    internal unsafe static cuAcreageTableFields* cwd(cuAcreageTableFields* b, cuAcreageTableFields* c) {
        // Copying a record onto itself returns at once, without touching any field.
        if (b == c) {
            return b;
        }
        *(int*)b = *(int*)c;
        *(int*)((long)b + 4L) = *(int*)((long)c + 4L);
        *(byte*)((long)b + 56L) = *(byte*)((long)c + 56L);
        *(byte*)((long)b + 57L) = *(byte*)((long)c + 57L);
        // The block at offset 60 is copied through dgy, not by value.
        dgy((std.it*)((long)b + 60L), (std.it*)((long)c + 60L));
        WaterUptakeData* uptake = (WaterUptakeData*)((long)b + 80L);
        WaterUptakeData* sourceUptake = (WaterUptakeData*)((long)c + 80L);
        // The nested block at offset 80 gets its own address check. Its TimeData part then goes to
        // ghw, and its double at +32 and int at +40 are copied directly.
        if (uptake != sourceUptake) {
            ghw((TimeData*)uptake, (TimeData*)sourceUptake);
            *(double*)((long)uptake + 32L) = *(double*)((long)sourceUptake + 32L);
            *(int*)((long)uptake + 40L) = *(int*)((long)sourceUptake + 40L);
        }
        float* target = (float*)((long)b + 8L);
        float* source = (float*)((long)c + 8L);
        // Twelve floats starting at offset 8 span bytes 8 through 55, ending just before the
        // single bytes at 56 and 57.
        for (int i = 0; i < 12; i++) {
            target[i] = source[i];
        }
        return b;
    }

    /// <summary>
    /// Runs cwh on the record, then releases its memory only when bit 0 of c is set. For example, c
    /// = 1 or 3 frees it, while c = 0 or 2 does not. The pointer is returned either way, so after a
    /// freeing call the caller must not use it.
    /// </summary>
    internal unsafe static void* cwg(UserETData* b, uint c) {
        cwh(b);
        if ((c & 1u) != 0) {
            delete((void*)b);
        }
        return (void*)b;
    }

    /// <summary>
    /// Copies plain scalars at offsets 28 to 48 and at 68. Four text fields at 0, 72, 100 and 128,
    /// each 28 bytes apart, go through drq with start 0 and count uint.MaxValue. The object pointer
    /// at 156 follows, and the block at 52 goes last through dhm.
    /// </summary>
    internal unsafe static cuAcreageTable* cwi(cuAcreageTable* b, cuAcreageTable* c) {
        if (b == c) {
            return b;
        }
        *(int*)((long)b + 28L) = *(int*)((long)c + 28L);
        *(float*)((long)b + 32L) = *(float*)((long)c + 32L);
        *(float*)((long)b + 36L) = *(float*)((long)c + 36L);
        *(float*)((long)b + 40L) = *(float*)((long)c + 40L);
        *(int*)((long)b + 44L) = *(int*)((long)c + 44L);
        *(float*)((long)b + 48L) = *(float*)((long)c + 48L);
        drq((std.gw*)b, (std.gw*)c, 0u, uint.MaxValue);
        *(int*)((long)b + 68L) = *(int*)((long)c + 68L);
        drq((std.gw*)((long)b + 72L), (std.gw*)((long)c + 72L), 0u, uint.MaxValue);
        drq((std.gw*)((long)b + 100L), (std.gw*)((long)c + 100L), 0u, uint.MaxValue);
        drq((std.gw*)((long)b + 128L), (std.gw*)((long)c + 128L), 0u, uint.MaxValue);
        // Slot 156 holds a pointer to a 28-byte object. When the source has one, the destination
        // gets its own object, created on demand, and the contents are copied into it; the pointer
        // is not shared. When the source slot is 0, the destination slot is set to 0.
        if (*(int*)((long)c + 156L) != 0) {
            if (*(int*)((long)b + 156L) == 0) {
                // The 28 bytes are allocated first and dfp builds the object in them. If dfp
                // throws, the finally block sees constructed still false and frees the raw memory.
                // If @new returns null, created is null and slot 156 stays 0.
                UserETData* memory = (UserETData*)@new(28u);
                bool constructed = false;
                UserETData* created;
                try
                {
                    created = (memory != null) ? dfp(memory) : null;
                    constructed = true;
                }
                finally
                {
                    if (!constructed) {
                        delete((void*)memory);
                    }
                }
                *(int*)((long)b + 156L) = (int)created;
            }
            UserETData* sourceET = (UserETData*)(*(int*)((long)c + 156L));
            UserETData* targetET = (UserETData*)(*(int*)((long)b + 156L));
            // When both slots already point at the same object, the copy through ghw is skipped.
            if (targetET != sourceET) {
                ghw((TimeData*)targetET, (TimeData*)sourceET);
            }
        } else {
            *(int*)((long)b + 156L) = 0;
        }
        dhm((std.ix*)((long)b + 52L), (std.ix*)((long)c + 52L));
        return b;
    }

    /// <summary>
    /// Copies three ints, then the text field at 12 through drq, then by value the ints at 40 to
    /// 60, the floats at 64 to 80 and the ints at 84 to 96.
    /// </summary>
    internal unsafe static cuCropTableFields* cww(cuCropTableFields* b, cuCropTableFields* c) {
        if (b == c) {
            return b;
        }
        *(int*)b = *(int*)c;
        *(int*)((long)b + 4L) = *(int*)((long)c + 4L);
        *(int*)((long)b + 8L) = *(int*)((long)c + 8L);
        drq((std.gw*)((long)b + 12L), (std.gw*)((long)c + 12L), 0u, uint.MaxValue);
        *(int*)((long)b + 40L) = *(int*)((long)c + 40L);
        *(int*)((long)b + 44L) = *(int*)((long)c + 44L);
        *(int*)((long)b + 48L) = *(int*)((long)c + 48L);
        *(int*)((long)b + 52L) = *(int*)((long)c + 52L);
        *(int*)((long)b + 56L) = *(int*)((long)c + 56L);
        *(int*)((long)b + 60L) = *(int*)((long)c + 60L);
        *(float*)((long)b + 64L) = *(float*)((long)c + 64L);
        *(float*)((long)b + 68L) = *(float*)((long)c + 68L);
        *(float*)((long)b + 72L) = *(float*)((long)c + 72L);
        *(float*)((long)b + 76L) = *(float*)((long)c + 76L);
        *(float*)((long)b + 80L) = *(float*)((long)c + 80L);
        *(int*)((long)b + 84L) = *(int*)((long)c + 84L);
        *(int*)((long)b + 88L) = *(int*)((long)c + 88L);
        *(int*)((long)b + 92L) = *(int*)((long)c + 92L);
        *(int*)((long)b + 96L) = *(int*)((long)c + 96L);
        return b;
    }

    /// <summary>
    /// Returns 1 when dgo reports a negative result, else 0. dgo is given the whole of b's text
    /// field at offset 12 (from position 0 for its stored length) together with c's characters and
    /// length. cwy runs the same call but returns 1 on a zero result.
    /// </summary>
    internal unsafe static int cwx(cuCropTableFields* b, cuCropTableFields* c) {
        std.gw* other = (std.gw*)((long)c + 12L);
        std.gw* self = (std.gw*)((long)b + 12L);
        uint otherLength = (uint)(*(int*)((long)other + 16L));
        // The character pointer is read from offset 0 when c's capacity at offset 20 is 16 or
        // more; otherwise it points at the inline bytes of the field itself. The length comes from
        // offset 16.
        sbyte* otherChars = (16u <= (uint)(*(int*)((long)other + 20L))) ? (sbyte*)(*(int*)other) : (sbyte*)other;
        return (dgo(self, 0u, (uint)(*(int*)((long)self + 16L)), otherChars, otherLength) < 0) ? 1 : 0;
    }

    internal unsafe static int cwy(cuCropTableFields* b, cuCropTableFields* c) {
        std.gw* other = (std.gw*)((long)c + 12L);
        std.gw* self = (std.gw*)((long)b + 12L);
        uint otherLength = (uint)(*(int*)((long)other + 16L));
        sbyte* otherChars = (16u <= (uint)(*(int*)((long)other + 20L))) ? (sbyte*)(*(int*)other) : (sbyte*)other;
        return (dgo(self, 0u, (uint)(*(int*)((long)self + 16L)), otherChars, otherLength) == 0) ? 1 : 0;
    }

    /// <summary>
    /// Copies the int at 0, the text field at 4 through drq and the float at 32; that text field
    /// spans offsets 4 to 31.
    /// </summary>
    internal unsafe static cuSoilTableFields* cxa(cuSoilTableFields* b, cuSoilTableFields* c) {
        if (b == c) {
            return b;
        }
        *(int*)b = *(int*)c;
        drq((std.gw*)((long)b + 4L), (std.gw*)((long)c + 4L), 0u, uint.MaxValue);
        *(float*)((long)b + 32L) = *(float*)((long)c + 32L);
        return b;
    }

    /// <summary>
    /// The counts at 32 and 36 are copied as stored, not recomputed; cxx is what derives them from
    /// the blocks at 0 and 16.
    /// </summary>
    internal unsafe static cuCropSoilTable* cxc(cuCropSoilTable* b, cuCropSoilTable* c) {
        if (b == c) {
            return b;
        }
        *(int*)((long)b + 32L) = *(int*)((long)c + 32L);
        *(int*)((long)b + 36L) = *(int*)((long)c + 36L);
        // The block at 0 goes to dht and the block at 16 to did.
        dht((std.iy*)b, (std.iy*)c);
        did((std.iz*)((long)b + 16L), (std.iz*)((long)c + 16L));
        return b;
    }

    /// <summary>
    /// Empties the text field at offset 12 the same way cvp does at offset 0; cxs does the same for
    /// offset 4 of a soil record.
    /// </summary>
    internal unsafe static void cxo(cuCropTableFields* b) {
        std.gw* name = (std.gw*)((long)b + 12L);
        if (16u <= (uint)(*(int*)((long)name + 20L))) {
            delete((void*)(*(int*)name));
        }
        *(int*)((long)name + 20L) = 15;
        *(int*)((long)name + 16L) = 0;
        *(sbyte*)name = 0;
    }

    internal unsafe static void cxs(cuSoilTableFields* b) {
        std.gw* name = (std.gw*)((long)b + 4L);
        if (16u <= (uint)(*(int*)((long)name + 20L))) {
            delete((void*)(*(int*)name));
        }
        *(int*)((long)name + 20L) = 15;
        *(int*)((long)name + 16L) = 0;
        *(sbyte*)name = 0;
    }

    /// <summary>
    /// Derives two counts from address pairs: (end at 4 minus begin at 0) / 100 + 1 goes into
    /// offset 32, and (end at 20 minus begin at 16) / 36 + 1 into offset 36. For example, begin
    /// 1000 and end 1400 give 400 / 100 + 1 = 5, and begin 2000 and end 2072 give 72 / 36 + 1 = 3.
    /// Equal begin and end give 1, not 0.
    /// </summary>
    internal unsafe static void cxx(cuCropSoilTable* b) {
        *(int*)((long)b + 32L) = (*(int*)((long)b + 4L) - *(int*)b) / 100 + 1;
        *(int*)((long)b + 36L) = (*(int*)((long)b + 20L) - *(int*)((long)b + 16L)) / 36 + 1;
    }

    /// <summary>
    /// Sets the three 4-byte fields at 0, 4 and 8 to zero and returns the record.
    /// </summary>
    internal unsafe static cuBasinAcreageTable* cxy(cuBasinAcreageTable* b) {
        *(int*)b = 0;
        *(int*)((long)b + 4L) = 0;
        *(int*)((long)b + 8L) = 0;
        return b;
    }

    /// <summary>
    /// After the self check, the whole record is copied through din.
    /// </summary>
    internal unsafe static cuBasinAcreageTable* cxz(cuBasinAcreageTable* b, cuBasinAcreageTable* c) {
        if (b == c) {
            return b;
        }
        din((std.jb*)b, (std.jb*)c);
        return b;
    }

    /// <summary>
    /// Treats the int at offset 0 as a base address and adds ibasin * 160 to reach the entry passed
    /// to cwn. For example, basin 2 with base 5000 gives 5320. ibasin is used exactly as given.
    /// </summary>
    internal unsafe static int cya(cuBasinAcreageTable* b, int ibasin, int nyears, int cropno, int soilno, double appEff, [MarshalAs(UnmanagedType.U1)] bool hasSprayLoss, [MarshalAs(UnmanagedType.U1)] bool isFlood) {
        return cwn(ibasin * 160 + *(int*)b, nyears, cropno, soilno, appEff, hasSprayLoss, isFlood);
    }

    /// <summary>
    /// Uses the same 160-bytes-per-basin addressing as cya and forwards to cwo.
    /// </summary>
    internal unsafe static int cyb(cuBasinAcreageTable* b, int ibasin, int cropno, double appeff) {
        return cwo(ibasin * 160 + *(int*)b, cropno, appeff);
    }

    /// <summary>
    /// Zeroes all eight 4-byte fields, bytes 0 through 31.
    /// </summary>
    internal unsafe static cuFDField* cyc(cuFDField* b) {
        *(int*)b = 0;
        *(int*)((long)b + 4L) = 0;
        *(int*)((long)b + 8L) = 0;
        *(int*)((long)b + 12L) = 0;
        *(int*)((long)b + 16L) = 0;
        *(int*)((long)b + 20L) = 0;
        *(int*)((long)b + 24L) = 0;
        *(int*)((long)b + 28L) = 0;
        return b;
    }

    /// <summary>
    /// Copies the eight fields with no address check. Since these are plain value copies, copying a
    /// record onto itself changes nothing.
    /// </summary>
    [SpecialName]
    internal unsafe static cuFDField* cyc(cuFDField* b, cuFDField* c) {
        *(int*)b = *(int*)c;
        *(int*)((long)b + 4L) = *(int*)((long)c + 4L);
        *(int*)((long)b + 8L) = *(int*)((long)c + 8L);
        *(int*)((long)b + 12L) = *(int*)((long)c + 12L);
        *(int*)((long)b + 16L) = *(int*)((long)c + 16L);
        *(int*)((long)b + 20L) = *(int*)((long)c + 20L);
        *(int*)((long)b + 24L) = *(int*)((long)c + 24L);
        *(int*)((long)b + 28L) = *(int*)((long)c + 28L);
        return b;
    }

    /// <summary>
    /// Same eight-field copy as the overload above, but it returns early when both pointers match.
    /// </summary>
    internal unsafe static cuFDField* cyd(cuFDField* b, cuFDField* c) {
        if (b == c) {
            return b;
        }
        *(int*)b = *(int*)c;
        *(int*)((long)b + 4L) = *(int*)((long)c + 4L);
        *(int*)((long)b + 8L) = *(int*)((long)c + 8L);
        *(int*)((long)b + 12L) = *(int*)((long)c + 12L);
        *(int*)((long)b + 16L) = *(int*)((long)c + 16L);
        *(int*)((long)b + 20L) = *(int*)((long)c + 20L);
        *(int*)((long)b + 24L) = *(int*)((long)c + 24L);
        *(int*)((long)b + 28L) = *(int*)((long)c + 28L);
        return b;
    }

    /// <summary>
    /// Copies the floats at 28 to 44, the text fields at 0 and 116 through drq, and the ints at 96
    /// to 112. The blocks at 48 and 64 go through dgy, and the block at 80 through diy.
    /// </summary>
    internal unsafe static cuWSTableFields* cyf(cuWSTableFields* b, cuWSTableFields* c) {
        if (b == c) {
            return b;
        }
        *(float*)((long)b + 28L) = *(float*)((long)c + 28L);
        *(float*)((long)b + 32L) = *(float*)((long)c + 32L);
        *(float*)((long)b + 36L) = *(float*)((long)c + 36L);
        *(float*)((long)b + 40L) = *(float*)((long)c + 40L);
        *(float*)((long)b + 44L) = *(float*)((long)c + 44L);
        drq((std.gw*)b, (std.gw*)c, 0u, uint.MaxValue);
        *(int*)((long)b + 96L) = *(int*)((long)c + 96L);
        *(int*)((long)b + 100L) = *(int*)((long)c + 100L);
        *(int*)((long)b + 104L) = *(int*)((long)c + 104L);
        *(int*)((long)b + 108L) = *(int*)((long)c + 108L);
        dgy((std.it*)((long)b + 48L), (std.it*)((long)c + 48L));
        dgy((std.it*)((long)b + 64L), (std.it*)((long)c + 64L));
        diy((std.jc*)((long)b + 80L), (std.jc*)((long)c + 80L));
        *(int*)((long)b + 112L) = *(int*)((long)c + 112L);
        drq((std.gw*)((long)b + 116L), (std.gw*)((long)c + 116L), 0u, uint.MaxValue);
        return b;
    }

    /// <summary>
    /// Copies the whole record through ghw; cyl below does the same for the monthly table.
    /// </summary>
    internal unsafe static cuDailyMWTable* cyj(cuDailyMWTable* b, cuDailyMWTable* c) {
        if (b == c) {
            return b;
        }
        ghw((TimeData*)b, (TimeData*)c);
        return b;
    }

    internal unsafe static cuMonthlyMWTable* cyl(cuMonthlyMWTable* b, cuMonthlyMWTable* c) {
        if (b == c) {
            return b;
        }
        ghw((TimeData*)b, (TimeData*)c);
        return b;
    }

    /// <summary>
    /// Copies the int at 0, the three blocks at 4, 20 and 36 through dji, djr and dka, and the
    /// double at 56.
    /// </summary>
    internal unsafe static cuWeatherStationData* cyn(cuWeatherStationData* b, cuWeatherStationData* rhs) {
        if (b == rhs) {
            return b;
        }
        *(int*)b = *(int*)rhs;
        dji((std.je*)((long)b + 4L), (std.je*)((long)rhs + 4L));
        djr((std.jg*)((long)b + 20L), (std.jg*)((long)rhs + 20L));
        dka((std.ji*)((long)b + 36L), (std.ji*)((long)rhs + 36L));
        *(double*)((long)b + 56L) = *(double*)((long)rhs + 56L);
        return b;
    }

    /// <summary>
    /// Partial copy with no self check: only the int at 0 and the block at 4 are copied. Unlike the
    /// full copy in cyn, the blocks at 20 and 36 and the double at 56 keep their old values.
    /// </summary>
    internal unsafe static void cyu(cuWeatherStationData* b, cuWeatherStationData* rhs) {
        *(int*)b = *(int*)rhs;
        dji((std.je*)((long)b + 4L), (std.je*)((long)rhs + 4L));
    }

    /// <summary>
    /// Runs dpt and then iku on the same block at offset 88, in that order.
    /// </summary>
    internal unsafe static void czh(std.hn* b) {
        std.hn* list = (std.hn*)((long)b + 88L);
        dpt(list);
        iku((std.ij*)list);
    }

    /// <summary>
    /// Calls gip with newClobberSetting on each 28-byte entry of two arrays. Each array is
    /// described by a begin and an end address, at offsets 20/24 and 36/40.
    /// </summary>
    internal unsafe static void czo(cuWeatherStationData* b, [MarshalAs(UnmanagedType.U1)] bool newClobberSetting) {
        int precIndex = 0;
        int precOffset = 0;
        // The count is the byte span divided by 28. A span of 84 gives 3 entries, visited at
        // offsets 0, 28 and 56 from the begin address; equal addresses visit none.
        while ((uint)precIndex < (uint)((*(int*)((long)b + 24L) - *(int*)((long)b + 20L)) / 28)) {
            gip(precOffset + *(int*)((long)b + 20L), newClobberSetting);
            precIndex++;
            precOffset += 28;
        }
        int etIndex = 0;
        int etOffset = 0;
        // The second array uses the same 28-byte stride, with its begin at offset 36 and its end
        // at 40.
        while ((uint)etIndex < (uint)((*(int*)((long)b + 40L) - *(int*)((long)b + 36L)) / 28)) {
            gip(*(int*)((long)b + 36L) + etOffset, newClobberSetting);
            etIndex++;
            etOffset += 28;
        }
    }

    /// <summary>
    /// Copies the fields from offset 28 onward first: the text field at 28, the scalars at 56 to 92
    /// and 112, and the blocks at 64, 96, 120 and 136. The leading TimeData part at 0 is copied
    /// last through ghw.
    /// </summary>
    internal unsafe static cuDitchData* czt(cuDitchData* b, cuDitchData* c) {
        if (b == c) {
            return b;
        }
        drq((std.gw*)((long)b + 28L), (std.gw*)((long)c + 28L), 0u, uint.MaxValue);
        *(float*)((long)b + 60L) = *(float*)((long)c + 60L);
        dgy((std.it*)((long)b + 64L), (std.it*)((long)c + 64L));
        *(float*)((long)b + 80L) = *(float*)((long)c + 80L);
        *(int*)((long)b + 84L) = *(int*)((long)c + 84L);
        *(int*)((long)b + 88L) = *(int*)((long)c + 88L);
        *(int*)((long)b + 92L) = *(int*)((long)c + 92L);
        *(int*)((long)b + 56L) = *(int*)((long)c + 56L);
        *(double*)((long)b + 112L) = *(double*)((long)c + 112L);
        dkk((std.jk*)((long)b + 96L), (std.jk*)((long)c + 96L));
        dks((std.jl*)((long)b + 120L), (std.jl*)((long)c + 120L));
        dks((std.jl*)((long)b + 136L), (std.jl*)((long)c + 136L));
        ghw((TimeData*)b, (TimeData*)c);
        return b;
    }

    /// <summary>
    /// Returns 1 when dgo gives a negative result for b's text field at 28 against c's. The first
    /// dgo call's result is not used; only the second call decides.
    /// </summary>
    internal unsafe static int czu(cuDitchData* b, cuDitchData* c) {
        cuDitchData* other = (cuDitchData*)((long)c + 28L);
        cuDitchData* self = (cuDitchData*)((long)b + 28L);
        uint otherLength = (uint)(*(int*)((long)other + 16L));
        sbyte* otherChars = (16u <= (uint)(*(int*)((long)other + 20L))) ? (sbyte*)(*(int*)other) : (sbyte*)other;
        dgo((std.gw*)self, 0u, (uint)(*(int*)((long)self + 16L)), otherChars, otherLength);
        otherLength = (uint)(*(int*)((long)other + 16L));
        otherChars = (16u <= (uint)(*(int*)((long)other + 20L))) ? (sbyte*)(*(int*)other) : (sbyte*)other;
        return (dgo((std.gw*)self, 0u, (uint)(*(int*)((long)self + 16L)), otherChars, otherLength) < 0) ? 1 : 0;
    }

    /// <summary>
    /// Passes nyears and 1 to dha for the block at 64 and to dkv for the blocks at 120 and 136. It
    /// then calls gir for years beginYear through beginYear + nyears - 1. For beginYear 10 and
    /// nyears 5 the range is 10 to 14, while nyears 0 gives an end one before the start.
    /// </summary>
    internal unsafe static void czv(cuDitchData* b, int nyears, int beginYear, ItemData.ForecastEnum forecast_mode, std.hi* yearList) {
        dha((std.it*)((long)b + 64L), (uint)nyears, 1f);
        dkv((std.jl*)((long)b + 120L), (uint)nyears, 1.0);
        dkv((std.jl*)((long)b + 136L), (uint)nyears, 1.0);
        gir((TimeData*)b, beginYear, beginYear + nyears - 1, forecast_mode, yearList, 0, -1);
    }

    /// <summary>
    /// Copies the int at 28, the byte at 32 and the block at 36 through dld; the first 28 bytes are
    /// left as they are.
    /// </summary>
    internal unsafe static cuWaterSupplyData* czx(cuWaterSupplyData* b, cuWaterSupplyData* c) {
        if (b == c) {
            return b;
        }
        *(int*)((long)b + 28L) = *(int*)((long)c + 28L);
        *(byte*)((long)b + 32L) = *(byte*)((long)c + 32L);
        dld((std.jm*)((long)b + 36L), (std.jm*)((long)c + 36L));
        return b;
    }

    /// <summary>
    /// Zeroes all five fields: the floats at 0, 4, 12 and 16 and the int at 8.
    /// </summary>
    internal unsafe static cuKcTableFields* czz(cuKcTableFields* b) {
        *(float*)b = 0f;
        *(float*)((long)b + 4L) = 0f;
        *(int*)((long)b + 8L) = 0;
        *(float*)((long)b + 12L) = 0f;
        *(float*)((long)b + 16L) = 0f;
        return b;
    }

    [SpecialName]
    internal unsafe static cuKcTableFields* czz(cuKcTableFields* b, cuKcTableFields* c) {
        *(float*)b = *(float*)c;
        *(float*)((long)b + 4L) = *(float*)((long)c + 4L);
        *(int*)((long)b + 8L) = *(int*)((long)c + 8L);
        *(float*)((long)b + 12L) = *(float*)((long)c + 12L);
        *(float*)((long)b + 16L) = *(float*)((long)c + 16L);
        return b;
    }

    /// <summary>
    /// Same five-field copy as the overload above, but it returns early when both pointers match.
    /// </summary>
    internal unsafe static cuKcTableFields* daa(cuKcTableFields* b, cuKcTableFields* c) {
        if (b == c) {
            return b;
        }
        *(float*)b = *(float*)c;
        *(float*)((long)b + 4L) = *(float*)((long)c + 4L);
        *(int*)((long)b + 8L) = *(int*)((long)c + 8L);
        *(float*)((long)b + 12L) = *(float*)((long)c + 12L);
        *(float*)((long)b + 16L) = *(float*)((long)c + 16L);
        return b;
    }

    /// <summary>
    /// Puts the starting values 50, 44 and 86 into the three ints at 0, 4 and 8, and zeroes all
    /// seven doubles from 16 to 64. Bytes 12 to 15 are not written, since the doubles start at 16.
    /// </summary>
    internal unsafe static cuGDDTableFields* dab(cuGDDTableFields* b) {
        *(int*)b = 50;
        *(int*)((long)b + 4L) = 44;
        *(int*)((long)b + 8L) = 86;
        *(double*)((long)b + 16L) = 0.0;
        *(double*)((long)b + 24L) = 0.0;
        *(double*)((long)b + 32L) = 0.0;
        *(double*)((long)b + 40L) = 0.0;
        *(double*)((long)b + 48L) = 0.0;
        *(double*)((long)b + 56L) = 0.0;
        *(double*)((long)b + 64L) = 0.0;
        return b;
    }

    [SpecialName]
    internal unsafe static cuGDDTableFields* dab(cuGDDTableFields* b, cuGDDTableFields* c) {
        *(int*)b = *(int*)c;
        *(int*)((long)b + 4L) = *(int*)((long)c + 4L);
        *(int*)((long)b + 8L) = *(int*)((long)c + 8L);
        *(double*)((long)b + 16L) = *(double*)((long)c + 16L);
        *(double*)((long)b + 24L) = *(double*)((long)c + 24L);
        *(double*)((long)b + 32L) = *(double*)((long)c + 32L);
        *(double*)((long)b + 40L) = *(double*)((long)c + 40L);
        *(double*)((long)b + 48L) = *(double*)((long)c + 48L);
        *(double*)((long)b + 56L) = *(double*)((long)c + 56L);
        *(double*)((long)b + 64L) = *(double*)((long)c + 64L);
        return b;
    }

    /// <summary>
    /// Copies the three ints and the seven doubles. The record spans 72 bytes, which is why dae
    /// places copies of it at offsets 32 and 104.
    /// </summary>
    internal unsafe static cuGDDTableFields* dac(cuGDDTableFields* b, cuGDDTableFields* c) {
        if (b == c) {
            return b;
        }
        *(int*)b = *(int*)c;
        *(int*)((long)b + 8L) = *(int*)((long)c + 8L);
        *(int*)((long)b + 4L) = *(int*)((long)c + 4L);
        *(double*)((long)b + 16L) = *(double*)((long)c + 16L);
        *(double*)((long)b + 24L) = *(double*)((long)c + 24L);
        *(double*)((long)b + 32L) = *(double*)((long)c + 32L);
        *(double*)((long)b + 40L) = *(double*)((long)c + 40L);
        *(double*)((long)b + 48L) = *(double*)((long)c + 48L);
        *(double*)((long)b + 56L) = *(double*)((long)c + 56L);
        *(double*)((long)b + 64L) = *(double*)((long)c + 64L);
        return b;
    }

    /// <summary>
    /// The offsets fit together: the two 72-byte records at 32 and 104 end at 176, where the twelve
    /// floats fill bytes 176 through 223.
    /// </summary>
    internal unsafe static cuKcTable* dae(cuKcTable* b, cuKcTable* c) {
        if (b == c) {
            return b;
        }
        *(int*)b = *(int*)c;
        *(int*)((long)b + 4L) = *(int*)((long)c + 4L);
        *(int*)((long)b + 8L) = *(int*)((long)c + 8L);
        dlj((std.jn*)((long)b + 12L), (std.jn*)((long)c + 12L));
        *(byte*)((long)b + 28L) = *(byte*)((long)c + 28L);
        dac((cuGDDTableFields*)((long)b + 32L), (cuGDDTableFields*)((long)c + 32L));
        dac((cuGDDTableFields*)((long)b + 104L), (cuGDDTableFields*)((long)c + 104L));
        float* target = (float*)((long)b + 176L);
        float* source = (float*)((long)c + 176L);
        for (int i = 0; i < 12; i++) {
            target[i] = source[i];
        }
        return b;
    }

    /// <summary>
    /// Copies the text field at 28 and the scalars from 56 to 144 by value, including the int at
    /// 120 that dai and daj test. The block at 124 goes through dgy, and the TimeData part at 0
    /// goes last through ghw.
    /// </summary>
    internal unsafe static cuWellTable* dah(cuWellTable* b, cuWellTable* c) {
        if (b == c) {
            return b;
        }
        drq((std.gw*)((long)b + 28L), (std.gw*)((long)c + 28L), 0u, uint.MaxValue);
        *(int*)((long)b + 56L) = *(int*)((long)c + 56L);
        *(double*)((long)b + 104L) = *(double*)((long)c + 104L);
        *(float*)((long)b + 60L) = *(float*)((long)c + 60L);
        *(float*)((long)b + 64L) = *(float*)((long)c + 64L);
        *(float*)((long)b + 68L) = *(float*)((long)c + 68L);
        *(float*)((long)b + 72L) = *(float*)((long)c + 72L);
        *(int*)((long)b + 76L) = *(int*)((long)c + 76L);
        *(int*)((long)b + 112L) = *(int*)((long)c + 112L);
        *(byte*)((long)b + 116L) = *(byte*)((long)c + 116L);
        *(int*)((long)b + 120L) = *(int*)((long)c + 120L);
        dgy((std.it*)((long)b + 124L), (std.it*)((long)c + 124L));
        *(float*)((long)b + 80L) = *(float*)((long)c + 80L);
        *(float*)((long)b + 84L) = *(float*)((long)c + 84L);
        *(float*)((long)b + 88L) = *(float*)((long)c + 88L);
        *(float*)((long)b + 92L) = *(float*)((long)c + 92L);
        *(float*)((long)b + 96L) = *(float*)((long)c + 96L);
        *(int*)((long)b + 144L) = *(int*)((long)c + 144L);
        *(float*)((long)b + 140L) = *(float*)((long)c + 140L);
        ghw((TimeData*)b, (TimeData*)c);
        return b;
    }

    /// <summary>
    /// Items 5 and below come straight from gim, and any item above 5 is built as factor * rate *
    /// share. Rate comes from item 0, or item 3 for items 8 and 9. Share comes from item 2 only for
    /// items 6 and 8, and is 1 otherwise.
    /// </summary>
    internal unsafe static double dai(cuWellTable* b, int whichitem, int year, int period) {
        if (whichitem > 5) {
            int rateItem = 0;
            int factorItem = 1;
            if (whichitem == 8 || whichitem == 9) {
                rateItem = 3;
                factorItem = 4;
            }
            double rate = gim((TimeData*)b, rateItem, year, period);
            double factor = 1.0;
            // When the int at 120 is 0, rate is multiplied by 1.9835 and factor comes from item 1
            // (item 4 for items 8 and 9); otherwise factor stays 1. For example, for item 8 with
            // that int 0, rate 10 becomes 19.835, and with factor 0.5 and share 0.4 the result is
            // 3.967.
            if (*(int*)((long)b + 120L) == 0) {
                rate *= 1.9835;
                factor = gim((TimeData*)b, factorItem, year, period);
            }
            double share = 1.0;
            if (whichitem == 6 || whichitem == 8) {
                share = gim((TimeData*)b, 2, year, period);
            }
            return factor * rate * share;
        }
        return gim((TimeData*)b, whichitem, year, period);
    }

    /// <summary>
    /// Same combination as dai, but the values come from gis, using the year type, the time mode
    /// and a year, month and day.
    /// </summary>
    internal unsafe static double daj(cuWellTable* b, ItemData.YearTypeEnum yearType, ItemData.TimeEnum timemode, int whichitem, int year, int month, int day) {
        if (whichitem > 5) {
            int rateItem = 0;
            int factorItem = 1;
            if (whichitem == 8 || whichitem == 9) {
                rateItem = 3;
                factorItem = 4;
            }
            double rate = gis((TimeData*)b, yearType, timemode, rateItem, year, month, day);
            double factor = 1.0;
            if (*(int*)((long)b + 120L) == 0) {
                rate *= 1.9835;
                factor = gis((TimeData*)b, yearType, timemode, factorItem, year, month, day);
            }
            double share = 1.0;
            if (whichitem == 6 || whichitem == 8) {
                share = gis((TimeData*)b, yearType, timemode, 2, year, month, day);
            }
            // A negative rate or share makes the result bot. Factor is not checked, and a NaN rate
            // or share passes because comparisons with NaN are false.
            if (!(rate < 0.0) && !(share < 0.0)) {
                return factor * rate * share;
            }
            return bot;
        }
        return gis((TimeData*)b, yearType, timemode, whichitem, year, month, day);
    }

    /// <summary>
    /// Copies the block at 0 through dlp, then the int at 16 and the byte at 20.
    /// </summary>
    internal unsafe static cuWellData* dao(cuWellData* b, cuWellData* c) {
        if (b == c) {
            return b;
        }
        dlp((std.jo*)b, (std.jo*)c);
        *(int*)((long)b + 16L) = *(int*)((long)c + 16L);
        *(byte*)((long)b + 20L) = *(byte*)((long)c + 20L);
        return b;
    }

    internal unsafe static void dar(std.hp* b) {
        dlw((std.jp*)b);
    }

    /// <summary>
    /// Copies twelve doubles from offset 56, spanning bytes 56 through 151. It then copies the
    /// double at 152 and the text fields at 0 and 28 through drq.
    /// </summary>
    internal unsafe static WellDistributionRec* daw(WellDistributionRec* b, WellDistributionRec* c) {
        if (c == b) {
            return b;
        }
        double* target = (double*)((long)b + 56L);
        double* source = (double*)((long)c + 56L);
        for (int i = 0; i < 12; i++) {
            target[i] = source[i];
        }
        *(double*)((long)b + 152L) = *(double*)((long)c + 152L);
        drq((std.gw*)b, (std.gw*)c, 0u, uint.MaxValue);
        drq((std.gw*)((long)b + 28L), (std.gw*)((long)c + 28L), 0u, uint.MaxValue);
        return b;
    }

    internal unsafe static void daz(std.hs* b) {
        dmd((std.jr*)b);
    }

    /// <summary>
    /// After the self check, dmb does the whole copy.
    /// </summary>
    internal unsafe static WellDistribution* dba(WellDistribution* b, WellDistribution* c) {
        if (c == b) {
            return b;
        }
        dmb((std.hs*)b, (std.hs*)c);
        return b;
    }
}
