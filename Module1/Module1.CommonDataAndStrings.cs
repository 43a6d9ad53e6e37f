/*
 * Helper routines work on raw blocks of native memory by byte offset: they fill and copy fixed
 * tables of doubles, read and write fields of CommonData, copy small records, and handle two kinds
 * of growable buffers. Most methods take the object's address as `b` and a second object or value
 * as `c` or `_Right`, and return `b` so that calls can be chained. The string-like helpers share
 * one layout: a data pointer or an inline buffer at offset 0, a length at offset 16, and a
 * capacity at offset 20. The float-buffer helpers share another layout: begin, end and
 * capacity-end pointers held as 32-bit values at offsets 0, 4 and 8. Every method that reads or
 * writes these fields, by offset or through the linked helpers, relies on both layouts being
 * exactly as described.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Fills part of a WellDistributionNonAg with fixed doubles. The object holds two blocks of 60
    /// doubles, at offsets 0 and 480, each seen here as 5 rows of 12. This method sets rows 0 to 3
    /// of both blocks, 96 values in all. Rows 0, 1 and 3 of the first block get the same twelve
    /// values, while row 2 gets its own. Every row of the second block gets the same twelve values.
    /// Row 4 of each block, at offsets 384–472 and 864–952, is not written.
    /// </summary>
    internal static unsafe WellDistributionNonAg* dbb(WellDistributionNonAg* b)
    {
        *(double*)b = 0.040;
        *(double*)(checked((nint)b + 8)) = 0.040;
        *(double*)(checked((nint)b + 16)) = 0.050;
        *(double*)(checked((nint)b + 24)) = 0.050;
        *(double*)(checked((nint)b + 32)) = 0.10;
        *(double*)(checked((nint)b + 40)) = 0.12;
        *(double*)(checked((nint)b + 48)) = 0.16;
        *(double*)(checked((nint)b + 56)) = 0.15;
        *(double*)(checked((nint)b + 64)) = 0.13;
        *(double*)(checked((nint)b + 72)) = 0.070;
        *(double*)(checked((nint)b + 80)) = 0.050;
        *(double*)(checked((nint)b + 88)) = 0.040;
        *(double*)(checked((nint)b + 480)) = 0.050;
        *(double*)(checked((nint)b + 488)) = 0.050;
        *(double*)(checked((nint)b + 496)) = 0.11;
        *(double*)(checked((nint)b + 504)) = 0.12;
        *(double*)(checked((nint)b + 512)) = 0.48;
        *(double*)(checked((nint)b + 520)) = 0.52;
        *(double*)(checked((nint)b + 528)) = 0.60;
        *(double*)(checked((nint)b + 536)) = 0.60;
        *(double*)(checked((nint)b + 544)) = 0.55;
        *(double*)(checked((nint)b + 552)) = 0.34;
        *(double*)(checked((nint)b + 560)) = 0.21;
        *(double*)(checked((nint)b + 568)) = 0.050;
        *(double*)(checked((nint)b + 96)) = 0.040;
        *(double*)(checked((nint)b + 104)) = 0.040;
        *(double*)(checked((nint)b + 112)) = 0.050;
        *(double*)(checked((nint)b + 120)) = 0.050;
        *(double*)(checked((nint)b + 128)) = 0.10;
        *(double*)(checked((nint)b + 136)) = 0.12;
        *(double*)(checked((nint)b + 144)) = 0.16;
        *(double*)(checked((nint)b + 152)) = 0.15;
        *(double*)(checked((nint)b + 160)) = 0.13;
        *(double*)(checked((nint)b + 168)) = 0.070;
        *(double*)(checked((nint)b + 176)) = 0.050;
        *(double*)(checked((nint)b + 184)) = 0.040;
        *(double*)(checked((nint)b + 576)) = 0.050;
        *(double*)(checked((nint)b + 584)) = 0.050;
        *(double*)(checked((nint)b + 592)) = 0.11;
        *(double*)(checked((nint)b + 600)) = 0.12;
        *(double*)(checked((nint)b + 608)) = 0.48;
        *(double*)(checked((nint)b + 616)) = 0.52;
        *(double*)(checked((nint)b + 624)) = 0.60;
        *(double*)(checked((nint)b + 632)) = 0.60;
        *(double*)(checked((nint)b + 640)) = 0.55;
        *(double*)(checked((nint)b + 648)) = 0.34;
        *(double*)(checked((nint)b + 656)) = 0.21;
        *(double*)(checked((nint)b + 664)) = 0.050;
        *(double*)(checked((nint)b + 192)) = 0.085;
        *(double*)(checked((nint)b + 200)) = 0.077;
        *(double*)(checked((nint)b + 208)) = 0.085;
        *(double*)(checked((nint)b + 216)) = 0.082;
        *(double*)(checked((nint)b + 224)) = 0.085;
        *(double*)(checked((nint)b + 232)) = 0.082;
        *(double*)(checked((nint)b + 240)) = 0.085;
        *(double*)(checked((nint)b + 248)) = 0.085;
        *(double*)(checked((nint)b + 256)) = 0.082;
        *(double*)(checked((nint)b + 264)) = 0.085;
        *(double*)(checked((nint)b + 272)) = 0.082;
        *(double*)(checked((nint)b + 280)) = 0.085;
        *(double*)(checked((nint)b + 672)) = 0.050;
        *(double*)(checked((nint)b + 680)) = 0.050;
        *(double*)(checked((nint)b + 688)) = 0.11;
        *(double*)(checked((nint)b + 696)) = 0.12;
        *(double*)(checked((nint)b + 704)) = 0.48;
        *(double*)(checked((nint)b + 712)) = 0.52;
        *(double*)(checked((nint)b + 720)) = 0.60;
        *(double*)(checked((nint)b + 728)) = 0.60;
        *(double*)(checked((nint)b + 736)) = 0.55;
        *(double*)(checked((nint)b + 744)) = 0.34;
        *(double*)(checked((nint)b + 752)) = 0.21;
        *(double*)(checked((nint)b + 760)) = 0.050;
        *(double*)(checked((nint)b + 288)) = 0.040;
        *(double*)(checked((nint)b + 296)) = 0.040;
        *(double*)(checked((nint)b + 304)) = 0.050;
        *(double*)(checked((nint)b + 312)) = 0.050;
        *(double*)(checked((nint)b + 320)) = 0.10;
        *(double*)(checked((nint)b + 328)) = 0.12;
        *(double*)(checked((nint)b + 336)) = 0.16;
        *(double*)(checked((nint)b + 344)) = 0.15;
        *(double*)(checked((nint)b + 352)) = 0.13;
        *(double*)(checked((nint)b + 360)) = 0.070;
        *(double*)(checked((nint)b + 368)) = 0.050;
        *(double*)(checked((nint)b + 376)) = 0.040;
        *(double*)(checked((nint)b + 768)) = 0.050;
        *(double*)(checked((nint)b + 776)) = 0.050;
        *(double*)(checked((nint)b + 784)) = 0.11;
        *(double*)(checked((nint)b + 792)) = 0.12;
        *(double*)(checked((nint)b + 800)) = 0.48;
        *(double*)(checked((nint)b + 808)) = 0.52;
        *(double*)(checked((nint)b + 816)) = 0.60;
        *(double*)(checked((nint)b + 824)) = 0.60;
        *(double*)(checked((nint)b + 832)) = 0.55;
        *(double*)(checked((nint)b + 840)) = 0.34;
        *(double*)(checked((nint)b + 848)) = 0.21;
        *(double*)(checked((nint)b + 856)) = 0.050;
        return b;
    }

    /// <summary>
    /// Copies every value of `c` into `b`: both 60-double blocks, at offsets 0 and 480, element by
    /// element. The outer counter runs 5 times and the inner counter runs 12 times, so 60 pairs of
    /// doubles are copied.
    /// </summary>
    [SpecialName]
    internal static unsafe WellDistributionNonAg* dbb(WellDistributionNonAg* b, WellDistributionNonAg* c)
    {
        // `wellDistributionNonAgPtr1` walks `c`'s second block. `wellDistributionNonAgPtr2` walks
        // `b`'s first block. Each write to `b`'s second block is then placed at +480 from the
        // current position in `b`.
        WellDistributionNonAg* wellDistributionNonAgPtr1 = (WellDistributionNonAg*)((nint)c + unchecked((nint)480));
        WellDistributionNonAg* wellDistributionNonAgPtr2 = b;
        uint num1 = 5u;
        do
        {
            // Inside the loop, the first-block source is found by adding the distance (c − b) to
            // the destination pointer. So only the destination and the second-block source
            // pointers need to advance.
            WellDistributionNonAg* wellDistributionNonAgPtr3 = wellDistributionNonAgPtr1;
            WellDistributionNonAg* wellDistributionNonAgPtr4 = wellDistributionNonAgPtr2;
            uint num2 = 12U;
            do
            {
                *(double*)wellDistributionNonAgPtr4 = *(double*)(checked(unchecked((nint)c - (nint)b) + (nint)wellDistributionNonAgPtr4));
                *(double*)(checked((nint)wellDistributionNonAgPtr4 + (nint)480)) = *(double*)wellDistributionNonAgPtr3;
                // Both walkers step by 8 bytes, one double. After the inner loop they are handed
                // back to the outer loop, so the next row continues where this one ended.
                WellDistributionNonAg* wellDistributionNonAgPtr5 = wellDistributionNonAgPtr4;
                wellDistributionNonAgPtr4 = (WellDistributionNonAg*)((nint)wellDistributionNonAgPtr5 + unchecked((nint)8));
                WellDistributionNonAg* wellDistributionNonAgPtr6 = wellDistributionNonAgPtr3;
                wellDistributionNonAgPtr3 = (WellDistributionNonAg*)((nint)wellDistributionNonAgPtr6 + unchecked((nint)8));
                num2 = unchecked(num2 - 1U);
            }
            while (num2 > 0U);
            wellDistributionNonAgPtr1 = wellDistributionNonAgPtr3;
            wellDistributionNonAgPtr2 = wellDistributionNonAgPtr4;
            num1 = unchecked(num1 - 1U);
        }
        while (num1 > 0U);
        return b;
    }

    /// <summary>
    /// Gives the same result as the copying `dbb`, but does nothing when `b` and `c` are the same
    /// object. It copies 6 doubles of each block per inner pass: 5 × 2 × 6 = 60 doubles per block.
    /// </summary>
    internal static unsafe WellDistributionNonAg* dbc(WellDistributionNonAg* b, WellDistributionNonAg* c)
    {
        if ((nint)c == (nint)b)
            return b;
        // `num1` is the byte distance from `b` to `c`. The middle write of each pass uses it to
        // reach `c`'s matching element from `b`'s position. The checked cast throws if the
        // distance does not fit in an int.
        int num1 = checked((int)unchecked((nint)c - (nint)b));
        WellDistributionNonAg* wellDistributionNonAgPtr1 = c;
        // The destination walker starts 8 bytes in, so writes at −8 through +32 cover one group of
        // six doubles. In the first pass, b+0..b+40 come from c+0..c+40, and b+480..b+520 come
        // from c+480..c+520.
        WellDistributionNonAg* wellDistributionNonAgPtr2 = (WellDistributionNonAg*)((nint)b + unchecked((nint)8));
        uint num2 = 5u;
        do
        {
            WellDistributionNonAg* wellDistributionNonAgPtr3 = wellDistributionNonAgPtr1;
            WellDistributionNonAg* wellDistributionNonAgPtr4 = wellDistributionNonAgPtr2;
            uint num3 = 2U;
            do
            {
                *(double*)((nint)wellDistributionNonAgPtr4 - unchecked((nint)8)) = *(double*)wellDistributionNonAgPtr3;
                *(double*)(checked((nint)wellDistributionNonAgPtr4 + unchecked((nint)472))) = *(double*)(checked((nint)wellDistributionNonAgPtr3 + (nint)480));
                *(double*)wellDistributionNonAgPtr4 = *(double*)(checked((nint)wellDistributionNonAgPtr4 + num1));
                *(double*)(checked((nint)wellDistributionNonAgPtr4 + (nint)480)) = *(double*)(checked((nint)wellDistributionNonAgPtr3 + unchecked((nint)488)));
                *(double*)(checked((nint)wellDistributionNonAgPtr4 + unchecked((nint)8))) = *(double*)(checked((nint)wellDistributionNonAgPtr3 + unchecked((nint)16)));
                *(double*)(checked((nint)wellDistributionNonAgPtr4 + unchecked((nint)488))) = *(double*)(checked((nint)wellDistributionNonAgPtr3 + unchecked((nint)496)));
                *(double*)(checked((nint)wellDistributionNonAgPtr4 + unchecked((nint)16))) = *(double*)(checked((nint)wellDistributionNonAgPtr3 + unchecked((nint)24)));
                *(double*)(checked((nint)wellDistributionNonAgPtr4 + unchecked((nint)496))) = *(double*)(checked((nint)wellDistributionNonAgPtr3 + unchecked((nint)504)));
                *(double*)(checked((nint)wellDistributionNonAgPtr4 + unchecked((nint)24))) = *(double*)(checked((nint)wellDistributionNonAgPtr3 + unchecked((nint)32)));
                *(double*)(checked((nint)wellDistributionNonAgPtr4 + unchecked((nint)504))) = *(double*)(checked((nint)wellDistributionNonAgPtr3 + (nint)512));
                *(double*)(checked((nint)wellDistributionNonAgPtr4 + unchecked((nint)32))) = *(double*)(checked((nint)wellDistributionNonAgPtr3 + unchecked((nint)40)));
                *(double*)(checked((nint)wellDistributionNonAgPtr4 + (nint)512)) = *(double*)(checked((nint)wellDistributionNonAgPtr3 + unchecked((nint)520)));
                // Both walkers move by 48 bytes, six doubles, matching the group size written
                // above.
                wellDistributionNonAgPtr3 = (WellDistributionNonAg*)((nint)wellDistributionNonAgPtr3 + unchecked((nint)48));
                wellDistributionNonAgPtr4 = (WellDistributionNonAg*)((nint)wellDistributionNonAgPtr4 + unchecked((nint)48));
                num3 = unchecked(num3 - 1U);
            }
            while (num3 > 0U);
            wellDistributionNonAgPtr1 = wellDistributionNonAgPtr3;
            wellDistributionNonAgPtr2 = wellDistributionNonAgPtr4;
            num2 = unchecked(num2 - 1U);
        }
        while (num2 > 0U);
        return b;
    }

    /// <summary>
    /// Copies a PDFDataRec. The leading string-layout part goes through `drq` with start 0 and
    /// count `uint.MaxValue`. The doubles at offsets 32 and 40 are copied directly. Self-assignment
    /// returns at once.
    /// </summary>
    internal static unsafe PDFDataRec* dbe(PDFDataRec* b, PDFDataRec* c)
    {
        if ((nint)b == (nint)c)
            return b;
        drq((std.gw*)b, (std.gw*)c, 0U, uint.MaxValue);
        *(double*)((nint)b + 32) = *(double*)((nint)c + 32);
        *(double*)((nint)b + 40) = *(double*)((nint)c + 40);
        return b;
    }

    /// <summary>
    /// Passes the object to `dmj`, which is also called by `dbs`.
    /// </summary>
    internal static unsafe void dbg(std.ht* b)
    {
        dmj((std.jt*)b);
    }

    /// <summary>
    /// Copies a PDFData through `dmh` unless both pointers name the same object.
    /// </summary>
    internal static unsafe PDFData* dbh(PDFData* b, PDFData* c)
    {
        if ((nint)c == (nint)b)
            return b;
        dmh((std.ht*)b, (std.ht*)c);
        return b;
    }

    /// <summary>
    /// Copies a WeatherReachData through `dlu` unless both pointers name the same object.
    /// </summary>
    internal static unsafe WeatherReachData* dbj(WeatherReachData* b, WeatherReachData* c)
    {
        if ((nint)c == (nint)b)
            return b;
        dlu((std.hp*)b, (std.hp*)c);
        return b;
    }

    internal static unsafe void dbp(cuBasinAcreageTable* b)
    {
        duv((std.jb*)b);
    }

    internal static unsafe void dbr(WellDistribution* b)
    {
        dmd((std.jr*)b);
    }

    internal static unsafe void dbs(PDFData* b)
    {
        dmj((std.jt*)b);
    }

    internal static unsafe void dbt(WeatherReachData* b)
    {
        dlw((std.jp*)b);
    }

    /// <summary>
    /// Takes the count of an inclusive range from two ints in CommonData: the value at offset 40
    /// minus the value at offset 36, plus 1. For example, 3 and 7 give 5. It also picks the element
    /// for `ibasin` from the array whose address is at offset 460, with elements 160 bytes apart.
    /// Both go to `cwn`, and the result is truncated to int.
    /// </summary>
    internal static unsafe int dck(CommonData* b, int ibasin, int cropno, int soilno, double appEff, [MarshalAs(UnmanagedType.U1)] bool hasSprayLoss, [MarshalAs(UnmanagedType.U1)] bool isFlood)
    {
        int num = checked(*(int*)((nint)b + unchecked((nint)40)) - *(int*)((nint)b + unchecked((nint)36)) + 1);
        // The element address is ibasin × 160 plus the base. For example, ibasin 2 gives base +
        // 320. The checked arithmetic throws on overflow instead of wrapping.
        return (int)cwn(checked(checked(unchecked(ibasin) * 160) + *(int*)((nint)b + unchecked((nint)460))), num, cropno, soilno, appEff, hasSprayLoss, isFlood);
    }

    /// <summary>
    /// Picks the same 160-byte element for `ibasin` as `dck`. It then calls `cwo` without the range
    /// count and without the spray and flood flags.
    /// </summary>
    internal static unsafe int dcl(CommonData* b, int ibasin, int cropno, double appeff)
    {
        return (int)cwo(checked(checked(unchecked(ibasin) * 160) + *(int*)((nint)b + unchecked((nint)460))), cropno, appeff);
    }

    /// <summary>
    /// Returns the address of the cuWeatherStationData embedded at offset 488 of CommonData, not a
    /// copy.
    /// </summary>
    internal static unsafe cuWeatherStationData* dcn(CommonData* b)
    {
        return (cuWeatherStationData*)((nint)b + unchecked((nint)488));
    }

    /// <summary>
    /// Copies `c` into the embedded station data. The leading int is copied directly, and the part
    /// starting at offset 4 goes through `dji`.
    /// </summary>
    internal static unsafe void dco(CommonData* b, cuWeatherStationData* c)
    {
        cuWeatherStationData* cuWeatherStationDataPtr = (cuWeatherStationData*)((nint)b + unchecked((nint)488));
        *(int*)cuWeatherStationDataPtr = *(int*)c;
        dji((std.je*)((nint)cuWeatherStationDataPtr + unchecked((nint)4)), (std.je*)((nint)c + 4));
    }

    /// <summary>
    /// Passes the embedded station data at offset 488 to `czc`.
    /// </summary>
    internal static unsafe void dcw(CommonData* b)
    {
        czc((cuWeatherStationData*)((nint)b + unchecked((nint)488)));
    }

    /// <summary>
    /// Stores the year type as an int at offset 664. `dda` and `ddc` read the same field.
    /// </summary>
    internal static unsafe void dcz(CommonData* b, ItemData.YearTypeEnum newYearType)
    {
        *(int*)((nint)b + unchecked((nint)664)) = (int)newYearType;
    }

    internal static unsafe ItemData.YearTypeEnum dda(CommonData* b)
    {
        return (ItemData.YearTypeEnum)(*(int*)((nint)b + unchecked((nint)664)));
    }

    /// <summary>
    /// Shifts index `m` by the year type stored at offset 664, wrapping around 12.
    /// </summary>
    internal static unsafe int ddc(CommonData* b, int m)
    {
        switch (*(int*)((nint)b + unchecked((nint)664)))
        {
            case 0:
                return m;
            // Type 1 maps m to (10 + m) mod 12. For example, m = 2 gives 0 and m = 5 gives 3.
            case 1:
                return (10 + m) % 12;
            // Type 2 maps m to (m + 9) mod 12. For example, m = 3 gives 0 and m = 0 gives 9.
            case 2:
                return (m + 9) % 12;
            // Any other stored value gives 0, whatever `m` is.
            default:
                return 0;
        }
    }

    /// <summary>
    /// Copies one of CommonData's three Kc arrays into `retData`. Alfalfa uses offset 596, Corn
    /// uses 612, and GrainHay1and2cutting uses 628. Each array is a begin/end pointer pair over
    /// 224-byte elements. Any other `which` returns without touching `retData`.
    /// </summary>
    internal static unsafe void ddg(CommonData* b, KcEnum which, std.hu* retData)
    {
        if (which == KcEnum.Alfalfa)
        {
            // The element count is (end − begin) / 224. `dng` gets that count for `retData` before
            // any element is copied with `dae`.
            dng(retData, checked((uint)((*(int*)((nint)b + unchecked((nint)596) + unchecked((nint)4)) - *(int*)((nint)b + unchecked((nint)596))) / 224)));
            uint num1 = 0;
            // An empty source array skips the loop, leaving `retData` as `dng` left it.
            if (0U < checked((uint)((*(int*)((nint)b + unchecked((nint)596) + unchecked((nint)4)) - *(int*)((nint)b + unchecked((nint)596))) / 224)))
            {
                int num2 = 0;
                do
                {
                    // `num2` is a byte offset shared by both arrays. The target and source
                    // elements sit at the same offset from their own begin pointers.
                    dae(checked(num2 + *(int*)retData), checked(num2 + *(int*)((nint)b + unchecked((nint)596))));
                    ++num1;
                    // The offset moves one 224-byte element per step. The loop ends once `num1`
                    // reaches the count, which is read again from the source pointers each time.
                    num2 = checked(num2 + 224);
                }
                while (num1 < checked((uint)((*(int*)((nint)b + unchecked((nint)596) + unchecked((nint)4)) - *(int*)((nint)b + unchecked((nint)596))) / 224)));
            }
        }
        else if (which == KcEnum.Corn)
        {
            dng(retData, checked((uint)((*(int*)((nint)b + unchecked((nint)612) + unchecked((nint)4)) - *(int*)((nint)b + unchecked((nint)612))) / 224)));
            uint num1 = 0;
            if (0U < checked((uint)((*(int*)((nint)b + unchecked((nint)612) + unchecked((nint)4)) - *(int*)((nint)b + unchecked((nint)612))) / 224)))
            {
                int num2 = 0;
                do
                {
                    dae(checked(num2 + *(int*)retData), checked(num2 + *(int*)((nint)b + unchecked((nint)612))));
                    ++num1;
                    num2 = checked(num2 + 224);
                }
                while (num1 < checked((uint)((*(int*)((nint)b + unchecked((nint)612) + unchecked((nint)4)) - *(int*)((nint)b + unchecked((nint)612))) / 224)));
            }
        }
        else
        {
            // Any value other than the three listed kinds makes no change.
            if (which != KcEnum.GrainHay1and2cutting)
                return;
            dng(retData, checked((uint)((*(int*)((nint)b + unchecked((nint)628) + unchecked((nint)4)) - *(int*)((nint)b + unchecked((nint)628))) / 224)));
            uint num1 = 0;
            if (0U < checked((uint)((*(int*)((nint)b + unchecked((nint)628) + unchecked((nint)4)) - *(int*)((nint)b + unchecked((nint)628))) / 224)))
            {
                int num2 = 0;
                do
                {
                    dae(checked(num2 + *(int*)retData), checked(num2 + *(int*)((nint)b + unchecked((nint)628))));
                    ++num1;
                    num2 = checked(num2 + 224);
                }
                while (num1 < checked((uint)((*(int*)((nint)b + unchecked((nint)628) + unchecked((nint)4)) - *(int*)((nint)b + unchecked((nint)628))) / 224)));
            }
        }
    }

    /// <summary>
    /// The reverse of `ddg`. It copies the caller's `kc` array into the CommonData array chosen by
    /// `which`: offset 596, 612 or 628. It first calls `dng` with the count from `kc`, then copies
    /// with `dae` element by element.
    /// </summary>
    internal static unsafe void ddh(CommonData* b, KcEnum which, std.hu* kc)
    {
        if (which == KcEnum.Alfalfa)
        {
            // The count comes from `kc`: (end − begin) / 224. For example, 672 bytes give 3
            // elements.
            dng((std.hu*)((nint)b + unchecked((nint)596)), checked((uint)((*(int*)((nint)kc + 4) - *(int*)kc) / 224)));
            uint num1 = 0;
            int num2 = *(int*)kc;
            if (0U < checked((uint)((*(int*)((nint)kc + 4) - num2) / 224)))
            {
                int num3 = 0;
                do
                {
                    dae(checked(num3 + *(int*)((nint)b + unchecked((nint)596))), checked(num3 + num2));
                    ++num1;
                    num3 = checked(num3 + 224);
                    // `kc`'s begin pointer is read again after each copy. The next source address
                    // and the loop bound then use its current value.
                    num2 = *(int*)kc;
                }
                while (num1 < checked((uint)((*(int*)((nint)kc + 4) - num2) / 224)));
            }
        }
        else if (which == KcEnum.Corn)
        {
            dng((std.hu*)((nint)b + unchecked((nint)612)), checked((uint)((*(int*)((nint)kc + 4) - *(int*)kc) / 224)));
            uint num1 = 0;
            int num2 = *(int*)kc;
            if (0U < checked((uint)((*(int*)((nint)kc + 4) - num2) / 224)))
            {
                int num3 = 0;
                do
                {
                    dae(checked(*(int*)((nint)b + unchecked((nint)612)) + num3), checked(num2 + num3));
                    ++num1;
                    num3 = checked(num3 + 224);
                    num2 = *(int*)kc;
                }
                while (num1 < checked((uint)((*(int*)((nint)kc + 4) - num2) / 224)));
            }
        }
        else
        {
            // Other `which` values leave CommonData unchanged.
            if (which != KcEnum.GrainHay1and2cutting)
                return;
            CommonData* p1 = (CommonData*)((nint)b + unchecked((nint)628));
            dng((std.hu*)p1, checked((uint)((*(int*)((nint)kc + 4) - *(int*)kc) / 224)));
            uint num1 = 0;
            int num2 = *(int*)kc;
            if (0U < checked((uint)((*(int*)((nint)kc + 4) - num2) / 224)))
            {
                int num3 = 0;
                do
                {
                    dae(checked(num3 + *(int*)p1), checked(num2 + num3));
                    ++num1;
                    num3 = checked(num3 + 224);
                    num2 = *(int*)kc;
                }
                while (num1 < checked((uint)((*(int*)((nint)kc + 4) - num2) / 224)));
            }
        }
    }

    /// <summary>
    /// Empties the three-pointer container at offset 12 of a cuKcTable. If its begin pointer is
    /// set, `imw` runs on it and the buffer is freed. All three pointers are then zeroed in any
    /// case, so a second call does nothing more.
    /// </summary>
    internal static unsafe void ddo(cuKcTable* b)
    {
        std.jn* jnPtr = (std.jn*)((nint)b + unchecked((nint)12));
        if ((int)*(int*)jnPtr != 0)
        {
            imw((std._Container_base0*)jnPtr);
            delete((void*)*(int*)jnPtr);
        }
        *(int*)jnPtr = 0;
        *(int*)((nint)jnPtr + unchecked((nint)4)) = 0;
        *(int*)((nint)jnPtr + unchecked((nint)8)) = 0;
    }

    /// <summary>
    /// Finds the position of `cropno` with `ddr` and returns false when that position is negative.
    /// Otherwise it calls `daf` on the element at that position in each non-empty Kc array, passing
    /// the new crop type.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ddp(CommonData* b, int cropno, cuCropTableFields.CropTypeEnum newcroptype)
    {
        int num0 = ddr(b, cropno);
        if (num0 < 0)
            return false;
        bool flag = false;
        // Byte offset of the entry within each 224-byte element array. For example, position 2
        // gives 448.
        int num1 = num0 * 224;
        int num4 = *(int*)((nint)b + unchecked((nint)596));
        // An array counts as non-empty when (end − begin) / 224 is above zero. Empty arrays are
        // skipped.
        if (checked((uint)((*(int*)((nint)b + unchecked((nint)596) + unchecked((nint)4)) - num4) / 224)) > 0U)
            flag = daf(checked(num1 + num4), KcEnum.Alfalfa, newcroptype);
        int num2 = *(int*)((nint)b + unchecked((nint)612));
        if (checked((uint)((*(int*)((nint)b + unchecked((nint)612) + unchecked((nint)4)) - num2) / 224)) > 0U)
            flag = daf(checked(num1 + num2), KcEnum.Corn, newcroptype);
        int num3 = *(int*)((nint)b + unchecked((nint)628));
        if (checked((uint)((*(int*)((nint)b + unchecked((nint)628) + unchecked((nint)4)) - num3) / 224)) > 0U)
            flag = daf(checked(num1 + num3), KcEnum.GrainHay1and2cutting, newcroptype);
        // `flag` is overwritten, not combined, by each call. The result is from the last non-empty
        // array in the order Alfalfa, Corn, GrainHay1and2cutting, or false if all were empty.
        return flag;
    }

    /// <summary>
    /// Resets the string-layout field of a DataError. A capacity of 16 or more at offset 20 means
    /// the text lives in a separate buffer whose pointer is at offset 0, so that buffer is freed.
    /// Capacity 15, length 0 and a zero first byte then mark it as empty and inline.
    /// </summary>
    internal static unsafe void deg(DataError* b)
    {
        DataError* dataErrorPtr = (DataError*)((nint)b + unchecked((nint)20));
        if (16U <= *(uint*)dataErrorPtr)
            delete((void*)*(int*)b);
        *(int*)dataErrorPtr = 15;
        *(int*)((nint)b + unchecked((nint)16)) = 0;
        *(sbyte*)b = (sbyte)0;
    }

    internal static unsafe void del(cuWellData* b)
    {
        dzv((std.jo*)b);
    }

    /// <summary>
    /// Copies a UserETData through its TimeData part with `ghw`. Self-assignment returns at once.
    /// </summary>
    internal static unsafe UserETData* dfq(UserETData* b, UserETData* c)
    {
        if ((nint)b == (nint)c)
            return b;
        ghw((TimeData*)b, (TimeData*)c);
        return b;
    }

    /// <summary>
    /// Copies a WaterUptakeData. The TimeData part goes through `ghw`, and the double at 32 and the
    /// int at 40 are copied directly. Self-assignment returns at once.
    /// </summary>
    internal static unsafe WaterUptakeData* dfs(WaterUptakeData* b, WaterUptakeData* c)
    {
        if ((nint)b == (nint)c)
            return b;
        ghw((TimeData*)b, (TimeData*)c);
        *(double*)(checked((nint)b + unchecked((nint)32))) = *(double*)(checked((nint)c + unchecked((nint)32)));
        *(int*)(checked((nint)b + unchecked((nint)40))) = *(int*)(checked((nint)c + unchecked((nint)40)));
        return b;
    }

    /// <summary>
    /// Builds a SortStation from a station index at offset 0 and a distance at offset 8.
    /// </summary>
    internal static unsafe SortStation* dft(SortStation* b, int istation, double dist)
    {
        *(int*)b = istation;
        *(double*)((nint)b + unchecked((nint)8)) = dist;
        return b;
    }

    /// <summary>
    /// Builds a SortStation as a field-by-field copy of `c`.
    /// </summary>
    [SpecialName]
    internal static unsafe SortStation* dft(SortStation* b, SortStation* c)
    {
        *(int*)b = *(int*)c;
        *(double*)((nint)b + unchecked((nint)8)) = *(double*)((nint)c + 8);
        return b;
    }

    /// <summary>
    /// Assigns `c` into `b` field by field, skipping the work when both are the same object.
    /// </summary>
    internal static unsafe SortStation* dfu(SortStation* b, SortStation* c)
    {
        if ((nint)c == (nint)b)
            return b;
        *(int*)b = *(int*)c;
        *(double*)((nint)b + unchecked((nint)8)) = *(double*)((nint)c + 8);
        return b;
    }

    /// <summary>
    /// Orders SortStations by distance alone. It is true only when `b`'s distance is strictly
    /// smaller. For example, 2.5 against 3.0 gives true, and equal distances give false both ways.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dfv(SortStation* b, SortStation* r1)
    {
        return *(double*)((nint)b + unchecked((nint)8)) < *(double*)((nint)r1 + 8);
    }

    /// <summary>
    /// Builds a string-layout value as a copy of `_Right`. The three resets first give `b` an empty
    /// inline state: capacity 15, length 0, terminator 0. `drq` then starts from known fields
    /// instead of whatever the memory held.
    /// </summary>
    [SpecialName]
    internal static unsafe std.gw* dfx(std.gw* b, std.gw* _Right)
    {
        *(int*)((nint)b + unchecked((nint)20)) = 15;
        *(int*)((nint)b + unchecked((nint)16)) = 0;
        *(sbyte*)b = (sbyte)0;
        // Start 0 and count `uint.MaxValue` pass `_Right`'s whole content to `drq`.
        drq(b, _Right, 0U, uint.MaxValue);
        return b;
    }

    /// <summary>
    /// Builds an empty string-layout value: capacity 15, length 0, zero terminator. There is no
    /// separate buffer.
    /// </summary>
    internal static unsafe std.gw* dfx(std.gw* b)
    {
        *(int*)((nint)b + unchecked((nint)20)) = 15;
        *(int*)((nint)b + unchecked((nint)16)) = 0;
        *(sbyte*)b = (sbyte)0;
        return b;
    }

    /// <summary>
    /// Builds a value from the first `_Count` bytes at `_Ptr`, after resetting to the empty state
    /// that `drq` expects.
    /// </summary>
    internal static unsafe std.gw* dfx(std.gw* b, sbyte* _Ptr, uint _Count)
    {
        *(int*)((nint)b + unchecked((nint)20)) = 15;
        *(int*)((nint)b + unchecked((nint)16)) = 0;
        *(sbyte*)b = (sbyte)0;
        drq(b, _Ptr, _Count);
        return b;
    }

    /// <summary>
    /// Builds a value from a zero-terminated byte string. The length is found by scanning, then
    /// `drq` runs after the empty-state reset.
    /// </summary>
    internal static unsafe std.gw* dfx(std.gw* b, sbyte* _Ptr)
    {
        *(int*)((nint)b + unchecked((nint)20)) = 15;
        *(int*)((nint)b + unchecked((nint)16)) = 0;
        *(sbyte*)b = (sbyte)0;
        sbyte* numPtr = _Ptr;
        // The scan stops at the first zero byte, so the terminator is not counted. For example,
        // two bytes before the zero give a count of 2, and a leading zero gives 0.
        if ((int)*_Ptr != 0)
        {
            do
            {
                numPtr = (sbyte*)((nint)numPtr + unchecked((nint)1));
            }
            while ((int)*numPtr != 0);
        }
        // The length is the pointer distance. The checked cast throws if it exceeds the int range.
        int num = checked((int)unchecked((nint)numPtr - (nint)_Ptr));
        drq(b, _Ptr, (uint)num);
        return b;
    }

    /// <summary>
    /// Like the copying `dfx`, but it uses the two-argument `drq` overload after the empty-state
    /// reset.
    /// </summary>
    internal static unsafe std.gw* irp(std.gw* b, std.gw* _Right)
    {
        *(int*)((nint)b + unchecked((nint)20)) = 15;
        *(int*)((nint)b + unchecked((nint)16)) = 0;
        *(sbyte*)b = (sbyte)0;
        drq(b, _Right);
        return b;
    }

    /// <summary>
    /// Assigns `_Right` into an existing value through the two-argument `drq`, without a reset.
    /// </summary>
    internal static unsafe std.gw* dfy(std.gw* b, std.gw* _Right)
    {
        return drq(b, _Right);
    }

    /// <summary>
    /// Frees the separate buffer when the capacity at offset 20 is at least 16. It then resets `b`
    /// to an empty inline value.
    /// </summary>
    internal static unsafe void dfz(std.gw* b)
    {
        if (16U <= *(uint*)((nint)b + unchecked((nint)20)))
            delete((void*)*(int*)b);
        *(int*)((nint)b + unchecked((nint)20)) = 15;
        *(int*)((nint)b + unchecked((nint)16)) = 0;
        *(sbyte*)b = (sbyte)0;
    }

    /// <summary>
    /// Assigns all of `_Right` through `drq` with start 0 and count `uint.MaxValue`.
    /// </summary>
    internal static unsafe std.gw* irq(std.gw* b, std.gw* _Right)
    {
        return drq(b, _Right, 0U, uint.MaxValue);
    }

    /// <summary>
    /// Assigns a zero-terminated byte string by measuring it as `dfx` does and passing the byte
    /// count to `drq`.
    /// </summary>
    internal static unsafe std.gw* dfy(std.gw* b, sbyte* _Ptr)
    {
        sbyte* numPtr = _Ptr;
        if ((int)*_Ptr != 0)
        {
            do
            {
                numPtr = (sbyte*)((nint)numPtr + unchecked((nint)1));
            }
            while ((int)*numPtr != 0);
        }
        int num = checked((int)unchecked((nint)numPtr - (nint)_Ptr));
        return drq(b, _Ptr, (uint)num);
    }

    /// <summary>
    /// Passes all of `_Right` to `dgb`, using start 0 and count `uint.MaxValue`.
    /// </summary>
    internal static unsafe std.gw* dga(std.gw* b, std.gw* _Right)
    {
        return dgb(b, _Right, 0U, uint.MaxValue);
    }

    /// <summary>
    /// Measures a zero-terminated byte string and passes it with its length to `dgb`.
    /// </summary>
    internal static unsafe std.gw* dga(std.gw* b, sbyte* _Ptr)
    {
        sbyte* numPtr = _Ptr;
        if ((int)*_Ptr != 0)
        {
            do
            {
                numPtr = (sbyte*)((nint)numPtr + unchecked((nint)1));
            }
            while ((int)*numPtr != 0);
        }
        int num = checked((int)unchecked((nint)numPtr - (nint)_Ptr));
        return dgb(b, _Ptr, (uint)num);
    }

    /// <summary>
    /// Same forwarding as the `_Right` form of `dga`: the whole of `_Right` goes to the
    /// four-argument `dgb`.
    /// </summary>
    internal static unsafe std.gw* dgb(std.gw* b, std.gw* _Right)
    {
        return dgb(b, _Right, 0U, uint.MaxValue);
    }

    /// <summary>
    /// Measures a zero-terminated byte string and passes it with its length to the three-argument
    /// `dgb`.
    /// </summary>
    internal static unsafe std.gw* dgb(std.gw* b, sbyte* _Ptr)
    {
        sbyte* numPtr = _Ptr;
        if ((int)*_Ptr != 0)
        {
            do
            {
                numPtr = (sbyte*)((nint)numPtr + unchecked((nint)1));
            }
            while ((int)*numPtr != 0);
        }
        int num = checked((int)unchecked((nint)numPtr - (nint)_Ptr));
        return dgb(b, _Ptr, (uint)num);
    }

    /// <summary>
    /// Writes the address of the first character into `c`.
    /// </summary>
    internal static unsafe std.ch* dgd(std.gw* b, std.ch* c)
    {
        sbyte* numPtr;
        // A capacity of 16 or more means the characters are in a separate buffer whose pointer is
        // at offset 0. Otherwise they sit inline at `b` itself.
        if (16U <= *(uint*)((nint)b + unchecked((nint)20)))
            numPtr = (sbyte*)*(int*)b;
        else
            numPtr = (sbyte*)b;
        *(int*)c = (int)numPtr;
        return c;
    }

    /// <summary>
    /// Writes the address one past the last character into `c`: data start plus the length at
    /// offset 16. For example, inline text of length 5 at address A gives A + 5.
    /// </summary>
    internal static unsafe std.ch* dge(std.gw* b, std.ch* c)
    {
        sbyte* numPtr;
        if (16U <= *(uint*)((nint)b + unchecked((nint)20)))
            numPtr = (sbyte*)*(int*)b;
        else
            numPtr = (sbyte*)b;
        *(int*)c = checked((int)(checked((nint)(*(int*)((nint)b + unchecked((nint)16))) + (nint)numPtr)));
        return c;
    }

    /// <summary>
    /// Returns the length field at offset 16. `dgi` reads the same field.
    /// </summary>
    internal static unsafe uint dgh(std.gw* b)
    {
        return *(uint*)((nint)b + unchecked((nint)16));
    }

    internal static unsafe uint dgi(std.gw* b)
    {
        return *(uint*)((nint)b + unchecked((nint)16));
    }

    /// <summary>
    /// True only when the length at offset 16 is zero. Capacity does not count.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dgj(std.gw* b)
    {
        return *(int*)((nint)b + unchecked((nint)16)) == 0;
    }

    /// <summary>
    /// Finds `_Right`'s data address, inline or separate, and its length. It then calls the
    /// four-argument `dgk` with the caller's offset.
    /// </summary>
    internal static unsafe uint dgk(std.gw* b, std.gw* _Right, uint _Off)
    {
        uint num = *(uint*)((nint)_Right + unchecked((nint)16));
        sbyte* numPtr;
        if (16U <= *(uint*)((nint)_Right + unchecked((nint)20)))
            numPtr = (sbyte*)*(int*)_Right;
        else
            numPtr = (sbyte*)_Right;
        return dgk(b, numPtr, _Off, num);
    }

    /// <summary>
    /// Measures a zero-terminated byte string and calls the four-argument `dgk` with it and `_Off`.
    /// </summary>
    internal static unsafe uint dgk(std.gw* b, sbyte* _Ptr, uint _Off)
    {
        sbyte* numPtr = _Ptr;
        if ((int)*_Ptr != 0)
        {
            do
            {
                numPtr = (sbyte*)((nint)numPtr + unchecked((nint)1));
            }
            while ((int)*numPtr != 0);
        }
        int num = checked((int)unchecked((nint)numPtr - (nint)_Ptr));
        return dgk(b, _Ptr, _Off, (uint)num);
    }

    /// <summary>
    /// Measures a zero-terminated byte string and calls the four-argument `dgm` with it and `_Off`.
    /// </summary>
    internal static unsafe uint dgm(std.gw* b, sbyte* _Ptr, uint _Off)
    {
        sbyte* numPtr = _Ptr;
        if ((int)*_Ptr != 0)
        {
            do
            {
                numPtr = (sbyte*)((nint)numPtr + unchecked((nint)1));
            }
            while ((int)*numPtr != 0);
        }
        int num = checked((int)unchecked((nint)numPtr - (nint)_Ptr));
        return dgm(b, _Ptr, _Off, (uint)num);
    }

    /// <summary>
    /// Compares all of `b`, from position 0 for its full length, against all of `_Right`'s
    /// characters through the five-argument `dgo`.
    /// </summary>
    internal static unsafe int dgo(std.gw* b, std.gw* _Right)
    {
        uint num = *(uint*)((nint)_Right + unchecked((nint)16));
        sbyte* numPtr;
        if (16U <= *(uint*)((nint)_Right + unchecked((nint)20)))
            numPtr = (sbyte*)*(int*)_Right;
        else
            numPtr = (sbyte*)_Right;
        return dgo(b, 0U, *(uint*)((nint)b + unchecked((nint)16)), numPtr, num);
    }

    /// <summary>
    /// Compares all of `b` against a zero-terminated byte string. The string's length is found by
    /// scanning.
    /// </summary>
    internal static unsafe int dgo(std.gw* b, sbyte* _Ptr)
    {
        sbyte* numPtr = _Ptr;
        if ((int)*_Ptr != 0)
        {
            do
            {
                numPtr = (sbyte*)((nint)numPtr + unchecked((nint)1));
            }
            while ((int)*numPtr != 0);
        }
        int num = checked((int)unchecked((nint)numPtr - (nint)_Ptr));
        return dgo(b, 0U, *(uint*)((nint)b + unchecked((nint)16)), _Ptr, (uint)num);
    }

    /// <summary>
    /// Builds a copy for the two-byte-character layout. The empty inline state is capacity 7,
    /// length 0 and a 16-bit zero. It is set before `dsc` copies all of `_Right`.
    /// </summary>
    [SpecialName]
    internal static unsafe std.hh* dgp(std.hh* b, std.hh* _Right)
    {
        *(int*)((nint)b + unchecked((nint)20)) = 7;
        *(int*)((nint)b + unchecked((nint)16)) = 0;
        *(short*)b = (short)0;
        dsc(b, _Right, 0U, uint.MaxValue);
        return b;
    }

    /// <summary>
    /// Frees the separate buffer of a two-byte-character value when the capacity is 8 or more,
    /// because up to 7 characters fit inline. It then resets to the empty inline state.
    /// </summary>
    internal static unsafe void dgq(std.hh* b)
    {
        if (8U <= *(uint*)((nint)b + unchecked((nint)20)))
            delete((void*)*(int*)b);
        *(int*)((nint)b + unchecked((nint)20)) = 7;
        *(int*)((nint)b + unchecked((nint)16)) = 0;
        *(short*)b = (short)0;
    }

    /// <summary>
    /// Returns the character count at offset 16, not a byte count.
    /// </summary>
    internal static unsafe uint dgr(std.hh* b)
    {
        return *(uint*)((nint)b + unchecked((nint)16));
    }

    /// <summary>
    /// Builds an empty float buffer by zeroing the begin, end and capacity-end pointers.
    /// </summary>
    internal static unsafe std.it* dgv(std.it* b)
    {
        *(int*)(checked((nint)b + unchecked((nint)4))) = 0;
        *(int*)b = 0;
        *(int*)((nint)b + unchecked((nint)8)) = 0;
        return b;
    }

    /// <summary>
    /// Appends `*_Val` at the end of a float buffer. When end equals capacity-end, `dsr` runs with
    /// 1 before the store. The end pointer then moves forward one float.
    /// </summary>
    internal static unsafe void dgw(std.it* b, float* _Val)
    {
        uint num1 = *(uint*)((nint)b + unchecked((nint)4));
        float* numPtr1;
        float* numPtr2;
        // Checks whether `_Val` points into the buffer's own elements, meaning begin ≤ `_Val` <
        // end. That case needs special handling because `dsr` may relocate them.
        if (!((uint)(*(int*)b) > (nuint)(nint)_Val) && !((nuint)(nint)_Val >= num1))
        {
            // The element index is saved before `dsr` runs. For example, `_Val` = begin + 8 gives
            // index 2.
            nint num2 = checked(checked((nint)_Val - *(int*)b) >> 2);
            if ((int)num1 == *(int*)((nint)b + unchecked((nint)8)))
                dsr(b, 1U);
            // The source is found again from the begin pointer read after `dsr`. A moved buffer is
            // therefore read at its new address, not the stale one.
            float* numPtr3 = (float*)(checked(num2 * unchecked((uint)sizeof(float))) + *(int*)b);
            numPtr2 = (float*)*(int*)((nint)b + unchecked((nint)4));
            numPtr1 = numPtr2;
            bool stored = false;
            // The store is skipped when the end pointer is null. The two-argument `delete` in the
            // finally block runs only if the store did not complete.
            try
            {
                if (numPtr2 != null)
                    *numPtr2 = *numPtr3;
                stored = true;
            }
            finally
            {
                if (!stored)
                    delete((void*)numPtr1, (void*)numPtr2);
            }
            *(int*)((nint)b + unchecked((nint)4)) = unchecked(*(int*)((nint)b + unchecked((nint)4)) + (int)sizeof(float));
        }
        else
        {
            // `_Val` lies outside the buffer, so it stays valid across `dsr` and is read directly.
            if ((int)num1 == *(int*)((nint)b + unchecked((nint)8)))
                dsr(b, 1U);
            numPtr2 = (float*)*(int*)((nint)b + unchecked((nint)4));
            numPtr1 = numPtr2;
            bool stored = false;
            try
            {
                if (numPtr2 != null)
                    *numPtr2 = *_Val;
                stored = true;
            }
            finally
            {
                if (!stored)
                    delete((void*)numPtr1, (void*)numPtr2);
            }
            *(int*)((nint)b + unchecked((nint)4)) = unchecked(*(int*)((nint)b + unchecked((nint)4)) + (int)sizeof(float));
        }
    }

    /// <summary>
    /// Empties a float buffer. `imw` runs and the storage is freed only when a begin pointer
    /// exists. All three pointers are zeroed in every case.
    /// </summary>
    internal static unsafe void dgx(std.it* b)
    {
        if (*(int*)b != 0)
        {
            imw((std._Container_base0*)b);
            delete((void*)*(int*)b);
        }
        *(int*)b = 0;
        *(int*)((nint)b + unchecked((nint)4)) = 0;
        *(int*)((nint)b + unchecked((nint)8)) = 0;
    }

    /// <summary>
    /// Assigns one float buffer to another, reusing storage where it can. `imw` runs first. An
    /// empty source goes to `dhg`. Otherwise one of three cases applies, chosen by how the source
    /// count compares with the current size and capacity. Assigning a buffer to itself returns at
    /// once.
    /// </summary>
    internal static unsafe std.it* dgy(std.it* b, std.it* _Right)
    {
        if ((nint)b != (nint)_Right)
        {
            imw((std._Container_base0*)b);
            int num1 = *(int*)_Right;
            int num2 = *(int*)((nint)_Right + unchecked((nint)4));
            int num3 = checked(unchecked((checked(num2 - num1)) >> 2));
            // `num3` is the source element count, (end − begin) / 4. For example, 12 bytes give 3.
            if (num3 == 0)
            {
                dhg(b);
            }
            else
            {
                int num4 = *(int*)b;
                int num5 = checked(unchecked((*(int*)((nint)b + unchecked((nint)4))) - num4) >> 2);
                // The source fits in the current size. All of its bytes are moved over the front,
                // and end is set to begin + count × 4. For example, 3 source elements over 5
                // current ones leave end at begin + 12.
                if ((uint)num3 <= (uint)num5)
                {
                    checked
                    {
                        memmove((void*)num4, (void*)num1, (uint)unchecked((nint)num2 - (nint)num1 >> 2 << 2));
                        *(int*)((nint)b + unchecked((nint)4)) = (*(int*)((nint)_Right + unchecked((nint)4)) - *(int*)_Right >> 2) * (int)sizeof(float) + *(int*)b;
                    }
                }
                else if ((uint)num3 <= (uint)unchecked((*(int*)((nint)b + unchecked((nint)8))) - num4) >> 2)
                {
                    checked
                    {
                        // The source fits in capacity but not in the current size. `exp` receives
                        // the first `num5` source elements (range from `num1` to `num6`) and the
                        // target start. The rest are then moved to the old end, and end moves past
                        // them.
                        int num6 = unchecked(num1 + num5 * (int)sizeof(float));
                        exp(num1, (void*)num6, (void*)num4);
                        int num7 = *(int*)((nint)b + unchecked((nint)4));
                        ref int local1 = ref *(int*)((nint)b + unchecked((nint)4));
                        // For example, with 5 current and 8 source elements, 3 floats (12 bytes)
                        // follow the old end.
                        uint num8 = (uint)((*(int*)((nint)_Right + unchecked((nint)4)) - num6 >> 2) * (int)sizeof(float));
                        void* numPtr = memmove((void*)num7, (void*)num6, num8);
                        local1 = (int)numPtr + (int)num8;
                    }
                }
                else
                {
                    // The source exceeds capacity. Old storage is freed, `dso` is asked for room
                    // for the whole count, and `exq` copies the source range. Its return value
                    // becomes the new end.
                    if (num4 != 0)
                        delete((void*)num4);
                    uint szmax = (uint)(unchecked((*(int*)((nint)_Right + unchecked((nint)4))) - *(int*)_Right) >> 2);
                    if (dso(b, szmax))
                    {
                        checked
                        {
                            int num6 = exq(b, *(int*)_Right, *(int*)((nint)_Right + unchecked((nint)4)), *(int*)b);
                            *(int*)((nint)b + unchecked((nint)4)) = num6;
                        }
                    }
                }
            }
        }
        return b;
    }

    /// <summary>
    /// Writes the begin pointer into iterator `c` and returns `c`.
    /// </summary>
    internal static unsafe std.iu* dgz(std.it* b, std.iu* c)
    {
        *(int*)c = *(int*)b;
        return c;
    }

    /// <summary>
    /// Returns the element count: (end − begin) / 4. For example, 20 bytes give 5.
    /// </summary>
    internal static unsafe uint dhb(std.it* b)
    {
        return (uint)checked(unchecked((*(int*)((nint)b + unchecked((nint)4))) - *(int*)b) >> 2);
    }

    /// <summary>
    /// Returns the address of element `_Pos`: begin + _Pos × 4. For example, position 3 gives begin
    /// + 12.
    /// </summary>
    internal static unsafe float* dhc(std.it* b, uint _Pos)
    {
        return (float*)((int)(unchecked(_Pos * (uint)sizeof(float))) + *(int*)b);
    }

    /// <summary>
    /// The same append as `dgw`. It saves the index when `_Val` points into the buffer, calls `dsr`
    /// when the buffer is full, and re-reads begin before copying.
    /// </summary>
    internal static unsafe void irr(std.it* b, float* _Val)
    {
        uint num1 = *(uint*)((nint)b + unchecked((nint)4));
        float* numPtr1;
        float* numPtr2;
        if (!((uint)(*(int*)b) > (nuint)(nint)_Val) && !((nuint)(nint)_Val >= num1))
        {
            nint num2 = checked(checked((nint)_Val - *(int*)b) >> 2);
            if ((int)num1 == *(int*)((nint)b + unchecked((nint)8)))
                dsr(b, 1U);
            float* numPtr3 = (float*)(checked(num2 * unchecked((uint)sizeof(float))) + *(int*)b);
            numPtr2 = (float*)*(int*)((nint)b + unchecked((nint)4));
            numPtr1 = numPtr2;
            bool stored = false;
            try
            {
                if (numPtr2 != null)
                    *numPtr2 = *numPtr3;
                stored = true;
            }
            finally
            {
                if (!stored)
                    delete((void*)numPtr1, (void*)numPtr2);
            }
            *(int*)((nint)b + unchecked((nint)4)) = unchecked(*(int*)((nint)b + unchecked((nint)4)) + (int)sizeof(float));
        }
        else
        {
            if ((int)num1 == *(int*)((nint)b + unchecked((nint)8)))
                dsr(b, 1U);
            float* numPtr3 = (float*)*(int*)((nint)b + unchecked((nint)4));
            numPtr2 = numPtr3;
            numPtr1 = numPtr3;
            bool stored = false;
            try
            {
                if (numPtr3 != null)
                    *numPtr3 = *_Val;
                stored = true;
            }
            finally
            {
                if (!stored)
                    delete((void*)numPtr1, (void*)numPtr2);
            }
            *(int*)((nint)b + unchecked((nint)4)) = unchecked(*(int*)((nint)b + unchecked((nint)4)) + (int)sizeof(float));
        }
    }

    /// <summary>
    /// Removes the last float by moving end back 4 bytes. When begin equals end, nothing changes.
    /// </summary>
    internal static unsafe void dhd(std.it* b)
    {
        uint num = *(uint*)((nint)b + unchecked((nint)4));
        if ((int)*(int*)b != (int)num)
            *(int*)((nint)b + unchecked((nint)4)) = checked((int)num - (int)sizeof(float));
    }

    /// <summary>
    /// Forwards the insert position, count and value unchanged to `dst`.
    /// </summary>
    internal static unsafe void dhe(std.it* b, std.fv _Where, uint _Count, float* _Val)
    {
        dst(b, _Where, _Count, _Val);
    }

    /// <summary>
    /// Returns the uint at offset 16 of a std.iv.
    /// </summary>
    internal static unsafe uint dhh(std.iv* b)
    {
        return *(uint*)((nint)b + unchecked((nint)16));
    }
}
