/*
 * Exercises daily TimeData under NUnit: year bookkeeping with leap-year sizes, month name and
 * index lookups, reading and writing days by month and day or by day of year, and extending a
 * period with an averaged forecast built from non-excluded years.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;   
using DevAge.Collections; // for Keys
using System.Collections.Generic;
using NUnit.Framework;

namespace IDS
{
	[TestFixture]
	public class Test
	{
        [Test]
        public void TimeDataTest()
        {
            TimeData stdata = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.AVERAGE);

            stdata.AddYear(2004);
            stdata.AddYear(2005);
            Assert.AreEqual(2, stdata.NYears);
            Assert.AreEqual(2004, stdata.StartYear);
            Assert.AreEqual(2005, stdata.EndYear);
            // 2004 is a leap year, so its daily series holds 366 values against 365 for 2005.
            Assert.AreEqual(366, stdata[2004].Size);
            Assert.AreEqual(365, stdata[2005].Size);

            Assert.AreEqual("Jan",TimeData.GetMonthName(1));
            Assert.AreEqual(1, TimeData.GetMonthIdx(1,TimeData.YearTypeEnum.CALENDAR));


            int cnt = 0;
            for (int j = 1; j <= 12; j++)
            {
                for (int k = 1; k <= System.DateTime.DaysInMonth(stdata.StartYear, j); k++)
                {
                    // cnt += 1 yields the new count, so the days of 2004 receive 1, 2, 3 and so on
                    // in calendar order.
                    stdata[stdata.StartYear, j, k] = cnt += 1;
                }
            }

            // January has 31 days, so Feb 29 receives 31 + 29 = 60.
            Assert.AreEqual(stdata[2004,2,29], 60);
            stdata[2004, 2, 29] = 367.6f;
            Assert.AreEqual(stdata[2004, 2, 29], 367.6f);
            // Expects day-of-year 60 to reach the same Feb 29 value that was written through month
            // and day.
            Assert.AreEqual(stdata[2004][60], 367.6f);
            Assert.AreNotEqual(stdata[2004][60], 367.7f);

            stdata = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.TOTAL);

            stdata.SetPeriod(2000, 2004);

            stdata[2000].Fill(1);
            stdata[2001].Fill(2);

            List<int> exclusions = new List<int>();
            exclusions.Add(2000);
            exclusions.Add(2001);
            exclusions.Add(2004);

            float[] monthly = { 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2 };

            // Extends the period to 2008; 2000, 2001 and 2004 are listed as exclusions.
            stdata.SetPeriod(2000, 2008, TimeData.ForecastEnum.FORECAST_AVERAGE, exclusions, monthly, 2);

            for (int j = 2005; j <= stdata.EndYear; j++)
            {
                for (int m = 1; m <= 12; m++)
                {
                    for (int d = 1; d <= System.DateTime.DaysInMonth(j,m); d++)
                    {
                        Assert.AreEqual(stdata[j, m, d],3);
                    }
                }
            }
        }
    }
}
