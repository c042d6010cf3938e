/*
 * Builds one pickup record per site, availability and date for each smoothed date, from PMS
 * holdings on that date and on its last-year date. Booked quantities are compared against
 * demand-curve targets to decide a constrained pickup, which is then rate-adjusted, clamped near
 * the average and passed to SmoothPickupPPMSList. The lists pmsHoldingsLastList and
 * historicalPickupList serve as caches that this code appends to, so callers see them grow. The
 * ref averages carry an all-season run's figures into later runs where isAllSeason is false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;


using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Data;
using System.Web;

namespace Planet.Torvovel.TimeClock.Business
{
	public static partial class DataContractMethods
	{
		
		static List<PickupPPMS> GetSmoothedPickupPPMSList(int siteID
			,DateTime dateEntry
			,string lowYieldGroup
			, string publicRateGroup
			, int demandDaysShort
			, int demandDaysVeryShort
			, List<SmoothedPickupDates> smoothedPickupDatesList
			, List<SiteDemandCurve> siteDemandCurves
			, List<HistoricalPickup> historicalPickupList
			, List<PickupPMS> pmsHoldingsList
			, List<PickupPMS> pmsHoldingsLastList
			, SiteSeason defaultSiteSeason
			, bool isAllSeason
			, ref decimal? avgPickupAS
			, ref decimal? avgPickupRRAS
			, ref decimal? avgPickupRRASFinal)
		{
			List<PickupPPMS>mergedList=new List<PickupPPMS>();

			DataLayer dlData = new DataLayer();


			foreach (SmoothedPickupDates smoothedItem in smoothedPickupDatesList)
			{
				// FirstOrDefault gives null when no curve row has that DaysOut, and each curve
				// target below then falls back to the full Availability.
				SiteDemandCurve curveShortDemand = siteDemandCurves.Where(i => i.DaysOut == demandDaysShort).FirstOrDefault();
				SiteDemandCurve curveVeryShortDemand = siteDemandCurves.Where(i => i.DaysOut == demandDaysVeryShort).FirstOrDefault();
				SiteDemandCurve curveOneDayDemand = siteDemandCurves.Where(i => i.DaysOut == 1).FirstOrDefault();

				List<PickupPMS> filteredList;
				// Holdings for both the current date and the last-year date are cached in
				// pmsHoldingsLastList, so a date already loaded skips the DataLayer query and the
				// BookDate conversion.
				if (pmsHoldingsLastList.Exists(i => i.Date == smoothedItem.Date))
				{
					filteredList = pmsHoldingsLastList.Where(i => i.Date == smoothedItem.Date).ToList();
				}
				else
				{
					filteredList = dlData.ListPMSHoldingsSubstituted(siteID, smoothedItem.Date, smoothedItem.Date, lowYieldGroup, publicRateGroup);
					filteredList = ConvertBookDateToDateOfPickupPMS(filteredList);
					pmsHoldingsLastList.AddRange(filteredList);
				}

				// The comparison date is whatever GetLastYearDate returns for this date with
				// argument 1.
				DateTime datelast = GetLastYearDate(smoothedItem.Date, 1);
				List<PickupPMS> filteredListLast;
				if (pmsHoldingsLastList.Exists(i => i.Date == datelast))
				{
					filteredListLast = pmsHoldingsLastList.Where(i => i.Date == datelast).ToList();
				}
				else
				{
					filteredListLast = dlData.ListPMSHoldingsSubstituted(siteID, datelast, datelast, lowYieldGroup, publicRateGroup);
					filteredListLast = ConvertBookDateToDateOfPickupPMS(filteredListLast);
					pmsHoldingsLastList.AddRange(filteredListLast);
				}


				HistoricalPickup hpSearch = historicalPickupList.Where(i => i.Date == smoothedItem.Date).FirstOrDefault();
				// Historical pickup is only queried for dates before today, and only a found row
				// is appended to the caller's list.
				if (hpSearch == null && smoothedItem.Date < DateTime.Today)
				{
					List<HistoricalPickup> hpList = dlData.ListHistoricalPickup(siteID, smoothedItem.Date, smoothedItem.Date);
					if (hpList.Count > 0)
					{
						hpSearch = hpList.First();
						historicalPickupList.Add(hpSearch);
					}
				}

				// Last-year revenue and rooms cover every row for the last-year date, so all
				// groups of this date share the same last-year rate and rooms sold.
				decimal roomLast = filteredListLast.Sum(i => i.AccomRevenue);
				decimal roomSoldLast = (decimal)filteredListLast.Sum(i => i.Quantity);

				// When there is no one-day curve row, the baseline percentage becomes 90.
				decimal totalOneDayPercent = (curveOneDayDemand != null)
					? curveOneDayDemand.DemandPercentage + curveOneDayDemand.DemandPercent
					: 90;

				// For a Date of the 10th and a FromDate of the 3rd, fromDays is 7.
				int fromDays = smoothedItem.Date.Subtract(smoothedItem.FromDate).Days;
				int constraintDays = (hpSearch != null && hpSearch.ConstrainedDays.HasValue)
					? hpSearch.ConstrainedDays.Value
					: 0;

				// Each pickup figure is the total quantity minus the quantity booked on or before
				// a cutoff, for example 20 sold with 12 booked by FromDate gives Pickup 8.
				// CurveFromDemand only reads the curve when fromDays is 90 or less and a row
				// exists for that day.
				List<PickupPPMS> setList = filteredList
					.GroupBy(i => new { i.SiteId, i.Availability, i.Date })
					.Select(pmsSum => new PickupPPMS 
						{ 
							SiteId = pmsSum.Key.SiteId,
							Date = pmsSum.Key.Date,
							FromDate = smoothedItem.FromDate,
							Availability = pmsSum.Key.Availability,
							RoomSold = (decimal)pmsSum.Sum(t => t.Quantity),
							AccomRevenue = pmsSum.Sum(t => t.AccomRevenue),
							Pickup = (decimal)(pmsSum.Sum(t => t.Quantity) - pmsSum.Sum(t => (t.BookDate <= smoothedItem.FromDate) ? t.Quantity : 0)),
							PickupDuringConstraint = (decimal)(pmsSum.Sum(t => t.Quantity) - pmsSum.Sum(t => (t.BookDate <= smoothedItem.Date.AddDays(-1 * constraintDays)) ? t.Quantity : 0)),
							OneDayDemand = (decimal)(pmsSum.Sum(t => t.Quantity) - pmsSum.Sum(t => (t.BookDate <= smoothedItem.Date.AddDays(-1)) ? t.Quantity : 0)),
							CurveOneDayDemand = (curveOneDayDemand != null)
								? curveOneDayDemand.DemandPercent * pmsSum.Key.Availability / 100
								: pmsSum.Key.Availability,
							VeryShortDemand = (decimal)(pmsSum.Sum(t => t.Quantity) - pmsSum.Sum(t => (t.BookDate <= smoothedItem.Date.AddDays(demandDaysVeryShort * -1)) ? t.Quantity : 0)),
							CurveVeryShortDemand = (curveVeryShortDemand != null)
								? (totalOneDayPercent - curveVeryShortDemand.DemandPercentage) * pmsSum.Key.Availability / 100
								: pmsSum.Key.Availability,
							ShortDemand = (decimal)(pmsSum.Sum(t => t.Quantity) - pmsSum.Sum(t => (t.BookDate <= smoothedItem.Date.AddDays(demandDaysShort * -1)) ? t.Quantity : 0)),
							CurveShortDemand = (curveShortDemand != null)
								? (totalOneDayPercent - curveShortDemand.DemandPercentage) * pmsSum.Key.Availability / 100
								: pmsSum.Key.Availability,
							CurveFromDemand = (fromDays - 90 <= 0)
								? (siteDemandCurves.Count(i => i.DaysOut == fromDays) > 0
										?(totalOneDayPercent - siteDemandCurves.Where(i => i.DaysOut == fromDays).First().DemandPercentage) * pmsSum.Key.Availability / 100
										: pmsSum.Key.Availability
									)
								: pmsSum.Key.Availability,
							PickupAccomRevenue = pmsSum.Sum(t => t.AccomRevenue) - pmsSum.Sum(t => (t.BookDate <= smoothedItem.FromDate) ? t.AccomRevenue : 0),
							IsLastYear = smoothedItem.IsLastYear
						})
						.ToList();

				foreach (PickupPPMS setItem in setList)
				{
					// These guards keep a zero room count or zero availability from causing a
					// division by zero, and the rate or occupancy stays 0 instead.
					setItem.RoomRate = (setItem.RoomSold == 0)
						? 0
						: setItem.AccomRevenue / setItem.RoomSold;

					setItem.RoomRateLast = (roomSoldLast == 0)
						? 0
						: roomLast / roomSoldLast;

					setItem.OccupancyLast = (setItem.Availability == 0)
						? 0
						: roomSoldLast * 100 / setItem.Availability;

				}

				mergedList.AddRange(setList);
			}

			// Within one EventDate, last-year rows sort ahead of current ones because true orders
			// before false when descending, and Idx is numbered in this order.
			mergedList = mergedList.OrderBy(i => i.EventDate).ThenByDescending(i => i.IsLastYear).ThenBy(i => i.Date).ToList();

			int setIdx = 0;
			foreach (PickupPPMS item in mergedList)
			{
				item.PickupRoomRate = (item.Pickup > 0)
					? item.PickupAccomRevenue / item.Pickup
					: 0;

				HistoricalPickup hpSearch = historicalPickupList.Where(i => i.Date == item.Date).FirstOrDefault();
				if (hpSearch == null && item.Date < DateTime.Today)
				{
					List<HistoricalPickup> hpList = dlData.ListHistoricalPickup(siteID, item.Date, item.Date);
					if (hpList.Count > 0)
					{
						hpSearch = hpList.First();
						historicalPickupList.Add(hpSearch);
					}
				}
				// When no historical row exists or its value is null, ConstrainedPickup and
				// ConstrainedDays start from 0.
				item.ConstrainedPickup = hpSearch != null
					? (hpSearch.ConstrainedPickup.HasValue)
						?hpSearch.ConstrainedPickup.Value
						:0
					:0;
				item.ConstrainedDays = hpSearch != null
					? (hpSearch.ConstrainedDays.HasValue)
						? hpSearch.ConstrainedDays.Value
						: 0
					: 0;
				item.Occupancy = item.Availability > 0
					? item.RoomSold * 100 / Convert.ToDecimal(item.Availability)
					: 0;
				item.RateAdjustedPickupRoomsSold = 0;
				item.Idx = setIdx++;

				DateTime add = item.Date;
				int days = add.Subtract(item.FromDate).Days;

				// Pickup is left unconstrained when occupancy is at most 95, or when the one-day
				// and very-short windows reach 70% and 80% of their curve targets and pickup
				// exceeds 2. On Sundays and Mondays, the short window must also reach 90%.
				if (item.Occupancy <= 95
					|| (item.OneDayDemand >= item.CurveOneDayDemand * Convert.ToDecimal(0.7)
						&& item.VeryShortDemand >= item.CurveVeryShortDemand * Convert.ToDecimal(0.8)
						&& ((add.DayOfWeek != DayOfWeek.Monday && add.DayOfWeek != DayOfWeek.Sunday) || item.ShortDemand >= item.CurveShortDemand * Convert.ToDecimal(0.9))
						&& item.Pickup > 2))
				{
					item.ConstrainedPickup = item.Pickup;
				}
				else if (item.ConstrainedDays > days) //access constraints 
				{
					// Suppose the constraint lasted longer than the days since FromDate. If both
					// are under demandDaysShort, the historical value is prorated: 6 over 4
					// constrained days with days = 2 gives 3. Otherwise the curve target is used.
					if (days < demandDaysShort && item.ConstrainedDays < demandDaysShort)
					{
						item.ConstrainedPickup = item.ConstrainedPickup * Convert.ToDecimal(days) / item.ConstrainedDays;
					}
					else
					{
						item.ConstrainedPickup = item.CurveFromDemand;
					}
				}
				else if (item.PickupDuringConstraint > item.ConstrainedPickup)
				{
					// If more was picked up during the constraint than the historical constrained
					// figure, the actual pickup is kept. Otherwise, pickup from outside the
					// constraint window is added to the historical figure.
					item.ConstrainedPickup = item.Pickup;
				}
				else
				{
					item.ConstrainedPickup = (item.Pickup - item.PickupDuringConstraint) + item.ConstrainedPickup;
				}
			}


			//GET THE AVERAGE BASE ON ALL SEASON
			decimal? avgPickup = null;
			decimal? avgRoomRateConstrained = null;
			// This average only uses records left unconstrained that also have a nonzero pickup
			// rate, and it stays null when there are none.
			var avgItem = mergedList.Where(i => i.ConstrainedPickup == i.Pickup && i.PickupRoomRate != 0);
			if (avgItem.Count() > 0)
			{
				avgPickup = mergedList.Where(i => i.ConstrainedPickup == i.Pickup && i.PickupRoomRate != 0).Average(j => j.Pickup);
				avgRoomRateConstrained = mergedList.Where(i => i.ConstrainedPickup == i.Pickup && i.PickupRoomRate != 0).Average(j => j.PickupRoomRate);
			}
			
			decimal? avgPickupAll = null;
			decimal? avgRoomRateConstrainedAll = null;
			if (mergedList.Count > 0)
			{
				avgPickupAll = mergedList.Average(j => j.Pickup);
				avgRoomRateConstrainedAll = mergedList.Average(j => j.PickupRoomRate);
			}
			
			// An all-season run stores its unsmoothed averages in the ref values. A later run
			// whose final rate is set then uses the stored all-season rate as its reference rate.
			if (isAllSeason)
			{
				avgPickupAS = avgPickupAll;
				avgPickupRRAS = avgRoomRateConstrainedAll;
				avgPickupRRASFinal = avgRoomRateConstrainedAll;
			}
			else if (avgPickupRRASFinal.HasValue)
			{
				avgPickupAll = avgPickupAS;
				avgRoomRateConstrainedAll = avgPickupRRASFinal;
			}


			foreach (PickupPPMS item in mergedList)
			{

				// When the unconstrained average pickup is positive, records with no pickup rate
				// borrow the unconstrained average rate.
				if (avgPickup > 0 && avgPickup != null && item.PickupRoomRate == 0)
				{
					item.PickupRoomRate = avgRoomRateConstrained.Value;
				}

				if (isAllSeason)
				{
					item.RateAdjustedPickupRoomsSold = (item.ConstrainedPickup > 0)
																								?item.ConstrainedPickup
																								:0;
				}
				else if (item.ConstrainedPickup > 0 && item.PickupRoomRate > 0)
				{
					// Constrained pickup is scaled by the reference rate over the record's own
					// rate: 10 rooms at rate 100 against a reference of 120 gives 12.
					item.RateAdjustedPickupRoomsSold = item.ConstrainedPickup * avgRoomRateConstrainedAll.Value / item.PickupRoomRate;
				}
				else
				{
					item.RateAdjustedPickupRoomsSold = (item.ConstrainedPickup > 0)
																								?item.ConstrainedPickup
																								:0;
				}
			}


			//BOUNDARY ROOMS SOLD
			if (mergedList.Count() > 0)
			{
				// Any value more than 40% away from the average is clamped to 140% or 60% of it:
				// with an average of 10, 15 becomes 14 and 5 becomes 6. A zero average skips
				// clamping.
				decimal avgRoomsSold = mergedList.Average(j => j.RateAdjustedPickupRoomsSold);
				foreach (PickupPPMS item in mergedList)
				{
					if (avgRoomsSold != 0 && (Math.Abs(item.RateAdjustedPickupRoomsSold - avgRoomsSold) / avgRoomsSold) > Convert.ToDecimal(0.40))
					{
						if ((item.RateAdjustedPickupRoomsSold - avgRoomsSold) > 0)
						{
							item.RateAdjustedPickupRoomsSold = Convert.ToDecimal(1.40) * avgRoomsSold;
						}
						else
						{
							item.RateAdjustedPickupRoomsSold = Convert.ToDecimal(0.60) * avgRoomsSold;
						}
					}

				}
			}

			// The clamped list is replaced by whatever list SmoothPickupPPMSList returns.
			mergedList = SmoothPickupPPMSList(mergedList);

			if (isAllSeason)
			{
				if (mergedList.Count > 0)
				{
					// After smoothing, an all-season run refreshes avgPickupAS and
					// avgPickupRRASFinal from the smoothed list, while avgPickupRRAS keeps the
					// earlier figure. An empty list sets both to zero.
					avgPickupAS = mergedList.Average(j => j.Pickup);
					avgPickupRRASFinal = mergedList.Average(j => j.PickupRoomRate);
				}
				else
				{
					avgPickupAS = 0;
					avgPickupRRASFinal = 0.0M;
				}
			}



			return mergedList;

		}

	}	


}
