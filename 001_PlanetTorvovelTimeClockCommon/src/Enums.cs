namespace Planet.Torvovel.TimeClock.Common.Enums
{
    /// <summary>
    /// The utility an energy centre meters; its roster centre tells which.
    /// </summary>
    public enum UtilityType
    {
        None,
        Electricity,
        Gas
    }

    /// <summary>
    /// The rows of a distribution-channel forecast sale.
    /// </summary>
    public enum DistributionChannelType
    {
        PnL,
        DistributionChannel,
        DistributionChannelBalance,
        CompanyAgent,
        CompanyAgentBalance,
        Division,
        DivisionBalance,
        Others
    }

    /// <summary>
    /// The levels of a site's structure, numbered as the site tree stores them.
    /// </summary>
    public enum SiteStructureLevel
    {
        RosterCentre = 3,
        Centre = 4,
        SubCentre = 5,
        CENTRE = Centre,
        SUBCENTRE = SubCentre
    }

    /// <summary>
    /// Whether the mail server took the appointments it was given.
    /// </summary>
    public enum ExchangeServiceResult
    {
        AppointmentAccepted,
        AppointmentRejected
    }
}
