/*
 * Defines the shared base for crop irrigation requirement databases, which store daily ET and
 * precipitation per location, crop and source. Subclasses supply the storage primitives, such as
 * AddET, StorePrecip, the period-of-record queries and transactions. The concrete methods here
 * parse ET Toolbox reach files (downloaded or local) and IDSCU output, build one projected year
 * from historical years, and save or restore the database type, name and source through XML.
 * Imports wrap their writes in StartTransaction/EndTransaction pairs. Many overloads without a
 * source argument use the sourceType field, so it should be set, usually by BuildCache or
 * LoadState, before those calls.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;
using IDS;

namespace SWAP_NG.Data
{
    [Serializable()]
    public abstract class ICIR
    {
        /// <summary>
        /// Separators for ET Toolbox reach lines in ReadReach, which split on spaces and pipes and
        /// drop empty entries.
        /// </summary>
        char[] splitChars = new char[] { ' ', '|' };

        #region Enums
        /// <summary>
        /// Column positions in a whitespace-split IDSCU daily data line; LoadIDSCU reads DOY, ET,
        /// Rain and DeepPerc, and RefET is parsed but its value is not kept.
        /// </summary>
        public enum IDSCU_tokens
        {
            DOY = 0, Month, Day, RefET, Ka, Kcm, Kc, ET, Storage, Rain, DeepPerc
        };


        #endregion

        #region Private Variables

        /// <summary>
        /// Cached lookup lists. ClearCache replaces sourceList and cropList, but it leaves locList
        /// as it is.
        /// </summary>
        protected List<string> sourceList = new List<string>();
        protected List<string> locList = new List<string>();
        protected List<string> cropList = new List<string>();

        /// <summary>
        /// DateTime.MinValue marks these periods as not loaded. The projected pair is nullable, and
        /// ClearCache sets it to null instead of MinValue.
        /// </summary>
        protected DateTime startDate = DateTime.MinValue;
        protected DateTime endDate = DateTime.MinValue;
        protected DateTime startDateHist = DateTime.MinValue;
        protected DateTime endDateHist = DateTime.MinValue;
        protected DateTime? startDateProj = DateTime.MinValue;
        protected DateTime? endDateProj = DateTime.MinValue;

        /// <summary>
        /// Default source name for the overloads that take no source. BuildCache sets it to the
        /// first entry of Sources, and LoadState reads it from XML.
        /// </summary>
        public string sourceType = "";
        public string locationType = "";

        #endregion

        #region Public Variables

        #endregion
        /// <summary>
        /// Database handle. SaveState reads its DBName and LoadState writes it, so it must be
        /// assigned before either is called.
        /// </summary>
        public IDB db;

        /// <summary>
        /// Worker saved by BuildCache. ReadWeb, ReadHistorical and ReadReach take their own worker
        /// parameter, which hides this field inside those methods.
        /// </summary>
        public BackgroundWorker bw;

        //***************CLASS METHODS********************
        public abstract bool IsOK();
        public abstract void CreateTables();

        public abstract List<String> Locations { get; }
        public abstract List<String> GetLocationsBySource(String source);

        public abstract List<string> Sources { get; }
        /// <summary>
        /// DeleteET(String, String, String, int) treats a returned id of 0 as a missing location
        /// and deletes nothing.
        /// </summary>
        public abstract uint GetLocID(string loc, String source);

        public abstract List<String> GetCrops();
        public abstract List<String> GetCrops(String location);
        public abstract List<String> GetCrops(string source, string location);
        public abstract void ResetDB();
        public abstract void GetHistoricalPOR(out DateTime? startDate, out DateTime? endDate);
        public abstract void GetPOR(String location, out DateTime startDate, out DateTime endDate);
        public abstract void GetProjectedPOR(out DateTime? startDate, out DateTime? endDate);
        public abstract void RefreshLocationsAndCrops();
        public abstract DateTime StartDate { get; }
        public abstract DateTime EndDate { get; }

        #region Create/Destroy/Deploy/Undeploy

        public abstract void UpdateET();
        public abstract void DeleteProjectedET();
        public abstract void DeletePeriod(String source, int year);
        public abstract void SetProjectedPOR(DateTime projStartDate);
        protected abstract void GetET(uint loc_id, String crop, int startyear, int endyear, out Dictionary<DateTime, float> ET_dict);
        public abstract IDS.TimeData LoadTimeData(String location, String source, float weight, String crop, int startYear, int endYear, out bool[] yearsPresent);
        public abstract IDS.TimeData LoadPrecip(String location, String source, float weight, int startYear, int endYear, out bool[] yearsPresent);
        public abstract void StorePrecip(string location, String source, IDS.TimeData total_td, IDS.TimeData eff_td);
        public abstract void StorePrecip(uint loc_id, IDS.TimeData total_td, IDS.TimeData eff_td);

        public abstract bool LocationHasET(string loc);
        public abstract void AddWeatherInfo(UInt32 loc_id, String station_name, String station_name_long, int year);
        public abstract void StartTransaction();
        public abstract void EndTransaction();
        public abstract void AddET(UInt32 loc, String[] crop, DateTime[] date, float[] ET);

        public abstract UInt32 CheckAddLocation(String loc, String source);

        #endregion
        #region Delete
        public abstract void DeleteET(UInt32 loc_id, String crop, DateTime startDate, DateTime endDate);
        public abstract void DeleteLocation(String source, String location);
        public abstract void DeleteSource(String source);

        #endregion
        public abstract String GetWeatherStationForLocation(String loc, int iyear);
        public abstract void SetPeriod(int startYear, int endYear);
        public abstract void SetPeriod(String loc_name, int startYear, int endYear);

        #region Backgroundworker Utilities
        /// <summary>
        /// Resets the cached lists and dates so that the next reads go back to the subclass.
        /// locationType becomes null and the projected dates become null, while the other dates
        /// return to DateTime.MinValue.
        /// </summary>
        public void ClearCache()
        {
            sourceList = new List<string>();
            cropList = new List<string>();
            locationType = null;
            startDate = DateTime.MinValue;
            endDate = DateTime.MinValue;
            startDateHist = DateTime.MinValue;
            endDateHist = DateTime.MinValue;
            startDateProj = null;
            endDateProj = null;
        }
        /// <summary>
        /// Fills the cache in a fixed order, reporting 0 to 90 percent progress before each step.
        /// It returns true as soon as cancellation is seen, and false when it finishes or when
        /// there are no sources or IsOK fails. The values returned by GetCrops,
        /// GetLocationsBySource and both period-of-record queries are discarded here; only
        /// sourceType, startDate and endDate are assigned.
        /// </summary>
        internal bool BuildCache(BackgroundWorker thebw)
        {
            ClearCache();
            bw = thebw;
            if (Sources.Count > 0 && IsOK())
            {
                bw.ReportProgress(0, "Loading Source Information");
                if (!bw.CancellationPending)
                {
                    // The first listed source becomes the default for every later call that uses
                    // sourceType.
                    sourceType = this.Sources[0];
                }
                else
                {
                    return true;
                }

                bw.ReportProgress(20, "Loading Crop Information");
                if (!bw.CancellationPending)
                {
                    this.GetCrops();
                }
                else
                {
                    return true;
                }

                bw.ReportProgress(40, "Loading Location Information");
                if (!bw.CancellationPending)
                {
                    GetLocationsBySource(sourceType);
                }
                else
                {
                    return true;
                }

                bw.ReportProgress(60, "Loading Start of Period of Record");
                if (!bw.CancellationPending)
                {
                    startDate = StartDate;
                }
                else
                {
                    return true;
                }

                bw.ReportProgress(70, "Loading End of Period of Record");
                if (!bw.CancellationPending)
                {
                    endDate = EndDate;
                }
                else
                {
                    return true;
                }

                bw.ReportProgress(80, "Loading Historical Period of Record");
                DateTime? startD, endD;
                if (!bw.CancellationPending)
                {
                    GetHistoricalPOR(out startD, out endD);
                }
                else
                {
                    return true;
                }

                bw.ReportProgress(90, "Loading Projected Period of Record");
                if (!bw.CancellationPending)
                {
                    GetProjectedPOR(out startD, out endD);
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Downloads ET Toolbox reach files from the ETToolboxUrl app setting and passes each one
        /// to ReadReach. With a reach name it fetches one file per year; with an empty reach it
        /// fetches the qpe files for reaches 1 to 8. The crop code map is loaded first because
        /// ReadReach uses ettData.cropMap.
        /// </summary>
        public void ReadWeb(String reach, int year_proc, BackgroundWorker bw, DoWorkEventArgs e, ETT_Data ett_data)
        {
            ett_data.LoadET_ToolboxCropCodes();
            ETT_Data.ProgressData progData = new ETT_Data.ProgressData();

            int year_down;

            if (!String.IsNullOrEmpty(reach))
            {
                // When year_proc is positive the loop runs once, for that year only; otherwise it
                // covers StartDate.Year through EndDate.Year. For example, year_proc 2015 gives
                // just 2015, and year_proc 0 with a 2010–2012 period gives three downloads.
                for (year_down = (year_proc > 0 ? year_proc : StartDate.Year); year_down <= (year_proc > 0 ? year_proc : EndDate.Year); year_down++)
                {
                    if (((year_proc <= 0) || (year_down == year_proc)))
                    {
                        progData.ireach = 0;
                        progData.nreaches = 1;
                        progData.message = String.Format("Downloading Reach {0} Year {1}...", reach, year_down);
                        if (bw != null) bw.ReportProgress(0, progData);
                        System.Net.HttpWebRequest req = (System.Net.HttpWebRequest)(System.Net.HttpWebRequest.Create(
                            String.Format(System.Configuration.ConfigurationManager.AppSettings["ETToolboxUrl"] + "ettool/{0}/REA{1}.ettool", year_down, reach)));
                        if (bw != null) bw.ReportProgress(0, progData);
                        StreamReader sr = null;
                        try
                        {
                            sr = new StreamReader(req.GetResponse().GetResponseStream());
                        }
                        catch (System.Net.WebException)
                        {
                            // A year whose request fails with a WebException is skipped, and the
                            // loop moves on to the next year.
                            continue;
                        }
                        // The response is first copied to a new temporary file, and the file is
                        // then reopened to count lines and to parse.
                        string tempFilename = Path.GetTempFileName();
                        StreamWriter writer = new StreamWriter(tempFilename);
                        writer.Write(sr.ReadToEnd());
                        writer.Close();
                        sr.Close();
                        progData.message = String.Format("Reading Reach {0} Year {1}...", reach, year_down);
                        if (bw != null) bw.ReportProgress(0, progData);

                        sr = new StreamReader(tempFilename);
                        int nlines = IDS.StreamUtils.CountLines(sr);
                        ReadReach(sr, nlines, progData, bw, ett_data);
                        sr.Close();
                    }
                }
            }
            else
            {
                // The no-reach path always requests REA1 to REA8 under the qpe path. Each reach is
                // written to req.txt in the temp folder, which is overwritten on every pass.
                int nreaches = 8;
                for (int i = 1; i <= nreaches; i++)
                {
                    System.Net.HttpWebRequest req = (System.Net.HttpWebRequest)(System.Net.HttpWebRequest.Create(
                        System.Configuration.ConfigurationManager.AppSettings["ETToolboxUrl"] + "qpe/REA" + i + ".ettool"));
                    StreamReader sr2 = new StreamReader(req.GetResponse().GetResponseStream());
                    StreamWriter sw = new StreamWriter(Path.Combine(Path.GetTempPath(), "req.txt"));
                    sw.Write(sr2.ReadToEnd());
                    sw.Close();
                    sr2.Close();
                    sr2 = new StreamReader(Path.Combine(Path.GetTempPath(), "req.txt"));
                    int nlines = IDS.StreamUtils.CountLines(sr2);
                    ReadReach(sr2, nlines, progData, bw, ett_data);
                    progData.message = "Reach " + i + " Completed.";
                    // Progress is the share of reaches done; for example, after reach 2 of 8 it is
                    // 2*100/8 = 25.
                    if (bw != null) bw.ReportProgress(i * 100 / nreaches, progData);
                    sr2.Close();
                }
            }
        }

        /// <summary>
        /// Imports every file in datadir whose name matches REA&lt;reach&gt;.ettool*, treating each
        /// file as one progress unit. This method calls bw without a null check, so it needs a
        /// worker.
        /// </summary>
        public void ReadHistorical(String datadir, String reach, BackgroundWorker bw, DoWorkEventArgs e, ETT_Data ettData)
        {
            ettData.LoadET_ToolboxCropCodes();
            ETT_Data.ProgressData progData = new ETT_Data.ProgressData();

            DirectoryInfo dinfo = new DirectoryInfo(datadir);
            FileInfo[] finfo = dinfo.GetFiles("REA" + reach + ".ettool*");
            progData.nreaches = finfo.GetLength(0);

            for (int i = 0; i < finfo.GetLength(0); i++)
            {
                progData.ireach = i;
                // The file is opened twice: the first reader is used to count lines, and the
                // second one lets ReadReach start from the first line wherever counting left the
                // first reader.
                StreamReader sr = new StreamReader(finfo[i].FullName);
                int nlines = IDS.StreamUtils.CountLines(sr);
                sr = new StreamReader(finfo[i].FullName);
                progData.message = "Starting file " + finfo[i].Name;
                bw.ReportProgress(0, progData);
                ReadReach(sr, nlines, progData, bw, ettData);
                progData.message = "Finished file " + finfo[i].Name;
                // Progress is reported after each file as i*100/count; with 4 files the reports
                // are 0, 25, 50 and 75.
                bw.ReportProgress((i * 100 / finfo.GetLength(0)), progData);
            }
        }

        /// <summary>
        /// Convenience overloads that take weather from the file instead of the database and apply
        /// no crop name conversion.
        /// </summary>
        public List<string> LoadIDSCU(string loc, StreamReader sr, bool namesOnly)
        {
            return LoadIDSCU(false, loc, sr, namesOnly);
        }

        public List<string> LoadIDSCU(bool useDBForWeather, string loc, StreamReader sr, bool namesOnly)
        {
            return LoadIDSCU(useDBForWeather, loc, sr, namesOnly, null);
        }

        /// <summary>
        /// cropConversion (IDSCU crop name to project crop name, as in IDSCU_CropConversion) names
        /// the crops the ET is stored under; crops it lacks keep their IDSCU name.
        /// </summary>
        public List<string> LoadIDSCU(bool useDBForWeather, string loc, StreamReader sr, bool namesOnly, IDictionary<string, string> cropConversion)
        {
            // Reads an IDSCU output stream. Header lines matching the Area/crop/Year pattern set
            // the current area, crop and year, and the data lines after them give daily values.
            // With namesOnly only the crop names are collected, and nothing is deleted or written
            // for the location. The returned list gets one entry per header line, so a crop
            // appears once for each year section.
            List<string> cropList = new List<string>();
            uint loc_id = 0;
            if (!namesOnly)
            {
                // Existing IDSCU ET for the location is removed before the location id is fetched
                // or created, so a reload replaces old data instead of adding to it.
                DeleteET(loc, "IDSCU");
                loc_id = CheckAddLocation(loc, "IDSCU");
            }
            // The transaction is opened even when namesOnly is set, and it is closed at the end in
            // either mode.
            StartTransaction();
            Dictionary<string, List<DateTime>> daily_et_times_dict = new Dictionary<string, List<DateTime>>();
            Dictionary<string, List<float>> daily_et_dict = new Dictionary<string, List<float>>();
            Dictionary<string, List<float>> daily_et_uncor_dict = new Dictionary<string, List<float>>();
            Dictionary<string, List<float>> daily_area_dict = new Dictionary<string, List<float>>();

            int year = -1;
            DateTime start_datetime = DateTime.MinValue;

            string crop = "";
            float area = 0;

            // The groups are area, crop name and a four-digit year from 1000 to 2999. The area
            // must parse as an invariant-culture float, or float.Parse throws.
            Regex re = new Regex(@"Area \(acres\) =\s*(\S+)\s*(\S+).*Year = ([12][0-9][0-9][0-9])");
            TimeData precip_td = null;
            TimeData eff_precip_td = null;
            if (!useDBForWeather)
            {
                precip_td = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.TOTAL);
            }
            for (string line = sr.ReadLine(); line != null; line = sr.ReadLine())
            {
                Match m = re.Match(line);
                if (m.Success)
                {
                    area = float.Parse(m.Groups[1].ToString(), CultureInfo.InvariantCulture);
                    crop = m.Groups[2].ToString();
                    if (cropConversion != null && cropConversion.ContainsKey(crop))
                        crop = cropConversion[crop];
                    year = int.Parse(m.Groups[3].ToString());
                    // The year of the first header sets day 0 for every crop's daily list; each
                    // later date is stored by its day offset from that January 1.
                    if (start_datetime == DateTime.MinValue)
                    {
                        start_datetime = new DateTime(year, 1, 1);
                    }
                    cropList.Add(crop);
                    if (!daily_et_times_dict.ContainsKey(crop))
                    {
                        daily_et_times_dict[crop] = new List<DateTime>();
                        daily_et_dict[crop] = new List<float>();
                        daily_et_uncor_dict[crop] = new List<float>();
                        daily_area_dict[crop] = new List<float>();
                    }
                    // With database weather, the effective precipitation for this year is loaded
                    // from sourceType. Otherwise the in-file precipitation series is extended: its
                    // first use sets the period to (year, year), and later years only move the end
                    // year.
                    if (useDBForWeather)
                    {
                        eff_precip_td = LoadPrecip(loc, sourceType, 1.0f, year, year);
                    }
                    else
                    {
                        if (precip_td.EndYear < year)
                        {
                            if (precip_td.StartYear <= 0)
                            {
                                precip_td.SetPeriod(year, year);
                            }
                            else
                            {
                                precip_td.SetPeriod(precip_td.StartYear, year);
                            }
                        }
                    }
                }
                if (!namesOnly)
                {
                    string[] s = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    // Only 12-token lines count as data, and only after a header has given a
                    // positive year and area. Lines whose numbers fail to parse raise
                    // FormatException and are skipped without notice.
                    if ((s.GetLength(0) == 12) && (year > 0) && (area > 0))
                    {
                        try
                        {
                            int doy = int.Parse(s[(int)IDSCU_tokens.DOY]);
                            float needed_et = float.Parse(s[(int)IDSCU_tokens.ET], CultureInfo.InvariantCulture);
                            float effRainIDSCU = float.Parse(s[(int)IDSCU_tokens.Rain], CultureInfo.InvariantCulture);
                            float.Parse(s[(int)IDSCU_tokens.RefET]);
                            float precip = float.Parse(s[(int)IDSCU_tokens.DeepPerc], CultureInfo.InvariantCulture);
                            // The day of year is turned into a date; for example, DOY 32 in 2001
                            // gives 1 February 2001.
                            DateTime dt = new DateTime(year, 1, 1).AddDays(doy - 1);
                            TimeSpan ts;

                            // Effective rain is either the database value for the day or, from the
                            // file, Rain plus DeepPerc. The file value is also written into
                            // precip_td so that it can be stored with the ET.
                            if (useDBForWeather)
                            {
                                effRainIDSCU = eff_precip_td[dt];
                            }
                            else
                            {
                                effRainIDSCU += precip;
                                precip_td[dt] = effRainIDSCU;
                            }
                            // Net ET is the needed ET minus the effective rain; for example,
                            // needed 0.30 and rain 0.10 gives 0.20.
                            float et = needed_et - effRainIDSCU;

                            // Days from start_datetime index the crop's lists. An unseen index
                            // appends the date, net ET, needed ET and area; an existing index adds
                            // the net ET to the stored value and leaves the other lists as they
                            // are. For example, with a 2000 start, 3 January 2000 is index 2.
                            ts = dt - start_datetime;
                            if (daily_et_dict[crop].Count <= ts.Days)
                            {
                                daily_et_times_dict[crop].Add(dt);
                                daily_et_dict[crop].Add(et);
                                daily_et_uncor_dict[crop].Add(needed_et);
                                daily_area_dict[crop].Add(area);
                            }
                            else
                            {
                                daily_et_dict[crop][ts.Days] += et;
                            }
                        }
                        catch (FormatException)
                        {
                        }
                    }
                }
            }
            if (!namesOnly)
            {
                // Each crop is written in its own AddET call, using the needed ET values rather
                // than the net list. A database error shows a message and stops the remaining
                // crops, but the transaction is still closed below.
                foreach (string s in daily_et_times_dict.Keys)
                {
                    try
                    {
                        AddET(loc_id, new string[] { s }, daily_et_times_dict[s].ToArray(), daily_et_uncor_dict[s].ToArray());
                    }
                    catch (System.Data.OleDb.OleDbException e)
                    {
                        MessageBox.Show(e.Message, "Failed to add cropdata for " + loc + "; please retry.");
                        break;
                    }
                    catch (MySql.Data.MySqlClient.MySqlException e)
                    {
                        MessageBox.Show(e.Message, "Failed to add cropdata for " + loc + "; please retry.");
                        break;
                    }
                }
                if (!useDBForWeather)
                {
                    // The in-file precipitation is passed as the effective series, with no total
                    // series.
                    StorePrecip(loc_id, null, precip_td);
                }
            }
            EndTransaction();
            return cropList;
        }

        /// <summary>
        /// Lists crop names from an IDSCU stream without touching stored ET. The location argument
        /// is null because namesOnly skips every use of it.
        /// </summary>
        public List<string> GetAvailableCropsFromIDSCU(StreamReader sr)
        {
            return LoadIDSCU(null, sr, true);
        }

        /// <summary>
        /// Replaces projected data with one forecast year starting at projstartyear. It clears the
        /// projected ET and the sourceType periods from projstartyear through EndDate.Year, moves
        /// the projected period start to January 1 of that year, and then, per location, forecasts
        /// each crop's ET and the effective precipitation day by day from the history over
        /// yearlist's first to last entries.
        /// </summary>
        public void BuildProjectedET(TimeData.ForecastEnum mode, List<int> yearlist, int projstartyear, int nAverageYears)
        {
            DeleteProjectedET();
            for (int year = projstartyear; year <= EndDate.Year; year++)
            {
                DeletePeriod(sourceType, year);
            }
            SetProjectedPOR(projstartyear);
            foreach (string loc in Locations)
            {
                List<string> cropList = new List<string>();
                List<float> etList = new List<float>();
                List<DateTime> dateList = new List<DateTime>();
                List<string> crops = GetCrops(loc);
                foreach (string crop in crops)
                {
                    TimeData histTD = LoadTimeData(loc, 1.0f, crop, yearlist[0], yearlist[yearlist.Count - 1]);
                    if (histTD != null)
                    {
                        DateTime projDate = new DateTime(projstartyear, 1, 1);
                        // The loop stops when the date leaves projstartyear, so it produces
                        // exactly 365 or 366 days.
                        for (; projDate.Year <= projstartyear; projDate = projDate.AddDays(1))
                        {
                            float et = GetForecastedValue(projDate, mode, histTD, yearlist, projstartyear);

                            cropList.Add(crop);
                            etList.Add(et);
                            dateList.Add(projDate);
                        }
                    }
                }

                // Build precip too
                StartTransaction();
                // All crops of the location go to AddET in one call, with the parallel crop, date
                // and value arrays built above. The location id is looked up under sourceType.
                AddET(GetLocID(loc, sourceType), cropList.ToArray(), dateList.ToArray(), etList.ToArray());
                TimeData precipHistTD = LoadPrecip(loc, sourceType, 1.0f, yearlist[0], yearlist[yearlist.Count - 1]);
                TimeData effPrecipProjTD = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.TOTAL);
                effPrecipProjTD.SetPeriod(projstartyear, projstartyear);       
                if (precipHistTD != null)
                {
                    DateTime projDate = new DateTime(projstartyear, 1, 1);
                    for (; projDate.Year <= projstartyear; projDate = projDate.AddDays(1))
                    {
                        float prec = GetForecastedValue(projDate, mode, precipHistTD, yearlist, projstartyear);
                        effPrecipProjTD[projDate] = prec;
                    }
                    // Forecast precipitation is stored as the effective series only. It is stored
                    // only when historical precipitation loaded.
                    StorePrecip(loc, sourceType, null, effPrecipProjTD);
                }
                EndTransaction();
            }
        }

        /// <summary>
        /// Maps a projected date to a value from the historical series by its month and day. Any
        /// mode not handled below returns 0.
        /// </summary>
        float GetForecastedValue(DateTime proj_date, TimeData.ForecastEnum mode, TimeData histTD, List<int> yearlist, int projstartyear)
        {
            float value = 0;
            float v;
            int hist_year = 0;
            int n = 0;
            switch (mode)
            {
                // Averages the same calendar day across every year in yearlist, leaving out
                // negative values and years where the date does not exist, such as 29 February in
                // a non-leap year. For example, values 2, 4 and -1 give (2+4)/2 = 3; with nothing
                // usable the result is 0.
                case (TimeData.ForecastEnum.FORECAST_AVERAGE):
                    n = 0;
                    foreach (int year in yearlist)
                    {
                        DateTime datetime;
                        try
                        {
                            datetime = new DateTime(year, proj_date.Month, proj_date.Day);
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            continue;
                        }
                        v = histTD[datetime];
                        if (v >= 0)
                        {
                            value += v;
                            n++;
                        }
                    }
                    if (n > 0)
                    {
                        value /= n;
                    }
                    else
                    {
                        value = 0;
                    }
                    break;
                // Cycles through the historical years from yearlist[0] onward, with the period
                // length yearlist[1] minus yearlist[0]. Example: 1990 and 2000 with projstartyear
                // 2020 map 2025 to offset 5 % 10 = 5, that is 1995. The list needs at least two
                // entries with different first two values. A date missing in the mapped year gives
                // 0.
                case (TimeData.ForecastEnum.FORECAST_HISTORICAL):
                    int start = yearlist[0];
                    int end = yearlist[1];
                    int startOffset = (proj_date.Year - projstartyear) % (end - start);

                    int hst = start + startOffset;
                    try
                    {
                        DateTime datetime = new DateTime(hst, proj_date.Month, proj_date.Day);
                        value = histTD[datetime];
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        value = 0;
                    }
                    break;
                // Copies the same calendar day from yearlist[0]; a date that year lacks, such as
                // 29 February, gives 0.
                case (TimeData.ForecastEnum.FORECAST_GIVEN_YEAR):
                    hist_year = yearlist[0];
                    try
                    {
                        DateTime histDate = new DateTime(hist_year, proj_date.Month, proj_date.Day);
                        v = histTD[histDate];
                        value = v;
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        value = 0;
                    }
                    break;
            }
            return value;
        }


        /// <summary>
        /// The projected period starts on January 1 of the given year.
        /// </summary>
        public void SetProjectedPOR(int projStartYear)
        {
            SetProjectedPOR(new DateTime(projStartYear, 1, 1));
        }
        /// <summary>
        /// The overloads in this group fill in sourceType as the source or drop the yearsPresent
        /// output, then call the abstract loaders.
        /// </summary>
        public IDS.TimeData LoadTimeData(string location, float weight, string crop, int startYear, int endYear, out bool[] yearsPresent)
        {
            return LoadTimeData(location, this.sourceType, weight, crop, startYear, endYear, out yearsPresent);
        }
        public IDS.TimeData LoadTimeData(string location, float weight, string crop, int startYear, int endYear)
        {

            bool[] yearsPresent = null;
            return LoadTimeData(location, this.sourceType, weight, crop, startYear, endYear, out yearsPresent);
        }

        public IDS.TimeData LoadTimeData(string location, string source, float weight, string crop, int startYear, int endYear)
        {

            bool[] yearsPresent = null;
            return LoadTimeData(location, source, weight, crop, startYear, endYear, out yearsPresent);
        }
       

        public IDS.TimeData LoadPrecip(string location, string source, float weight, int startYear, int endYear)
        {
            bool[] yearsPresent = null;
            return LoadPrecip(location, source, weight, startYear, endYear, out yearsPresent);
        }

        /// <summary>
        /// Writes every calendar day of each year in td's range as ET for one crop under location
        /// and source, creating the location if needed. Each year is sent in its own AddET call; a
        /// non-leap year sends 365 rows and a leap year 366.
        /// </summary>
        public void StoreTimeData(string location, string source, string crop, IDS.TimeData td)
        {
            uint loc_id = CheckAddLocation(location, source);
            for (int year = td.StartYear; year <= td.EndYear; year++)
            {
                List<DateTime> dateList = new List<DateTime>();
                List<string> cropList = new List<string>();
                List<float> valList = new List<float>();
                List<float> areaList = new List<float>();

                for (int month = 1; month <= 12; month++)
                {
                    int lastDay = DateTime.DaysInMonth(year, month);
                    for (int day = 1; day <= lastDay; day++)
                    {
                        DateTime datetime = new DateTime(year, month, day);
                        dateList.Add(datetime);
                        cropList.Add(crop);
                        valList.Add(td[datetime]);
                        areaList.Add(1);
                    }
                }
                AddET(loc_id, cropList.ToArray(), dateList.ToArray(), valList.ToArray());
            }
        }

        #region Loading/Writing ETT  Database
        //Load a reach from a data file

        public void ReadReach(StreamReader sr, int nlines, ETT_Data.ProgressData progData, BackgroundWorker bw, ETT_Data ettData)
        {
            // The first line is skipped. The second gives the station code (characters 1 to 4),
            // the long name (48 characters from position 6, trimmed) and, in its last four
            // characters, the year used for every date in the file.
            string line = sr.ReadLine();
            line = sr.ReadLine();
            string stationName = line.Substring(1, 4);
            string stationNameLong = line.Substring(6, 48).Trim();
            int year = int.Parse(line.Substring(line.Length - 4, 4));
            // The progress divisor is about one location block per 367 lines, and at least 1; for
            // example, 3670 lines give a chunk of 10, so location 5 reports 50.
            int chunk = Math.Max(1, nlines / 367);
            int nlocations = 0;
            while (line != null)
            {
                // Cancellation returns at once, skipping the closing UpdateET call.
                if ((bw != null) && (bw.CancellationPending)) { return; }
                line = sr.ReadLine();
                var split = line.Split(splitChars, StringSplitOptions.RemoveEmptyEntries);

                // A line starting with 8888 causes the next line to be read. If that line does not
                // start with 9999 it is dropped and the loop reads again; a 9999 line ends the
                // reach.
                if (split[0].Length >= 4 && split[0].Substring(0, 4) == "8888")
                {
                    line = sr.ReadLine();
                    split = line.Split(splitChars, StringSplitOptions.RemoveEmptyEntries);
                    if (split[0].Substring(0, 4) != "9999")
                        continue;
                }
                if (split[0].Length >= 4 && split[0].Substring(0, 4) == "9999")
                { 
                    break;
                }
                // Any other line is a location header: the id, the number of ET columns, and then
                // a pair of column code and area for each column.
                nlocations++;

                String id = split[0];
                // An id with 'x' at index 2 gets a leading zero, so "12x4" is stored as "012x4".
                if (id.IndexOf('x') == 2)
                {
                    id = "0" + id;
                }
                UInt32 loc_id = CheckAddLocation(id, "ET Toolbox");
                AddWeatherInfo(loc_id, stationName, stationNameLong, year);
               
                if (bw != null)
                {
                    bw.ReportProgress(nlocations * 100 / chunk, progData);
                }

                // Each location's ET and precipitation are written inside their own transaction.
                StartTransaction();
                int nVars = int.Parse(split[1]);
                int[] ettColumns = new int[nVars];
                float[] ettArea = new float[nVars];
                for (int i = 0; i < nVars; i++)
                {
                    ettColumns[i] = int.Parse(split[2 + i * 2]);
                    ettArea[i] = float.Parse(split[2 + i * 2 + 1], CultureInfo.InvariantCulture);
                }
                List<String> cropList = new List<String>();
                List<float> etList = new List<float>();
                List<DateTime> dateList = new List<DateTime>();
                TimeData td = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.TOTAL);
                TimeData eff_td = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.TOTAL);
                
                line = sr.ReadLine();
                split = line.Split(splitChars, StringSplitOptions.RemoveEmptyEntries);
                // Data rows continue until a line whose first token is 7777. Rows that start with
                // F or E shift every column one place right and carry no rainfall, irrigation or
                // reference value.
                while (split[0] != "7777")
                {
                    int fe;
                    if (split[0] == "F" || split[0] == "E")
                    {
                        fe = 1;
                    }
                    else
                    {
                        fe = 0;
                    }

                    // The date token gives the day in its last two digits and the month in the
                    // rest; for example, "715" is 15 July and "1231" is 31 December. A date that
                    // does not exist throws ArgumentOutOfRangeException, and the catch below skips
                    // the row.
                    int day = int.Parse(split[fe].Substring(split[fe].Length - 2, 2));
                    int month = int.Parse(split[fe].Substring(0, split[fe].Length - 2));

                    DateTime datetime = new DateTime();
                    try
                    {
                        datetime = new DateTime(year, month, day);
                        // Forecast rows hold ET only, no precipitation.
                        float refet = fe == 0 ? float.Parse(split[1], CultureInfo.InvariantCulture) : 0;
                        // The two series get their period from the first valid row, using the
                        // file's year.
                        if (td.StartYear < 0)
                        {
                            td.SetPeriod(year, year);
                            eff_td.SetPeriod(year, year);
                        }
                        // The uncapped value goes to eff_td and a copy capped at 1 goes to td; for
                        // example, 1.4 is stored as 1.4 and 1.0. They are later passed to
                        // StorePrecip as the total and the effective series.
                        eff_td[datetime] = refet;
                        td[datetime] = (refet > 1 ? 1f : refet);
                        if ((split[0] != "F") && (split[0] != "E"))
                        {
                            // Skip rainfall and irrigation
                            float rainfall = float.Parse(split[2]);
                            float irrigation = float.Parse(split[3]);
                        }
                        
                        // Normal rows hold ET from token 4 and forecast rows from token 2. Only
                        // column codes found in ettData.cropMap are kept, under the mapped crop
                        // name.
                        for (int i = 0; i < nVars; i++)
                        {
                            float et;
                            if ((split[0] != "F") && (split[0] != "E"))
                            {
                                et = float.Parse(split[4 + i], CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                et = float.Parse(split[2 + i], CultureInfo.InvariantCulture);
                            }
                            if (ettData.cropMap.ContainsKey(ettColumns[i]))
                            {
                                cropList.Add(ettData.cropMap[ettColumns[i]]);
                                if (ettArea[i] > 0)
                                {
                                    // ET is divided by the column's area and multiplied by 12; for
                                    // example, 0.5 over an area of 2 gives 3. A zero or negative
                                    // area stores 0.
                                    etList.Add(et / ettArea[i] * 12);
                                }
                                else
                                {
                                    etList.Add(0);
                                }
                                dateList.Add(datetime);
                                
                            }
                            
                        }
                            
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                       
                    }
                    line = sr.ReadLine();
                    split = line.Split(splitChars, StringSplitOptions.RemoveEmptyEntries);
                }
                AddET(loc_id, cropList.ToArray(), dateList.ToArray(), etList.ToArray());
                StorePrecip(loc_id, eff_td, td);
               
                EndTransaction();
                DateTime? startd;
                DateTime? endd;
                GetProjectedPOR(out startd, out endd);
                // The projected period start is moved forward to the last imported date, but only
                // if one is already set and it is earlier than that date.
                if ((startd.HasValue) && (dateList.Count > 0) && (startd < dateList[dateList.Count - 1]))
                {
                    SetProjectedPOR(dateList[dateList.Count - 1]);
                }
            }
            progData.message = "Updating DB...";
            if (bw != null) bw.ReportProgress(100, progData);
            // UpdateET runs once after every location has been read; this point is reached only
            // when the reach ends without cancellation.
            UpdateET();

        }

        #endregion

        /// <summary>
        /// Deletes all of the location's ET under the given source, for every crop and every year.
        /// </summary>
        public void DeleteET(String loc, String source)
        {
            DeleteET(loc, source, null, 0);
        }
        /// <summary>
        /// Nothing happens when the location is not found under the source.
        /// </summary>
        public void DeleteET(String loc, String source, String crop, int year)
        {
            uint loc_id = GetLocID(loc, source);
            if (loc_id > 0)
            {
                DeleteET(loc_id, crop, year);
            }
        }

        /// <summary>
        /// A positive year deletes 1 January through 31 December of that year. Otherwise the
        /// DateTime.MinValue pair is passed on, and the implementing class decides what that range
        /// covers.
        /// </summary>
        public void DeleteET(uint loc_id, String crop, int year)
        {
            if (year > 0)
            {
                DeleteET(loc_id, crop, new DateTime(year, 1, 1), new DateTime(year, 12, 31));
            }
            else
            {
                DeleteET(loc_id, crop, DateTime.MinValue, DateTime.MinValue);
            }
        }



        #endregion

        /// <summary>
        /// Rebuilds a database object from XML saved by SaveState. It reads the Type under IET_DB,
        /// replaces "ET_" with "CIR_" in the type name, resolves the type by reflection, and
        /// creates it with its parameterless constructor. It throws InvalidCastException if the
        /// type cannot be found or does not derive from ICIR, and returns null when there is no
        /// IET_DB element.
        /// </summary>
        public static ICIR Make(IDS.IDSXmlNav nav)
        {
            ICIR cir = null;
            if (nav.MoveToChild("IET_DB"))
            {
                String type = nav.GetElementVal("Type");
                type = type.Replace("ET_", "CIR_");
                Type T = Type.GetType(type);
                if (T == null || !typeof(ICIR).IsAssignableFrom(T))
                {
                    throw new InvalidCastException("Type " + type + " is not a CIR database type.");
                }
                System.Reflection.ConstructorInfo info = T.GetConstructor(Type.EmptyTypes);
                cir = (ICIR)info.Invoke(null);
                // LoadState runs while the navigator is on IET_DB, and the navigator returns to
                // the parent afterwards, so the caller's position is unchanged.
                cir.LoadState(nav);
                nav.MoveToParent();           
            }
            return cir;
        }

        /// <summary>
        /// Writes an IET_DB element holding the runtime type name, a nested ET_DB element with the
        /// database name, and the source type. This is the layout that Make and LoadState read
        /// back.
        /// </summary>
        public virtual void SaveState(IDS.IDSXmlTextWriter writer)
        {
            writer.WriteStartElement("IET_DB");
            writer.SetElementVal("Type", this.GetType().ToString());
            writer.WriteStartElement("ET_DB");
            writer.SetElementVal("DBName", db.DBName);
            writer.WriteEndElement();
            writer.SetElementVal("SourceType", sourceType);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Expects the navigator to be on IET_DB. It restores the database name from ET_DB and the
        /// default source, keeps the current values when an element is absent, and always returns
        /// true.
        /// </summary>
        public virtual bool LoadState(IDS.IDSXmlNav nav)
        {
            if (nav.MoveToChild("ET_DB"))
            {
                db.DBName = nav.GetElementVal("DBName");
                nav.MoveToParent();
            }
            if (nav.HasChild("SourceType"))
            {
                sourceType = nav.GetElementVal("SourceType");
            }
            return true;
        }
    }
    
}
