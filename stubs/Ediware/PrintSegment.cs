// Stand-in for the maker's print helper (Ediware.Print), which is not available: a print step
// that paints one part of a form for a record.
using System;
using System.Collections.Generic;
using DynamicArrayNamespace;

namespace Ediware
{
    public class Print
    {
        public class PrintSegment
        {
            private readonly Func<DynamicArray, bool> paint;

            public PrintSegment(Func<DynamicArray, bool> paint)
            {
                this.paint = paint;
            }

            public bool Print(DynamicArray record)
            {
                return paint(record);
            }
        }
    }
}
