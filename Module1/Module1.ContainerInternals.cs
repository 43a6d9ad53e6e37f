/*
 * Low-level helpers that read and write native objects through raw byte offsets rather than typed
 * fields. Many work on a three-word header: a first pointer at offset 0, an end-of-used pointer at
 * 4 and an end-of-storage pointer at 8, with element counts found by dividing pointer differences
 * by a fixed byte size per type. Other groups wrap one pointer word (set from a raw pointer, moved
 * by a fixed stride, compared for equality), return the address of a payload 12 or 16 bytes into a
 * node, or manage a file-backed object whose state sits at offsets 60 to 84. Release helpers call
 * imw, then delete, then zero the header, so a released header reads as empty. Growth helpers
 * suggest one and a half times the current capacity, capped, and never less than the requested
 * count.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

internal partial class Module1
{
    /// <summary>
    /// Frees the block whose address is in the word at offset 4 of b; that word is not cleared
    /// afterwards.
    /// </summary>
    internal static unsafe void eap(std.oc* b)
    {
        delete(*(int*)((nint)b + 4));
    }

    /// <summary>
    /// Returns the address 16 bytes into the node, where its payload starts; ear returns the same
    /// address under another type.
    /// </summary>
    internal static unsafe std.gw* eaq(std.ob._Node* _Pnode)
    {
        return (std.gw*)((nint)_Pnode + 16);
    }

    internal static unsafe std.kv* ear(std.ob._Node* _Pnode)
    {
        return (std.kv*)((nint)_Pnode + 16);
    }

    internal static unsafe std.ny* eas(std.ny* b)
    {
        return b;
    }

    /// <summary>
    /// Stores the int that elk returns for the key in the first word of c and returns c, so the
    /// caller's one-word handle is filled in place.
    /// </summary>
    internal static unsafe std.ju* eav(std.jt* b, std.ju* c, std.gw* _Keyval)
    {
        *(int*)c = elk(b, _Keyval);
        return c;
    }

    /// <summary>
    /// Reads the word at offset 4 of b and returns it as the address of a node pointer; nothing
    /// past that word is read.
    /// </summary>
    internal static unsafe std.og._Node** eaw(std.jt* b)
    {
        return (std.og._Node**)*(int*)((nint)b + 4);
    }

    /// <summary>
    /// Same as eap for this type: frees the block addressed by the word at offset 4 and leaves the
    /// word in place.
    /// </summary>
    internal static unsafe void eay(std.oh* b)
    {
        delete(*(int*)((nint)b + 4));
    }

    /// <summary>
    /// Payload address 16 bytes into the node; eba below returns the same address under another
    /// type.
    /// </summary>
    internal static unsafe std.gw* eaz(std.og._Node* _Pnode)
    {
        return (std.gw*)((nint)_Pnode + 16);
    }

    internal static unsafe std.kw* eba(std.og._Node* _Pnode)
    {
        return (std.kw*)((nint)_Pnode + 16);
    }

    internal static unsafe std.od* ebb(std.od* b)
    {
        return b;
    }

    /// <summary>
    /// Moves _Right's three-word header into b. If b owns a block, imw is called and the block is
    /// deleted; b is zeroed, imt is given both objects, the three words are copied, and _Right is
    /// zeroed so only b holds the block. Example: b = {0,0,0} and _Right = {P, P+8, P+16} end as b
    /// = {P, P+8, P+16} and _Right = {0,0,0}.
    /// </summary>
    internal static unsafe void ebc(std.hi* b, std.hi* _Right)
    {
        // Without this check a self-move would delete the block and then copy back pointers into
        // freed memory.
        if ((nint)b != (nint)_Right)
        {
            // A zero first word means no block is held, so nothing is freed.
            if (*(int*)b != 0)
            {
                imw((std._Container_base0*)b);
                delete(*(int*)b);
            }
            *(int*)b = 0;
            *(int*)((nint)b + 4) = 0;
            *(int*)((nint)b + 8) = 0;
            imt((std._Container_base0*)b, (std._Container_base0*)_Right);
            *(int*)b = *(int*)_Right;
            *(int*)((nint)b + 4) = *(int*)((nint)_Right + 4);
            *(int*)((nint)b + 8) = *(int*)((nint)_Right + 8);
            *(int*)_Right = 0;
            *(int*)((nint)_Right + 4) = 0;
            *(int*)((nint)_Right + 8) = 0;
        }
    }

    /// <summary>
    /// True when first &lt;= _Ptr &lt; end-of-used, the half-open range of the used elements.
    /// Example: first 1000 and end 1012 give true for 1008 and false for 1012. An all-zero header
    /// gives false for any pointer, because every pointer is &gt;= 0.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ebe(std.hi* b, int* _Ptr)
    {
        int c;
        if (!((nuint)_Ptr >= (uint)(*(int*)((nint)b + 4))) && !((uint)(*(int*)b) > (nuint)_Ptr))
        {
            c = 1;
        }
        else
        {
            c = 0;
        }
        return (byte)c != 0;
    }

    /// <summary>
    /// Releases b's block, calling imw before delete, then zeroes all three words; a second call
    /// finds a zero first word and frees nothing.
    /// </summary>
    internal static unsafe void ebg(std.hi* b)
    {
        if (*(int*)b != 0)
        {
            imw((std._Container_base0*)b);
            delete(*(int*)b);
        }
        *(int*)b = 0;
        *(int*)((nint)b + 4) = 0;
        *(int*)((nint)b + 8) = 0;
    }

    internal static unsafe void ebh(std.hi* b, int* c, int* d)
    {
    }

    /// <summary>
    /// Makes b an empty header by zeroing its three words; _Al is not read.
    /// </summary>
    internal static unsafe std.oi* ebi(std.oi* b, std.mf* _Al)
    {
        *(int*)b = 0;
        *(int*)((nint)b + 4) = 0;
        *(int*)((nint)b + 8) = 0;
        return b;
    }

    internal static unsafe void ebj(std.oi* b)
    {
    }

    /// <summary>
    /// Both overloads of ebk return b unchanged; the two-argument form ignores c.
    /// </summary>
    internal static unsafe std.mf* ebk(std.mf* b)
    {
        return b;
    }

    [SpecialName]
    internal static unsafe std.mf* ebk(std.mf* b, std.mf* c)
    {
        return b;
    }

    /// <summary>
    /// Copies b's first word, the start of the used range, into the handle c and returns c.
    /// </summary>
    internal static unsafe std.fw* dmx(std.jv* b, std.fw* c)
    {
        *(int*)c = *(int*)b;
        return c;
    }

    /// <summary>
    /// Copies the end-of-used word at offset 4 into c; the overload below does the same for a
    /// differently typed handle.
    /// </summary>
    internal static unsafe std.jw* ebl(std.jv* b, std.jw* c)
    {
        *(int*)c = *(int*)((nint)b + 4);
        return c;
    }

    internal static unsafe std.fw* ebl(std.jv* b, std.fw* c)
    {
        *(int*)c = *(int*)((nint)b + 4);
        return c;
    }

    /// <summary>
    /// Element count is the byte span from first to end-of-used divided by 52, the stride egh also
    /// uses for cuWaterSupplyData. Example: first 1000, end 1104 gives 104 / 52 = 2.
    /// </summary>
    internal static unsafe uint ebn(std.jv* b)
    {
        return (uint)((*(int*)((nint)b + 4) - *(int*)b) / 52);
    }

    /// <summary>
    /// Passes the range _First.._Last and the object at offset 12 of b to fdz; ebs makes the same
    /// call over b's own range before freeing it.
    /// </summary>
    internal static unsafe void ebp(std.jv* b, cuWaterSupplyData* _First, cuWaterSupplyData* _Last)
    {
        std._Nonscalar_ptr_iterator_tag c, d;
        c = d;
        fdz(_First, _Last, (std.mi*)((nint)b + 12), c);
    }

    /// <summary>
    /// Same half-open range test as ebe, for cuWaterSupplyData pointers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ebq(std.jv* b, cuWaterSupplyData* _Ptr)
    {
        int c;
        if (!((nuint)_Ptr >= (uint)(*(int*)((nint)b + 4))) && !((uint)(*(int*)b) > (nuint)_Ptr))
        {
            c = 1;
        }
        else
        {
            c = 0;
        }
        return (byte)c != 0;
    }

    /// <summary>
    /// Releases b: when a block is held, imw is called, fdz gets the used range [first, end) and
    /// the object at offset 12, and only then is the block deleted, since fdz is handed pointers
    /// into that block. The header is zeroed in every case.
    /// </summary>
    internal static unsafe void ebs(std.jv* b)
    {
        if (*(int*)b != 0)
        {
            imw((std._Container_base0*)b);
            std._Nonscalar_ptr_iterator_tag c, d;
            c = d;
            fdz(*(int*)b, *(int*)((nint)b + 4), (std.mi*)((nint)b + 12), c);
            delete(*(int*)b);
        }
        *(int*)b = 0;
        *(int*)((nint)b + 4) = 0;
        *(int*)((nint)b + 8) = 0;
    }

    internal static unsafe void ebt(std.jv* b, cuWaterSupplyData* c, cuWaterSupplyData* d)
    {
    }

    /// <summary>
    /// Zeroes the three header words of b; _Al is not read.
    /// </summary>
    internal static unsafe std.oj* ebu(std.oj* b, std.mi* _Al)
    {
        *(int*)b = 0;
        *(int*)((nint)b + 4) = 0;
        *(int*)((nint)b + 8) = 0;
        return b;
    }

    internal static unsafe void ebv(std.oj* b)
    {
    }

    internal static unsafe std.mi* ebw(std.mi* b)
    {
        return b;
    }

    [SpecialName]
    internal static unsafe std.mi* ebw(std.mi* b, std.mi* c)
    {
        return b;
    }

    /// <summary>
    /// Copies the end-of-used word at offset 4 into the handle c.
    /// </summary>
    internal static unsafe std.jx* ebx(std.hu* b, std.jx* c)
    {
        *(int*)c = *(int*)((nint)b + 4);
        return c;
    }

    /// <summary>
    /// Same as ebp but for cuKcTable ranges, passed to fea with the object at offset 12.
    /// </summary>
    internal static unsafe void ebz(std.hu* b, cuKcTable* _First, cuKcTable* _Last)
    {
        std._Nonscalar_ptr_iterator_tag c, d;
        c = d;
        fea(_First, _Last, (std.mk*)((nint)b + 12), c);
    }

    /// <summary>
    /// Half-open range test [first, end-of-used) for cuKcTable pointers, as in ebe.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool eca(std.hu* b, cuKcTable* _Ptr)
    {
        int c;
        if (!((nuint)_Ptr >= (uint)(*(int*)((nint)b + 4))) && !((uint)(*(int*)b) > (nuint)_Ptr))
        {
            c = 1;
        }
        else
        {
            c = 0;
        }
        return (byte)c != 0;
    }

    /// <summary>
    /// Release in the same order as ebs: imw, fea over the used range, delete, then zero the
    /// header.
    /// </summary>
    internal static unsafe void ecc(std.hu* b)
    {
        if (*(int*)b != 0)
        {
            imw((std._Container_base0*)b);
            std._Nonscalar_ptr_iterator_tag c, d;
            c = d;
            fea(*(int*)b, *(int*)((nint)b + 4), (std.mk*)((nint)b + 12), c);
            delete(*(int*)b);
        }
        *(int*)b = 0;
        *(int*)((nint)b + 4) = 0;
        *(int*)((nint)b + 8) = 0;
    }

    internal static unsafe void ecd(std.hu* b, cuKcTable* c, cuKcTable* d)
    {
    }

    /// <summary>
    /// Zeroes the three header words; _Al is not read.
    /// </summary>
    internal static unsafe std.ok* ece(std.ok* b, std.mk* _Al)
    {
        *(int*)b = 0;
        *(int*)((nint)b + 4) = 0;
        *(int*)((nint)b + 8) = 0;
        return b;
    }

    internal static unsafe void ecf(std.ok* b)
    {
    }

    internal static unsafe std.mk* ecg(std.mk* b)
    {
        return b;
    }

    [SpecialName]
    internal static unsafe std.mk* ecg(std.mk* b, std.mk* c)
    {
        return b;
    }

    /// <summary>
    /// Copies the first word (start of the used range) into c.
    /// </summary>
    internal static unsafe std.fx* dnn(std.jy* b, std.fx* c)
    {
        *(int*)c = *(int*)b;
        return c;
    }

    /// <summary>
    /// Copies the end-of-used word into c; the overload below does the same for a std.fx handle.
    /// </summary>
    internal static unsafe std.jz* ech(std.jy* b, std.jz* c)
    {
        *(int*)c = *(int*)((nint)b + 4);
        return c;
    }

    internal static unsafe std.fx* ech(std.jy* b, std.fx* c)
    {
        *(int*)c = *(int*)((nint)b + 4);
        return c;
    }

    /// <summary>
    /// Count of used elements in 24-byte steps, the stride egj uses for cuWellData. Example: first
    /// 2000, end 2072 gives 72 / 24 = 3.
    /// </summary>
    internal static unsafe uint ecj(std.jy* b)
    {
        return (uint)((*(int*)((nint)b + 4) - *(int*)b) / 24);
    }

    /// <summary>
    /// Hands the cuWellData range and the object at offset 12 to feb; eco does the same on b's own
    /// range before freeing it.
    /// </summary>
    internal static unsafe void ecl(std.jy* b, cuWellData* _First, cuWellData* _Last)
    {
        std._Nonscalar_ptr_iterator_tag c, d;
        c = d;
        feb(_First, _Last, (std.mn*)((nint)b + 12), c);
    }

    /// <summary>
    /// Half-open range test [first, end-of-used) for cuWellData pointers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ecm(std.jy* b, cuWellData* _Ptr)
    {
        int c;
        if (!((nuint)_Ptr >= (uint)(*(int*)((nint)b + 4))) && !((uint)(*(int*)b) > (nuint)_Ptr))
        {
            c = 1;
        }
        else
        {
            c = 0;
        }
        return (byte)c != 0;
    }

    /// <summary>
    /// Release in the usual order: imw, feb over [first, end), delete, then zero all three words.
    /// </summary>
    internal static unsafe void eco(std.jy* b)
    {
        if (*(int*)b != 0)
        {
            imw((std._Container_base0*)b);
            std._Nonscalar_ptr_iterator_tag c, d;
            c = d;
            feb(*(int*)b, *(int*)((nint)b + 4), (std.mn*)((nint)b + 12), c);
            delete(*(int*)b);
        }
        *(int*)b = 0;
        *(int*)((nint)b + 4) = 0;
        *(int*)((nint)b + 8) = 0;
    }

    internal static unsafe void ecp(std.jy* b, cuWellData* c, cuWellData* d)
    {
    }

    /// <summary>
    /// Zeroes the three header words; _Al is not read.
    /// </summary>
    internal static unsafe std.ol* ecq(std.ol* b, std.mn* _Al)
    {
        *(int*)b = 0;
        *(int*)((nint)b + 4) = 0;
        *(int*)((nint)b + 8) = 0;
        return b;
    }

    internal static unsafe void ecr(std.ol* b)
    {
    }

    internal static unsafe std.mn* ecs(std.mn* b)
    {
        return b;
    }

    [SpecialName]
    internal static unsafe std.mn* ecs(std.mn* b, std.mn* c)
    {
        return b;
    }

    /// <summary>
    /// Returns the byte pointer held in b's single word.
    /// </summary>
    internal static unsafe sbyte* ect(std.gc* b)
    {
        return (sbyte*)*(int*)b;
    }

    /// <summary>
    /// Advances the held pointer by one byte and returns b so calls can be chained.
    /// </summary>
    internal static unsafe std.gc* ecu(std.gc* b)
    {
        *(int*)b = *(int*)b + 1;
        return b;
    }

    /// <summary>
    /// Stores _Parg as b's only word; _Pstring is not read.
    /// </summary>
    internal static unsafe std.ch* ecv(std.ch* b, sbyte* _Parg, std._Container_base0* _Pstring)
    {
        *(int*)b = (int)_Parg;
        return b;
    }

    internal static unsafe sbyte* ecw(std.ch* b)
    {
        return (sbyte*)*(int*)b;
    }

    /// <summary>
    /// Fills c with the int that emz returns for the key and returns c, like eav.
    /// </summary>
    internal static unsafe std.gs* ecy(std.kq* b, std.gs* c, int* _Keyval)
    {
        *(int*)c = emz(b, _Keyval);
        return c;
    }

    /// <summary>
    /// Frees the block addressed by the word at offset 4 of b.
    /// </summary>
    internal static unsafe void eda(std.om* b)
    {
        delete(*(int*)((nint)b + 4));
    }

    /// <summary>
    /// Payload here starts 12 bytes into the node, not 16 as for the nodes handled by eaq and eaz.
    /// </summary>
    internal static unsafe int* edb(std.oo._Node* _Pnode)
    {
        return (int*)((nint)_Pnode + 12);
    }

    /// <summary>
    /// Strict less-than on the two pointed-to ints; b is not read. Equal values give false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool edc(std.gu* b, int* _Left, int* _Right)
    {
        return (byte)((*_Left < *_Right) ? 1 : 0) != 0;
    }

    /// <summary>
    /// Stores _Parg as the handle's word; _Pvector is not read.
    /// </summary>
    internal static unsafe std.ck* dny(std.ck* b, cuCropTableFields* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)b = (int)_Parg;
        return b;
    }

    internal static unsafe cuCropTableFields* edd(std.ck* b)
    {
        return (cuCropTableFields*)*(int*)b;
    }

    /// <summary>
    /// Resets the held word to zero.
    /// </summary>
    internal static unsafe std.cj* edf(std.cj* b)
    {
        *(int*)b = 0;
        return b;
    }

    /// <summary>
    /// Moves the held pointer forward by 100 bytes, the same element size eic divides by.
    /// </summary>
    internal static unsafe std.cj* edg(std.cj* b)
    {
        *(int*)b = *(int*)b + 100;
        return b;
    }

    /// <summary>
    /// Handles are equal when their held words are equal.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool edh(std.cj* b, std.cj* _Right)
    {
        return (byte)((*(int*)b == *(int*)_Right) ? 1 : 0) != 0;
    }

    /// <summary>
    /// Stores the node address as the handle's word; _Plist is not read.
    /// </summary>
    internal static unsafe std.gs* edi(std.gs* b, std.oo._Node* _Pnode, std.om* _Plist)
    {
        *(int*)b = (int)_Pnode;
        return b;
    }

    internal static unsafe std.oo._Node* edj(std.op* b)
    {
        return (std.oo._Node*)*(int*)b;
    }

    /// <summary>
    /// Stores _Parg as the handle's word; _Pvector is not read.
    /// </summary>
    internal static unsafe std.ja* dod(std.ja* b, cuSoilTableFields* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)b = (int)_Parg;
        return b;
    }

    internal static unsafe cuSoilTableFields* edk(std.ja* b)
    {
        return (cuSoilTableFields*)*(int*)b;
    }

    /// <summary>
    /// Resets the held word to zero.
    /// </summary>
    internal static unsafe std.cl* edm(std.cl* b)
    {
        *(int*)b = 0;
        return b;
    }

    /// <summary>
    /// Moves the held pointer forward by 36 bytes, the element size eih divides by.
    /// </summary>
    internal static unsafe std.cl* edn(std.cl* b)
    {
        *(int*)b = *(int*)b + 36;
        return b;
    }

    /// <summary>
    /// Equality of the two held words.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool edo(std.cl* b, std.cl* _Right)
    {
        return (byte)((*(int*)b == *(int*)_Right) ? 1 : 0) != 0;
    }

    /// <summary>
    /// Stores _Parg as the handle's word; _Pvector is not read.
    /// </summary>
    internal static unsafe std.jf* edp(std.jf* b, cuWSTableFields* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)b = (int)_Parg;
        return b;
    }

    /// <summary>
    /// Moves by _Off elements of 144 bytes; a negative _Off moves back. Example: held 2000 with
    /// _Off 2 gives 2288.
    /// </summary>
    internal static unsafe std.jf* edq(std.jf* b, int _Off)
    {
        *(int*)b = *(int*)b + _Off * 144;
        return b;
    }

    /// <summary>
    /// Stores _Parg as the handle's word.
    /// </summary>
    internal static unsafe std.jh* edr(std.jh* b, cuDailyMWTable* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)b = (int)_Parg;
        return b;
    }

    /// <summary>
    /// Moves by _Off elements of 28 bytes. Example: held 1000 with _Off 3 gives 1084.
    /// </summary>
    internal static unsafe std.jh* eds(std.jh* b, int _Off)
    {
        *(int*)b = *(int*)b + _Off * 28;
        return b;
    }

    /// <summary>
    /// Stores _Parg as the handle's word.
    /// </summary>
    internal static unsafe std.jj* edt(std.jj* b, cuMonthlyMWTable* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)b = (int)_Parg;
        return b;
    }

    /// <summary>
    /// Same 28-byte stride as eds, for cuMonthlyMWTable pointers.
    /// </summary>
    internal static unsafe std.jj* edu(std.jj* b, int _Off)
    {
        *(int*)b = *(int*)b + _Off * 28;
        return b;
    }

    /// <summary>
    /// Same move as ebc for this header type: free b's block if any, zero b, call imt, copy the
    /// three words, zero _Right; a self-move is skipped.
    /// </summary>
    internal static unsafe void edv(std.hk* b, std.hk* _Right)
    {
        if ((nint)b != (nint)_Right)
        {
            if (*(int*)b != 0)
            {
                imw((std._Container_base0*)b);
                delete(*(int*)b);
            }
            *(int*)b = 0;
            *(int*)((nint)b + 4) = 0;
            *(int*)((nint)b + 8) = 0;
            imt((std._Container_base0*)b, (std._Container_base0*)_Right);
            *(int*)b = *(int*)_Right;
            *(int*)((nint)b + 4) = *(int*)((nint)_Right + 4);
            *(int*)((nint)b + 8) = *(int*)((nint)_Right + 8);
            *(int*)_Right = 0;
            *(int*)((nint)_Right + 4) = 0;
            *(int*)((nint)_Right + 8) = 0;
        }
    }

    internal static unsafe void edx(std.hk* b, SortStation* _First, SortStation* _Last)
    {
    }

    /// <summary>
    /// Half-open range test [first, end-of-used) for SortStation pointers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool edy(std.hk* b, SortStation* _Ptr)
    {
        int c;
        if (!((nuint)_Ptr >= (uint)(*(int*)((nint)b + 4))) && !((uint)(*(int*)b) > (nuint)_Ptr))
        {
            c = 1;
        }
        else
        {
            c = 0;
        }
        return (byte)c != 0;
    }

    /// <summary>
    /// Releases b with imw then delete when a block is held, and zeroes the header in every case.
    /// </summary>
    internal static unsafe void eea(std.hk* b)
    {
        if (*(int*)b != 0)
        {
            imw((std._Container_base0*)b);
            delete(*(int*)b);
        }
        *(int*)b = 0;
        *(int*)((nint)b + 4) = 0;
        *(int*)((nint)b + 8) = 0;
    }

    internal static unsafe void eeb(std.hk* b, SortStation* c, SortStation* d)
    {
    }

    /// <summary>
    /// Zeroes the three header words; _Al is not read.
    /// </summary>
    internal static unsafe std.oq* eec(std.oq* b, std.mp* _Al)
    {
        *(int*)b = 0;
        *(int*)((nint)b + 4) = 0;
        *(int*)((nint)b + 8) = 0;
        return b;
    }

    internal static unsafe void eed(std.oq* b)
    {
    }

    internal static unsafe std.mp* eee(std.mp* b)
    {
        return b;
    }

    [SpecialName]
    internal static unsafe std.mp* eee(std.mp* b, std.mp* c)
    {
        return b;
    }

    /// <summary>
    /// Stores _Parg as the handle's word; _Pvector is not read.
    /// </summary>
    internal static unsafe std.cq* eef(std.cq* b, SortStation* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)b = (int)_Parg;
        return b;
    }

    /// <summary>
    /// Stores the int pointer _Parg as the handle's word.
    /// </summary>
    internal static unsafe std.cs* eeg(std.cs* b, int* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)b = (int)_Parg;
        return b;
    }

    internal static unsafe void eei(std.go* b, std.go* c)
    {
    }

    /// <summary>
    /// True exactly when the word at offset 84 is non-zero; een stores the file there and eem
    /// clears it.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool eek(std.kr* b)
    {
        int c;
        if (*(int*)((nint)b + 84) == 0)
        {
            c = 0;
        }
        else
        {
            c = 1;
        }
        return (byte)c != 0;
    }

    /// <summary>
    /// Detaches and closes the file at offset 84. Returns b on success and null when no file was
    /// attached, when eeo returns false, or when fclose returns non-zero; fclose is still called
    /// after eeo fails. In every case bytes 80 and 73 are cleared, imk is called on b, the file
    /// word is zeroed, offset 76 gets bni and offset 68 is zeroed.
    /// </summary>
    internal static unsafe std.kr* eem(std.kr* b)
    {
        std.kr* c = b;
        if (*(int*)((nint)b + 84) == 0)
        {
            c = null;
        }
        else
        {
            if (!eeo(b))
            {
                c = null;
            }
            if (fclose(*(int*)((nint)b + 84)) != 0)
            {
                c = null;
            }
        }
        *(byte*)((nint)b + 80) = (byte)0;
        *(byte*)((nint)b + 73) = (byte)0;
        imk((std.hz*)b);
        *(int*)((nint)b + 84) = 0;
        *(int*)((nint)b + 76) = bni;
        *(int*)((nint)b + 68) = 0;
        return c;
    }

    /// <summary>
    /// Attaches _File. Byte 80 records whether _Which equals 1, byte 73 is cleared and imk(b) is
    /// called. With a non-null file, imk is called again with the addresses 8, 0 and 4 bytes into
    /// the _iobuf, each triple passed twice. Then the file goes to offset 84, bni to 76, and 68 is
    /// zeroed. A null _File skips only the second imk call.
    /// </summary>
    internal static unsafe void een(std.kr* b, _iobuf* _File, std.kr._Initfl _Which)
    {
        _iobuf* c;
        sbyte** d;
        int e = _Which == (std.kr._Initfl)1 ? 1 : 0;
        *(sbyte*)((nint)b + 80) = (sbyte)e;
        *(sbyte*)((nint)b + 73) = (sbyte)0;
        imk((std.hz*)b);
        if (_File != null)
        {
            d = (sbyte**)((nint)_File + 8);
            c = (_iobuf*)((nint)_File + 4);
            imk((std.hz*)b, d, (sbyte**)_File, (int*)c, d, (sbyte**)_File, (int*)c);
        }
        *(int*)((nint)b + 84) = (int)_File;
        *(int*)((nint)b + 76) = bni;
        *(int*)((nint)b + 68) = 0;
    }

    /// <summary>
    /// When ikb returns true for the new object, the word at 68 is cleared; otherwise its address
    /// is stored there and imk is called on b.
    /// </summary>
    internal static unsafe void eep(std.kr* b, std.hy* _Newpcvt)
    {
        if (ikb((std.codecvt_base*)_Newpcvt))
        {
            *(int*)((nint)b + 68) = 0;
        }
        else
        {
            *(int*)((nint)b + 68) = (int)_Newpcvt;
            imk((std.hz*)b);
        }
    }

    /// <summary>
    /// Acts only when ilp(b) equals the address of byte 72 of b; it then calls ilv with the words
    /// saved at 60 and 64 by eer.
    /// </summary>
    internal static unsafe void eeq(std.kr* b)
    {
        if ((nint)ilp((std.hz*)b) == (nint)b + 72)
        {
            int c = *(int*)((nint)b + 64);
            ilv((std.hz*)b, *(int*)((nint)b + 60), *(int*)((nint)b + 60), c);
        }
    }

    /// <summary>
    /// When ilp(b) is not yet at offset 72, its value and ilt(b) are saved at 60 and 64 before ilv
    /// is given the one-byte span from offset 72 to 73; eeq checks for offset 72 to decide whether
    /// to use those saved words.
    /// </summary>
    internal static unsafe void eer(std.kr* b)
    {
        std.kr* c = (std.kr*)((nint)b + 72);
        if ((nint)ilp((std.hz*)b) != (nint)c)
        {
            *(int*)((nint)b + 60) = ilp((std.hz*)b);
            *(int*)((nint)b + 64) = ilt((std.hz*)b);
        }
        ilv((std.hz*)b, (sbyte*)c, (sbyte*)c, (sbyte*)((nint)b + 73));
    }

    /// <summary>
    /// Forwards b to eol.
    /// </summary>
    internal static unsafe void eet(std.ho* b)
    {
        eol(b);
    }

    /// <summary>
    /// Frees the block addressed by b's first word.
    /// </summary>
    internal static unsafe void eev(std.ot* b)
    {
        delete(*(int*)b);
    }

    /// <summary>
    /// Returns the node's address as a pointer to its first pointer-sized word.
    /// </summary>
    internal static unsafe std.ou._Node** eew(std.ou._Node* _Pnode)
    {
        return (std.ou._Node**)_Pnode;
    }

    internal static unsafe std.mr* eex(std.mr* b)
    {
        return b;
    }

    [SpecialName]
    internal static unsafe std.mr* eex(std.mr* b, std.mr* c)
    {
        return b;
    }

    /// <summary>
    /// Discards b's contents with efa, then passes the data address and length of _Newstr to eot
    /// along with the mode word at offset 64 of b. The length is read from offset 16 of _Newstr.
    /// </summary>
    internal static unsafe void eez(std.kt* b, std.gw* _Newstr)
    {
        efa(b);
        sbyte* c;
        uint d = (uint)(*(int*)((nint)_Newstr + 16));
        // When the word at offset 20 is 16 or more, the data is at the address stored in the first
        // word; otherwise it lies inline at _Newstr itself. ehc uses the same rule.
        if ((uint)(*(int*)((nint)_Newstr + 20)) >= 16u)
        {
            c = (sbyte*)*(int*)_Newstr;
        }
        else
        {
            c = (sbyte*)_Newstr;
        }
        eot(b, c, d, *(int*)((nint)b + 64));
    }

    /// <summary>
    /// The block at ilp(b) is deleted only when bit 0 of the word at offset 64 is set; ils decides
    /// whether ilw or ilt is called first. In every case ilv and ima are reset to null, offset 60
    /// is zeroed and bit 0 is cleared (&amp; -2 keeps every other bit), so a second call deletes
    /// nothing.
    /// </summary>
    internal static unsafe void efa(std.kt* b)
    {
        if (((uint)(*(int*)((nint)b + 64)) & 1) != 0)
        {
            if (ils((std.hz*)b) != null)
            {
                ilw((std.hz*)b);
            }
            else
            {
                ilt((std.hz*)b);
            }
            ilp((std.hz*)b);
            delete((void*)ilp((std.hz*)b));
        }
        ilv((std.hz*)b, 0, 0, 0);
        ima((std.hz*)b, 0, 0);
        *(int*)((nint)b + 60) = 0;
        *(int*)((nint)b + 64) = *(int*)((nint)b + 64) & -2;
    }

    /// <summary>
    /// Stores the node address as the handle's word; _Plist is not read.
    /// </summary>
    internal static unsafe std.ks* efb(std.ks* b, std.ou._Node* _Pnode, std.ot* _Plist)
    {
        *(int*)b = (int)_Pnode;
        return b;
    }

    /// <summary>
    /// Reads the node address held in b and returns the address 8 bytes past it.
    /// </summary>
    internal static unsafe std.jk* efd(std.gq* b)
    {
        return (std.jk*)(*(int*)b + 8);
    }

    /// <summary>
    /// Stores _Parg as the handle's word; _Pvector is not read.
    /// </summary>
    internal static unsafe std.cz* eff(std.cz* b, std.gw* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)b = (int)_Parg;
        return b;
    }

    internal static unsafe void efh(std.gh* b, std.gh* c)
    {
    }

    /// <summary>
    /// Stores the double pointer _Parg as the handle's word.
    /// </summary>
    internal static unsafe std.da* efi(std.da* b, double* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)b = (int)_Parg;
        return b;
    }

    /// <summary>
    /// Equality of the two held words.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool efk(std.gl* b, std.gl* _Right)
    {
        return (byte)((*(int*)b == *(int*)_Right) ? 1 : 0) != 0;
    }

    /// <summary>
    /// Returns the held word as a node pointer.
    /// </summary>
    internal static unsafe std.nw._Node* efm(std.ov* b)
    {
        return (std.nw._Node*)*(int*)b;
    }

    /// <summary>
    /// Stores the node address as the handle's word; _Plist is not read.
    /// </summary>
    internal static unsafe std.jq* efn(std.jq* b, std.nw._Node* _Pnode, std.nx* _Plist)
    {
        *(int*)b = (int)_Pnode;
        return b;
    }

    /// <summary>
    /// Payload of the held node, 12 bytes past its address.
    /// </summary>
    internal static unsafe std.ku* efo(std.jq* b)
    {
        return (std.ku*)(*(int*)b + 12);
    }

    /// <summary>
    /// Passes both values to epe on b and returns b for chaining.
    /// </summary>
    internal static unsafe std.ku* efp(std.ku* b, std.gw* _Val1, std.gw* _Val2)
    {
        epe((std.mv*)b, _Val1, _Val2);
        return b;
    }

    /// <summary>
    /// Stores the cuKcTable pointer as the handle's word.
    /// </summary>
    internal static unsafe std.jx* dqp(std.jx* b, cuKcTable* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)b = (int)_Parg;
        return b;
    }

    /// <summary>
    /// Resets the held word to zero.
    /// </summary>
    internal static unsafe std.fq* efr(std.fq* b)
    {
        *(int*)b = 0;
        return b;
    }

    /// <summary>
    /// Equality of the two held words.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool efs(std.gm* b, std.gm* _Right)
    {
        return (byte)((*(int*)b == *(int*)_Right) ? 1 : 0) != 0;
    }

    /// <summary>
    /// Returns the held word as a node pointer.
    /// </summary>
    internal static unsafe std.ob._Node* efu(std.ow* b)
    {
        return (std.ob._Node*)*(int*)b;
    }

    /// <summary>
    /// Stores the node address as the handle's word.
    /// </summary>
    internal static unsafe std.js* efv(std.js* b, std.ob._Node* _Pnode, std.oc* _Plist)
    {
        *(int*)b = (int)_Pnode;
        return b;
    }

    /// <summary>
    /// Payload of the held node, 16 bytes past its address, matching ear.
    /// </summary>
    internal static unsafe std.kv* efw(std.js* b)
    {
        return (std.kv*)(*(int*)b + 16);
    }

    /// <summary>
    /// Equality of the two held words.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool efy(std.gn* b, std.gn* _Right)
    {
        return (byte)((*(int*)b == *(int*)_Right) ? 1 : 0) != 0;
    }

    /// <summary>
    /// Returns the held word as a node pointer.
    /// </summary>
    internal static unsafe std.og._Node* ega(std.ox* b)
    {
        return (std.og._Node*)*(int*)b;
    }

    /// <summary>
    /// Stores the node address as the handle's word; _Plist is not read.
    /// </summary>
    internal static unsafe std.ju* egb(std.ju* b, std.og._Node* _Pnode, std.oh* _Plist)
    {
        *(int*)b = (int)_Pnode;
        return b;
    }

    /// <summary>
    /// Payload of the held node, 16 bytes past its address, matching eba.
    /// </summary>
    internal static unsafe std.kw* egc(std.ju* b)
    {
        return (std.kw*)(*(int*)b + 16);
    }

    /// <summary>
    /// Passes the key and PDFDataRec pointer to epk on b and returns b.
    /// </summary>
    internal static unsafe std.kw* egd(std.kw* b, std.gw* _Val1, PDFDataRec* _Val2)
    {
        epk((std.mx*)b, _Val1, _Val2);
        return b;
    }

    /// <summary>
    /// Stores the float pointer _Parg as the handle's word.
    /// </summary>
    internal static unsafe std.iu* ege(std.iu* b, float* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)b = (int)_Parg;
        return b;
    }

    /// <summary>
    /// _Off &lt;&lt; 2 is _Off times 4, the size of a float. Example: held 4000 with _Off 3 gives
    /// 4012.
    /// </summary>
    internal static unsafe std.iu* egf(std.iu* b, int _Off)
    {
        *(int*)b = *(int*)b + (_Off << 2);
        return b;
    }

    /// <summary>
    /// Stores the cuWaterSupplyData pointer as the handle's word.
    /// </summary>
    internal static unsafe std.jw* egg(std.jw* b, cuWaterSupplyData* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)b = (int)_Parg;
        return b;
    }

    /// <summary>
    /// Moves by _Off elements of 52 bytes, the stride ebn divides by.
    /// </summary>
    internal static unsafe std.jw* egh(std.jw* b, int _Off)
    {
        *(int*)b = *(int*)b + _Off * 52;
        return b;
    }

    /// <summary>
    /// Stores the cuWellData pointer as the handle's word.
    /// </summary>
    internal static unsafe std.jz* egi(std.jz* b, cuWellData* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)b = (int)_Parg;
        return b;
    }

    /// <summary>
    /// Moves by _Off elements of 24 bytes, the stride ecj divides by.
    /// </summary>
    internal static unsafe std.jz* egj(std.jz* b, int _Off)
    {
        *(int*)b = *(int*)b + _Off * 24;
        return b;
    }

    /// <summary>
    /// Stores the cuAcreageTable pointer as the handle's word.
    /// </summary>
    internal static unsafe std.fz* egk(std.fz* b, cuAcreageTable* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)b = (int)_Parg;
        return b;
    }

    /// <summary>
    /// Moves by _Off elements of 160 bytes. Example: held 3000 with _Off 2 gives 3320.
    /// </summary>
    internal static unsafe std.fz* egl(std.fz* b, int _Off)
    {
        *(int*)b = *(int*)b + _Off * 160;
        return b;
    }

    /// <summary>
    /// Distance between the held pointers in 160-byte elements; integer division truncates toward
    /// zero. Example: 3320 and 3000 give 320 / 160 = 2.
    /// </summary>
    internal static unsafe int egm(std.fy* b, std.fy* _Right)
    {
        return (*(int*)b - *(int*)_Right) / 160;
    }

    internal static unsafe std.jd* egn(std.jd* b, cuFDField* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)b = (int)_Parg;
        return b;
    }

    /// <summary>
    /// True when _Ptr points into b's stored data, from the data start up to but not including
    /// start plus the length at offset 16; a null _Ptr gives false. Example: inline data at 5000
    /// with length 3 contains 5002 but not 5003.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ehc(std.gw* b, sbyte* _Ptr)
    {
        if (_Ptr != null)
        {
            sbyte* c, d;
            uint e = (uint)(*(int*)((nint)b + 20));
            if (e >= 16u)
            {
                d = (sbyte*)*(int*)b;
            }
            else
            {
                d = (sbyte*)b;
            }
            if (_Ptr >= d)
            {
                if (e >= 16u)
                {
                    c = (sbyte*)*(int*)b;
                }
                else
                {
                    c = (sbyte*)b;
                }
                if ((nuint)(*(int*)((nint)b + 16) + (nint)c) > (nuint)_Ptr)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Sets the length word at offset 16 and writes a two-byte zero at that index, keeping the data
    /// terminated. The data is at the stored pointer when offset 20 holds 8 or more, else inline at
    /// b. Example: length 5 writes the zero at byte offset 10.
    /// </summary>
    internal static unsafe void ehf(std.hh* b, uint _Newsize)
    {
        *(int*)((nint)b + 16) = (int)_Newsize;
        char* c;
        if ((uint)(*(int*)((nint)b + 20)) >= 8u)
        {
            c = (char*)*(int*)b;
        }
        else
        {
            c = (char*)b;
        }
        *(short*)((int)(_Newsize * 2u) + (nint)c) = (short)0;
    }

    /// <summary>
    /// Frees _Ptr; the count argument is not used.
    /// </summary>
    internal static unsafe void ehj(std.kz* b, char* _Ptr, uint _Unused)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Returns the fixed cap that ehm also tests against.
    /// </summary>
    internal static unsafe uint ehl(std.it* b)
    {
        return 1073741823u;
    }

    /// <summary>
    /// Suggests a capacity for _Count elements. The current capacity d is (end-of-storage minus
    /// first) / 4; the proposal is d + d/2, or 0 when that would pass the cap, and is raised to
    /// _Count when smaller. Example: d = 10 gives 15 for _Count 11 and 20 for _Count 20. Testing
    /// cap - d/2 &lt; d avoids overflowing the sum.
    /// </summary>
    internal static unsafe uint ehm(std.it* b, uint _Count)
    {
        uint c;
        uint d = (uint)(*(int*)((nint)b + 8) - *(int*)b >> 2);
        uint e = d >> 1;
        if (1073741823u - e < d)
        {
            c = 0u;
        }
        else
        {
            c = e + d;
        }
        uint f = c;
        if (c < _Count)
        {
            f = _Count;
        }
        return f;
    }

    /// <summary>
    /// Writes *_Pval into _Count consecutive floats from _Ptr and returns the address just past
    /// them; _Count 0 writes nothing and returns _Ptr. Example: _Ptr 8000 with _Count 3 fills 8000,
    /// 8004 and 8008 and returns 8012.
    /// </summary>
    internal static unsafe float* ehn(std.it* b, float* _Ptr, uint _Count, float* _Pval)
    {
        float* c;
        uint d = _Count;
        c = _Ptr;
        if (_Count > 0)
        {
            do
            {
                *(c) = *_Pval;
                d = d - 1u;
                c = c + 1;
            } while (d > 0u);
        }
        return (float*)((int)(_Count * 4u) + (nint)_Ptr);
    }

    /// <summary>
    /// Asks fei for _Count floats; b is not read.
    /// </summary>
    internal static unsafe float* ehp(std.lb* b, uint _Count)
    {
        return fei(_Count, 0);
    }

    /// <summary>
    /// True when the word at offset 16 of b is zero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ehq(std.iw* b)
    {
        return (byte)((*(int*)((nint)b + 16) == 0) ? 1 : 0) != 0;
    }

    /// <summary>
    /// Frees _Ptr; the count argument is not used.
    /// </summary>
    internal static unsafe void ehs(std.oz* b, ItemData* _Ptr, uint _Unused)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Frees the pointer array _Ptr; the count argument is not used.
    /// </summary>
    internal static unsafe void eht(std.pd* b, ItemData** _Ptr, uint _Unused)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Fixed cap tested by ehx.
    /// </summary>
    internal static unsafe uint ehw(std.ix* b)
    {
        return 33554431u;
    }

    /// <summary>
    /// Same growth rule as ehm, with capacity measured in 128-byte elements (&gt;&gt; 7). Example:
    /// a 1280-byte span gives d = 10, proposal 15.
    /// </summary>
    internal static unsafe uint ehx(std.ix* b, uint _Count)
    {
        uint c;
        uint d = (uint)(*(int*)((nint)b + 8) - *(int*)b >> 7);
        uint e = d >> 1;
        if (33554431u - e < d)
        {
            c = 0u;
        }
        else
        {
            c = e + d;
        }
        uint f = c;
        if (c < _Count)
        {
            f = _Count;
        }
        return f;
    }

    /// <summary>
    /// Asks fel for _Count elements; b is not read.
    /// </summary>
    internal static unsafe cuAcreageTableFields* ehz(std.le* b, uint _Count)
    {
        return fel(_Count, 0);
    }

    /// <summary>
    /// Fixed cap tested by eic.
    /// </summary>
    internal static unsafe uint eib(std.iy* b)
    {
        return 42949672u;
    }

    /// <summary>
    /// Same growth rule with 100-byte elements. Example: a 400-byte span gives d = 4, proposal 6,
    /// or _Count if larger.
    /// </summary>
    internal static unsafe uint eic(std.iy* b, uint _Count)
    {
        uint c;
        uint d = (uint)((*(int*)((nint)b + 8) - *(int*)b) / 100);
        uint e = d >> 1;
        if (42949672u - e < d)
        {
            c = 0u;
        }
        else
        {
            c = e + d;
        }
        uint f = c;
        if (c < _Count)
        {
            f = _Count;
        }
        return f;
    }

    /// <summary>
    /// Asks fen for _Count elements; b is not read.
    /// </summary>
    internal static unsafe cuCropTableFields* eie(std.lg* b, uint _Count)
    {
        return fen(_Count, 0);
    }

    /// <summary>
    /// Fixed cap tested by eih.
    /// </summary>
    internal static unsafe uint eig(std.iz* b)
    {
        return 119304647u;
    }

    /// <summary>
    /// Same growth rule with 36-byte elements, matching the stride edn advances by.
    /// </summary>
    internal static unsafe uint eih(std.iz* b, uint _Count)
    {
        uint c;
        uint d = (uint)((*(int*)((nint)b + 8) - *(int*)b) / 36);
        uint e = d >> 1;
        if (119304647u - e < d)
        {
            c = 0u;
        }
        else
        {
            c = e + d;
        }
        uint f = c;
        if (c < _Count)
        {
            f = _Count;
        }
        return f;
    }

    /// <summary>
    /// Asks fep for _Count elements; b is not read.
    /// </summary>
    internal static unsafe cuSoilTableFields* eij(std.li* b, uint _Count)
    {
        return fep(_Count, 0);
    }

    /// <summary>
    /// Fixed cap tested by eim.
    /// </summary>
    internal static unsafe uint eil(std.jb* b)
    {
        return 26843545u;
    }

    /// <summary>
    /// Same growth rule with 160-byte elements, matching the stride of egl and egm.
    /// </summary>
    internal static unsafe uint eim(std.jb* b, uint _Count)
    {
        uint c;
        uint d = (uint)((*(int*)((nint)b + 8) - *(int*)b) / 160);
        uint e = d >> 1;
        if (26843545u - e < d)
        {
            c = 0u;
        }
        else
        {
            c = e + d;
        }
        uint f = c;
        if (c < _Count)
        {
            f = _Count;
        }
        return f;
    }

    /// <summary>
    /// Asks fer for _Count elements; b is not read.
    /// </summary>
    internal static unsafe cuAcreageTable* eio(std.lk* b, uint _Count)
    {
        return fer(_Count, 0);
    }

    /// <summary>
    /// Fixed cap tested by eir.
    /// </summary>
    internal static unsafe uint eiq(std.jc* b)
    {
        return 134217727u;
    }

    /// <summary>
    /// Same growth rule with 32-byte elements (&gt;&gt; 5). Example: a 64-byte span gives d = 2,
    /// proposal 3.
    /// </summary>
    internal static unsafe uint eir(std.jc* b, uint _Count)
    {
        uint c;
        uint d = (uint)(*(int*)((nint)b + 8) - *(int*)b >> 5);
        uint e = d >> 1;
        if (134217727u - e < d)
        {
            c = 0u;
        }
        else
        {
            c = e + d;
        }
        uint f = c;
        if (c < _Count)
        {
            f = _Count;
        }
        return f;
    }
}
