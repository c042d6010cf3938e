/*
 * Exposes static business operations over sales, forecasts, budgets, KPIs, booking rules, yield
 * allocations and revenue streams, and creates a new DataLayer inside each call, so the class
 * keeps no state between calls. Most methods pass their arguments straight to DataLayer or
 * General. The larger ones build display lists in which each centre row is followed by its
 * indented subcentre rows, split a multi-day entry into one record per day, or fill in the missing
 * one of quantity, cost per item and total before saving. Sales totals and forecast totals can
 * copy themselves into each other through a one-shot Replicate flag. A yield allocation's open
 * status is worked out from a hierarchy of allocations and accumulated counts across the list
 * passed in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Common.Enums;
using Planet.Torvovel.TimeClock.Data;

namespace Planet.Torvovel.TimeClock.Business
{
    //---------------------------------------------------------------------------
    /// <summary>
    /// Revenue Methods Class
    /// </summary>
    //---------------------------------------------------------------------------
    [DataObject(true)]
    public class RevenueMethods
    {
        //---------------------------------------------------------------------------

        /// <summary>
        /// TestKPI
        /// </summary>
        public static bool
        TestKPI(
          string KPI
        )
        {
            // The KPI string goes to the data layer unchanged; this method adds no checks of its
            // own and returns the data layer's answer directly.
            return (new DataLayer()).TestKPI(KPI);
        } //TestKPI

        /// <summary>
        /// ExecuteKPI
        /// </summary>
        public static double
        ExecuteKPI(
          string KPI,
          DateTime startTime,
          DateTime endTime
        )
        {
            // Returns the value the data layer computes for the KPI over the given times; no range
            // check is made here, so an end before the start is passed on as is.
            return (new DataLayer()).ExecuteKPI(KPI, startTime, endTime);
        } //ExecuteKPI

        /// <summary>
        /// GetBudget
        /// </summary>
        public static Budget
        GetBudget(
          int budgetId
        )
        {
            // A fresh DataLayer is created for this single lookup, as in every method of this
            // class.
            return (new DataLayer()).GetBudget(budgetId);
        } //GetBudget

        /// <summary>
        /// ListBudget
        /// </summary>
        public static List<Budget>
        ListBudget(
          int siteId,
          int? budgetId,
          bool groupByBudgetId
        )
        {
            // budgetId may be null; it and groupByBudgetId are forwarded unchanged, so any
            // grouping happens in the data layer.
            return (new DataLayer()).ListBudget(siteId, budgetId, groupByBudgetId);
        } //ListBudget

        #region Methods for managing Sales/Forecasts

        #region  SQL Methods For sales and Forecast

        /// <summary>
        /// ListForecastsAndSales
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<NamedSale>
        ListForecastsAndSales(
          int siteId,
          int rosterCentreId,
          DateTime dateOfForecastStart,
          DateTime dateOfForecastEnd,
          bool showCentreWithKPI,
          bool showSubCentreWithKPI
        )
        {
            // Per centre the result holds the centre's forecast row, then its Last Yr row, then a
            // forecast row and a Last Yr row for every subcentre. Each row is created even when no
            // record exists, so the list always has an even number of rows and the pairs line up
            // for display.
            List<NamedSale> forecastSaleList = new List<NamedSale>();

            // Centres come from the roster centre filtered by the Forecast KPI data type.
            // Forecasts and last year's sales are loaded once for the whole roster centre before
            // the loop.
            var centreList = ListCentre(rosterCentreId, showCentreWithKPI, siteId, (int)KPIDataType.Values.Forecast);
            List<Forecast> forecastList = ListForecast(siteId, rosterCentreId, dateOfForecastStart, dateOfForecastEnd);
            // Last year's sales use the forecast range moved back one year, so a forecast range of
            // 1 to 7 March reads sales from 1 to 7 March of the year before; AddYears(-1) turns 29
            // February into 28 February.
            List<Sale> saleList = ListSale(siteId, rosterCentreId, dateOfForecastStart.AddYears(-1), dateOfForecastEnd.AddYears(-1), false, false);

            foreach (Centre centre in centreList)
            {
                NamedSale forecastSale;
                NamedSale saleSale;

                //Forecast
                Forecast forecast = forecastList.Find(delegate(Forecast f)
                {
                    // A centre-level record has the centre's id and no subcentre, shown either as
                    // a null SubCentreId or as 0, so records that belong to one of the centre's
                    // subcentres are skipped. Find returns the first match or null.
                    if (f.CentreId == centre.NullableRecordId)
                    {
                        if (f.SubCentreId.HasValue)
                        {
                            return (f.SubCentreId == 0);
                        }
                        return true;
                    }
                    return false;
                });

                //Sales Last Yr
                Sale sale = saleList.Find(delegate(Sale s)
                {
                    // Same centre-level test as for the forecast, applied to last year's sales.
                    if (s.CentreId == centre.NullableRecordId)
                    {
                        if (s.SubCentreId.HasValue)
                        {
                            return (s.SubCentreId == 0);
                        }
                        return true;
                    }
                    return false;
                });

                //Set the values now so Centre and subcentre match
                forecastSale = new NamedSale();
                saleSale = new NamedSale();
                // Only the forecast row gets the centre name, the ids and IsCentre; the Last Yr
                // row carries only its label and the values copied below.
                forecastSale.Name = centre.Name;
                forecastSale.IsForecast = true;
                saleSale.Name = "Last Yr";

                // Each row's Total is taken from the record's UserTotal, not from its Total
                // property. When no record is found, the values and RecordId keep whatever the new
                // NamedSale holds.
                if (forecast != null)
                {
                    forecastSale.Quantity = forecast.Quantity;
                    forecastSale.CostPerItem = forecast.CostPerItem;
                    forecastSale.Total = forecast.UserTotal;
                    forecastSale.RecordId = forecast.NullableRecordId;
                }
                if (sale != null)
                {
                    saleSale.Quantity = sale.Quantity;
                    saleSale.CostPerItem = sale.CostPerItem;
                    saleSale.Total = sale.UserTotal;
                    saleSale.RecordId = sale.NullableRecordId;
                }

                //We need the id's incase we are saving
                forecastSale.SiteId = siteId;
                forecastSale.CentreId = centre.RecordId.ToLong();
                forecastSale.IsCentre = true;

                forecastSaleList.Add(forecastSale);
                forecastSaleList.Add(saleSale);

                //Subcentre totals
                List<SubCentre> subCentreList = ListSubCentre(centre.RecordId.ToInt(), showSubCentreWithKPI, siteId, (int)KPIDataType.Values.Forecast);
                List<NamedSale> subCentreSaleList = new List<NamedSale>();

                List<Forecast> forecastSalesForCentreOfSubCentre = ListForecastBySubCentre(siteId, centre.RecordId.ToInt(), dateOfForecastStart, dateOfForecastEnd);
                List<Sale> saleSalesForCentreOfSubCentre = ListSaleBySubCentre(siteId, centre.RecordId.ToInt(), dateOfForecastStart.AddYears(-1), dateOfForecastEnd.AddYears(-1), false, false);
                foreach (SubCentre SRC in subCentreList)
                {
                    NamedSale forecastSaleSub;
                    NamedSale saleSaleSub;

                    //Forecast
                    Forecast forecastSub = forecastSalesForCentreOfSubCentre.Find(delegate(Forecast f)
                    {
                        // Subcentre records are matched on SubCentreId alone, because both lists
                        // were loaded for this centre only.
                        return (f.SubCentreId == SRC.NullableRecordId);
                    });
                    //Sales Last Yr
                    Sale saleSub = saleSalesForCentreOfSubCentre.Find(delegate(Sale s)
                    {
                        return (s.SubCentreId == SRC.NullableRecordId);
                    });

                    //Set the values now so Centre and subcentre match
                    forecastSaleSub = new NamedSale();
                    saleSaleSub = new NamedSale();
                    // Two em spaces (U+2003) indent subcentre names under their centre name; the
                    // Last Yr label is indented the same way.
                    forecastSaleSub.Name = "\u2003\u2003" + SRC.Name;
                    forecastSaleSub.IsForecast = true;
                    saleSaleSub.Name = "\u2003\u2003Last Yr";

                    if (forecastSub != null)
                    {
                        forecastSaleSub.Quantity = forecastSub.Quantity;
                        forecastSaleSub.CostPerItem = forecastSub.CostPerItem;
                        forecastSaleSub.Total = forecastSub.UserTotal;
                        forecastSaleSub.RecordId = forecastSub.NullableRecordId;
                    }
                    if (saleSub != null)
                    {
                        saleSaleSub.Quantity = saleSub.Quantity;
                        saleSaleSub.CostPerItem = saleSub.CostPerItem;
                        saleSaleSub.Total = saleSub.UserTotal;
                        saleSaleSub.RecordId = saleSub.NullableRecordId;
                    }

                    //We need the id's incase we are saving
                    forecastSaleSub.IsCentre = false;
                    forecastSaleSub.SiteId = siteId;
                    forecastSaleSub.CentreId = centre.RecordId.ToLong();
                    forecastSaleSub.SubCentreId = SRC.NullableRecordId;

                    subCentreSaleList.Add(forecastSaleSub);
                    subCentreSaleList.Add(saleSaleSub);
                }
                // Subcentre rows are appended after the centre's own two rows, so each centre's
                // rows stay together.
                forecastSaleList.AddRange(subCentreSaleList);
            }

            return forecastSaleList;
        }//ListForecastsAndSales

        /// <summary>
        /// ListForecast
        /// </summary>
        public static List<Forecast>
        ListForecast(
          int siteId,
          int rosterCentreId,
          DateTime dateStart,
          DateTime dateEnd
        )
        {
            // rosterCentreId limits the forecasts to one roster centre; callers pick out centre
            // and subcentre records from the returned list themselves.
            return (new DataLayer()).ListForecast(
              siteId,
              rosterCentreId,
              dateStart,
              dateEnd
            );
        } //ListForecast

        /// <summary>
        /// ListForecastBySubCentre
        /// </summary>
        public static List<Forecast>
        ListForecastBySubCentre(
          int siteId,
          int centreId,
          DateTime dateStart,
          DateTime dateEnd
        )
        {
            // ListForecastsAndSales calls this once per centre and matches the returned forecasts
            // by SubCentreId only.
            return (new DataLayer()).ListForecastBySubCentre(
              siteId,
              centreId,
              dateStart,
              dateEnd
            );
        } //ListForecastBySubCentre

        /// <summary>
        /// ListSales
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<NamedSale>
        ListSales(
          int siteId,
          int rosterCentreId,
          DateTime dateOfSaleStart,
          DateTime dateOfSaleEnd,
          bool getRange,
          bool showCentreWithKPI,
          bool showSubCentreWithKPI,
          bool getFinancials
        )
        {
            // Builds a row for each centre, a row for each of its subcentres and, when the
            // subcentres don't make up the whole centre total, a Balance row. getRange and
            // getFinancials are forwarded to the sale queries unchanged.
            List<NamedSale> saleList = new List<NamedSale>();

            var centreList = ListCentre(rosterCentreId, showCentreWithKPI, siteId, (int)KPIDataType.Values.Sale);
            List<Sale> SaleList = ListSale(siteId, rosterCentreId, dateOfSaleStart, dateOfSaleEnd, getRange, getFinancials);

            foreach (Centre centre in centreList)
            {
                NamedSale sale;

                // Centre-level sale: same centre id and a SubCentreId that is null or 0. Although
                // the variable is named for job counts, it holds a Sale or null.
                Sale centreJobCount = SaleList.Find(delegate(Sale s)
                {
                    if (s.CentreId == centre.NullableRecordId)
                    {
                        if (s.SubCentreId.HasValue)
                        {
                            return (s.SubCentreId == 0);
                        }
                        return true;
                    }
                    return false;
                });
                //Set the values now so Centre and subcentre match
                sale = new NamedSale();
                sale.Name = centre.Name;
                if (centreJobCount != null)
                {
                    sale.Quantity = centreJobCount.Quantity;
                    sale.CostPerItem = centreJobCount.CostPerItem;
                    sale.Total = centreJobCount.UserTotal;
                    sale.RecordId = centreJobCount.NullableRecordId;
                }
                //We need the id's incase we are saving
                sale.SiteId = siteId;
                sale.CentreId = centre.RecordId.ToLong();

                sale.IsCentre = true;

                saleList.Add(sale);

                //Subcentre totals
                List<SubCentre> subCentreList = ListSubCentre(centre.RecordId.ToInt(), showSubCentreWithKPI, siteId, (int)KPIDataType.Values.Sale);
                List<NamedSale> subCentreSaleList = new List<NamedSale>();

                // Collects the subcentre ids as a comma-separated string with a trailing comma;
                // subcentres 4 and 7 give "4,7,". GetSaleTotal receives this string as its
                // subCentres argument.
                var subCentreidList = "";
                List<Sale> SubCentreJobCountList = ListSaleBySubCentre(siteId, centre.RecordId.ToInt(), dateOfSaleStart, dateOfSaleEnd, getRange, getFinancials);
                foreach (SubCentre SRC in subCentreList)
                {
                    NamedSale subsale;
                    Sale subCentreJobCount = SubCentreJobCountList.Find(delegate(Sale s)
                    {
                        return (s.SubCentreId == SRC.NullableRecordId);
                    });
                    //Set the values now so Centre and subcentre match
                    subsale = new NamedSale();
                    subsale.Name = "\u2003\u2003" + SRC.Name;
                    if (subCentreJobCount != null)
                    {
                        subsale.Quantity = subCentreJobCount.Quantity;
                        subsale.CostPerItem = subCentreJobCount.CostPerItem;
                        subsale.Total = subCentreJobCount.UserTotal;
                        subsale.RecordId = subCentreJobCount.NullableRecordId;
                    }
                    subsale.IsCentre = false;
                    //We need the id's incase we are saving

                    subsale.SiteId = siteId;
                    subsale.CentreId = centre.RecordId.ToLong();

                    subsale.SubCentreId = SRC.NullableRecordId;

                    subCentreSaleList.Add(subsale);
                    subCentreidList = subCentreidList + SRC.RecordId + ",";
                }
                saleList.AddRange(subCentreSaleList);

                // GetSaleTotal gets only the site, centre, id list and dates, so getRange and
                // getFinancials play no part in it. Its Total is read directly, so it is expected
                // to return a Sale. A Balance row is added when that Total is nonzero and the
                // centre has its own sale; centre quantity 50 and total 1000 against 40 and 800
                // give a Balance of 10 and 200.
                Sale diffJobCount = GetSaleTotal(siteId, centre.RecordId.ToInt(), subCentreidList, dateOfSaleStart, dateOfSaleEnd);
                if (diffJobCount.Total != 0 && centreJobCount != null)
                {
                    NamedSale diffsale;
                    //Set the values now so Centre and subcentre match
                    diffsale = new NamedSale();
                    // The Balance row gets no ids, IsCentre or CostPerItem; only its name,
                    // quantity and total are set.
                    diffsale.Name = "Balance";
                    diffsale.Quantity = centreJobCount.Quantity - diffJobCount.Quantity;
                    diffsale.Total = centreJobCount.UserTotal - diffJobCount.UserTotal;
                    saleList.Add(diffsale);
                }
            }
            return saleList;
        }//ListSales

        /// <summary>
        /// ListSale
        /// </summary>
        public static List<Sale>
        ListSale(
          int siteId,
          int rosterCentreId,
          DateTime dateStart,
          DateTime dateEnd,
          bool getRange,
          bool getFinancials
        )
        {
            // getRange and getFinancials change what the data layer returns;
            // ImportForecastLastYear passes true for getRange and the display methods pass false
            // or the caller's flag.
            return (new DataLayer()).ListSale(
              siteId,
              rosterCentreId,
              dateStart,
              dateEnd,
              getRange,
              getFinancials
            );
        } //ListSale

        /// <summary>
        /// ListSaleBySubCentre
        /// </summary>
        public static List<Sale>
        ListSaleBySubCentre(
          int siteId,
          int centreId,
          DateTime dateStart,
          DateTime dateEnd,
          bool getRange,
          bool getFinancials
        )
        {
            // Used per centre by ListForecastsAndSales and ListSales, which match the returned
            // sales by SubCentreId.
            return (new DataLayer()).ListSaleBySubCentre(
              siteId,
              centreId,
              dateStart,
              dateEnd,
              getRange,
              getFinancials
            );
        } //ListSaleBySubCentre

        /// <summary>
        /// A range with values is stored twice: once split into one record per day and once as a
        /// single record for the whole range. daysToProcess counts both ends, so 1 to 3 March is 2
        /// days apart plus 1, giving 3. When the row has no values, the day records and the
        /// whole-range record are deleted instead.
        /// </summary>
        public static void SaveDailySale(NamedSale record)
        {
            var t = record.DateOfSaleEnd - record.DateOfSaleStart;
            int daysToProcess = t.Days + 1;

            // Any one of Quantity, Total or CostPerItem having a value counts as data to save; the
            // range is cleared only when all three are null.
            if (record.Quantity != null || record.Total != null || record.CostPerItem != null)
            {
                // A one-day range (daysToProcess 1) skips the split and is saved only once below.
                // A range whose end comes before its start gives daysToProcess 0 or less and also
                // skips it.
                if (daysToProcess > 1)
                {
                    //first save each day by itself
                    for (int i = 0; i < daysToProcess; i++)
                    {
                        // Each day gets an equal share: quantity 30 and total 300 over 3 days give
                        // 10 and 100 per day. CostPerItem is the whole-range total divided by the
                        // whole-range quantity, 300 / 30 = 10, which equals the per-day ratio.
                        // When either is null or zero, the entered CostPerItem is used instead.
                        // Each day record starts and ends on that day.
                        var ns = new NamedSale()
                        {
                            SiteId = record.SiteId,
                            CentreId = record.CentreId,
                            SubCentreId = record.SubCentreId,
                            IsCentre = record.IsCentre,
                            Quantity = Utilities.ToDecimal(record.Quantity / daysToProcess),
                            Total = Utilities.ToDouble(record.Total / daysToProcess),
                            CreatedBy = record.CreatedBy,
                            CostPerItem = (record.Quantity != null && record.Quantity != 0 && record.Total != null && record.Total != 0) ? record.Total / (double)record.Quantity : Utilities.ToDouble(record.CostPerItem),
                            DateOfSaleStart = record.DateOfSaleStart + new TimeSpan(i, 0, 0, 0),
                            DateOfSaleEnd = record.DateOfSaleStart + new TimeSpan(i, 0, 0, 0)
                        };
                        // An existing sale for the same site, centre, subcentre and day is deleted
                        // before the new one is saved, so saving again replaces each day instead
                        // of adding another. No RecordId is assigned to ns, so SaveSale builds a
                        // new Sale for it.
                        var sr = GetSaleByCentre(record.SiteId, record.CentreId.ToInt(), record.SubCentreId.ToNInt(), ns.DateOfSaleStart, ns.DateOfSaleEnd);
                        if (sr != null) { General.DeleteRecord(sr); }
                        SaveSale(ns);
                    }
                }

                //Now Save the total
                SaveSale(record);
            }
            else
            {
                // Clearing deletes the per-day sale for every day in the range and then the single
                // record covering the whole range. Each lookup returns one Sale or null, so one
                // record per key is removed.
                for (int i = 0; i < daysToProcess; i++)
                {
                    Sale sr = GetSaleByCentre(record.SiteId, record.CentreId.ToInt(), record.SubCentreId.ToNInt(), record.DateOfSaleStart + new TimeSpan(i, 0, 0, 0), record.DateOfSaleStart + new TimeSpan(i, 0, 0, 0));
                    if (sr != null) { General.DeleteRecord(sr); }
                }

                var srt = GetSaleByCentre(record.SiteId, record.CentreId.ToInt(), record.SubCentreId.ToNInt(), record.DateOfSaleStart, record.DateOfSaleEnd);
                if (srt != null) { General.DeleteRecord(srt); }
            }
        } //SaveDailySale

        /// <summary>
        /// When record.RecordId is positive, the stored sale is loaded by id and site and then
        /// updated; otherwise a new Sale is filled. Every field below is then overwritten from
        /// record.
        /// </summary>
        public static void SaveSale(NamedSale record)
        {
            var sr = new Sale();
            if (record.RecordId.HasValue && record.RecordId > 0)
            {
                sr = (new DataLayer()).GetSale(record.RecordId.ToLong(), record.SiteId);
            }

            sr.Quantity = record.Quantity.ToDecimal();
            sr.UserTotal = record.Total.ToDouble();

            // CostPerItem is worked out as Total / Quantity when both are present and nonzero,
            // e.g. 250 / 10 = 25. Otherwise the entered CostPerItem is kept, so a zero quantity
            // never reaches the division.
            sr.CostPerItem = (record.Quantity != null && record.Quantity != 0 && record.Total != null && record.Total != 0) ? Utilities.ToDouble(record.Total / (double)record.Quantity) : record.CostPerItem.ToDouble();
            sr.DateOfSaleStart = record.DateOfSaleStart;
            sr.DateOfSaleEnd = record.DateOfSaleEnd;
            sr.CreatedBy = record.CreatedBy;
            sr.UpdatedBy = record.UpdatedBy;

            sr.SubCentreId = record.SubCentreId.ToNInt();
            sr.CentreId = record.CentreId.ToInt();
            sr.SiteId = record.SiteId;

            // TotalTypeId records whether the value was entered at subcentre or at centre level,
            // depending on whether the converted SubCentreId has a value.
            sr.TotalTypeId = sr.SubCentreId.HasValue ? (int)TotalType.UserEnteredAtSubCentre : (int)TotalType.UserEnteredAtCentre;
            General.SaveRecord(sr);
        } //SaveSale

        /// <summary>
        /// Unlike SaveDailySale, forecasts are stored only as per-day records. The test
        /// daysToProcess &gt;= 1 sends even a one-day range through the loop once, and no
        /// whole-range record is written. When all three values are null, the per-day records and
        /// any whole-range forecast are deleted.
        /// </summary>
        public static void SaveDailyForecast(NamedSale record)
        {
            var t = record.DateOfSaleEnd - record.DateOfSaleStart;
            int daysToProcess = t.Days + 1;

            if (record.Quantity != null || record.CostPerItem != null || record.Total != null)
            {
                if (daysToProcess >= 1)
                {
                    //first save each day by itself
                    for (int i = 0; i < daysToProcess; i++)
                    {
                        // Each day gets the quantity divided by the number of days and the full,
                        // undivided CostPerItem.
                        var nf = new NamedSale()
                        {
                            SiteId = record.SiteId,
                            CentreId = record.CentreId,
                            SubCentreId = record.SubCentreId,
                            IsCentre = record.IsCentre,
                            Quantity = Utilities.ToDecimal(record.Quantity / daysToProcess),
                            CostPerItem = Utilities.ToDouble(record.CostPerItem),
                            CreatedBy = record.CreatedBy,
                            DateOfSaleStart = record.DateOfSaleStart + new TimeSpan(i, 0, 0, 0),
                            DateOfSaleEnd = record.DateOfSaleStart + new TimeSpan(i, 0, 0, 0)
                        };
                        // The day's total is the day's quantity times CostPerItem when the entered
                        // quantity and cost are both present and nonzero: quantity 30 at 5 over 3
                        // days gives 10 per day and a total of 50. Otherwise the entered total is
                        // shared evenly, so 300 over 3 days is 100 per day.
                        nf.Total = (record.Quantity != null && record.Quantity != 0 && record.CostPerItem != null && record.CostPerItem != 0) ? nf.CostPerItem * (double)nf.Quantity : Utilities.ToDouble(record.Total / daysToProcess);
                        // Any forecast already stored for that day and key is deleted first, so
                        // saving a day again replaces its forecast.
                        var fr = GetForecastByCentre(record.SiteId, record.CentreId.ToInt(), record.SubCentreId.ToNInt(), nf.DateOfSaleStart, nf.DateOfSaleEnd);
                        if (fr != null) { General.DeleteRecord(fr); }
                        SaveForecast(nf);
                    }
                }
            }
            else
            {
                for (int i = 0; i < daysToProcess; i++)
                {
                    // With no values, each day's forecast in the range is looked up and deleted
                    // one by one.
                    Forecast fr = GetForecastByCentre(record.SiteId, record.CentreId.ToInt(), record.SubCentreId.ToNInt(), record.DateOfSaleStart + new TimeSpan(i, 0, 0, 0), record.DateOfSaleStart + new TimeSpan(i, 0, 0, 0));
                    if (fr != null) { General.DeleteRecord(fr); }
                }

                // Also removes a forecast stored for the whole range, such as one written by
                // SaveForecast for a range record.
                var frt = GetForecastByCentre(record.SiteId, record.CentreId.ToInt(), record.SubCentreId.ToNInt(), record.DateOfSaleStart, record.DateOfSaleEnd);
                if (frt != null) { General.DeleteRecord(frt); }
            }
        } //SaveDailyForecast

        /// <summary>
        /// Uses the same load-or-create pattern as SaveSale, but writes to Forecast fields; the
        /// record's sale dates become the forecast dates.
        /// </summary>
        public static void SaveForecast(NamedSale record)
        {
            var fr = new Forecast();
            if (record.RecordId.HasValue && record.RecordId > 0)
            {
                fr = (new DataLayer()).GetForecast(record.RecordId.ToLong(), record.SiteId);
            }

            fr.Quantity = record.Quantity.ToDecimal();
            fr.CostPerItem = record.CostPerItem.ToDouble();
            // Forecasts work out the total from cost and quantity, the reverse of SaveSale:
            // quantity 12 at 4.5 gives a UserTotal of 54. If either is null or zero, the entered
            // Total is stored instead.
            fr.UserTotal = (record.Quantity != null && record.Quantity != 0 && record.CostPerItem != null && record.CostPerItem != 0) ? (double)record.CostPerItem * (double)record.Quantity : record.Total.ToDouble();

            fr.DateOfForecastStart = record.DateOfSaleStart;
            fr.DateOfForecastEnd = record.DateOfSaleEnd;
            fr.CreatedBy = record.CreatedBy;
            fr.UpdatedBy = record.UpdatedBy;

            fr.SubCentreId = record.SubCentreId.ToNInt();
            fr.CentreId = record.CentreId.ToInt();
            fr.SiteId = record.SiteId;

            fr.TotalTypeId = fr.SubCentreId.HasValue ? (int)TotalType.UserEnteredAtSubCentre : (int)TotalType.UserEnteredAtCentre;
            General.SaveRecord(fr);
        } //SaveForecast

        //KPITypes
        public static List<KPIType> ListKPIType(bool? applicableToWageOp)
        {
            // A null applicableToWageOp is forwarded as is to the data layer.
            return new DataLayer().ListKPIType(applicableToWageOp);
        }

        //SubCentreKPI

        public static SubCentreKPI GetSubCentreKPI(int recordId)
        {
            // Loads a subcentre KPI and, when it is found, fills in its targets, each target's
            // site structure, and the day-of-week targets of the centre that owns the subcentre.
            // Returns null when no KPI has the id.
            var dl = new DataLayer();
            var skpi = dl.GetSubCentreKPI(recordId);
            if (skpi != null)
            {
                skpi.SubCentreKPITargets = dl.ListSubCentreKPITarget(recordId);

                if (skpi.SubCentreKPITargets != null && skpi.SubCentreKPITargets.Count > 0)
                {
                    foreach (SubCentreKPITarget t in skpi.SubCentreKPITargets)
                    {
                        // This call and the one in GetCentreKPI differ only in which of the first
                        // two arguments is -1: here the centre KPI position, there the subcentre
                        // KPI position.
                        t.SiteStructure = dl.GetKpiTargetNumberSiteStructure(-1, t.SubCentreKPIId, t.TargetNumber);
                    }
                }

                // Day-of-week targets are kept per centre, so the owning centre is looked up from
                // the subcentre. The ids are passed as strings made by appending an empty string.
                // If the subcentre is not found, CentreKPIDoWTargets keeps whatever the KPI object
                // already held.
                var subCentre = dl.GetSubCentre(skpi.SubCentreId);
                if (subCentre != null)
                {
                    skpi.CentreKPIDoWTargets = dl.ListCentreKPIDoWTarget(skpi.SiteId, subCentre.CentreId + "", skpi.KPIDataTypeId + "");
                }
            }
            return skpi;
        }

        public static CentreKPI GetCentreKPI(int recordId)
        {
            var dl = new DataLayer();
            // Works like GetSubCentreKPI for centre KPIs, but reads the day-of-week targets
            // directly by the KPI's own centre id.
            var ckpi = dl.GetCentreKPI(recordId);

            if (ckpi != null)
            {
                ckpi.CentreKPITargets = dl.ListCentreKPITarget(recordId);

                if (ckpi.CentreKPITargets != null && ckpi.CentreKPITargets.Count > 0)
                {
                    foreach (CentreKPITarget t in ckpi.CentreKPITargets)
                    {
                        t.SiteStructure = dl.GetKpiTargetNumberSiteStructure(t.CentreKPIId, -1, t.TargetNumber);
                    }
                }
                ckpi.CentreKPIDoWTargets = dl.ListCentreKPIDoWTarget(ckpi.SiteId, ckpi.CentreId + "", ckpi.KPIDataTypeId + "");
            }
            return ckpi;
        }

        public static Sale GetSaleByCentre(int siteId, int centreId, int? subCentreId, DateTime currentDateStart, DateTime currentDateEnd)
        {
            // SaveDailySale and the clearing path use this to find the one record to replace for a
            // day or for a whole range.
            return (new DataLayer()).GetSaleByCentre(
              siteId,
              centreId,
              subCentreId,
              currentDateStart,
              currentDateEnd
            );
        }

        public static double GetSiteSales(int siteId, DateTime dateStart, DateTime dateEnd, bool centreLevelOnly, int budgetTypeId)
        {
            // centreLevelOnly and budgetTypeId go to the data layer unchanged; the total is
            // returned as a double.
            return new DataLayer().GetSiteSales(siteId, dateStart, dateEnd, centreLevelOnly, budgetTypeId);
        }


        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Sale GetSaleBySubCentre(int siteId, int subCentreId, DateTime currentDateStart, DateTime currentDateEnd)
        {
            // Unlike GetSaleByCentre, this takes no centre id and looks the sale up by subcentre
            // and dates only.
            return (new DataLayer()).GetSaleBySubCentre(
              siteId,
              subCentreId,
              currentDateStart,
              currentDateEnd
            );
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Forecast GetForecastByCentre(int siteId, int centreId, int? subCentreId, DateTime currentDateStart, DateTime currentDateEnd)
        {
            // SaveDailyForecast uses this to find the forecast to delete before a day or a range
            // is saved again.
            return (new DataLayer()).GetForecastByCentre(
              siteId,
              centreId,
              subCentreId,
              currentDateStart,
              currentDateEnd
            );
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Forecast GetForecastBySubCentre(int siteId, int subCentreId, DateTime currentDateStart, DateTime currentDateEnd)
        {
            // Looks up by subcentre and dates only, with no centre id.
            return (new DataLayer()).GetForecastBySubCentre(
              siteId,
              subCentreId,
              currentDateStart,
              currentDateEnd
            );
        }

        public static Sale GetSaleTotal(int siteId, int centreId, string subCentres, DateTime currentDateStart, DateTime currentDateEnd)
        {
            // subCentres is the comma-separated id list that ListSales builds, trailing comma
            // included.
            return (new DataLayer()).GetSaleTotal(
              siteId,
              centreId,
              subCentres,
              currentDateStart,
              currentDateEnd
            );
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Site GetSite(int siteId)
        {
            // Returns the site as the data layer gives it, null included.
            DataLayer dl = new DataLayer();
            Site s = dl.GetSite(siteId);
            return s;
        }

        //Centre
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<Centre> ListCentre(int rosterCentreId,
                                                     bool showCentreWithKPI,
                                                     int? siteId,
                                                     int? kpiDataTypeId)
        {
            // The second argument to ListCentreByRosterCentre is fixed at false; callers choose
            // only the KPI filter, the site and the KPI data type.
            var dl = new DataLayer();
            var l = dl.ListCentreByRosterCentre(rosterCentreId, false, showCentreWithKPI, siteId, kpiDataTypeId);
            return l;
        }

        //SubCentre
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<SubCentre> ListSubCentre(int? centreId, bool? showLegacy, bool? showSubCentreWithKPI, int? siteId, int? kpiDataTypeId)
        {
            // Takes every filter as nullable; the overloads below fix showLegacy to false, and
            // ListSubCentreLegacy fixes the KPI filter to true with no site or KPI data type.
            var dl = new DataLayer();
            var l = dl.ListSubCentre(centreId, showLegacy, showSubCentreWithKPI, siteId, kpiDataTypeId);
            return l;
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<SubCentre> ListSubCentre(int centreId,
                                                     bool showSubCentreWithKPI,
                                                     int? siteId,
                                                     int? kpiDataTypeId)
        {
            var dl = new DataLayer();
            var l = dl.ListSubCentre(centreId, false, showSubCentreWithKPI, siteId, kpiDataTypeId);
            return l;
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<SubCentre> ListSubCentre(int centreId,
                                                     bool showSubCentreWithKPI,
                                                     int? siteId,
                                                     int? kpiDataTypeId,
                                                     bool hasAccommodationCode)
        {
            var dl = new DataLayer();
            // hasAccommodationCode is an extra filter forwarded to the data layer; ListSalesTotals
            // passes the negation of its onlyAccommodation flag here.
            var l = dl.ListSubCentre(centreId, false, showSubCentreWithKPI, siteId, kpiDataTypeId, hasAccommodationCode);
            return l;
        }

        public static List<SubCentre> ListSubCentre(int rosterCentreId, int siteId)
        {
            // Two-integer overload that goes to a different data-layer method keyed by roster
            // centre and site.
            return new DataLayer().ListSubCentre(rosterCentreId, siteId);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<SubCentre> ListSubCentreLegacy(int centreId, bool showLegacy)
        {
            var dl = new DataLayer();
            // showSubCentreWithKPI is fixed at true here, and site and KPI data type are passed as
            // null.
            var l = dl.ListSubCentre(centreId, showLegacy, true, null, null);
            return l;
        }

        [DataObjectMethod(DataObjectMethodType.Update)]
        public static void SaveRecord(SubCentre record)
        {
            // The subcentre is saved first and its display index updated afterwards;
            // RecordId.Value is read after the save, so the record must have an id by then.
            General.SaveRecord(record);
            OrganisationMethods.UpdateSubCentreDisplayIndex((int)record.RecordId.Value, record.DisplayIndex);
        }

        [DataObjectMethod(DataObjectMethodType.Delete)]
        public static void DeleteRecord(SubCentre record)
        {
            General.DeleteRecord(record);
        }

        #region CompleteFinancials
        public static void CompleteFinancials(CompleteFinancialsParams cfParams)
        {
            // All inputs travel in one CompleteFinancialsParams object that is handed on
            // unchanged.
            new DataLayer().CompleteFinancials(cfParams);
        }

        public static int GetBudgetId(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            // Returns the data layer's budget id for the site and date range as an int.
            return new DataLayer().GetBudgetId(siteId, dateStart, dateEnd);
        }

        #endregion

        #endregion

        #region  Methods that process lists for display by yields.aspx

        public static List<NamedSale> ListSalesTotal2(int siteId, int? rosterCentreId, int? centreId, string subCentreIDList, DateTime dateOfSaleStart, DateTime dateOfSaleEnd, bool getFinancials)
        {
            // Returns data-layer total rows for a site. The list methods call it once with the
            // roster centre to get centre rows, and again per centre with centreId to get
            // subcentre rows.
            return new DataLayer().ListSalesTotal2(siteId, rosterCentreId, centreId, subCentreIDList,
            dateOfSaleStart, dateOfSaleEnd, getFinancials);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<NamedSale> ListSalesTotals(int siteId, int rosterCentreId, DateTime dateOfSaleStart, DateTime dateOfSaleEnd, bool showCentreWithKPI, bool showSubCentreWithKPI, bool getFinancials, bool onlyAccommodation, List<int> includedCentreTypeGroups)
        {
            // For each centre allowed by includedCentreTypeGroups, builds a centre row, one row
            // per subcentre and an optional Balance row. Missing data is filled with empty
            // NamedSale rows made by the constructor, so every centre and subcentre appears.
            decimal totQty = 0;
            double totCost = 0;

            List<NamedSale> saleList = new List<NamedSale>();

            // Centre-level totals are fetched once for the roster centre; subcentre totals are
            // fetched per centre inside the loop.
            var centreIDsalesList = ListSalesTotal2(siteId, rosterCentreId, null, null, dateOfSaleStart, dateOfSaleEnd, getFinancials);
            var centreList = OrganisationMethods.FilterCentresByCentreTypeGroup(ListCentre(rosterCentreId, showCentreWithKPI, siteId, (int)KPIDataType.Values.Sale), includedCentreTypeGroups);

            foreach (Centre centre in centreList)
            {
                // The running subcentre sums restart for every centre, so each Balance reflects
                // only that centre's subcentres.
                totQty = 0;
                totCost = 0;

                int centreId = centre.RecordId.ToInt();
                NamedSale sale;

                sale = centreIDsalesList.Find(delegate(NamedSale s)
                {
                    // Centre-level row: same centre id and a SubCentreId that is null or 0.
                    if (s.CentreId == centreId)
                    {
                        if (s.SubCentreId.HasValue)
                        {
                            return (s.SubCentreId == 0);
                        }
                        return true;
                    }
                    return false;
                });
                // Without stored totals, a placeholder for the site, the centre and the whole date
                // range is created with no subcentre.
                if (sale == null)
                {
                    sale = new NamedSale(siteId, centreId, null, dateOfSaleStart, dateOfSaleEnd);
                }

                sale.Name = centre.Name;
                sale.IsCentre = true;

                saleList.Add(sale);

                //Subcentre totals
                List<NamedSale> subCentreIDsalesList = ListSalesTotal2(siteId, null, centreId, null, dateOfSaleStart, dateOfSaleEnd, getFinancials);
                List<NamedSale> subCentreSaleList = new List<NamedSale>();
                // Passes !onlyAccommodation as hasAccommodationCode, so onlyAccommodation false
                // sends true.
                var subCentreList = ListSubCentre(centreId, showSubCentreWithKPI, siteId, (int)KPIDataType.Values.Sale, !onlyAccommodation);

                foreach (SubCentre subCentre in subCentreList)
                {
                    int subCentreId = subCentre.RecordId.ToInt();
                    // Only subcentres with stored totals add to the running sums; placeholders add
                    // nothing. Subcentres with totals 300 and 200 and a third with none give a
                    // totCost of 500.
                    NamedSale subsale = subCentreIDsalesList.Find(delegate(NamedSale s) { return (s.SubCentreId == subCentreId); });
                    if (subsale == null)
                    {
                        subsale = new NamedSale(siteId, centreId, subCentreId, dateOfSaleStart, dateOfSaleEnd);
                    }
                    else
                    {
                        totCost = totCost + subsale.Total.ToDouble();
                        totQty = totQty + subsale.Quantity.ToDecimal();
                    }
                    subsale.Name = "\u2003\u2003" + subCentre.Name;

                    subCentreSaleList.Add(subsale);
                }
                saleList.AddRange(subCentreSaleList);

                // A Balance row is added when the centre row has a RecordId and the subcentre
                // totals are nonzero: a centre total of 800 and quantity of 40 against 500 and 25
                // give a Balance of 300 and 15.
                if (sale.RecordId.HasValue && totCost != 0)
                {
                    NamedSale diffsale;
                    //Set the values now so Centre and subcentre match
                    diffsale = new NamedSale();
                    diffsale.Name = "Balance";
                    diffsale.Total = sale.Total.ToDouble() - totCost;
                    diffsale.Quantity = sale.Quantity.ToDecimal() - totQty;
                    saleList.Add(diffsale);
                }
            }

            return saleList;
        } //ListSalesTotals

        public static List<NamedSale> ListForecastsTotal2(int siteId, int? rosterCentreId, int? centreId, string subCentreIDList, DateTime dateOfForecastStart, DateTime dateOfForecastEnd)
        {
            // The forecast counterpart of ListSalesTotal2, with no getFinancials flag.
            return new DataLayer().ListForecastsTotal2(siteId, rosterCentreId, centreId, subCentreIDList, dateOfForecastStart, dateOfForecastEnd);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<NamedSale> ListForecastsAndPrevYearSalesTotals(int siteId, int rosterCentreId, DateTime dateOfForecastStart, DateTime dateOfForecastEnd, bool showCentreWithKPI, bool showSubCentreWithKPI, bool onlyAccommodation, List<int> includedCentreTypeGroups)
        {
            // For each centre, produces a forecast row and a Last Yr row, then a forecast row and
            // a Last Yr row for each subcentre, using dates one year earlier for the sales.
            // Placeholders fill any gaps, so every pair exists; no Balance rows are made.
            List<NamedSale> forecastSaleList = new List<NamedSale>();
            // AddYears(-1) moves both ends back a year; 29 February becomes 28 February.
            var dateOfSaleStart = dateOfForecastStart.AddYears(-1);
            var dateOfSaleEnd = dateOfForecastEnd.AddYears(-1);
            var forecastCentreIDList = ListForecastsTotal2(siteId, rosterCentreId, null, null, dateOfForecastStart, dateOfForecastEnd);
            var saleCentreIDList = ListSalesTotal2(siteId, rosterCentreId, null, null, dateOfSaleStart, dateOfSaleEnd, false);
            // Centres are filtered first by the Forecast KPI data type, then by centre type group.
            var centreList = OrganisationMethods.FilterCentresByCentreTypeGroup(ListCentre(rosterCentreId, showCentreWithKPI, siteId, (int)KPIDataType.Values.Forecast), includedCentreTypeGroups);

            foreach (Centre centre in centreList)
            {
                int centreId = centre.RecordId.ToInt();
                // Centre-level forecast: same centre id and a SubCentreId that is null or 0.
                NamedSale forecastSale = forecastCentreIDList.Find(delegate(NamedSale s)
                {
                    if (s.CentreId == centreId)
                    {
                        if (s.SubCentreId.HasValue)
                        {
                            return (s.SubCentreId == 0);
                        }
                        return true;
                    }
                    return false;
                });
                if (forecastSale == null)
                {
                    forecastSale = new NamedSale(siteId, centreId, null, dateOfForecastStart, dateOfForecastEnd);
                }

                forecastSale.Name = centre.Name;
                forecastSale.IsForecast = true;
                forecastSale.IsCentre = true;
                forecastSaleList.Add(forecastSale);

                NamedSale saleSale = saleCentreIDList.Find(delegate(NamedSale s)
                {
                    if (s.CentreId == centreId)
                    {
                        if (s.SubCentreId.HasValue)
                        {
                            return (s.SubCentreId == 0);
                        }
                        return true;
                    }
                    return false;
                });
                if (saleSale == null)
                {
                    saleSale = new NamedSale(siteId, centreId, null, dateOfSaleStart, dateOfSaleEnd);
                }
                // SaveForecastsTotal skips rows whose IsForecast is false, so saving this list
                // back writes only forecast rows; the Last Yr row keeps its centre id and
                // previous-year dates.
                saleSale.Name = "Last Yr";
                saleSale.IsForecast = false;
                saleSale.IsCentre = true;
                forecastSaleList.Add(saleSale);

                var subCentreList = ListSubCentre(centreId, showSubCentreWithKPI, siteId, (int)KPIDataType.Values.Forecast);

                // Subcentre ids are joined with a trailing comma, such as "4,7,", and both totals
                // queries get the full list before any accommodation filtering.
                string subCentreidList = "";
                foreach (SubCentre subCentre in subCentreList)
                {
                    subCentreidList = subCentreidList + subCentre.RecordId + ",";
                }
                List<NamedSale> subCentreIdForecastSaleList = ListForecastsTotal2(siteId, null, centreId, subCentreidList, dateOfForecastStart, dateOfForecastEnd);

                List<NamedSale> subCentreIdSaleList = ListSalesTotal2(siteId, null, centreId, subCentreidList, dateOfSaleStart, dateOfSaleEnd, false);


                //For Accommodation - Remove SubCentres that are not utilized on days made available for Accommodation 
                List<NamedSale> subCentreIDsalesList = new List<NamedSale>();
                // With onlyAccommodation, a subcentre is dropped when any of its accommodation
                // codes has no availability row dated up to now with nonzero availability.
                // Subcentres without an accommodation code are kept.
                if (onlyAccommodation)
                {
                    var accCodeList = AccommodationMethods.ListAccommodationCode(null, siteId, false);
                    var accAvailList = AccommodationMethods.ListAccommodationAvailability(siteId, null, false, null);
                    // "Now" is the application's current date and time when it is set, otherwise
                    // the machine clock; rows dated exactly now are kept.
                    var appNow = OrganisationMethods.GetApplicationCurrentDateTime();
                    accAvailList.RemoveAll(a => (a.Date.CompareTo(appNow.HasValue ? appNow.Value : DateTime.Now) > 0 || a.Availability == 0));

                    foreach (AccommodationAvailability accommodationAvailability in accAvailList)
                    {
                        // Each remaining availability row removes its code, leaving only codes
                        // that were never available up to now.
                        accCodeList.RemoveAll(ac => (ac.NullableRecordId == accommodationAvailability.AccommodationCodeId.ToNLong()));
                    }

                    foreach (AccommodationCode ac in accCodeList)
                    {
                        // This removes from the same subCentreList that the loop below walks, so
                        // filtered-out subcentres get no rows.
                        subCentreList.RemoveAll(sc => (sc.NullableRecordId == ac.SubCentreId.ToNLong()));
                    }
                }
                //(For Accommodation) -end


                foreach (SubCentre subCentre in subCentreList)
                {
                    int subCentreId = subCentre.RecordId.ToInt();


                    // Subcentre rows are matched on SubCentreId alone within the per-centre lists.
                    NamedSale forecastSaleSub = subCentreIdForecastSaleList.Find(delegate(NamedSale s) { return s.SubCentreId == subCentreId; });
                    if (forecastSaleSub == null)
                    {
                        forecastSaleSub = new NamedSale(siteId, centreId, subCentreId, dateOfForecastStart, dateOfForecastEnd);
                    }
                    forecastSaleSub.Name = "\u2003\u2003" + subCentre.Name;
                    forecastSaleSub.IsForecast = true;

                    subCentreIDsalesList.Add(forecastSaleSub);

                    NamedSale saleSaleSub = subCentreIdSaleList.Find(delegate(NamedSale s) { return s.SubCentreId == subCentreId; });
                    if (saleSaleSub == null)
                    {
                        saleSaleSub = new NamedSale(siteId, centreId, subCentreId, dateOfSaleStart, dateOfSaleEnd);
                    }
                    // Subcentre Last Yr rows get the indented label and IsForecast false, so
                    // saving them as forecasts is skipped.
                    saleSaleSub.Name = "\u2003\u2003Last Yr";
                    saleSaleSub.IsForecast = false;

                    subCentreIDsalesList.Add(saleSaleSub);
                }

                forecastSaleList.AddRange(subCentreIDsalesList);
            }

            return forecastSaleList;
        } //ListForecastsAndPrevYearSalesTotals

        /// <summary>
        /// Saves the rows one by one in list order; an exception stops the remaining rows.
        /// </summary>
        public static void SaveSalesTotalList(List<NamedSale> savedList)
        {
            foreach (NamedSale item in savedList)
            {
                SaveSalesTotal(item);
            }
        }


        /// <summary>
        /// Copies last year's sales for each roster centre into new forecasts dated one year later,
        /// optionally raising cost per item and total by importPercent, and returns how many
        /// forecasts were saved. Existing forecasts for the period are neither looked up nor
        /// removed here.
        /// </summary>
        public static int ImportForecastLastYear(int siteId, List<int> rosterCentreIdList, DateTime currentDateStart, DateTime currentDateEnd, double importPercent)
        {
            int itmImported = 0;
            foreach (int i in rosterCentreIdList)
            {
                // getRange is true for this lookup, whereas ListForecastsAndSales passes false.
                List<Sale> saleList = ListSale(siteId, i, currentDateStart.AddYears(-1), currentDateEnd.AddYears(-1), true, false);
                List<Forecast> forecastList = new List<Forecast>();
                if (saleList.Count > 0)
                {
                    foreach (Sale item in saleList)
                    {
                        Forecast newItem = new Forecast();
                        newItem.CentreId = item.CentreId;
                        newItem.SubCentreId = item.SubCentreId;
                        newItem.SiteId = item.SiteId;

                        // Only a positive importPercent raises the values; zero or a negative
                        // percent copies them unchanged. A cost of 20 with importPercent 10
                        // becomes 20 + 20 × 0.1 = 22.
                        if (importPercent > 0)
                        {
                            newItem.CostPerItem = item.CostPerItem + (item.CostPerItem * (importPercent / 100));
                        }
                        else
                        {
                            newItem.CostPerItem = item.CostPerItem;
                        }

                        // The quantity is copied unchanged, because the uplift applies only to
                        // price and total.
                        newItem.Quantity = item.Quantity;

                        if (importPercent > 0)
                        {
                            newItem.Total = item.Total + (item.Total * (importPercent / 100));
                        }
                        else
                        {
                            newItem.Total = item.Total;
                        }

                        // UserTotal is recalculated as quantity times the raised cost, so it can
                        // differ from Total; quantity 5 at cost 22 gives 110.
                        newItem.UserTotal = Convert.ToDouble(newItem.Quantity) * newItem.CostPerItem;

                        // Forecast dates are the sale dates moved forward one year.
                        newItem.DateOfForecastStart = item.DateOfSaleStart.AddYears(1);
                        newItem.DateOfForecastEnd = item.DateOfSaleEnd.AddYears(1);

                        forecastList.Add(newItem);
                    }
                    // The forecasts are saved only after the whole list for that roster centre is
                    // built; itmImported counts every saved forecast across all roster centres.
                    foreach (Forecast item in forecastList)
                    {
                        General.SaveRecord(item);
                        itmImported++;
                    }
                }

            }

            return itmImported;
        }


        /// <summary>
        /// Writes a sales total through the data layer as per-day averages over the range, or
        /// deletes the range when every value is null. With Replicate set, it then saves the same
        /// values as a forecast.
        /// </summary>
        public static void SaveSalesTotal(NamedSale record)
        {
            int siteId = record.SiteId;
            int centreId = record.CentreId.ToInt();
            int? subCentreId = record.SubCentreId.ToNInt();
            if (record.Quantity != null || record.Total != null || record.CostPerItem != null)
            {
                var t = record.DateOfSaleEnd - record.DateOfSaleStart;
                int daysToProcess = t.Days + 1;

                // Fills in whichever of quantity, cost per item and total is missing before
                // averaging; see CalculateQuantityCostPerItemTotal.
                CalculateQuantityCostPerItemTotal(ref record);
                // The averages divide by the inclusive day count: a total of 700 and a quantity of
                // 70 over 1 to 7 March give 100 and 10 per day, while cost per item is stored
                // unchanged. CostPerItem always has a value after the fill-in step, so the cast to
                // double succeeds.
                var quantityAvg = Utilities.ToDouble(record.Quantity / daysToProcess); //for Monthly transfer
                var costPerItem = (double)record.CostPerItem; //for Monthly transfer
                var totalAvg = Utilities.ToDouble(record.Total / daysToProcess);//for Monthly transfer
                // Chosen the same way as in SaveSale: subcentre level when a subcentre id is
                // present, otherwise centre level.
                int totalTypeId = subCentreId.HasValue ? (int)TotalType.UserEnteredAtSubCentre : (int)TotalType.UserEnteredAtCentre;

                var dataLayer = new DataLayer();
                dataLayer.SaveSalesTotal(siteId, centreId, subCentreId, record.DateOfSaleStart, record.DateOfSaleEnd, quantityAvg, costPerItem, totalAvg, totalTypeId, record.UpdatedBy);
            }
            else
            {
                // Deletes only for a row that has a RecordId; a row with no RecordId and no values
                // does nothing here.
                if (record.RecordId.HasValue) new DataLayer().DeleteSales(siteId, centreId, subCentreId, record.DateOfSaleStart, record.DateOfSaleEnd);
            }

            // Replicate copies the row into a forecast. Clearing Replicate before the call stops
            // SaveForecastsTotal from copying back into SaveSalesTotal, which would otherwise
            // recurse without end. IsForecast is set so SaveForecastsTotal does not skip the row.
            // The values copied are the ones already filled in above.
            if (record.Replicate)
            {
                record.Replicate = false; //just to make sure it save values that user inserted i.e user only data
                record.IsForecast = true;
                SaveForecastsTotal(record);
            }
        } //SaveSalesTotal

        public static void SaveForecastsTotalList(List<NamedSale> savedList)
        {
            foreach (NamedSale item in savedList)
            {
                SaveForecastsTotal(item);
            }
        }

        public static void SaveForecastsTotal(NamedSale record)
        {
            // Rows with IsForecast false, such as Last Yr rows, are not saved as forecasts, but
            // Replicate is still handled below.
            if (record.IsForecast) //save forcast only if its forecast otherwise do nothing
            {
                int siteId = record.SiteId;
                int? centreId = record.CentreId.ToInt();
                int? subCentreId = record.SubCentreId.ToNInt();
                if (record.Quantity != null || record.Total != null || record.CostPerItem != null)
                {
                    // When a subcentre is given, the centre id is cleared so the forecast is saved
                    // under the subcentre id with a null centre.
                    if (centreId != null || subCentreId != null)
                    {
                        if (subCentreId != null)
                        {
                            centreId = null;
                        }
                        var t = record.DateOfSaleEnd - record.DateOfSaleStart;
                        int daysToProcess = t.Days + 1;

                        CalculateQuantityCostPerItemTotal(ref record);
                        // Per-day averages use the inclusive day count, as in SaveSalesTotal; the
                        // constant arguments beside them go to SaveDCForecastInfo2 unchanged.
                        var totalAvg = Utilities.ToDouble(record.Total / daysToProcess);//for Monthly transfer
                        var quantityAvg = Utilities.ToDecimal(record.Quantity / daysToProcess); //for Monthly transfer
                        var costPerItem = Utilities.ToDouble(record.CostPerItem); //for Monthly transfer

                        //Save copies of values for the Export function use later at monthly transfer
                        var dataLayer = new DataLayer();
                        dataLayer.SaveDCForecastInfo2(siteId, null, centreId, subCentreId, null, record.DateOfSaleStart, record.DateOfSaleEnd, quantityAvg, costPerItem, totalAvg, 0, 8, record.UpdatedBy);
                    }
                }
                else
                {
                    // The delete uses the original centre id, because the centre id is cleared
                    // only on the save path.
                    if (record.RecordId.HasValue) new DataLayer().DeleteForecasts(siteId, centreId, subCentreId, record.DateOfSaleStart, record.DateOfSaleEnd);
                }
            }

            // The reverse of the Replicate step in SaveSalesTotal: the flag is cleared first and
            // IsForecast set to false, so the copy is saved as a sale only once.
            if (record.Replicate)
            {
                record.Replicate = false; //just to make sure it save values that user inserted i.e user only data
                record.IsForecast = false;
                SaveSalesTotal(record);
            }
        } //SaveForecastsTotal

        /// <summary>
        /// Fills in one of quantity, cost per item and total from the other two. The cases are
        /// tried in order and the first match wins; a value counts only when it is present and
        /// nonzero. After any case all three have values.
        /// </summary>
        private static void CalculateQuantityCostPerItemTotal(ref NamedSale record)
        {
            // A quantity of 0 and a cost of 0 with a nonzero total are left unchanged instead of
            // being divided by zero.
            if (record.Quantity != null && record.Quantity == 0 && record.CostPerItem != null && record.CostPerItem == 0 && record.Total != null && record.Total != 0)
            {
                //just leave the math errors alone
            }
            else if (record.Quantity != null && record.Quantity != 0 && record.CostPerItem != null && record.CostPerItem != 0 && record.Total != null && record.Total != 0)
            {
                // With all three present, cost per item is recalculated from the total: quantity
                // 4, cost 5 and total 30 become cost 7.5, so the entered total wins over the
                // entered cost.
                record.CostPerItem = record.Total / record.Quantity.ToNDouble();
            }
            else if (record.CostPerItem != null && record.CostPerItem != 0 && record.Total != null && record.Total != 0)
            {
                // Cost and total without a usable quantity give quantity = total / cost, e.g. 30 /
                // 5 = 6.
                record.Quantity = (decimal)(record.Total / record.CostPerItem).Value;
            }
            else if (record.Quantity != null && record.Quantity != 0 && record.CostPerItem != null && record.CostPerItem != 0)
            {
                // Quantity and cost without a usable total give total = cost × quantity, e.g. 4 ×
                // 5 = 20.
                record.Total = record.CostPerItem * record.Quantity.ToNDouble();
            }
            else if (record.Quantity != null && record.Quantity != 0 && record.Total != null && record.Total != 0)
            {
                // Quantity and total without a usable cost give cost = total / quantity, e.g. 30 /
                // 4 = 7.5.
                record.CostPerItem = record.Total / record.Quantity.ToNDouble();
            }
            else
            {
                // Anything else, such as a single value on its own, only has its nulls replaced by
                // zero.
                record.CostPerItem = record.CostPerItem ?? 0d;
                record.Total = record.Total ?? 0d;
                record.Quantity = record.Quantity ?? 0m;
            }
        } //CalculateQuantityCostPerItemTotal

        private static List<NamedSale> ListBudgetForecastsTotal(int budgetId, int? rosterCentreId, int? centreId, DateTime dateOfForecastStart, DateTime dateOfForecastEnd)
        {
            // Budget totals are read by budget id rather than site; the result is filtered by
            // roster centre or by centre.
            return new DataLayer().ListBudgetForecastsTotal(budgetId, rosterCentreId, centreId, dateOfForecastStart, dateOfForecastEnd);
        }





        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<NamedSale> ListBudgetForecastTotals(int budgetId, int siteId, int rosterCentreId, DateTime dateStart, DateTime dateEnd)
        {
            // Lists budget forecast totals as a centre row followed by one row per subcentre, with
            // placeholders for missing data and no Balance rows. Centres are chosen by the
            // WageOptimisation KPI data type and subcentres by the Forecast data type; the KPI
            // filter is on for both.
            List<NamedSale> forecastSaleList = new List<NamedSale>();

            //This Year
            List<NamedSale> forecastList = ListBudgetForecastsTotal(budgetId, rosterCentreId, null, dateStart, dateEnd);
            var centreList = ListCentre(rosterCentreId, true, siteId, (int)KPIDataType.Values.WageOptimisation);

            foreach (Centre centre in centreList)
            {
                NamedSale forecastSale;

                int centreId = centre.RecordId.ToInt();
                forecastSale = forecastList.Find(delegate(NamedSale s)
                {
                    // Centre-level row: same centre id and a SubCentreId that is null or 0.
                    if (s.CentreId == centreId)
                    {
                        if (s.SubCentreId.HasValue)
                        {
                            return (s.SubCentreId == 0);
                        }
                        return true;
                    }
                    return false;
                });
                if (forecastSale == null)
                {
                    // default(long?) passes no subcentre to the constructor, giving a centre-level
                    // placeholder.
                    forecastSale = new NamedSale(siteId, centreId, default(long?), dateStart, dateEnd);
                }
                forecastSale.Name = centre.Name;

                forecastSale.IsForecast = true;
                forecastSaleList.Add(forecastSale);

                // Subcentre budget totals are fetched per centre by passing centreId with no
                // roster centre.
                List<NamedSale> forecastSaleSubList = ListBudgetForecastsTotal(budgetId, null, centreId, dateStart, dateEnd);

                List<NamedSale> subSaleList = new List<NamedSale>();
                var subCentreList = ListSubCentre(centreId, true, siteId, (int)KPIDataType.Values.Forecast);
                foreach (SubCentre SRC in subCentreList)
                {
                    NamedSale subSale;

                    int subCentreId = SRC.RecordId.ToInt();

                    //Forecast
                    subSale = forecastSaleSubList.Find(delegate(NamedSale s) { return (s.SubCentreId == subCentreId); });
                    if (subSale == null)
                    {
                        subSale = new NamedSale(siteId, centreId, subCentreId, dateStart, dateEnd);
                    }

                    subSale.Name = "\u2003\u2003" + SRC.Name;

                    subSale.IsForecast = true;

                    subSaleList.Add(subSale);
                }

                forecastSaleList.AddRange(subSaleList);
            } //foreach


            return forecastSaleList;
        } //ListBudgetForecastTotals


        #endregion

        #endregion

        #region  Control Methods
        //---------------------------------------------------------------------------
        public static bool SubCentreAccountCodeExists(int organisationId, string accountCode)
        {
            // Returns the data layer's answer on whether the account code is already used within
            // the organisation.
            return (new DataLayer()).SubCentreAccountCodeExists(organisationId, accountCode);
        } //SubCentreAccountCodeExists

        //---------------------------------------------------------------------------
        public static void ArchiveBudgetKpis(int siteId, string currentUser)
        {
            // Archiving is keyed by site and records the current user.
            new DataLayer().ArchiveBudgetKpis(siteId, currentUser);
        }

        //---------------------------------------------------------------------------
        public static void CopyKpisByKpiDataType(int siteId, KPIDataType.Values srcKpiDataType, KPIDataType.Values destKpiDataType, int? budgetId, byte? budgetVersion, string currentUser)
        {
            // Copies KPIs from the source KPI data type to the destination one; budgetId and
            // budgetVersion may be null.
            new DataLayer().CopyKpis(siteId, srcKpiDataType, destKpiDataType, budgetId, budgetVersion, currentUser);
        } //CopyKpisByKPIDataType

        //---------------------------------------------------------------------------
        public static void CopyForecastKpisToWageOp(int siteId, string centreIds, string currentUser)
        {
            // centreIds is a string handed to the data layer unchanged.
            new DataLayer().CopyForecastKpisToWageOp(siteId, centreIds, currentUser);
        } //CopyForecastKpisToWageOp

        //---------------------------------------------------------------------------
        public static void RestoreArchivedBudgetKpis(int siteId, int restoreBudgetId, byte budgetVersion, string currentUser)
        {
            // siteId is not passed on; the data layer receives the budget id, version and user
            // only.
            new DataLayer().RestoreArchivedBudgetKpis(restoreBudgetId, budgetVersion, currentUser);
        } //RestoreArchivedBudgetKpis

        //---------------------------------------------------------------------------
        public static void CopyForecastsToBudget(int siteId, DateTime dateStart, DateTime dateEnd, int budgetId, string currentUser)
        {
            new DataLayer().CopyForecastsToBudget(siteId, dateStart, dateEnd, budgetId, currentUser);
        } //CopyForecastsToBudget

        public static bool CheckEstimateDataExists(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            // Returns the data layer's boolean for the site and date range.
            return (new DataLayer().CheckEstimateDataExists(siteId, dateStart, dateEnd));
        }
        //---------------------------------------------------------------------------
        public static void CopyForecastsToEstimates(int siteId, DateTime dateStart, DateTime dateEnd, string currentUser)
        {
            // Copy keyed by site and date range, recording the current user.
            new DataLayer().CopyForecastsToEstimates(siteId, dateStart, dateEnd, currentUser);
        } //CopyForecastsToEstimates

        //---------------------------------------------------------------------------
        public static int CountKpis(int siteId, KPIDataType.Values kpiDataType)
        {
            // Count for one site and KPI data type.
            return (new DataLayer()).CountKpis(siteId, kpiDataType);
        } //CountKpis

        //---------------------------------------------------------------------------
        public static void DeleteKpis(int siteId, KPIDataType.Values kpiDataType)
        {
            new DataLayer().DeleteKpis(siteId, kpiDataType);
        } //DeleteKpis

        //---------------------------------------------------------------------------
        public static void MyobSiteSpecificImport(int siteId)
        {
            // Runs the site's import entirely inside the data layer.
            new DataLayer().MyobSiteSpecificImport(siteId);
        } //MyobSiteSpecificImport

        //---------------------------------------------------------------------------
        public static List<SubCentreHierarchy>
        FindAccountCode(
          int organisationId,
          string accountCode
        )
        {
            // Returns the subcentre hierarchy rows the data layer finds for the account code.
            return (new DataLayer()).FindAccountCode(organisationId, accountCode);
        } //FindAccountCode

        //---------------------------------------------------------------------------
        public static string
        FindNextAccountCode(
          int organisationId,
          string accountCode
        )
        {
            // Returns the next account code from the data layer as a string.
            return (new DataLayer()).FindNextAccountCode(organisationId, accountCode);
        } //FindNextAccountCode

        //---------------------------------------------------------------------------
        public static void 
        CheckValidAccountCodes(
          int organisationId,
          string subCentreIds,
          string accountCodes,
          bool isAccountCode2,
          out string invalidSubCentreIds,
          out string invalidAccountCodes,
          out string nextAccountCode
        )
        {
            // The three out values are set by the data layer and handed straight back to the
            // caller.
            new DataLayer().CheckValidAccountCodes(
              organisationId,
              subCentreIds,
              accountCodes,
              isAccountCode2,
              out invalidSubCentreIds,
              out invalidAccountCodes,
              out nextAccountCode
            );
        } //CheckValidAccountCodes

        #endregion
        #region  KPI

        public static List<KpiView> ListKpiView(KpiViewCriteria criteria)
        {
            // All filtering is carried in the criteria object.
            return new DataLayer().ListKpiView(criteria);
        } //ListKpiView

        public static void DeleteKpiRecord(KpiView kpiView)
        {
            // A null view is ignored. A SubCentreId above zero selects the subcentre level,
            // anything else the centre level; the record type is the enum member name plus "KPI",
            // so SubCentre gives "SubCentreKPI".
            if (kpiView != null)
            {
                var recordId = new Nullable<int>(kpiView.RecordId);
                var siteStructureLevel = (kpiView.SubCentreId > 0 ? SiteStructureLevel.SubCentre : SiteStructureLevel.Centre);

                if (recordId != null)
                {
                    var recordType = siteStructureLevel.ToString() + "KPI";
                    General.DeleteRecord(recordId.Value, recordType);
                }
            }
        } //DeleteKpiRecord

        #endregion  

        #region  Budget Methods

        public static List<KPIDataType> ListKPIDataType()
        {
            // Returns the data-layer list unchanged.
            return new DataLayer().ListKPIDataType();
        } //ListKPIDataType

        public static List<SubCentre> ListSubCentre()
        {
            var subCentreList = new DataLayer().ListSubCentre();
            // An empty SubCentre is inserted at index 0, so the list begins with a blank entry
            // ahead of the stored subcentres.
            subCentreList.Insert(0, new SubCentre());
            return subCentreList;
        } //ListSubCentre

        public static decimal GetSiteOnCostPercent(int siteId)
        {
            // Returned as a decimal percentage for the site.
            return new DataLayer().GetSiteOnCostPercent(siteId);
        } //GetSiteOnCostPercent

        /// <summary>
        /// Saves each centre KPI and, once it has a record id, its targets and day-of-week targets,
        /// stamping them with the KPI's id, centre and KPI data type. Returns an empty string on
        /// success or an error message. An exception ends the loop, so KPIs after the failing one
        /// are not saved.
        /// </summary>
        public static string SaveCentreKPI(List<CentreKPI> centreKPIs)
        {
            var msg = string.Empty;
            try
            {
                foreach (CentreKPI centreKPI in centreKPIs)
                {
                    General.SaveRecord(centreKPI);
                    if (centreKPI.NullableRecordId.HasValue)
                    {
                        if (centreKPI.CentreKPITargets != null)
                        {
                            foreach (CentreKPITarget centreKPITarget in centreKPI.CentreKPITargets)
                            {
                                // Targets are linked to their parent through the id the parent has
                                // just received.
                                centreKPITarget.CentreKPIId = Convert.ToInt32(centreKPI.RecordId.Value);
                                General.SaveRecord(centreKPITarget);
                            }
                        }

                        if (centreKPI.CentreKPIDoWTargets != null)
                        {
                            foreach (CentreKPIDoWTarget centreKPITarget in centreKPI.CentreKPIDoWTargets)
                            {
                                // Day-of-week targets take the centre and KPI data type from the
                                // parent KPI, not from their own values.
                                centreKPITarget.CentreId = centreKPI.CentreId;
                                centreKPITarget.KpiDataTypeId = centreKPI.KPIDataTypeId;
                                General.SaveRecord(centreKPITarget);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // && binds tighter than ||, so the test reads: a SqlException whose first error
                // number is 2601, or any other exception whose message contains "Duplicate".
                // Either case returns the fixed duplicate message; anything else returns the
                // exception text.
                bool result = ex is System.Data.SqlClient.SqlException &&
                                ((System.Data.SqlClient.SqlException)ex).Errors[0].Number == 2601 ||
                                 (!(ex is System.Data.SqlClient.SqlException) && ex.Message.Contains("Duplicate"));
                if (result)
                {
                    msg = "KPI already exists!";
                }
                else
                {
                    msg = ex.Message;
                }
            }
            return msg;
        } //SaveCentreKPI

        /// <summary>
        /// Works like SaveCentreKPI, but day-of-week targets are saved even when the KPI has no
        /// record id, and only their KPI data type is stamped, not a centre id.
        /// </summary>
        public static string SaveSubCentreKPI(List<SubCentreKPI> subCentreKPIs)
        {
            var msg = string.Empty;
            try
            {
                foreach (SubCentreKPI subKpi in subCentreKPIs)
                {
                    General.SaveRecord(subKpi);
                    if (subKpi.NullableRecordId.HasValue && subKpi.SubCentreKPITargets != null)
                    {
                        foreach (SubCentreKPITarget subCentreKPITarget in subKpi.SubCentreKPITargets)
                        {
                            subCentreKPITarget.SubCentreKPIId = Convert.ToInt32(subKpi.RecordId.Value);
                            General.SaveRecord(subCentreKPITarget);
                        }
                    }

                    if (subKpi.CentreKPIDoWTargets != null)
                    {
                        foreach (CentreKPIDoWTarget centreKPITarget in subKpi.CentreKPIDoWTargets)
                        {
                            centreKPITarget.KpiDataTypeId = subKpi.KPIDataTypeId;
                            General.SaveRecord(centreKPITarget);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Same duplicate test as in SaveCentreKPI: error number 2601 on a SqlException, or
                // "Duplicate" in another exception's message.
                bool result = ex is System.Data.SqlClient.SqlException &&
                                ((System.Data.SqlClient.SqlException)ex).Errors[0].Number == 2601 ||
                                 (!(ex is System.Data.SqlClient.SqlException) && ex.Message.Contains("Duplicate"));
                if (result)
                {
                    msg = "KPI already exists!";
                }
                else
                {
                    msg = ex.Message;
                }
            }
            return msg;
        } //SaveSubCentreKPI
        #endregion

        #region  Yield

        public static RoomRate GetRoomRate(int siteId, DateTime date)
        {
            // Room rate for one site and date, as the data layer returns it.
            return new DataLayer().GetRoomRate(siteId, date);
        } //GetRoomRate

        public static void SaveRoomRate(RoomRate roomRate)
        {
            new DataLayer().SaveRoomRate(roomRate);
        } //SaveRoomRate

        public static List<RoomRate> ListRoomRate(int siteId, DateTime? dateStart, DateTime? dateEnd)
        {
            // Either date may be null and is passed on as null.
            return new DataLayer().ListRoomRate(siteId, dateStart, dateEnd);
        } //ListRoomRate

        public static List<RateAvailability> ListRateAvailability(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            return new DataLayer().ListRateAvailability(siteId, dateStart, dateEnd);
        } //ListRateAvailability

        public static List<RateAvailability> ListYieldSummary(int organisationId, int siteId, bool useDefinedPeriods, int periodType, DateTime dateStart, DateTime? dateEnd)
        {
            // dateEnd may be null; period handling is left to the data layer.
            return new DataLayer().ListYieldSummary(organisationId, siteId, useDefinedPeriods, periodType, dateStart, dateEnd);
        } //ListYieldSummary

        public static List<RateAvailType> ListRateAvailType()
        {
            return new DataLayer().ListRateAvailType();
        } //ListRateAvailType


        public static List<BookingRule> ListBookingRule(int? siteId, int? bookingRule, DateTime dateStart, DateTime dateEnd)
        {
            // Both the site and the booking rule id may be null.
            DataLayer dataLayer = new DataLayer();
            List<BookingRule> bookingRuleList = dataLayer.ListBookingRule(siteId, bookingRule, dateStart, dateEnd);
            return bookingRuleList;
        } //ListBookingRule

        /// <summary>
        /// Loads the rate availability types once, then for each rule saves it when it is changed
        /// or new and, if its RateAvailTypeId is a known type, replaces its rule decision. A null
        /// list does nothing.
        /// </summary>
        public static void SaveBookingRuleList(List<BookingRule> saveList)
        {
            if (saveList != null)
            {
                DataLayer dataLayer = new DataLayer();
                List<RateAvailType> rateAvailTypelist = dataLayer.ListRateAvailType();
                foreach (BookingRule item in saveList)
                {
                    string sitePropCode = string.Empty;
                    if (item.SiteId != null)
                    {
                        // The site property code is looked up for every rule with a site, even
                        // unchanged ones that are not saved; rules without a site use an empty
                        // code.
                        sitePropCode = dataLayer.GetSitePropCode(null, item.SiteId.Value, item.DateStart);
                    }
                    if (item.IsChanged || !item.RecordId.HasValue)
                    {
                        General.SaveRecord(item);

                        // The existing decision for the same site and the same yield level, rate
                        // group, rate and room type codes is deleted before the new one is
                        // written, so each rule keeps one decision. The matching type's Name is
                        // sent as the decision's code.
                        if (rateAvailTypelist.Count(i => i.RateAvailTypeId == item.RateAvailTypeId) > 0)
                        {
                            dataLayer.DeleteRuleDecision(item.SiteId, 3, item.YieldLevelCode, item.RateGroupCode, item.RateCode, item.RoomTypeCode);
                            string rssCode = rateAvailTypelist.FirstOrDefault(i => i.RateAvailTypeId == item.RateAvailTypeId).Name;
                            dataLayer.SaveRuleDecision(null, item.SiteId, sitePropCode, 3, item.YieldLevelCode, item.RateGroupCode, item.RateCode, item.RoomTypeCode, item.RateAvailTypeId.HasValue ? item.RateAvailTypeId.Value : 0, item.DateStart, item.DateEnd, rssCode, item.Param1, item.Param2, null, false, null, item.UpdatedBy);
                        }
                    }
                }
            }
        } //SaveBookingRuleList

        public static List<YieldAllocationTemplate> ListYieldAllocationTemplate(int siteId, int? ypDemandLevelId, string yieldLevelCode, string rateGroupCode,
                                 string rateCode, string roomTypeCode, DateTime dateStart, DateTime dateEnd)
        {
            // All code filters and dates are forwarded unchanged.
            return new DataLayer().ListYieldAllocationTemplate(siteId, ypDemandLevelId, yieldLevelCode, rateGroupCode, rateCode, roomTypeCode, dateStart, dateEnd);
        } //ListYieldAllocationTemplate

        public static void SaveYieldAllocationTemplate(List<YieldAllocationTemplate> saveList)
        {
            // The demand level, site and user are taken from the first item and used for the
            // follow-up update, so the list is expected to belong to one demand level and site.
            // The update runs once after the loop, even when no item changed.
            if (saveList != null && saveList.Count > 0)
            {
                int yieldProfileDemandLevelId = saveList[0].YieldProfileDemandLevelId;
                int siteId = saveList[0].SiteId;
                string currentUser = saveList[0].UpdatedBy;
                foreach (YieldAllocationTemplate item in saveList)
                {
                    if (item.IsChanged || !item.RecordId.HasValue)
                    {
                        // An empty room type code is stored as null.
                        if (string.IsNullOrEmpty(item.RoomTypeCode))
                        {
                            item.RoomTypeCode = null;
                        }
                        General.SaveRecord(item);
                    }
                }

                DataLayer dataLayer = new DataLayer();
                dataLayer.UpdateYieldAllocationWithTemplateChange(siteId, yieldProfileDemandLevelId, currentUser);
            }
        } //SaveYieldAllocationTemplate

        public static List<YieldAllocation> ListYieldAllocation(int siteId, DateTime date, string yieldLevelCode, string rateGroupCode,
                                 string rateCode, string roomTypeCode, bool setStatus)
        {
            DataLayer dataLayer = new DataLayer();
            var list = dataLayer.ListYieldAllocation(siteId, date, yieldLevelCode, rateGroupCode, rateCode, roomTypeCode);
            // With setStatus, each item's IsOpened is worked out against the whole returned list;
            // a null list is returned as is.
            if (setStatus && list != null)
            {
                foreach (YieldAllocation item in list)
                {
                    SetStatusForRateCode(item, list);
                }
            }
            return list;
        } //ListYieldAllocation

        public static void SaveYieldAllocation(List<YieldAllocation> saveList)
        {
            if (saveList != null && saveList.Count > 0)
            {
                DataLayer dataLayer = new DataLayer();
                // The site property code is looked up once, from the first item's site and date,
                // and used for every decision in the list.
                string sitePropCode = dataLayer.GetSitePropCode(null, saveList[0].SiteId, saveList[0].Date);
                foreach (YieldAllocation item in saveList)
                {
                    if (item.IsChanged || !item.NullableRecordId.HasValue)
                    {
                        if (string.IsNullOrEmpty(item.RoomTypeCode))
                        {
                            item.RoomTypeCode = null;
                        }
                        General.SaveRecord(item);
                        // Every saved allocation also records a decision holding its four
                        // allocation levels and its open flag; unchanged items that already have
                        // ids are neither saved nor recorded.
                        dataLayer.SaveDecision(item.SiteId, sitePropCode, item.Date, 2, item.YieldLevelCode, item.YLAllocation,
                            item.RateGroupCode, item.RGAllocation, item.RateCode, item.RCAllocation, item.RoomTypeCode, item.RTAllocation,
                            null, null, item.IsOpened, item.UpdatedBy);
                    }
                }
            }
        } //SaveYieldAllocation

        /// <summary>
        /// Decides whether an item is open by walking down four levels: yield level, rate group,
        /// rate code and room type. At each level the inventory left is the item's own allocation
        /// if set, otherwise what remains after the allocations of the other groups in saveList.
        /// The item closes as soon as that inventory is not above the accumulated count for the
        /// level.
        /// </summary>
        public static void SetStatusForRateCode(YieldAllocation item, List<YieldAllocation> saveList)
        {
            int assignedInventory;


            if (item.YLAllocation != null)
            {
                assignedInventory = item.YLAllocation.Value;
            }
            else
            {
                // Each yield level code counts with its smallest allocation. Min over nullable
                // values ignores nulls and returns null only when all are null, so codes with no
                // allocation drop out of the sum. Availability 100, with code A at 30 and code B
                // all null, gives 100 − 30 = 70.
                var y_list = saveList.GroupBy(i => i.YieldLevelCode).Select(yl => new YieldAllocation()
                {
                    YieldLevelCode = yl.Key,
                    YLAllocation = yl.Min(t => t.YLAllocation)
                })
                 .ToList();
                var yl_res = y_list.Where(i => i.YLAllocation != null).Sum(j => j.YLAllocation.Value);
                assignedInventory = item.Availability - yl_res;
            }

            // rgAccum holds YLAccum, and a missing count is 0. With 70 left and a YLAccum of 50
            // the walk continues; with a YLAccum of 70 the item closes.
            int rgAccum = (item.YLAccum != null) ? item.YLAccum.Value : 0;
            if (assignedInventory <= rgAccum) 
            {
                item.IsOpened = false;
                return;
            }
            else
            {
                int yieldLevel;
                if (item.RGAllocation != null)
                {
                    yieldLevel = item.RGAllocation.Value;
                }
                else
                {
                    // Rate groups are summed within the item's yield level only, each by its
                    // smallest allocation, and subtracted from the inventory found above, e.g. 70
                    // − 20 = 50.
                    var rg_list = saveList.
                    Where(i => i.YieldLevelCode == item.YieldLevelCode)
                    .GroupBy(i => new { i.YieldLevelCode, i.RateGroupCode }).Select(yl => new YieldAllocation()
                    {
                        YieldLevelCode = yl.Key.YieldLevelCode,
                        RateGroupCode = yl.Key.RateGroupCode,
                        RGAllocation = yl.Min(t => t.RGAllocation)
                    })
                 .ToList();
                    var rg_res = rg_list.Where(i => i.RGAllocation != null).Sum(j => j.RGAllocation.Value);
                    yieldLevel = assignedInventory - rg_res;
                }


                // rcAccum holds RGAccum; the item closes when the rate group inventory is not
                // above it.
                int rcAccum = (item.RGAccum != null) ? item.RGAccum.Value : 0;
                if (yieldLevel <= rcAccum) 
                {
                    item.IsOpened = false;
                    return;
                }
                else
                {
                    var rateGroup = 0;
                    if (item.RCAllocation != null)
                    {
                        rateGroup = item.RCAllocation.Value;
                    }
                    else
                    {
                        // Rate codes within the yield level are summed the same way, but
                        // subtracted from assignedInventory rather than from the rate group
                        // result.
                        var rc_list = saveList.
                       Where(i => i.YieldLevelCode == item.YieldLevelCode)
                       .GroupBy(i => new { i.YieldLevelCode, i.RateGroupCode, i.RateCode }).Select(yl => new YieldAllocation()
                       {
                           YieldLevelCode = yl.Key.YieldLevelCode,
                           RateGroupCode = yl.Key.RateGroupCode,
                           RateCode = yl.Key.RateCode,
                           RCAllocation = yl.Min(t => t.RCAllocation)
                       })
                     .ToList();

                        var rc_res = rc_list.Where(i => i.RCAllocation != null).Sum(j => j.RCAllocation.Value);
                        rateGroup = assignedInventory - rc_res;
                    }
                    // rtAccum holds RCAccum; a missing count is 0.
                    int rtAccum = (item.RCAccum != null) ? item.RCAccum.Value : 0;
                    if (rateGroup <= rtAccum)
                    {
                        item.IsOpened = false;
                        return;
                    }
                    else
                    {
                        // Items with no room type are open once the rate code check passes.
                        if (!string.IsNullOrEmpty(item.RoomTypeCode))
                        {
                            int roomType;
                            int yieldLevelAccum = (item.RTAccum != null) ? item.RTAccum.Value : 0;
                            if (item.RTAllocation != null)
                            {
                                roomType = item.RTAllocation.Value;
                            }
                            else
                            {
                                // Without its own room type allocation, the item's inventory is
                                // the rate code result less the room type allocations set on rows
                                // with the same yield level and rate code. The accumulated count
                                // becomes the sum of RTAccum over those rows that have no
                                // allocation. For example, 40 − 15 = 25 against accumulated counts
                                // of 10 and 12, i.e. 22, leaves the item open.
                                var diff = saveList.Where(i => i.YieldLevelCode == item.YieldLevelCode && i.RateCode == item.RateCode && i.RTAllocation != null).Sum(j => j.RTAllocation.Value);
                                roomType = rateGroup - diff;
                                yieldLevelAccum = saveList.Where(i => i.YieldLevelCode == item.YieldLevelCode && i.RateCode == item.RateCode && i.RTAllocation == null)
                                    .Sum(j => (j.RTAccum != null) ? j.RTAccum.Value : 0);
                            }
                            // The item is open only when the room type inventory is greater than
                            // the accumulated count.
                            item.IsOpened = roomType <= yieldLevelAccum ? false : true;
                        }
                        else item.IsOpened = true;
                    }
                }
            }
        } //SetStatusForRateCode

        public static void SaveDemandLevel(List<DemandLevel> saveList, string currentUser)
        {
            if (saveList != null)
            {
                foreach (DemandLevel item in saveList)
                {
                    // Each level is saved with currentUser passed to General.SaveRecord; a null
                    // list does nothing.
                    General.SaveRecord(item, currentUser);
                }
            }
        } //SaveDemandLevel

        #endregion

        #region  KPITypeGroup

        public static KPIType GetKPITypeGroup(int siteId, int centreId, int kpiDataTypeId)
        {
            // The site, centre and KPI data type together select one KPIType.
            return new DataLayer().GetKPITypeGroup(siteId, centreId, kpiDataTypeId);
        } //GetKPITypeGroup

        public static List<KPITypeGroup> ListKPITypeGroup()
        {
            return new DataLayer().ListKPITypeGroup();
        } //ListKPITypeGroup

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static void SaveKPITypeGroup(List<KPITypeGroup> entityList, string currentUser)
        {
            // Each group is saved separately through one data layer; an exception stops the
            // remaining groups.
            var dl = new DataLayer();
            foreach (KPITypeGroup kpiTypeGroup in entityList)
            {
                dl.SaveKPITypeGroup(kpiTypeGroup, currentUser);
            }
        } //SaveKPITypeGroup

        #endregion

        #region  Revenue Stream

        public static List<RevenueStreamBrand> ListRevenueStreamBrand(int? orgId, int? rosterCentreId, string brand, int? revenueStreamBrandId)
        {
            // Every filter is optional and forwarded unchanged.
            return new DataLayer().ListRevenueStreamBrand(orgId, rosterCentreId, brand, revenueStreamBrandId);
        } //ListRevenueStreamBrand

        public static void SaveRevenueStreamBrand(List<RevenueStreamBrand> saveList)
        {
            // Items flagged IsDeleted are deleted, changed ones are saved and the rest are left
            // alone. Then one batch job is queued for the first item's organisation to run
            // UpdateBookingRevenueStream, whether or not anything changed.
            if (saveList != null && saveList.Count > 0)
            {
                foreach (RevenueStreamBrand item in saveList)
                {
                    if (item.IsDeleted)
                    {
                        General.DeleteRecord(item);
                    }
                    else if (item.IsChanged)
                    {
                        General.SaveRecord(item);
                    }
                }
                // The job uses the first item's UpdatedBy and a description naming the
                // organisation id.
                General.CreateBatchJob(new Func<int, int>(UpdateBookingRevenueStream), saveList[0].UpdatedBy, "Save Revenue Stream Brand, OrginisationId = " + saveList[0].OrganisationId, saveList[0].OrganisationId);
            }
        } //SaveRevenueStreamBrand

        public static List<RevenueStreamProfile> ListRevenueStreamProfile(int? orgId, int? rosterCentreId, int? profileId, int? revenueStreamProfileId)
        {
            // Every filter is optional and forwarded unchanged.
            return new DataLayer().ListRevenueStreamProfile(orgId, rosterCentreId, profileId, revenueStreamProfileId);
        } //ListRevenueStreamProfile

        public static void SaveRevenueStreamProfile(List<RevenueStreamProfile> saveList)
        {
            if (saveList != null && saveList.Count > 0)
            {
                foreach (RevenueStreamProfile item in saveList)
                {
                    if (item.IsDeleted)
                    {
                        General.DeleteRecord(item);
                    }
                    else if (item.IsChanged)
                    {
                        General.SaveRecord(item);
                    }
                }
                // Same delete, save and batch-job sequence as SaveRevenueStreamBrand, with its own
                // job description.
                General.CreateBatchJob(new Func<int, int>(UpdateBookingRevenueStream), saveList[0].UpdatedBy, "Save Revenue Stream Agent, OrginisationId = " + saveList[0].OrganisationId, saveList[0].OrganisationId);
            }
        } //SaveRevenueStreamProfile

        public static List<Profile> ListProfiles(int? profileId, int? profileTypeId, string searchText, bool showLegacy)
        {
            // showLegacy and the search text go straight to the data layer.
            return new DataLayer().ListProfiles(profileId, profileTypeId, searchText, showLegacy);
        } //ListProfiles

        #endregion  

        //---------------------------------------------------------------------------
        public static int
        UpdateBookingRevenueStream(
          int organisationId
        )
        {
            // Returns 0 only to fit the Func<int, int> signature handed to General.CreateBatchJob.
            new DataLayer().UpdateBookingRevenueStream(organisationId);
            return 0;
        } //UpdateBookingRevenueStream

        #region attributes
        private enum NamedSaleType
        {
            Sale = 0,
            Forecast = 1,
            Budget = 2
        }

        /// <summary>
        /// Values stored in TotalTypeId; this class writes only UserEnteredAtCentre and
        /// UserEnteredAtSubCentre, depending on whether a subcentre id is present.
        /// </summary>
        private enum TotalType
        {
            UserEnteredAtCentre = 1,
            UserEnteredAtSubCentre = 2,
            KPIGeneratedAtCentre = 3,
            KPIGeneratedAtSubCentre = 4,
            SumOfUserEnteredAtSubCentre = 5,
            SumOfKPIGeneratedAtSubCentre = 6,
            SumOfUserEnteredTimeCardShifts = 7
        }
        #endregion
    }
}
