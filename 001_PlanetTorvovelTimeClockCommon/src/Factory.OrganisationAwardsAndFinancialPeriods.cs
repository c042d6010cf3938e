using System.Collections.Generic;
using System.Data;


namespace Planet.Torvovel.TimeClock.Common
{
    public static partial class Factory
    {
        #region ArchivedTimeCard

        /// <summary>
        /// Populates an <see cref="ArchivedTimeCard"/> using an IDataReader.
        /// </summary>
        /// <param name="input">The ArchivedTimeCard to be populated.</param>
        /// <param name="reader">The IDataReader from where the ArchivedTimeCard will be populated from.</param>
        public static void PopulateArchivedTimeCard(ArchivedTimeCard input, IDataReader reader)
        {
            // PopulateRecord runs before the specific columns so that any field both set, such as
            // RecordId, ends with the value read here.
            PopulateRecord(input, reader);
            // The key is read as a long here, while EmployeeID is read as an int, so the two ids
            // have different ranges.
            input.RecordId = Utilities.ToLong(reader["ArchivedTimeCardID"]);
            input.TimeCardId = Utilities.ToLong(reader["TimeCardID"]);
            input.EmployeeId = Utilities.ToInt(reader["EmployeeID"]);
            input.Loading = Utilities.ToDouble(reader["Loading"]);
            // DateOfShift is nullable, so a database null stays null instead of becoming a default
            // date.
            input.DateOfShift = Utilities.ToNDateTime(reader["DateOfShift"]);
        }

        /// <summary>
        /// Populates a list of <see cref="ArchivedTimeCard"/> using a given IDataReader.
        /// </summary>
        /// <param name="list">The list to populate.</param>
        /// <param name="reader">The IDataReader to read data from.</param>
        public static void FillArchivedTimeCardList(List<ArchivedTimeCard> list, IDataReader reader)
        {
            // The list is emptied first, so the result reflects only this reader. Each
            // ArchivedTimeCard(reader) call reads exactly one row, so the loop ends when the
            // reader is exhausted or null and returns an empty list in either case.
            list.Clear();
            while (true)
            {
                // ArchivedTimeCard(reader) is called here but its body is not in this region; the
                // loop relies on it returning null once no row remains.
                ArchivedTimeCard obj = ArchivedTimeCard(reader);
                if (obj == null)
                {
                    return;
                }
                list.Add(obj);
            }
        }

        #endregion

        #region ArchivedTimeCardShift

        /// <summary>
        /// Creates an instance of <see cref="ArchivedTimeCardShift"/> using a given IDataReader.
        /// </summary>
        /// <param name="reader">The IDataReader to create an <see cref="ArchivedTimeCardShift"/> from.</param>
        /// <returns>An instance of the <see cref="ArchivedTimeCardShift"/> class.</returns>
        public static ArchivedTimeCardShift ArchivedTimeCardShift(IDataReader reader)
        {
            // This returns null both when the reader is null and when Read finds no further row.
            // Callers, including the Fill loop, treat null as "no more rows".
            ArchivedTimeCardShift archivedTimeCardShift = null;
            // Read advances the cursor, so each call consumes one row. Calling this twice on a
            // one-row reader gives an object, then null.
            if (reader != null && reader.Read())
            {
                archivedTimeCardShift = new ArchivedTimeCardShift();
                Factory.PopulateArchivedTimeCardShift(archivedTimeCardShift, reader);
            }
            return archivedTimeCardShift;
        }

        /// <summary>
        /// Populates an <see cref="ArchivedTimeCardShift"/> using an IDataReader.
        /// </summary>
        /// <param name="input">The ArchivedTimeCardShift to be populated.</param>
        /// <param name="reader">The IDataReader from where the ArchivedTimeCardShift will be populated from.</param>
        public static void PopulateArchivedTimeCardShift(ArchivedTimeCardShift input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            input.RecordId = Utilities.ToLong(reader["ArchivedTimeCardShiftID"]);
            input.ArchivedTimeCardId = Utilities.ToLong(reader["ArchivedTimeCardID"]);
            input.SubCentreId = Utilities.ToInt(reader["SubCentreID"]);
            input.HourlyRate = Utilities.ToDouble(reader["HourlyRate"]);
            input.EmployeeTypeId = Utilities.ToInt(reader["EmployeeTypeID"]);
            input.Loading = Utilities.ToDouble(reader["Loading"]);
            // DateShiftStarted is always a value, while DateShiftEnded below is nullable, so a
            // shift row can carry a start with no end.
            input.DateShiftStarted = Utilities.ToDateTime(reader["DateShiftStarted"]);
            input.DateShiftEnded = Utilities.ToNDateTime(reader["DateShiftEnded"]);
        }

        /// <summary>
        /// Populates a list of <see cref="ArchivedTimeCardShift"/> using a given IDataReader.
        /// </summary>
        /// <param name="list">The list to populate.</param>
        /// <param name="reader">The IDataReader to read data from.</param>
        public static void FillArchivedTimeCardShiftList(List<ArchivedTimeCardShift> list, IDataReader reader)
        {
            // The list is cleared, then filled one row per call until the single-row factory
            // returns null.
            list.Clear();
            while (true)
            {
                ArchivedTimeCardShift obj = ArchivedTimeCardShift(reader);
                if (obj == null)
                {
                    return;
                }
                list.Add(obj);
            }
        }

        #endregion

        #region Award

        /// <summary>
        /// Creates an instance of <see cref="Award"/> using a given IDataReader.
        /// </summary>
        /// <param name="reader">The IDataReader to create an <see cref="Award"/> from.</param>
        /// <returns>An instance of the <see cref="Award"/> class.</returns>
        public static Award Award(IDataReader reader)
        {
            Award award = null;
            // Each call consumes the next row. A null reader or an exhausted result set both yield
            // null.
            if (reader != null && reader.Read())
            {
                award = new Award();
                Factory.PopulateAward(award, reader);
            }
            return award;
        }

        /// <summary>
        /// Populates an <see cref="Award"/> using an IDataReader.
        /// </summary>
        /// <param name="input">The Award to be populated.</param>
        /// <param name="reader">The IDataReader from where the Award will be populated from.</param>
        public static void PopulateAward(Award input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            input.RecordId = Utilities.ToInt(reader["AwardID"]);
            input.OrganisationId = Utilities.ToInt(reader["OrganisationID"]);
            input.Name = Utilities.ToString(reader["Name"]);
            // FortnightStartWeek is stored as a plain int. Any range it must fall in is not
            // checked here.
            input.FortnightStartWeek = Utilities.ToInt(reader["FortnightStartWeek"]);
            // IsLegacy is read like any other column, so rows flagged legacy are mapped the same
            // way. Any filtering is left to the query or the caller.
            input.IsLegacy = Utilities.ToBool(reader["IsLegacy"]);
        }

        /// <summary>
        /// Populates a list of <see cref="Award"/> using a given IDataReader.
        /// </summary>
        /// <param name="list">The list to populate.</param>
        /// <param name="reader">The IDataReader to read data from.</param>
        public static void FillAwardList(List<Award> list, IDataReader reader)
        {
            // The list is cleared, and then each Award(reader) call pulls one row until it returns
            // null.
            list.Clear();
            while (true)
            {
                Award obj = Award(reader);
                if (obj == null)
                {
                    return;
                }
                list.Add(obj);
            }
        }



        #endregion

        #region AwardShift

        /// <summary>
        /// Creates an instance of <see cref="AwardShift"/> using a given IDataReader.
        /// </summary>
        /// <param name="reader">The IDataReader to create an <see cref="AwardShift"/> from.</param>
        /// <returns>An instance of the <see cref="AwardShift"/> class.</returns>
        public static AwardShift AwardShift(IDataReader reader)
        {
            AwardShift awardShift = null;
            // Each call consumes one row. The result is null when the reader is null or exhausted.
            if (reader != null && reader.Read())
            {
                awardShift = new AwardShift();
                Factory.PopulateAwardShift(awardShift, reader);
            }
            return awardShift;
        }

        /// <summary>
        /// Populates an <see cref="AwardShift"/> using an IDataReader.
        /// </summary>
        /// <param name="input">The AwardShift to be populated.</param>
        /// <param name="reader">The IDataReader from where the AwardShift will be populated from.</param>
        public static void PopulateAwardShift(AwardShift input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            input.RecordId = Utilities.ToInt(reader["AwardShiftID"]);
            input.AwardId = Utilities.ToInt(reader["AwardID"]);
            input.ShiftId = Utilities.ToInt(reader["ShiftID"]);
            // ShiftName arrives alongside ShiftId in the same row, so the query must return the
            // joined name column or the indexer lookup fails.
            input.ShiftName = Utilities.ToString(reader["ShiftName"]);
        }

        /// <summary>
        /// Populates a list of <see cref="AwardShift"/> using a given IDataReader.
        /// </summary>
        /// <param name="list">The list to populate.</param>
        /// <param name="reader">The IDataReader to read data from.</param>
        public static void FillAwardShiftList(List<AwardShift> list, IDataReader reader)
        {
            // The list is cleared and then filled one row at a time until AwardShift(reader)
            // returns null.
            list.Clear();
            while (true)
            {
                AwardShift obj = AwardShift(reader);
                if (obj == null)
                {
                    return;
                }
                list.Add(obj);
            }
        }



        #endregion

        #region AwardPayLevel

        /// <summary>
        /// Creates an instance of <see cref="AwardPayLevel"/> using a given IDataReader.
        /// </summary>
        /// <param name="reader">The IDataReader to create an <see cref="AwardPayLevel"/> from.</param>
        /// <returns>An instance of the <see cref="AwardPayLevel"/> class.</returns>
        public static AwardPayLevel AwardPayLevel(IDataReader reader)
        {
            // Each call consumes one row. The result is null when the reader is null or has no
            // more rows.
            AwardPayLevel awardShift = null;
            if (reader != null && reader.Read())
            {
                awardShift = new AwardPayLevel();
                Factory.PopulateAwardPayLevel(awardShift, reader);
            }
            return awardShift;
        }

        /// <summary>
        /// Populates an <see cref="AwardPayLevel"/> using an IDataReader.
        /// </summary>
        /// <param name="input">The AwardPayLevel to be populated.</param>
        /// <param name="reader">The IDataReader from where the AwardPayLevel will be populated from.</param>
        public static void PopulateAwardPayLevel(AwardPayLevel input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            // Column names in this mapper end in "Id" rather than "ID". The names must match what
            // the query returns for the indexer lookup.
            input.RecordId = Utilities.ToInt(reader["AwardPayLevelId"]);
            input.AwardId = Utilities.ToInt(reader["AwardId"]);
            input.PayLevelId = Utilities.ToInt(reader["PayLevelId"]);
            // PayLevelName must be present in the result set alongside the ids.
            input.PayLevelName = Utilities.ToString(reader["PayLevelName"]);
        }

        /// <summary>
        /// Populates a list of <see cref="AwardPayLevel"/> using a given IDataReader.
        /// </summary>
        /// <param name="list">The list to populate.</param>
        /// <param name="reader">The IDataReader to read data from.</param>
        public static void FillAwardPayLevelList(List<AwardPayLevel> list, IDataReader reader)
        {
            // The list is cleared and then filled until AwardPayLevel(reader) returns null.
            list.Clear();
            while (true)
            {
                AwardPayLevel obj = AwardPayLevel(reader);
                if (obj == null)
                {
                    return;
                }
                list.Add(obj);
            }
        }

        #endregion

        #region BudgetForecast

        /// <summary>
        /// Creates an instance of <see cref="BudgetForecast"/> using a given IDataReader.
        /// </summary>
        /// <param name="reader">The IDataReader to create an <see cref="BudgetForecast"/> from.</param>
        /// <returns>An instance of the <see cref="BudgetForecast"/> class.</returns>
        public static BudgetForecast BudgetForecast(IDataReader reader)
        {
            BudgetForecast budgetForecast = null;
            // Each call consumes one row. The result is null when the reader is null or exhausted.
            if (reader != null && reader.Read())
            {
                budgetForecast = new BudgetForecast();
                Factory.PopulateBudgetForecast(budgetForecast, reader);
            }
            return budgetForecast;
        }

        /// <summary>
        /// Populates an <see cref="BudgetForecast"/> using an IDataReader.
        /// </summary>
        /// <param name="input">The BudgetForecast to be populated.</param>
        /// <param name="reader">The IDataReader from where the BudgetForecast will be populated from.</param>
        public static void PopulateBudgetForecast(BudgetForecast input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            // The key is read as a long, while BudgetID and the site and centre ids are read as
            // int.
            input.RecordId = Utilities.ToLong(reader["BudgetForecastID"]);
            input.BudgetId = Utilities.ToInt(reader["BudgetID"]);
            input.SiteId = Utilities.ToInt(reader["SiteID"]);
            input.RosterCentreId = Utilities.ToInt(reader["RosterCentreID"]);
            input.CentreId = Utilities.ToInt(reader["CentreID"]);
            // SubCentreID is nullable, so a forecast without a sub-centre keeps null rather than
            // zero.
            input.SubCentreId = Utilities.ToNInt(reader["SubCentreID"]);
            input.DateOfForecastStart = Utilities.ToDateTime(reader["DateOfForecastStart"]);
            input.DateOfForecastEnd = Utilities.ToDateTime(reader["DateOfForecastEnd"]);
            // Quantity is read as decimal, while CostPerItem and the totals are read as double.
            // Arithmetic mixing them needs an explicit conversion.
            input.Quantity = Utilities.ToDecimal(reader["Quantity"]);
            input.CostPerItem = Utilities.ToDouble(reader["CostPerItem"]);
            // UserTotal and Total are both read; this mapper does not derive one from the other or
            // from Quantity × CostPerItem.
            input.UserTotal = Utilities.ToDouble(reader["UserTotal"]);
            input.Total = Utilities.ToDouble(reader["Total"]);
            input.TotalTypeId = Utilities.ToInt(reader["TotalTypeID"]);
        }

        /// <summary>
        /// Populates a list of <see cref="BudgetForecast"/> using a given IDataReader.
        /// </summary>
        /// <param name="list">The list to populate.</param>
        /// <param name="reader">The IDataReader to read data from.</param>
        public static void FillBudgetForecastList(List<BudgetForecast> list, IDataReader reader)
        {
            // The list is cleared and then filled one row per BudgetForecast(reader) call until
            // null.
            list.Clear();
            while (true)
            {
                BudgetForecast obj = BudgetForecast(reader);
                if (obj == null)
                {
                    return;
                }
                list.Add(obj);
            }
        }

        #endregion

        #region CentreType

        /// <summary>
        /// Creates an instance of <see cref="CentreType"/> using a given IDataReader.
        /// </summary>
        /// <param name="reader">The IDataReader to create an <see cref="CentreType"/> from.</param>
        /// <returns>An instance of the <see cref="CentreType"/> class.</returns>
        public static CentreType CentreType(IDataReader reader)
        {
            CentreType centreType = null;
            // Each call consumes one row. The result is null when the reader is null or exhausted.
            if (reader != null && reader.Read())
            {
                centreType = new CentreType();
                Factory.PopulateCentreType(centreType, reader);
            }
            return centreType;
        }

        /// <summary>
        /// Populates an <see cref="CentreType"/> using an IDataReader.
        /// </summary>
        /// <param name="input">The CentreType to be populated.</param>
        /// <param name="reader">The IDataReader from where the CentreType will be populated from.</param>
        public static void PopulateCentreType(CentreType input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            input.RecordId = Utilities.ToInt(reader["CentreTypeID"]);
            input.Name = Utilities.ToString(reader["Name"]);
            // CentreTypeGroupId is nullable, so an ungrouped centre type keeps null. The column
            // name uses "Id", not "ID".
            input.CentreTypeGroupId = Utilities.ToNInt(reader["CentreTypeGroupId"]);
            input.DisplayIndex = Utilities.ToInt(reader["DisplayIndex"]);
        }

        /// <summary>
        /// Populates a list of <see cref="CentreType"/> using a given IDataReader.
        /// </summary>
        /// <param name="list">The list to populate.</param>
        /// <param name="reader">The IDataReader to read data from.</param>
        public static void FillCentreTypeList(List<CentreType> list, IDataReader reader)
        {
            // The list is cleared and then filled until CentreType(reader) returns null.
            list.Clear();
            while (true)
            {
                CentreType obj = CentreType(reader);
                if (obj == null)
                {
                    return;
                }
                list.Add(obj);
            }
        }



        #endregion

        #region ContactInformation

        /// <summary>
        /// Creates an instance of <see cref="ContactInformation"/> using a given IDataReader.
        /// </summary>
        /// <param name="reader">The IDataReader to create an <see cref="ContactInformation"/> from.</param>
        /// <returns>An instance of the <see cref="ContactInformation"/> class.</returns>
        public static ContactInformation ContactInformation(IDataReader reader)
        {
            ContactInformation contactInformation = null;
            // Each call consumes one row. The result is null when the reader is null or exhausted.
            if (reader != null && reader.Read())
            {
                contactInformation = new ContactInformation();
                Factory.PopulateContactInformation(contactInformation, reader);
            }
            return contactInformation;
        }

        /// <summary>
        /// Populates an <see cref="ContactInformation"/> using an IDataReader.
        /// </summary>
        /// <param name="input">The ContactInformation to be populated.</param>
        /// <param name="reader">The IDataReader from where the ContactInformation will be populated from.</param>
        public static void PopulateContactInformation(ContactInformation input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            input.RecordId = Utilities.ToInt(reader["ContactInformationID"]);
            input.Address = Utilities.ToString(reader["Address"]);
            input.City = Utilities.ToString(reader["City"]);
            input.State = Utilities.ToString(reader["State"]);
            input.Postcode = Utilities.ToString(reader["Postcode"]);
            // CountryID is read as a plain int, so a database null becomes whatever ToInt yields
            // rather than null.
            input.CountryId = Utilities.ToInt(reader["CountryID"]);
            input.PhoneNumber = Utilities.ToString(reader["PhoneNumber"]);
            input.FaxNumber = Utilities.ToString(reader["FaxNumber"]);
        }

        /// <summary>
        /// Populates a list of <see cref="ContactInformation"/> using a given IDataReader.
        /// </summary>
        /// <param name="list">The list to populate.</param>
        /// <param name="reader">The IDataReader to read data from.</param>
        public static void FillContactInformationList(List<ContactInformation> list, IDataReader reader)
        {
            // The list is cleared and then filled until ContactInformation(reader) returns null.
            list.Clear();
            while (true)
            {
                ContactInformation obj = ContactInformation(reader);
                if (obj == null)
                {
                    return;
                }
                list.Add(obj);
            }
        }

        #endregion

        #region CostOfSales

        /// <summary>
        /// Creates an instance of <see cref="CostOfSales"/> using a given IDataReader.
        /// </summary>
        /// <param name="reader">The IDataReader to create an <see cref="CostOfSales"/> from.</param>
        /// <returns>An instance of the <see cref="CostOfSales"/> class.</returns>
        public static CostOfSales CostOfSales(IDataReader reader)
        {
            CostOfSales costOfSales = null;
            // Each call consumes one row. The result is null when the reader is null or exhausted.
            if (reader != null && reader.Read())
            {
                costOfSales = new CostOfSales();
                Factory.PopulateCostOfSales(costOfSales, reader);
            }
            return costOfSales;
        }

        /// <summary>
        /// Populates an <see cref="CostOfSales"/> using an IDataReader.
        /// </summary>
        /// <param name="input">The CostOfSales to be populated.</param>
        /// <param name="reader">The IDataReader from where the CostOfSales will be populated from.</param>
        public static void PopulateCostOfSales(CostOfSales input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            input.RecordId = Utilities.ToInt(reader["CostOfSalesID"]);
            input.SiteId = Utilities.ToInt(reader["SiteID"]);
            input.DateForCostOfSale = Utilities.ToDateTime(reader["DateForCostOfSale"]);
            // Every cost category below is nullable, so a missing figure stays null and is told
            // apart from a recorded zero.
            input.Accommodation = Utilities.ToNDouble(reader["Accommodation"]);
            input.Telephone = Utilities.ToNDouble(reader["Telephone"]);
            input.Breakfast = Utilities.ToNDouble(reader["Breakfast"]);
            input.Conference = Utilities.ToNDouble(reader["Conference"]);
            input.Food = Utilities.ToNDouble(reader["Food"]);
            input.Beverage = Utilities.ToNDouble(reader["Beverage"]);
            input.Administration = Utilities.ToNDouble(reader["Administration"]);
            input.Marketing = Utilities.ToNDouble(reader["Marketing"]);
            input.Maintenance = Utilities.ToNDouble(reader["Maintenance"]);
            input.Energy = Utilities.ToNDouble(reader["Energy"]);
            input.ContractLaundry = Utilities.ToNDouble(reader["ContractLaundry"]);
            input.ContractRooms = Utilities.ToNDouble(reader["ContractRooms"]);
            input.ResortShop = Utilities.ToNDouble(reader["ResortShop"]);
        }

        /// <summary>
        /// Populates a list of <see cref="CostOfSales"/> using a given IDataReader.
        /// </summary>
        /// <param name="list">The list to populate.</param>
        /// <param name="reader">The IDataReader to read data from.</param>
        public static void FillCostOfSalesList(List<CostOfSales> list, IDataReader reader)
        {
            // The list is cleared and then filled until CostOfSales(reader) returns null.
            list.Clear();
            while (true)
            {
                CostOfSales obj = CostOfSales(reader);
                if (obj == null)
                {
                    return;
                }
                list.Add(obj);
            }
        }

        #endregion

        #region Country

        /// <summary>
        /// Creates an instance of <see cref="Country"/> using a given IDataReader.
        /// </summary>
        /// <param name="reader">The IDataReader to create an <see cref="Country"/> from.</param>
        /// <returns>An instance of the <see cref="Country"/> class.</returns>
        public static Country Country(IDataReader reader)
        {
            Country country = null;
            // Each call consumes one row. The result is null when the reader is null or exhausted.
            if (reader != null && reader.Read())
            {
                country = new Country();
                Factory.PopulateCountry(country, reader);
            }
            return country;
        }

        /// <summary>
        /// Populates an <see cref="Country"/> using an IDataReader.
        /// </summary>
        /// <param name="input">The Country to be populated.</param>
        /// <param name="reader">The IDataReader from where the Country will be populated from.</param>
        public static void PopulateCountry(Country input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            // The chained assignment stores the same id in both RecordId and CountryId. It runs
            // after PopulateRecord, so it overrides any RecordId that PopulateRecord may have set.
            input.RecordId = input.CountryId = Utilities.ToInt(reader["CountryId"]);
            input.Name = Utilities.ToString(reader["Name"]);
        }

        /// <summary>
        /// Populates a list of <see cref="Country"/> using a given IDataReader.
        /// </summary>
        /// <param name="list">The list to populate.</param>
        /// <param name="reader">The IDataReader to read data from.</param>
        public static void FillCountryList(List<Country> list, IDataReader reader)
        {
            // The list is cleared and then filled until Country(reader) returns null.
            list.Clear();
            while (true)
            {
                Country obj = Country(reader);
                if (obj == null)
                {
                    return;
                }
                list.Add(obj);
            }
        }

        #endregion

        #region Language

        /// <summary>
        /// Creates an instance of <see cref="Language"/> using a given IDataReader.
        /// </summary>
        /// <param name="reader">The IDataReader to create an <see cref="Language"/> from.</param>
        /// <returns>An instance of the <see cref="Language"/> class.</returns>
        public static Language Language(IDataReader reader)
        {
            Language language = null;
            // Each call consumes one row. The result is null when the reader is null or exhausted.
            if (reader != null && reader.Read())
            {
                language = new Language();
                Factory.PopulateLanguage(language, reader);
            }
            return language;
        }

        /// <summary>
        /// Populates an <see cref="Language"/> using an IDataReader.
        /// </summary>
        /// <param name="input">The Language to be populated.</param>
        /// <param name="reader">The IDataReader from where the Language will be populated from.</param>
        public static void PopulateLanguage(Language input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            // RecordId and LanguageId always receive the same value from the single LanguageId
            // column.
            input.RecordId = input.LanguageId = Utilities.ToInt(reader["LanguageId"]);
            input.Name = Utilities.ToString(reader["Name"]);
        }

        /// <summary>
        /// Populates a list of <see cref="Language"/> using a given IDataReader.
        /// </summary>
        /// <param name="list">The list to populate.</param>
        /// <param name="reader">The IDataReader to read data from.</param>
        public static void FillLanguageList(List<Language> list, IDataReader reader)
        {
            // The list is cleared and then filled until Language(reader) returns null.
            list.Clear();
            while (true)
            {
                Language obj = Language(reader);
                if (obj == null)
                {
                    return;
                }
                list.Add(obj);
            }
        }

        #endregion

        #region EmployeeRate

        /// <summary>
        /// Creates an instance of <see cref="EmployeeRate"/> using a given IDataReader.
        /// </summary>
        /// <param name="reader">The IDataReader to create an <see cref="EmployeeRate"/> from.</param>
        /// <returns>An instance of the <see cref="EmployeeRate"/> class.</returns>
        public static EmployeeRate EmployeeRate(IDataReader reader)
        {
            EmployeeRate employeeRate = null;
            // Each call consumes one row. The result is null when the reader is null or exhausted.
            if (reader != null && reader.Read())
            {
                employeeRate = new EmployeeRate();
                Factory.PopulateEmployeeRate(employeeRate, reader);
            }
            return employeeRate;
        }

        /// <summary>
        /// Populates an <see cref="EmployeeRate"/> using an IDataReader.
        /// </summary>
        /// <param name="input">The EmployeeRate to be populated.</param>
        /// <param name="reader">The IDataReader from where the EmployeeRate will be populated from.</param>
        public static void PopulateEmployeeRate(EmployeeRate input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            input.RecordId = Utilities.ToInt(reader["EmployeeRateID"]);
            input.EmployeeId = Utilities.ToInt(reader["EmployeeID"]);
            input.DepartmentId = Utilities.ToInt(reader["DepartmentID"]);
            input.EmployeeTypeId = Utilities.ToInt(reader["EmployeeTypeID"]);
            input.HourlyRate = Utilities.ToDouble(reader["HourlyRate"]);

            // PayLevelID is optional in the result set, so the same mapper serves queries that
            // return it and queries that do not. When the column is absent, PayLevelID keeps the
            // value the object already had, which is the constructor default on the
            // EmployeeRate(reader) path.
            if (reader.ColumnExists("PayLevelID"))
            {
                // The column is nullable, so a database null becomes a null PayLevelID rather than
                // zero.
                input.PayLevelID = Utilities.ToNInt(reader["PayLevelID"]);
            }
        }

        /// <summary>
        /// Populates a list of <see cref="EmployeeRate"/> using a given IDataReader.
        /// </summary>
        /// <param name="list">The list to populate.</param>
        /// <param name="reader">The IDataReader to read data from.</param>
        public static void FillEmployeeRateList(List<EmployeeRate> list, IDataReader reader)
        {
            // The list is cleared and then filled until EmployeeRate(reader) returns null. Every
            // row goes through the same PayLevelID column check.
            list.Clear();
            while (true)
            {
                EmployeeRate obj = EmployeeRate(reader);
                if (obj == null)
                {
                    return;
                }
                list.Add(obj);
            }
        }

        #endregion

        #region EmployeeType

        /// <summary>
        /// Creates an instance of <see cref="EmployeeType"/> using a given IDataReader.
        /// </summary>
        /// <param name="reader">The IDataReader to create an <see cref="EmployeeType"/> from.</param>
        /// <returns>An instance of the <see cref="EmployeeType"/> class.</returns>
        public static EmployeeType EmployeeType(IDataReader reader)
        {
            EmployeeType employeeType = null;
            // Each call consumes one row. The result is null when the reader is null or exhausted.
            if (reader != null && reader.Read())
            {
                employeeType = new EmployeeType();
                Factory.PopulateEmployeeType(employeeType, reader);
            }
            return employeeType;
        }

        /// <summary>
        /// Populates an <see cref="EmployeeType"/> using an IDataReader.
        /// </summary>
        /// <param name="input">The EmployeeType to be populated.</param>
        /// <param name="reader">The IDataReader from where the EmployeeType will be populated from.</param>
        public static void PopulateEmployeeType(EmployeeType input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            input.RecordId = Utilities.ToInt(reader["EmployeeTypeID"]);
            input.Name = Utilities.ToString(reader["Name"]);
            input.DisplayIndex = Utilities.ToInt(reader["DisplayIndex"]);
            input.IsLegacy = Utilities.ToBool(reader["IsLegacy"]);
        }

        /// <summary>
        /// Populates a list of <see cref="DashboardConfig"/> using a given IDataReader.
        /// </summary>
        /// <param name="result">The list to populate.</param>
        /// <param name="reader">The IDataReader to read data from.</param>
        public static void PopulateDefaultDashboardConfigs(List<DashboardConfig> result, IDataReader reader)
        {
            // Unlike the Fill* methods, this one does not clear the list first, so rows are
            // appended to whatever the caller passed in. A null or empty reader leaves the list as
            // it was.
            while (reader != null && reader.Read())
            {
                DashboardConfig obj = new DashboardConfig();
                Factory.PopulateDashboardConfig(obj, reader);
                result.Add(obj);
            }
        }

        /// <summary>
        /// Populates a DashboardConfig using an IDataReader.
        /// </summary>
        /// <param name="result">The DashboardConfig to be populated.</param>
        /// <param name="reader">The IDataReader from where the DashboardConfig will be populated from.</param>
        public static void PopulateDashboardConfig(DashboardConfig result, IDataReader reader)
        {
            // A null reader leaves the DashboardConfig untouched rather than throwing. This method
            // does not call PopulateRecord, so only the columns listed below are set.
            if (reader == null)
            {
                return;
            }
            // The reader must already be on a row, because this method never calls Read itself.
            // PopulateDefaultDashboardConfigs advances the reader before each call.
            result.DashboardConfigId = Utilities.ToInt(reader["DashboardConfigId"]);
            result.OrgId = Utilities.ToInt(reader["OrgId"]);
            result.OrgName = Utilities.ToString(reader["OrgName"]);
            result.SiteId = Utilities.ToInt(reader["SiteId"]);
            result.SiteName = Utilities.ToString(reader["SiteName"]);
            result.SiteGroupId = Utilities.ToInt(reader["SiteGroupId"]);
            result.DepartmentId = Utilities.ToInt(reader["DepartmentId"]);
            result.DepartmentName = Utilities.ToString(reader["DepartmentName"]);
            result.RoleId = Utilities.ToString(reader["RoleId"]);
            result.RoleName = Utilities.ToString(reader["RoleName"]);
            result.UserName = Utilities.ToString(reader["UserName"]);
            // The stored value is cut to its low 8 bits before the enum cast, so it must fit in
            // 0–255. In the default unchecked context a larger value wraps rather than throwing:
            // 257 becomes 1, 256 becomes 0.
            result.DashboardType = (DashboardType)(byte)Utilities.ToInt(reader["DashboardType"]);
            result.LayoutXml = Utilities.ToString(reader["LayoutXml"]);
            result.IsDefault = Utilities.ToBool(reader["IsDefault"]);
            result.Description = Utilities.ToString(reader["Description"]);
            result.Priority = Utilities.ToInt(reader["Priority"]);
        }

        /// <summary>
        /// Populates a list of <see cref="EmployeeType"/> using a given IDataReader.
        /// </summary>
        /// <param name="list">The list to populate.</param>
        /// <param name="reader">The IDataReader to read data from.</param>
        public static void FillEmployeeTypeList(List<EmployeeType> list, IDataReader reader)
        {
            // The list is cleared and then filled until EmployeeType(reader) returns null.
            list.Clear();
            while (true)
            {
                EmployeeType obj = EmployeeType(reader);
                if (obj == null)
                {
                    return;
                }
                list.Add(obj);
            }
        }

        #endregion

        #region FinancialMonth

        /// <summary>
        /// Creates an instance of <see cref="FinancialMonth"/> using a given IDataReader.
        /// </summary>
        /// <param name="reader">The IDataReader to create an <see cref="FinancialMonth"/> from.</param>
        /// <returns>An instance of the <see cref="FinancialMonth"/> class.</returns>
        public static FinancialMonth FinancialMonth(IDataReader reader)
        {
            FinancialMonth financialMonth = null;
            // Each call consumes one row. Because the reader is passed on as an IDataRecord,
            // PopulateFinancialMonth sees only the current row.
            if (reader != null && reader.Read())
            {
                financialMonth = new FinancialMonth();
                Factory.PopulateFinancialMonth(financialMonth, reader);
            }
            return financialMonth;
        }

        #endregion

        #region FinancialPeriod

        /// <summary>
        /// Creates an instance of <see cref="FinancialPeriod"/> using a given IDataReader.
        /// </summary>
        /// <param name="reader">The IDataReader to create an <see cref="FinancialPeriod"/> from.</param>
        /// <returns>An instance of the <see cref="FinancialPeriod"/> class.</returns>
        public static FinancialPeriod FinancialPeriod(IDataReader reader)
        {
            FinancialPeriod financialPeriod = null;
            // Each call consumes one row. The result is null when the reader is null or exhausted.
            if (reader != null && reader.Read())
            {
                financialPeriod = new FinancialPeriod();
                Factory.PopulateFinancialPeriod(financialPeriod, reader);
            }
            return financialPeriod;
        }

        /// <summary>
        /// Populates an <see cref="FinancialPeriod"/> using an IDataReader.
        /// </summary>
        /// <param name="input">The FinancialPeriod to be populated.</param>
        /// <param name="reader">The IDataReader from where the FinancialPeriod will be populated from.</param>
        public static void PopulateFinancialPeriod(FinancialPeriod input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            input.RecordId = Utilities.ToInt(reader["FinancialPeriodID"]);
            input.OrganisationId = Utilities.ToInt(reader["OrganisationID"]);
            // FinancialYear and PeriodNumber are read as-is. Nothing here checks that the start
            // date falls before the end date.
            input.FinancialYear = Utilities.ToInt(reader["FinancialYear"]);
            input.PeriodNumber = Utilities.ToInt(reader["PeriodNumber"]);
            input.DateOfPeriodStart = Utilities.ToDateTime(reader["DateOfPeriodStart"]);
            input.DateOfPeriodEnd = Utilities.ToDateTime(reader["DateOfPeriodEnd"]);
        }

        /// <summary>
        /// Populates an <see cref="FinancialMonth"/> using an IDataRecord.
        /// </summary>
        /// <param name="input">The FinancialMonth to be populated.</param>
        /// <param name="record">The IDataRecord from where the FinancialMonth will be populated from.</param>
        public static void PopulateFinancialMonth(FinancialMonth input, IDataRecord record)
        {
            // Either argument being null leaves the call doing nothing rather than throwing. No
            // PopulateRecord step runs for this type.
            if (input != null && record != null)
            {
                input.MonthName = Utilities.ToString(record["MonthName"]);
                input.StartDate = Utilities.ToDateTime(record["StartDate"]);
                input.EndDate = Utilities.ToDateTime(record["EndDate"]);
            }
        }

        /// <summary>
        /// Populates a list of <see cref="FinancialPeriod"/> using a given IDataReader.
        /// </summary>
        /// <param name="list">The list to populate.</param>
        /// <param name="reader">The IDataReader to read data from.</param>
        public static void FillFinancialPeriodList(List<FinancialPeriod> list, IDataReader reader)
        {
            // The list is cleared and then filled until FinancialPeriod(reader) returns null.
            list.Clear();
            while (true)
            {
                FinancialPeriod obj = FinancialPeriod(reader);
                if (obj == null)
                {
                    return;
                }
                list.Add(obj);
            }
        }

        #endregion

        #region Forecast

        /// <summary>
        /// Creates an instance of <see cref="Forecast"/> using a given IDataReader.
        /// </summary>
        /// <param name="reader">The IDataReader to create an <see cref="Forecast"/> from.</param>
        /// <returns>An instance of the <see cref="Forecast"/> class.</returns>
        public static Forecast Forecast(IDataReader reader)
        {
            Forecast entity = null;
            // Each call consumes one row. The result is null when the reader is null or exhausted.
            if (reader != null && reader.Read())
            {
                entity = new Forecast();
                Factory.PopulateForecast(entity, reader);
            }
            return entity;
        }

        /// <summary>
        /// Populates an <see cref="Forecast"/> using an IDataReader.
        /// </summary>
        /// <param name="input">The Forecast to be populated.</param>
        /// <param name="reader">The IDataReader from where the Forecast will be populated from.</param>
        public static void PopulateForecast(Forecast input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            input.RecordId = Utilities.ToInt(reader["ForecastID"]);
            input.SiteId = Utilities.ToInt(reader["SiteID"]);
            input.RosterCentreId = Utilities.ToInt(reader["RosterCentreID"]);
            input.CentreId = Utilities.ToInt(reader["CentreID"]);
            // SubCentreID is nullable, as in BudgetForecast. The two mappers read the same
            // forecast columns, except that BudgetForecast also reads BudgetID and uses a long
            // key.
            input.SubCentreId = Utilities.ToNInt(reader["SubCentreID"]);
            input.DateOfForecastStart = Utilities.ToDateTime(reader["DateOfForecastStart"]);
            input.DateOfForecastEnd = Utilities.ToDateTime(reader["DateOfForecastEnd"]);
            // Quantity is read as decimal and the money columns as double, matching
            // BudgetForecast.
            input.Quantity = Utilities.ToDecimal(reader["Quantity"]);
            input.CostPerItem = Utilities.ToDouble(reader["CostPerItem"]);
            input.UserTotal = Utilities.ToDouble(reader["UserTotal"]);
            input.Total = Utilities.ToDouble(reader["Total"]);
            input.TotalTypeId = Utilities.ToInt(reader["TotalTypeID"]);
        }

        /// <summary>
        /// Populates a list of <see cref="Forecast"/> using a given IDataReader.
        /// </summary>
        /// <param name="list">The list to populate.</param>
        /// <param name="reader">The IDataReader to read data from.</param>
        public static void FillForecastList(List<Forecast> list, IDataReader reader)
        {
            // The list is cleared and then filled until Forecast(reader) returns null.
            list.Clear();
            while (true)
            {
                Forecast obj = Forecast(reader);
                if (obj == null)
                {
                    return;
                }
                list.Add(obj);
            }
        }

        #endregion

        #region KPIType

        /// <summary>
        /// Populates a list of <see cref="KPIType"/> using a given IDataReader.
        /// </summary>
        /// <param name="list">The list to populate.</param>
        /// <param name="reader">The IDataReader to read data from.</param>
        public static void FillKPITypeList(List<KPIType> list, IDataReader reader)
        {
            // The list is cleared, and the loop relies on KPIType(reader) returning null once the
            // rows run out.
            list.Clear();
            while (true)
            {
                KPIType obj = KPIType(reader);
                if (obj == null)
                {
                    return;
                }
                list.Add(obj);
            }
        }

        #endregion

        #region KPIDataType

        /// <summary>
        /// Creates an instance of <see cref="KPIDataType"/> using a given IDataReader.
        /// </summary>
        /// <param name="reader">The IDataReader to create an <see cref="KPIDataType"/> from.</param>
        /// <returns>An instance of the <see cref="KPIDataType"/> class.</returns>
        public static KPIDataType KPIDataType(IDataReader reader)
        {
            KPIDataType kpiDataType = null;
            // Each call consumes one row. The result is null when the reader is null or exhausted.
            if (reader != null && reader.Read())
            {
                kpiDataType = new KPIDataType();
                Factory.PopulateKPIDataType(kpiDataType, reader);
            }
            return kpiDataType;
        }

        /// <summary>
        /// Populates an <see cref="KPIDataType"/> using an IDataReader.
        /// </summary>
        /// <param name="input">The KPIDataType to be populated.</param>
        /// <param name="reader">The IDataReader from where the KPIDataType will be populated from.</param>
        public static void PopulateKPIDataType(KPIDataType input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            input.RecordId = Utilities.ToInt(reader["KPIDataTypeID"]);
            input.Name = Utilities.ToString(reader["Name"]);
        }

        #endregion

        #region Generic lists

        /// <summary>
        /// Fills a generic list with readrecords
        /// </summary>
        /// <param name="list">the generic list</param>
        /// <param name="reader">the data reader containing data to fill the generic list</param>
        public static void FillIntList(List<int> list, IDataReader reader)
        {
            list.Clear();
            // Unlike the other Fill* methods, this loop has no null check, so the reader must not
            // be null. Only the first column of each row is read, by ordinal, so the column name
            // in the query does not matter. For rows 7, 12 and 3 in that column, the list ends as
            // [7, 12, 3].
            while (reader.Read())
            {
                // A database null goes through Utilities.ToInt like every other column, so the
                // list holds whatever that conversion returns, never a null.
                int obj = Utilities.ToInt(reader.GetValue(0));
                list.Add(obj);
            }
        }

        /// <summary>
        /// Fills a generic list with a list of <see cref="FinancialMonth"/> elements.
        /// </summary>
        /// <param name="list">the generic list</param>
        /// <param name="reader">the data reader from with to fill the generic list</param>
        public static void FillFinancialMonthList(List<FinancialMonth> list, IDataReader reader)
        {
            // The list is cleared and then filled until FinancialMonth(reader) returns null. Each
            // month holds only the name and date columns.
            list.Clear();
            while (true)
            {
                FinancialMonth obj = FinancialMonth(reader);
                if (obj == null)
                {
                    return;
                }
                list.Add(obj);
            }
        }

        /// <summary>
        /// Fills a generic list with a list of <see cref="KPIDataType"/> elements.
        /// </summary>
        /// <param name="list">the generic list</param>
        /// <param name="reader">the data reader from with to fill the generic list</param>
        public static void FillKPIDataTypeList(List<KPIDataType> list, IDataReader reader)
        {
            // The list is cleared and then filled until KPIDataType(reader) returns null.
            list.Clear();
            while (true)
            {
                KPIDataType obj = KPIDataType(reader);
                if (obj == null)
                {
                    return;
                }
                list.Add(obj);
            }
        }

        #endregion

        /// <summary>
        /// Populates an <see cref="Organisation"/> using an IDataReader.
        /// </summary>
        /// <param name="input">The Organisation to be populated.</param>
        /// <param name="reader">The IDataReader from where the Organisation will be populated from.</param>
        public static void PopulateOrganisation(Organisation input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            // RecordId and OrganisationId always receive the same value. Code that reads either
            // one sees the database key.
            input.RecordId = input.OrganisationId = Utilities.ToInt(reader["OrganisationID"]);
            input.Name = Utilities.ToString(reader["Name"]);
            input.ContactInformationId = Utilities.ToInt(reader["ContactInformationID"]);
            // LicenceKey and AuthorisationCode are copied as plain strings with no checking in
            // this mapper.
            input.LicenceKey = Utilities.ToString(reader["LicenceKey"]);
            input.WeekStartDayId = Utilities.ToInt(reader["WeekStartDayID"]);
            input.SalesTimeTypeId = Utilities.ToInt(reader["SalesTimeTypeID"]);
            input.TimeTypeId = Utilities.ToInt(reader["TimeTypeID"]);
            input.DisplayIndex = Utilities.ToInt(reader["DisplayIndex"]);
            input.IsLegacy = Utilities.ToBool(reader["IsLegacy"]);
            // The rounding values are stored as int. How they are applied to time cards is decided
            // outside this mapper.
            input.TimeCardStartRounding = Utilities.ToInt(reader["TimeCardStartRounding"]);
            input.TimeCardEndRounding = Utilities.ToInt(reader["TimeCardEndRounding"]);
            input.AuthorisationCode = Utilities.ToString(reader["AuthorisationCode"]);
            // Each Lcid value is paired with a display-name column below, so the query must return
            // both the number and the name.
            input.LcidGeneral = Utilities.ToInt(reader["LcidGeneral"]);
            input.LcidNumberFormat = Utilities.ToInt(reader["LcidNumberFormat"]);
            input.LcidDateFormat = Utilities.ToInt(reader["LcidDateFormat"]);
            input.DateFormatMY = Utilities.ToString(reader["DateFormatMY"]);
            input.LayoutLevel = Utilities.ToInt(reader["LayoutLevel"]);
            input.LcidGeneralName = Utilities.ToString(reader["LcidGeneralName"]);
            input.LcidNumberFormatName = Utilities.ToString(reader["LcidNumberFormatName"]);
            input.LcidDateFormatName = Utilities.ToString(reader["LcidDateFormatName"]);
        }

        /// <summary>
        /// Creates an instance of <see cref="Organisation"/> using a given IDataReader.
        /// </summary>
        /// <param name="reader">The IDataReader to create an <see cref="Organisation"/> from.</param>
        /// <returns>An instance of the <see cref="Organisation"/> class.</returns>
        public static Organisation PopulateOrganisation(IDataReader reader)
        {
            Organisation organisation = null;
            // This overload shares the PopulateOrganisation name but advances the reader itself
            // and returns null when the reader is null or exhausted.
            if (reader != null && reader.Read())
            {
                organisation = new Organisation();
                Factory.PopulateOrganisation(organisation, reader);
            }
            return organisation;
        }

        /// <summary>
        /// Populates a list of <see cref="Organisation"/> using a given IDataReader.
        /// </summary>
        /// <param name="list">The list to populate.</param>
        /// <param name="reader">The IDataReader to read data from.</param>
        public static void PopulateOrganisationList(List<Organisation> list, IDataReader reader)
        {
            // The list is cleared and then filled through the reader-only overload until it
            // returns null.
            list.Clear();
            while (true)
            {
                Organisation obj = PopulateOrganisation(reader);
                if (obj == null)
                {
                    return;
                }
                list.Add(obj);
            }
        }

        #region PublicHolidayLoading

        /// <summary>
        /// Creates an instance of <see cref="PublicHolidayLoading"/> using a given IDataReader.
        /// </summary>
        /// <param name="reader">The IDataReader to create an <see cref="PublicHolidayLoading"/> from.</param>
        /// <returns>An instance of the <see cref="PublicHolidayLoading"/> class.</returns>
        public static PublicHolidayLoading PublicHolidayLoading(IDataReader reader)
        {
            PublicHolidayLoading entity = null;
            // Each call consumes one row. The result is null when the reader is null or exhausted.
            if (reader != null && reader.Read())
            {
                entity = new PublicHolidayLoading();
                Factory.PopulatePublicHolidayLoading(entity, reader);
            }
            return entity;
        }

        /// <summary>
        /// Populates an <see cref="PublicHolidayLoading"/> using an IDataReader.
        /// </summary>
        /// <param name="input">The PublicHolidayLoading to be populated.</param>
        /// <param name="reader">The IDataReader from where the PublicHolidayLoading will be populated from.</param>
        public static void PopulatePublicHolidayLoading(PublicHolidayLoading input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            input.RecordId = Utilities.ToInt(reader["PublicHolidayLoadingID"]);
            input.PublicHolidayId = Utilities.ToInt(reader["PublicHolidayID"]);
            input.LoadingCategoryId = Utilities.ToInt(reader["LoadingCategoryID"]);
            // Each employment category has its own loading column, read as double. Whether a value
            // is a fraction or a whole percentage is not set here.
            input.LoadingPercentageForSalaried = Utilities.ToDouble(reader["LoadingPercentageForSalaried"]);
            input.LoadingPercentageForCasual = Utilities.ToDouble(reader["LoadingPercentageForCasual"]);
            input.LoadingPercentageForPartTime = Utilities.ToDouble(reader["LoadingPercentageForPartTime"]);
            input.LoadingPercentageForFulltime = Utilities.ToDouble(reader["LoadingPercentageForFulltime"]);
        }

        /// <summary>
        /// Populates a list of <see cref="PublicHolidayLoading"/> using a given IDataReader.
        /// </summary>
        /// <param name="list">The list to populate.</param>
        /// <param name="reader">The IDataReader to read data from.</param>
        public static void FillPublicHolidayLoadingList(List<PublicHolidayLoading> list, IDataReader reader)
        {
            // The list is cleared and then filled until PublicHolidayLoading(reader) returns null.
            list.Clear();
            while (true)
            {
                PublicHolidayLoading obj = PublicHolidayLoading(reader);
                if (obj == null)
                {
                    return;
                }
                list.Add(obj);
            }
        }

        #endregion

        #region CompleteEmployeeRate

        /// <summary>
        /// Creates an instance of <see cref="CompleteEmployeeRate"/> using a given IDataReader.
        /// </summary>
        /// <param name="reader">The IDataReader to create an <see cref="CompleteEmployeeRate"/> from.</param>
        /// <returns>An instance of the <see cref="CompleteEmployeeRate"/> class.</returns>
        public static CompleteEmployeeRate CompleteEmployeeRate(IDataReader reader)
        {
            CompleteEmployeeRate completeEmployeeRate = null;
            // Each call consumes one row. The result is null when the reader is null or exhausted.
            if (reader != null && reader.Read())
            {
                completeEmployeeRate = new CompleteEmployeeRate();
                Factory.PopulateCompleteEmployeeRate(completeEmployeeRate, reader);
            }
            return completeEmployeeRate;
        }

        #endregion
    }
}
