partial class Module1
{
  /// <summary>
  /// Builds an ItemData in place at _Ptr from _Val through ggw, doing nothing when _Ptr is null.
  /// The flag is set only after ggw returns, so the finally block frees the storage only when ggw
  /// throws; gpa, itf and gpy all follow this pattern.
  /// </summary>
  internal static unsafe void gpa (std.oz* b, ItemData* _Ptr, ItemData* _Val)
  {
    {
      ItemData* tr32 = _Ptr;
      void * tr42 = (void *) _Ptr;
      {
        bool tr3 = false;
        try {
        if (_Ptr != (ItemData *) 0)
        {
          ggw(_Ptr, _Val);
        }
        tr3 = true;
        }
        finally {
          if (!tr3)
          {
            delete (tr32, tr42);
          }
        }
      }
    }
  }


  internal static unsafe void itf (std.oz* b, ItemData* _Ptr, ItemData* _Val)
  {
    ItemData* tr18 = _Ptr;
    {
      bool tr8 = false;
      try {
      if (_Ptr != (ItemData *) 0)
      {
        ggw(_Ptr, _Val);
      }
      tr8 = true;
      }
      finally {
        if (!tr8)
        {
          delete (tr18, (void *) _Ptr);
        }
      }
    }
  }


  /// <summary>
  /// The int at slot 1 holds the iterator's position; this step moves it forward by one and returns
  /// the same iterator so calls can chain.
  /// </summary>
  internal static unsafe std.uu* gpc (std.uu* b)
  {
    *((int *) b + 1) = *((int *) b + 1) + 1;
    return b;
  }


  /// <summary>
  /// Two iterators count as different when their slot-1 positions differ; the container pointer at
  /// slot 0 is not compared.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool gpd (std.uu* b, std.uu* _Right)
  {
    return *((int *) b + 1) == *((int *) _Right + 1)
             ? false
             : true;
  }


  internal static unsafe std.ut* gpf (std.ut* b)
  {
    *((int *) b + 1) = *((int *) b + 1) + 1;
    return b;
  }


  /// <summary>
  /// Equality compares only the slot-1 positions, so it is the exact negation of gpd.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool gpg (std.uu* b, std.uu* _Right)
  {
    return *((int *) b + 1) == *((int *) _Right + 1)
             ? true
             : false;
  }


  /// <summary>
  /// Stores the int at _Src into the float slot _Pdest, which converts it to float. Nothing is
  /// written when _Pdest is null, and the storage is freed only if the store does not finish.
  /// </summary>
  internal static unsafe void gph (std.lb* _Alval, float* _Pdest, int* _Src)
  {
    {
      float* tr26 = _Pdest;
      {
        bool tr1 = false;
        try {
        if (_Pdest != (float *) 0)
        {
          *_Pdest = *_Src;
        }
        tr1 = true;
        }
        finally {
          if (!tr1)
          {
            delete (tr26, (void *) _Pdest);
          }
        }
      }
    }
  }


  /// <summary>
  /// Dispatches a float range rotation to gqm; the two null pointers only fix the overload's types.
  /// </summary>
  internal static unsafe void gpi (float* _First, float* _Mid, float* _Last, std.random_access_iterator_tag __unnamed003)
  {
    gqm(_First, _Mid, _Last, (int *) 0, (float *) 0);
  }


  /// <summary>
  /// Returns the tag it was given; the second argument only selects the overload.
  /// </summary>
  internal static unsafe std.random_access_iterator_tag* gpl (std.random_access_iterator_tag* b, std.ld* c)
  {
    return b;
  }


  internal static unsafe void gpn (std.uv _First, std.uv _Mid, std.uv _Last, std.random_access_iterator_tag __unnamed003)
  {
    gqr(_First, _Mid, _Last, null, null);
  }


  /// <summary>
  /// Moves the position held in int slot 2 by _Off, which may be negative to step backward.
  /// </summary>
  internal static unsafe void gpp (std.ld* _Where, int _Off)
  {
    *((int *) _Where + 2) = *((int *) _Where + 2) + _Off;
  }


  internal static unsafe YearlyData* gpq (YearlyData* _Arg)
  {
    return _Arg;
  }


  internal static unsafe std.random_access_iterator_tag* gpr (std.random_access_iterator_tag* b, std.ux* c)
  {
    return b;
  }


  internal static unsafe void gpt (std.ut _First, std.ut _Mid, std.ut _Last, std.random_access_iterator_tag __unnamed003)
  {
    gqx(_First, _Mid, _Last, null, null);
  }


  internal static unsafe void gpv (std.ux* _Where, int _Off)
  {
    *((int *) _Where + 2) = *((int *) _Where + 2) + _Off;
  }


  internal static unsafe ItemData* gpw (ItemData* _Arg)
  {
    return _Arg;
  }


  internal static unsafe ItemData* gpx (ItemData* _Arg)
  {
    return _Arg;
  }


  internal static unsafe void gpy (ItemData* _Ptr, ItemData* _Val)
  {
    {
      ItemData* tr16 = _Ptr;
      void * tr26 = (void *) _Ptr;
      {
        bool tr3 = false;
        try {
        if (_Ptr != (ItemData *) 0)
        {
          ggw(_Ptr, _Val);
        }
        tr3 = true;
        }
        finally {
          if (!tr3)
          {
            delete (tr16, tr26);
          }
        }
      }
    }
  }


  /// <summary>
  /// Steps the slot-1 position back by one and returns the same iterator.
  /// </summary>
  internal static unsafe std.ut* gqa (std.ut* b)
  {
    *((int *) b + 1) = *((int *) b + 1) + -1;
    return b;
  }


  internal static unsafe std.uv* gqb (std.uv* b)
  {
    *((int *) b + 1) = *((int *) b + 1) + 1;
    return b;
  }


  internal static unsafe std.uv* gqc (std.uv* b)
  {
    *((int *) b + 1) = *((int *) b + 1) + -1;
    return b;
  }


  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool gqd (std.uy* b, std.uy* _Right)
  {
    return *((int *) b + 1) == *((int *) _Right + 1)
             ? false
             : true;
  }


  internal static unsafe std.uu* gqe (std.uu* b)
  {
    *((int *) b + 1) = *((int *) b + 1) + -1;
    return b;
  }


  /// <summary>
  /// Fills an iterator with its container pointer at slot 0 and the offset at slot 1. No bounds
  /// check is made on _Off.
  /// </summary>
  internal static unsafe std.uv* gqf (std.uv* b, uint _Off, std._Container_base12* _Pdeque)
  {
    *((std._Container_base12 **) b) = _Pdeque;
    *((uint *) b + 1) = _Off;
    return b;
  }


  internal static unsafe std.uy* gqg (std.uy* b)
  {
    *((int *) b + 1) = *((int *) b + 1) + 1;
    return b;
  }


  internal static unsafe std.uy* gqh (std.uy* b)
  {
    *((int *) b + 1) = *((int *) b + 1) + -1;
    return b;
  }


  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool gqi (std.uy* b, std.uy* _Right)
  {
    return *((int *) b + 1) == *((int *) _Right + 1)
             ? true
             : false;
  }


  internal static unsafe std.uy* gqj (std.uy* b, uint _Off, std._Container_base12* _Pdeque)
  {
    *((std._Container_base12 **) b) = _Pdeque;
    *((uint *) b + 1) = _Off;
    return b;
  }


  /// <summary>
  /// Same in-place int-to-float store as gph, skipped when _Ptr is null.
  /// </summary>
  internal static unsafe void gqk (std.lb* b, float* _Ptr, int* _Val)
  {
    {
      float* tr25 = _Ptr;
      {
        bool tr1 = false;
        try {
        if (_Ptr != (float *) 0)
        {
          *_Ptr = *_Val;
        }
        tr1 = true;
        }
        finally {
          if (!tr1)
          {
            delete (tr25, (void *) _Ptr);
          }
        }
      }
    }
  }


  /// <summary>
  /// Returns a typed null pointer; no memory is read, and only the pointer's type matters to the
  /// caller.
  /// </summary>
  internal static unsafe int* gql (float* b)
  {
    return (int *) 0;
  }


  /// <summary>
  /// Rotates the floats in [_First, _Last) in place so the element at _Mid becomes first. The byte
  /// distances are shifted right by 2 because each float is 4 bytes. The first loop uses Euclid's
  /// method to get the gcd of _Size and _Shift, and the rotation then needs exactly that many swap
  /// cycles.
  /// </summary>
  internal static unsafe void gqm (float* _First, float* _Mid, float* _Last, int* __unnamed003, float* __unnamed004)
  {
    int _Shift = (int) ((byte *) _Mid - (byte *) _First >> 2);
    int _Size = (int) ((byte *) _Last - (byte *) _First >> 2);
    int _Nx = _Size;
    // Worked example: with _Size 6 and _Shift 4, the pairs go (6,4), (4,2), (2,0), which leaves
    // _Nx = 2, so there are two cycles of three positions each.
    for (int _Num = _Shift; _Num != 0; )
    {
      int _Val = _Nx % _Num;
      _Nx = _Num;
      _Num = _Val;
    }

    // When _Shift is 0 or equals _Size, the gcd is _Size, the test fails, and the range stays as
    // it is.
    if (_Nx < _Size && 0 < _Nx)
    {
      for (; 0 < _Nx; --_Nx)
      {
        float* _Hole = _First + _Nx;
        float* _Run = _Hole;
        // Each cycle starts at _First + _Nx and steps _Shift elements at a time, wrapping past
        // _Last back to _First. It swaps along the way until it returns to the start.
        float* _Next = _Run + _Shift == _Last
                         ? _First
                         : _Run + _Shift;
        do
        {
          float _Save = *_Run;
          *_Run = *_Next;
          *_Next = _Save;
          _Run = _Next;
          // _Offset is the number of elements left before _Last. If the next step would reach or
          // pass _Last, it wraps to _First + (_Shift - _Offset).
          int _Offset = (int) ((byte *) _Last - (byte *) _Next >> 2);
          _Next = _Shift < _Offset
                    ? _Next + _Shift
                    : _First + (_Shift - _Offset);
        }
         while (_Next != _Hole);
      }
    }
  }


  internal static unsafe int* gqp (std.uv b)
  {
    return (int *) 0;
  }


  internal static unsafe YearlyData* gqq (std.uv b)
  {
    return (YearlyData *) 0;
  }


  /// <summary>
  /// Adds the signed distance between the slot-2 positions of _First and _Last to *_Off. The
  /// subtraction wraps in unsigned arithmetic and is then cast to int, so 5 to 3 gives -2.
  /// </summary>
  internal static unsafe void gqs (std.ld* _First, std.ld* _Last, int* _Off, std.random_access_iterator_tag __unnamed003)
  {
    uint _Bx;
    uint _Ax = *((uint *) _First + 2);
    _Bx = *((uint *) _Last + 2);
    *_Off = *_Off + (int) (_Ax <= _Bx
                        ? _Bx - _Ax
                        : _Bx - _Ax);
  }


  internal static unsafe void gqt (std.ld* _Where, int _Off, std.random_access_iterator_tag __unnamed002)
  {
    *((int *) _Where + 2) = *((int *) _Where + 2) + _Off;
  }


  internal static unsafe int* gqv (std.ut b)
  {
    return (int *) 0;
  }


  internal static unsafe ItemData* gqw (std.ut b)
  {
    return (ItemData *) 0;
  }


  internal static unsafe void gqy (std.ux* _First, std.ux* _Last, int* _Off, std.random_access_iterator_tag __unnamed003)
  {
    uint _Bx;
    uint _Ax = *((uint *) _First + 2);
    _Bx = *((uint *) _Last + 2);
    *_Off = *_Off + (int) (_Ax <= _Bx
                        ? _Bx - _Ax
                        : _Bx - _Ax);
  }


  internal static unsafe void gqz (std.ux* _Where, int _Off, std.random_access_iterator_tag __unnamed002)
  {
    *((int *) _Where + 2) = *((int *) _Where + 2) + _Off;
  }


  /// <summary>
  /// Divides a byte difference by 4 to get an element count. For example, pointers 12 bytes apart
  /// give 3.
  /// </summary>
  internal static unsafe int gnt (std.iu* b, std.fv* _Right)
  {
    return *((int *) b) - *((int *) _Right) >> 2;
  }


  /// <summary>
  /// Returns the distance from _Right to b in positions. The unsigned result is cast to int, so b
  /// at 3 and _Right at 5 gives -2.
  /// </summary>
  internal static unsafe int grb (std.ut* b, std.uu* _Right)
  {
    uint _Ax = *((uint *) _Right + 1);
    uint _Bx = *((uint *) b + 1);
    return (int) (_Ax <= _Bx
                    ? _Bx - _Ax
                    : _Bx - _Ax);
  }


  internal static unsafe int gre (std.uv* b, std.uy* _Right)
  {
    uint _Ax = *((uint *) _Right + 1);
    uint _Bx = *((uint *) b + 1);
    return (int) (_Ax <= _Bx
                    ? _Bx - _Ax
                    : _Bx - _Ax);
  }


  internal static unsafe int grf (std.fv* b, std.fv* _Right)
  {
    return *((int *) b) - *((int *) _Right) >> 2;
  }


  internal static unsafe int grg (std.uu* b, std.uu* _Right)
  {
    uint _Ax = *((uint *) _Right + 1);
    uint _Bx = *((uint *) b + 1);
    return (int) (_Ax <= _Bx
                    ? _Bx - _Ax
                    : _Bx - _Ax);
  }


  /// <summary>
  /// Advances the position by _Off, which may be negative.
  /// </summary>
  internal static unsafe std.ut* grh (std.ut* b, int _Off)
  {
    *((int *) b + 1) = *((int *) b + 1) + _Off;
    return b;
  }


  internal static unsafe std.uv* gri (std.uv* b, int _Off)
  {
    *((int *) b + 1) = *((int *) b + 1) + _Off;
    return b;
  }


  internal static unsafe int grk (std.uy* b, std.uy* _Right)
  {
    uint _Ax = *((uint *) _Right + 1);
    uint _Bx = *((uint *) b + 1);
    return (int) (_Ax <= _Bx
                    ? _Bx - _Ax
                    : _Bx - _Ax);
  }


  internal static unsafe std.uu* grl (std.uu* b, int _Off)
  {
    *((int *) b + 1) = *((int *) b + 1) + _Off;
    return b;
  }


  internal static unsafe std.uy* grm (std.uy* b, int _Off)
  {
    *((int *) b + 1) = *((int *) b + 1) + _Off;
    return b;
  }


  /// <summary>
  /// Swaps the two floats through a temporary. If both pointers are the same, the value is left
  /// unchanged.
  /// </summary>
  internal static unsafe void grn (float* _Left, float* _Right)
  {
    float _Save = *_Left;
    *_Left = *_Right;
    *_Right = _Save;
  }


  internal static unsafe void grq (float* _Left, float* _Right)
  {
    float _Save = *_Left;
    *_Left = *_Right;
    *_Right = _Save;
  }


  internal static unsafe YearlyData* grr (YearlyData* _Arg)
  {
    return _Arg;
  }


  internal static unsafe ItemData* grs (ItemData* _Arg)
  {
    return _Arg;
  }


  internal static unsafe float* grt (float* _Arg)
  {
    return _Arg;
  }


  /// <summary>
  /// Initializes a proxy by clearing its pointer slot and its int slot 1.
  /// </summary>
  internal static unsafe std._Container_proxy* gru (std._Container_proxy* b)
  {
    *((std._Container_proxy **) b) = (std._Container_proxy *) 0;
    *((int *) b + 1) = 0;
    return b;
  }


  /// <summary>
  /// Reads an int through itg. The uint overload below reinterprets the target as int and uses the
  /// same reader.
  /// </summary>
  internal static unsafe CArchive* grv (CArchive* b, int* i)
  {
    return itg(b, i);
  }


  /// <summary>
  /// Returns bit 0 of the int at slot 6. gry returns its complement, so exactly one of the two
  /// results is 1.
  /// </summary>
  internal static unsafe int grx (CArchive* b)
  {
    return *((int *) b + 6) & 1;
  }


  internal static unsafe CArchive* grv (CArchive* b, uint* u)
  {
    return itg(b, (int *) u);
  }


  internal static unsafe int gry (CArchive* b)
  {
    return ~*((int *) b + 6) & 1;
  }


  /// <summary>
  /// Calls ikj with the flag 512 under the mask 3584, then returns the same stream so it can be
  /// chained.
  /// </summary>
  internal static unsafe std.ios_base* grz (std.ios_base* _Iosbase)
  {
    ikj(_Iosbase, 512, 3584);
    return _Iosbase;
  }


  /// <summary>
  /// Passes the string pointer stored at the start of the object to inj.
  /// </summary>
  internal static unsafe void gsa (rval_psz* b)
  {
    inj(*((sbyte **) b));
  }


  internal static unsafe sbyte* gsb (rval_psz* b)
  {
    return *((sbyte **) b);
  }


  /// <summary>
  /// Builds a date from a day number by splitting it into month, day and year with gtq. Like each
  /// gsc constructor, it then sets the shared static bvv to 3. Because bvv is static, the last date
  /// built or gsq call decides its value for all dates.
  /// </summary>
  internal static unsafe TDt* gsc (TDt* b, int jul)
  {
    gtq(b, (int *) b, (int *) b + 1, (int *) b + 2, jul);
    bvv = 3;
    return b;
  }


  /// <summary>
  /// The fields are stored without checks, at int slots 0, 1 and 2 for month, day and year. An
  /// invalid date such as 2/31 is kept as given.
  /// </summary>
  internal static unsafe TDt* gsc (TDt* b, int m, int d, int y)
  {
    *((int *) b) = m;
    *((int *) b + 1) = d;
    *((int *) b + 2) = y;
    bvv = 3;
    return b;
  }


  internal static unsafe TDt* gsc (TDt* b, sbyte* lpszDate)
  {
    gsr(b, lpszDate);
    bvv = 3;
    return b;
  }


  internal static unsafe TDt* gsc (TDt* b, TDt* dt)
  {
    *((int *) b) = *((int *) dt);
    *((int *) b + 1) = *((int *) dt + 1);
    *((int *) b + 2) = *((int *) dt + 2);
    bvv = 3;
    return b;
  }


  /// <summary>
  /// Returns the date's day number as computed by gtr.
  /// </summary>
  internal static unsafe int gsd (TDt* b)
  {
    return gtr(b, *((int *) b), *((int *) b + 1), *((int *) b + 2));
  }


  /// <summary>
  /// Assignment overloads copy or convert the value but, unlike the gsc constructors, leave bvv
  /// alone.
  /// </summary>
  internal static unsafe TDt* gse (TDt* b, TDt* dt)
  {
    *((int *) b) = *((int *) dt);
    *((int *) b + 1) = *((int *) dt + 1);
    *((int *) b + 2) = *((int *) dt + 2);
    return b;
  }


  internal static unsafe TDt* gse (TDt* b, sbyte* lpsz)
  {
    return gsr(b, lpsz);
  }


  internal static unsafe TDt* gse (TDt* b, int lJulian)
  {
    gtq(b, (int *) b, (int *) b + 1, (int *) b + 2, lJulian);
    return b;
  }


  /// <summary>
  /// Adds i days by converting the date to a day number, adding, and splitting it back, so months
  /// and years roll over. Note that _Pm points at the day slot and _Pd at the year slot, matching
  /// gtq's d and y parameters.
  /// </summary>
  internal static unsafe TDt* gsf (TDt* b, int i)
  {
    {
      int* _Pd = (int *) b + 2;
      int* _Pm = (int *) b + 1;
      gtq(b, (int *) b, (int *) _Pm, (int *) _Pd, gtr(b, *((int *) b), *((int *) _Pm), *((int *) _Pd)) + i);
    }

    return b;
  }


  /// <summary>
  /// Subtracts i days through the same day-number round trip.
  /// </summary>
  internal static unsafe TDt* gsg (TDt* b, int i)
  {
    {
      int* _Pd = (int *) b + 2;
      int* _Pm = (int *) b + 1;
      gtq(b, (int *) b, (int *) _Pm, (int *) _Pd, gtr(b, *((int *) b), *((int *) _Pm), *((int *) _Pd)) - i);
    }

    return b;
  }


  internal static unsafe TDt* gsh (TDt* b)
  {
    {
      int* _Pd = (int *) b + 2;
      int* _Pm = (int *) b + 1;
      gtq(b, (int *) b, (int *) _Pm, (int *) _Pd, gtr(b, *((int *) b), *((int *) _Pm), *((int *) _Pd)) + 1);
    }

    return b;
  }


  /// <summary>
  /// Moves b one day forward, copies the new value into c, sets bvv to 3 and returns c. The int d
  /// only selects this overload.
  /// </summary>
  internal static unsafe TDt* gsh (TDt* b, TDt* c, int d)
  {
    {
      int* _Pd = (int *) b + 2;
      int* _Pm = (int *) b + 1;
      gtq(b, (int *) b, (int *) _Pm, (int *) _Pd, gtr(b, *((int *) b), *((int *) _Pm), *((int *) _Pd)) + 1);
    }

    *((int *) c) = *((int *) b);
    *((int *) c + 1) = *((int *) b + 1);
    *((int *) c + 2) = *((int *) b + 2);
    bvv = 3;
    return c;
  }


  internal static unsafe TDt* gsi (TDt* b)
  {
    {
      int* _Pd = (int *) b + 2;
      int* _Pm = (int *) b + 1;
      gtq(b, (int *) b, (int *) _Pm, (int *) _Pd, gtr(b, *((int *) b), *((int *) _Pm), *((int *) _Pd)) - 1);
    }

    return b;
  }


  internal static unsafe TDt* gsi (TDt* b, TDt* c, int d)
  {
    {
      int* _Pd = (int *) b + 2;
      int* _Pm = (int *) b + 1;
      gtq(b, (int *) b, (int *) _Pm, (int *) _Pd, gtr(b, *((int *) b), *((int *) _Pm), *((int *) _Pd)) - 1);
    }

    *((int *) c) = *((int *) b);
    *((int *) c + 1) = *((int *) b + 1);
    *((int *) c + 2) = *((int *) b + 2);
    bvv = 3;
    return c;
  }


  /// <summary>
  /// The comparison helpers gsj to gso compare the plain number l with dt2's day number. gsj is
  /// true when l is smaller.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool gsj (int l, TDt* dt2)
  {
    return l < gtr(dt2, *((int *) dt2), *((int *) dt2 + 1), *((int *) dt2 + 2))
             ? true
             : false;
  }


  /// <summary>
  /// True when l is less than or equal to dt2's day number; the negation of "l is greater".
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool gsk (int l, TDt* dt2)
  {
    {
      int _Pval = gtr(dt2, *((int *) dt2), *((int *) dt2 + 1), *((int *) dt2 + 2));
      return !(l != _Pval && l >= _Pval);
    }
  }


  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool gsl (int l, TDt* dt2)
  {
    return l > gtr(dt2, *((int *) dt2), *((int *) dt2 + 1), *((int *) dt2 + 2))
             ? true
             : false;
  }


  /// <summary>
  /// True when l is greater than or equal to dt2's day number.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool gsm (int l, TDt* dt2)
  {
    {
      int _Pval = gtr(dt2, *((int *) dt2), *((int *) dt2 + 1), *((int *) dt2 + 2));
      return !(l != _Pval && l <= _Pval);
    }
  }


  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool gsn (int l, TDt* dt2)
  {
    return l == gtr(dt2, *((int *) dt2), *((int *) dt2 + 1), *((int *) dt2 + 2))
             ? true
             : false;
  }


  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool gso (int l, TDt* dt2)
  {
    return l == gtr(dt2, *((int *) dt2), *((int *) dt2 + 1), *((int *) dt2 + 2))
             ? false
             : true;
  }


  /// <summary>
  /// Overwrites the shared static bvv; the date b itself is untouched.
  /// </summary>
  internal static unsafe void gsq (TDt* b, int format)
  {
    bvv = format;
  }


  internal static unsafe TDt* gsr (TDt* b, int nMonth, int nDay, int nYear)
  {
    *((int *) b) = nMonth;
    *((int *) b + 1) = nDay;
    *((int *) b + 2) = nYear;
    return b;
  }


  internal static unsafe TDt* gsr (TDt* b, int lJulian)
  {
    gtq(b, (int *) b, (int *) b + 1, (int *) b + 2, lJulian);
    return b;
  }


  internal static unsafe TDt* gsr (TDt* b, TDt* dt)
  {
    *((int *) b) = *((int *) dt);
    *((int *) b + 1) = *((int *) dt + 1);
    *((int *) b + 2) = *((int *) dt + 2);
    return b;
  }


  internal static unsafe TDt* iti (TDt* b, TDt* dt)
  {
    *((int *) b) = *((int *) dt);
    *((int *) b + 1) = *((int *) dt + 1);
    *((int *) b + 2) = *((int *) dt + 2);
    return b;
  }


  /// <summary>
  /// Returns 1 for a leap year. From 1582 on it uses the century rule, so 1900 gives 0 and 2000
  /// gives 1. Earlier years count every fourth year, so 1500 gives 1.
  /// </summary>
  internal static unsafe int gss (TDt* b)
  {
    {
      int _Py = *((int *) b + 2);
      bool _Pval;
      if (_Py >= 1582)
      {
        _Pval = (_Py % 4 == 0 && _Py % 100 != 0) || _Py % 400 == 0;
      }
      else
      {
        _Pval = _Py % 4 == 0;
      }

      return _Pval
               ? 1
               : 0;
    }
  }


  internal static unsafe int gst (TDt* b)
  {
    return *((int *) b + 1);
  }


  internal static unsafe int gsu (TDt* b)
  {
    return *((int *) b);
  }


  internal static unsafe int gsv (TDt* b)
  {
    return *((int *) b + 2);
  }


  internal static unsafe TDt* gsw (TDt* b)
  {
    *((int *) b + 1) = 1;
    return b;
  }


  /// <summary>
  /// Moves the date to the last day of its month. It steps the month forward with a year carry,
  /// sets the day to 1, and goes back one day number. For example, 2/10/2000 becomes 3/1/2000 minus
  /// one, which is 2/29/2000, and 12/5/1999 goes through 1/1/2000 to 12/31/1999.
  /// </summary>
  internal static unsafe TDt* gsx (TDt* b)
  {
    *((int *) b) = *((int *) b) + 1;
    // The two loops bring the month back into 1..12 and carry whole years into the year slot.
    if (*((int *) b) < 1)
    {
      do
      {
        *((int *) b) = *((int *) b) + 12;
        *((int *) b + 2) = *((int *) b + 2) - 1;
      }
       while (*((int *) b) < 1);
    }

    if (*((int *) b) > 12)
    {
      do
      {
        *((int *) b) = *((int *) b) + -12;
        *((int *) b + 2) = *((int *) b + 2) + 1;
      }
       while (*((int *) b) > 12);
    }

    {
      int* _Pd24 = (int *) b + 2;
      int _Py25 = *_Pd24;
      int* _Pm27;
      _Pm27 = (int *) b + 1;
      *_Pm27 = 1;
      gtq(b, (int *) b, _Pm27, _Pd24, gtr(b, *((int *) b), 1, _Py25) - 1);
    }

    bvv = 3;
    return b;
  }


  /// <summary>
  /// Sets month and day to 1/1 and keeps the year; gsz below does the same for 12/31.
  /// </summary>
  internal static unsafe TDt* gsy (TDt* b)
  {
    *((int *) b) = 1;
    *((int *) b + 1) = 1;
    return b;
  }


  internal static unsafe TDt* gsz (TDt* b)
  {
    *((int *) b) = 12;
    *((int *) b + 1) = 31;
    return b;
  }


  /// <summary>
  /// Packs the year and month into one int. 2005 with month 3 gives 503, 1995 with month 12 gives
  /// 9512, and years up to 1900 keep all digits, so 1900 with month 1 gives 190001.
  /// </summary>
  internal static unsafe int gta (TDt* b)
  {
    {
      int _Py = *((int *) b + 2);
      int _Pval;
      if (_Py > 1999)
      {
        return (_Py - 2000) * 100 + *((int *) b);
      }

      if (_Py > 1900)
      {
        _Pval = (_Py - 1900) * 100 + *((int *) b);
      }
      else
      {
        _Pval = _Py * 100 + *((int *) b);
      }

      return _Pval;
    }
  }


  /// <summary>
  /// Takes the day number modulo 7. A negative day number gives a negative remainder.
  /// </summary>
  internal static unsafe int gte (TDt* b)
  {
    return gtr(b, *((int *) b), *((int *) b + 1), *((int *) b + 2)) % 7;
  }


  /// <summary>
  /// Returns the week of the month from the day alone: days 1 to 7 give 1, 8 to 14 give 2, and 15
  /// gives 3.
  /// </summary>
  internal static unsafe int gtf (TDt* b)
  {
    return (*((int *) b + 1) - 1) / 7 + 1;
  }


  /// <summary>
  /// Adds nCount weeks as 7 * nCount days through the day-number round trip.
  /// </summary>
  internal static unsafe TDt* gti (TDt* b, int nCount)
  {
    {
      int* _Pd = (int *) b + 2;
      int* _Pm = (int *) b + 1;
      gtq(b, (int *) b, (int *) _Pm, (int *) _Pd, gtr(b, *((int *) b), *((int *) _Pm), *((int *) _Pd)) + nCount * 7);
    }

    return b;
  }


  /// <summary>
  /// Adds nCount months with a year carry into 1..12. For example, 11 + 3 gives 2 of the next year,
  /// and 2 - 5 gives 9 of the previous year. The day is not adjusted.
  /// </summary>
  internal static unsafe TDt* gtj (TDt* b, int nCount)
  {
    *((int *) b) = *((int *) b) + nCount;
    if (*((int *) b) < 1)
    {
      do
      {
        *((int *) b) = *((int *) b) + 12;
        *((int *) b + 2) = *((int *) b + 2) - 1;
      }
       while (*((int *) b) < 1);
    }

    if (*((int *) b) > 12)
    {
      do
      {
        *((int *) b) = *((int *) b) + -12;
        *((int *) b + 2) = *((int *) b + 2) + 1;
      }
       while (*((int *) b) > 12);
    }

    return b;
  }


  /// <summary>
  /// Adds nCount to the year; month and day stay as they are.
  /// </summary>
  internal static unsafe TDt* gtk (TDt* b, int nCount)
  {
    *((int *) b + 2) = nCount + *((int *) b + 2);
    return b;
  }


  /// <summary>
  /// Turns a day number from gtr back into month, day and year. A day number of 0 maps to 0/0/0,
  /// which is what gtt treats as the empty date.
  /// </summary>
  internal static unsafe void gtq (TDt* b, int* m, int* d, int* y, int jul)
  {
    if (jul == 0)
    {
      *m = 0;
      *d = 0;
      *y = 0;
    }
    else
    {
      {
        double _Pa;
        double _Pm;
        // Works with years that begin on March 1, so that month lengths follow the 30.6001
        // pattern. For example, 730180 + 443 = 730623 gives year 2000, a remainder of 123, _Pa = 4
        // and day 1, which is 3/1/2000.
        double _Py = System.Math.Floor(((double) jul + 443.0 - 122.1) / 365.25);
        double _Pb = (double) jul + 443.0 - System.Math.Floor(_Py * 365.25);
        _Pa = System.Math.Floor(_Pb / 30.6001);
        double _Pd = _Pb - System.Math.Floor(_Pa * 30.6001);

        // _Pa values 4 to 13 are March to December. Values 14 and 15 are January and February,
        // which belong to the next calendar year; that is why 1 is added to the year when the
        // month is below 3.
        if (_Pa < 14.0)
        {
          _Pm = _Pa - 1.0;
        }
        else
        {
          _Pm = _Pa - 13.0;
        }

        double _Py2;
        if (_Pm < 3.0)
        {
          _Py2 = _Py + 1.0;
        }
        else
        {
          _Py2 = _Py;
        }

        *m = (int) _Pm;
        *d = (int) _Pd;
        *y = (int) _Py2;
      }
    }
  }


  /// <summary>
  /// Turns month, day and year into one day number, with 0/0/0 mapping to 0. January and February
  /// count as months 13 and 14 of the previous year. For example, 3/1/2000 gives 122 + 730500 + 1 -
  /// 443 = 730180, and 1/1/2000 gives 428 + 730134 + 1 - 443 = 730120.
  /// </summary>
  internal static unsafe int gtr (TDt* b, int m, int d, int y)
  {
    if (m != 0 || d != 0 || y != 0)
    {
      double _Pm;
      double _Py;
      if (m > 2)
      {
        _Pm = (double) m + 1.0;
        _Py = (double) y;
      }
      else
      {
        _Pm = (double) m + 13.0;
        _Py = (double) (y - 1);
      }

      return (int) (System.Math.Floor(_Pm * 30.6001) + System.Math.Floor(_Py * 365.25) + (double) d) - 443;
    }

    return 0;
  }


  /// <summary>
  /// Expands a two-digit year: 0 to 49 become 2000 to 2049, and 50 to 99 become 1950 to 1999.
  /// Negative values and values above 99, such as 1999, are returned unchanged.
  /// </summary>
  internal static unsafe int gts (TDt* b, int yy)
  {
    if (yy >= 0 && yy < 50)
    {
      yy = yy + 2000;
    }
    else if (yy >= 50 && yy <= 99)
    {
      yy = yy + 1900;
    }

    return yy;
  }


  /// <summary>
  /// True only when month, day and year are all zero, the value that gtr and gtq use for an empty
  /// date.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool gtt (TDt* b)
  {
    return *((int *) b) == 0 && *((int *) b + 1) == 0 && *((int *) b + 2) == 0
             ? true
             : false;
  }


  internal static unsafe std.va* gtw (std.va* b, sbyte _Ch)
  {
    *((sbyte *) b) = _Ch;
    return b;
  }


  internal static unsafe std.va* gtz (std.va* b, sbyte _Ch)
  {
    *((sbyte *) b) = _Ch;
    return b;
  }


  internal static unsafe sbyte* strchr (sbyte* _Str, int _Ch)
  {
    return itj(_Str, _Ch);
  }


  /// <summary>
  /// Runs the destructor dbu and frees the memory only when bit 0 of c is set. It returns b either
  /// way, so when the memory was freed the caller must not use the returned pointer.
  /// </summary>
  internal static unsafe void* gua (CommonData* b, uint c)
  {
    dbu(b);
    if ((c & 1) != 0)
    {
      delete (b);
    }

    return b;
  }


  internal static unsafe void* gub (ResultsData* b, uint c)
  {
    guc(b);
    if ((c & 1) != 0)
    {
      delete (b);
    }

    return b;
  }


  /// <summary>
  /// Counts the 16-bit characters before the zero terminator, halving the byte distance, and passes
  /// that count to dsc. For example, "ab" spans 4 bytes and gives 2, and an empty string gives 0.
  /// </summary>
  internal static unsafe std.hh* gud (std.hh* b, char* _Ptr)
  {
    char* _Scanptr = _Ptr;
    if (*((short *) _Ptr) != 0)
    {
      do
      {
        _Scanptr = _Scanptr + 1;
      }
       while (*((short *) _Scanptr) != 0);
    }

    uint _Oldlen = (uint) ((int) ((byte *) _Scanptr - (byte *) _Ptr) >> 1);
    return dsc(b, _Ptr, _Oldlen);
  }


  internal static unsafe void gue (std.vh* b)
  {
    gul(b);
  }


  internal static unsafe void guf (std.vi* b)
  {
    gun(b);
  }


  internal static unsafe void gug (std.vj* b)
  {
    gup(b);
  }


  /// <summary>
  /// Returns the address of element _Pos as the base pointer in slot 0 plus _Pos times the 72-byte
  /// element size. It does not check bounds.
  /// </summary>
  internal static unsafe OWB_ET* guh (std.vj* b, uint _Pos)
  {
    return (OWB_ET *) ((int) (_Pos * 72) + *((int *) b));
  }


  /// <summary>
  /// Empties the vector when it holds storage: calls imw, destroys the range through gvj, and frees
  /// the block. Clearing the begin, end and capacity slots afterward makes a second call do
  /// nothing.
  /// </summary>
  internal static unsafe void gui (std.vk* b)
  {
    if (*((int *) b) != 0)
    {
      imw((std._Container_base0 *) b);
      {
        std._Nonscalar_ptr_iterator_tag _Alty = new std._Nonscalar_ptr_iterator_tag();
        gvj(*((int *) b), *((int *) b + 1), (std.vx *) ((int *) b + 3), _Alty);
        delete (*((void **) b));
      }
    }

    *((int *) b) = 0;
    *((int *) b + 1) = 0;
    *((int *) b + 2) = 0;
  }


  internal static unsafe void guj (std.vl* b)
  {
    gut(b);
  }


  /// <summary>
  /// Returns the element count as the byte span from begin to end divided by the 112-byte element
  /// size.
  /// </summary>
  internal static unsafe uint guk (std.vl* b)
  {
    return (uint) ((*((int *) b + 1) - *((int *) b)) / 112);
  }


  internal static unsafe std.hh* dsc (std.hh* b, char* _Ptr)
  {
    char* _Scanptr = _Ptr;
    if (*((short *) _Ptr) != 0)
    {
      do
      {
        _Scanptr = _Scanptr + 1;
      }
       while (*((short *) _Scanptr) != 0);
    }

    uint _Oldlen = (uint) ((int) ((byte *) _Scanptr - (byte *) _Ptr) >> 1);
    return dsc(b, _Ptr, _Oldlen);
  }


  /// <summary>
  /// Destroys each 44-byte element from begin to end with gwk before freeing the block. The slots
  /// are then cleared so the vector is empty and will not be freed twice.
  /// </summary>
  internal static unsafe void gul (std.vh* b)
  {
    if (*((int *) b) != 0)
    {
      imw((std._Container_base0 *) b);
      {
        DetailedBasinSummaryRecord* _First;
        DetailedBasinSummaryRecord* _Last = *((DetailedBasinSummaryRecord **) b + 1);
        for (_First = *((DetailedBasinSummaryRecord **) b); _First != _Last; _First = (DetailedBasinSummaryRecord *) ((byte *) _First + 44))
        {
          gwk(_First);
        }

        delete (*((void **) b));
      }
    }

    *((int *) b) = 0;
    *((int *) b + 1) = 0;
    *((int *) b + 2) = 0;
  }


  internal static unsafe void gum (std.vm* b)
  {
  }


  /// <summary>
  /// Same teardown as gul, but for 56-byte elements destroyed with gwl.
  /// </summary>
  internal static unsafe void gun (std.vi* b)
  {
    if (*((int *) b) != 0)
    {
      imw((std._Container_base0 *) b);
      {
        RefETDebug* _First;
        RefETDebug* _Last = *((RefETDebug **) b + 1);
        for (_First = *((RefETDebug **) b); _First != _Last; _First = (RefETDebug *) ((byte *) _First + 56))
        {
          gwl(_First);
        }

        delete (*((void **) b));
      }
    }

    *((int *) b) = 0;
    *((int *) b + 1) = 0;
    *((int *) b + 2) = 0;
  }


  internal static unsafe void guo (std.vn* b)
  {
  }


  /// <summary>
  /// Same teardown for 72-byte elements destroyed with gwm; the stride matches the element size
  /// that guh uses.
  /// </summary>
  internal static unsafe void gup (std.vj* b)
  {
    if (*((int *) b) != 0)
    {
      imw((std._Container_base0 *) b);
      {
        OWB_ET* _First;
        OWB_ET* _Last = *((OWB_ET **) b + 1);
        for (_First = *((OWB_ET **) b); _First != _Last; _First = (OWB_ET *) ((byte *) _First + 72))
        {
          gwm(_First);
        }

        delete (*((void **) b));
      }
    }

    *((int *) b) = 0;
    *((int *) b + 1) = 0;
    *((int *) b + 2) = 0;
  }


  internal static unsafe void guq (std.vo* b)
  {
  }
}
